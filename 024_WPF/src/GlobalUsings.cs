// The global-namespace engine files use the public enums and the classes of Neodynamic.WPF
// without a using directive of their own.
global using Neodynamic.WPF;
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Neodynamic.WPF.Barcode.Design")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Neodynamic.WPF.Barcode.Tests")]
