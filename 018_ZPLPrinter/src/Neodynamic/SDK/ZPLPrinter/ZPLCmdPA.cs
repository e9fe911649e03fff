using System;

namespace Neodynamic.SDK.ZPLPrinter
{
	public class ZPLCmdPA : ZPLCmd
	{
        bool _A;
        bool _B;
        bool _C;
        bool _D;
				
		/// <summary>
		/// Gets the object's name
		/// </summary>
		public override ZPL Name { get { return ZPL.PA;} }

        /// <summary>
        /// Gets or sets the first flag
        /// </summary>
        public bool FirstFlag { get { return _A; } set { _A = value; } }
        
        /// <summary>
        /// Gets or sets the second flag
        /// </summary>
        public bool SecondFlag { get { return _B; } set { _B = value; } }

        /// <summary>
        /// Gets or sets the third flag
        /// </summary>
        public bool ThirdFlag { get { return _C; } set { _C = value; } }

        /// <summary>
        /// Gets or sets the fourth flag
        /// </summary>
        public bool FourthFlag { get { return _D; } set { _D = value; } }

		/// <summary>
		/// Each of up to four comma fields sets one flag; blank or missing fields leave the flag as
		/// it was.
		/// </summary>
		internal override void ParseArguments(string rawData, char separator)
		{
			string[] data = rawData.Split(separator);

			if (data.Length > 0)
			{
				// A flag is false only when its first non-blank character is '0'; "1", "Y" or "2"
				// all give true.
				if (!string.IsNullOrWhiteSpace(data[0]))
					this.FirstFlag =  (data[0].Trim()[0] != '0');
			}

			if (data.Length > 1 && !string.IsNullOrWhiteSpace(data[1]))
				this.SecondFlag = (data[1].Trim()[0] != '0');

			if (data.Length > 2 && !string.IsNullOrWhiteSpace(data[2]))
				this.ThirdFlag = (data[2].Trim()[0] != '0');
			
			if (data.Length > 3 && !string.IsNullOrWhiteSpace(data[3]))
				this.FourthFlag = (data[3].Trim()[0] != '0');
		}
	}
}
