using System.Runtime.CompilerServices;
using Microsoft.Windows.Design.Metadata;

// The designer loads the attribute table of the type this attribute names.
[assembly: ProvideMetadata(typeof(Neodynamic.WPF.RegisterMetadata))]
[assembly: InternalsVisibleTo("Neodynamic.WPF.Barcode.Tests")]
