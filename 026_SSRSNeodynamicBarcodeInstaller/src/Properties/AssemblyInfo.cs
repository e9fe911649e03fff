using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("SSRSNeodynamicBarcodeInstaller.Tests")]
