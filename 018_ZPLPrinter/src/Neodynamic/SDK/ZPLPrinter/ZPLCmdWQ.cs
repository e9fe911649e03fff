namespace Neodynamic.SDK.ZPLPrinter
{
	/// <summary>
	/// Concrete implementation of the 'Write Query WQ ' ZPL Command
	/// </summary>
	public class ZPLCmdWQ : ZPLCmd
	{
		string _a;

		/// <summary>
		/// Gets the ZPL command name parameter (WQ)
		/// </summary>
		public override ZPL Name
		{
			get
			{
				return ZPL.WQ;
			}
		}

		/// <summary>
		/// Gets or sets the query type which can be ALL, PARAMETERS, OPERATION, HEAD, FORMAT, COMMUNICATIONS, SENSOR, SENSORCAL, ZBIPRODUCTS, ZBIALERTS, DEVICE, ETHERCARD, OFFSET, USBPRODUCTINFO, USBMANUFINFO, USBDEVINFO, WIRELESS, TERMINAL, RTCSTATUS
		/// </summary>
		public string QueryType
		{
			get { return _a; }
			set
			{
				_a = value;
			}
		}

		#region ZPLCmd Members

		/// <summary>
		/// The query type is stored verbatim, with no upper-casing or matching against the listed
		/// types, so "all" and "ALL" stay distinct.
		/// </summary>
		internal override void ParseArguments(string paramsString, char delimiter)
		{
			this.QueryType = paramsString;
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
