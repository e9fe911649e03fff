// The library's global-namespace files use the public model (Neodynamic.SDK.Printing) unqualified.
global using Neodynamic.SDK.Printing;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Neodynamic.SDK.Printing.Tests")]
