// The part's global-namespace files use the types of both of its namespaces without a using
// directive of their own.
global using Neodynamic.Silverlight;
global using Neodynamic.Silverlight.Barcode;
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Neodynamic.Silverlight.Barcode.Tests")]
