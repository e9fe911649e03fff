// The tests call the encoders, which are internal, directly.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Neodynamic.SDK.Barcode.Tests")]
