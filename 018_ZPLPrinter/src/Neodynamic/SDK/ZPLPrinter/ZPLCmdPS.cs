namespace Neodynamic.SDK.ZPLPrinter
{
	/// <summary>
	/// Tilde command; only its name and '~' prefix are defined.
	/// </summary>
	public class ZPLCmdPS : ZPLCmd
	{
		/// <summary>
		/// Gets the object's name
		/// </summary>
		public override ZPL Name { get { return ZPL.PS;} }

		/// <summary>
		/// Gets the prefix character in the actual form 
		/// </summary>
		public override char Prefix { get { return '~';} }

	}
}
