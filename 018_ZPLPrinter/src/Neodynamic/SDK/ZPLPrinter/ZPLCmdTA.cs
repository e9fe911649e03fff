namespace Neodynamic.SDK.ZPLPrinter
{
	/// <summary>
	/// Concrete implementation of the 'Adjust Dots/mm' ZPL Command
	/// </summary>
	public class ZPLCmdTA : ZPLCmd
	{
		string _p;

		/// <summary>
		/// Gets the ZPL command name parameter (TA)
		/// </summary>
		public override ZPL Name
		{
			get
			{
				return ZPL.TA;
			}
		}

		/// <summary>
		/// Gets or sets the adjustment in dots per milimeter (-120 to 119)
		/// </summary>
		public string Position
		{
			get { return _p; }
			set
			{
				_p = value;
			}
		}

		#region ZPLCmd Members

		/// <summary>
		/// The whole parameter string is kept as text. Any check against the -120 to 119 range
		/// happens wherever Position is read.
		/// </summary>
		internal override void ParseArguments(string paramsString, char delimiter)
		{
			this.Position = paramsString;
		}

		#endregion

		#region ZPLCmd Members


		/// <summary>
		/// This command is recognized after a '~' prefix.
		/// </summary>
		public override char Prefix
		{
			get { return '~'; }
		}

		#endregion
	}
}
