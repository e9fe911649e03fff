using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Neodynamic.ReportingServices.Barcode.Tests")]
