[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Neodynamic.SDK.ZPLPrinter.Tests")]
