[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Neodynamic.WinControls.BarcodeProfessional.Tests")]
