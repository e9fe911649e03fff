namespace Neodynamic.SDK.ZPLPrinter
{
}
