/*
 * Carries a field value taken verbatim from the argument text, with no splitting or character
 * removal, so separators stay inside VariableData.
 */
namespace Neodynamic.SDK.ZPLPrinter
{
	public class ZPLCmdFV : ZPLCmd
	{
		private string variableData = string.Empty;

		public override ZPL Name
		{
			get
			{
				return ZPL.FV;
			}
		}

		internal override bool IsFieldContent()
		{
			return true;
		}

		public string VariableData
		{
			get
			{
				return this.variableData;
			}
			set
			{
				this.variableData = value;
			}
		}

		public ZPLCmdFV()
		{

		}

		internal override void ParseArguments(string arguments, char separator)
		{
			// Empty or whitespace-only arguments leave VariableData at its previous value, which
			// starts out empty.
			if (!string.IsNullOrWhiteSpace(arguments))
			{
				this.VariableData = arguments;
			}
		}
	}
}
