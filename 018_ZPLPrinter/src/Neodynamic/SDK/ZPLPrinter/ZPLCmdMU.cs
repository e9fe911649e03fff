using System;

namespace Neodynamic.SDK.ZPLPrinter
{
	public class ZPLCmdMU : ZPLCmd
	{
		char _A = 'D';
		int _B;
		int _C;

		/// <summary>
		/// Creates a new instance of ZPLCmdMU object
		/// </summary>
		public ZPLCmdMU() : base() 
		{
		}
				
		/// <summary>
		/// Gets the object's name
		/// </summary>
		public override ZPL Name { get { return ZPL.MU;} }
				
		/// <summary>
		/// Gets or sets a value for distance units
		/// </summary>
		public char Unit { get { return _A; } set { _A = value; } }

		/// <summary>
		/// Gets or sets the source dots per inch (dpi)
		/// </summary>
		public int SourceDpi { get { return _B; } set { _B = value; } }
				
		/// <summary>
		/// Gets or sets the target dots per inch (dpi)
		/// </summary>
		public int TargetDpi { get { return _C; } set { _C = value; } }

		internal override void ParseArguments(string rawData, char separator)
		{
			// The whole argument is uppercased before splitting, so a unit of "i" is stored as
			// 'I'.
			string[] data = rawData.Replace("\r\n", string.Empty).ToUpperInvariant().Split(separator);

			if (data.Length > 0)
			{
				// Only the first character of the unit field is used.
				if (!string.IsNullOrWhiteSpace(data[0]))
					this.Unit = data[0][0];
			}

			// Source and target dpi are parsed as integers; a blank or missing field keeps 0.
			if (data.Length > 1 && !string.IsNullOrWhiteSpace(data[1]))
				this.SourceDpi = ChecksumHelper.ReadValueI(data[1], this.SourceDpi, true);

			if (data.Length > 2 && !string.IsNullOrWhiteSpace(data[2]))
				this.TargetDpi = ChecksumHelper.ReadValueI(data[2], this.TargetDpi, true);
		}
	}
}
