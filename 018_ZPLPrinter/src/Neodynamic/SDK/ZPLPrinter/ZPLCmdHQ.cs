/*
 * Defines a '~'-prefixed command that keeps its whole argument string, unsplit and unfiltered, as
 * QueryType.
 */
namespace Neodynamic.SDK.ZPLPrinter
{
	public class ZPLCmdHQ : ZPLCmd
	{
		private string queryType;

		public override ZPL Name
		{
			get
			{
				return ZPL.HQ;
			}
		}

		public override char Prefix
		{
			get
			{
				return '~';
			}
		}

		public string QueryType
		{
			get
			{
				return this.queryType;
			}
			set
			{
				this.queryType = value;
			}
		}

		internal override void ParseArguments(string arguments, char separator)
		{
			// QueryType stays null until parsed, and the arguments are then stored as given, even
			// when empty.
			this.QueryType = arguments;
		}
	}
}
