[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Neodynamic.SDK.ZPLPrinter.Tests")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("ZPLPrinterExample")]
