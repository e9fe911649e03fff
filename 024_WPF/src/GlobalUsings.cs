// The global-namespace engine files use the public enums and the classes of Neodynamic.WPF
// without a using directive of their own.
global using Neodynamic.WPF;
// The design-time assembly (part 025) builds previews with the internal BarcodeBuilder.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Neodynamic.WPF.Barcode.Design")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Neodynamic.WPF.Barcode.Tests")]
