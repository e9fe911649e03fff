// The engine's global-namespace files use the public types (Neodynamic.WebControls.BarcodeProfessional) unqualified.
global using Neodynamic.WebControls.BarcodeProfessional;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Neodynamic.WebControls.BarcodeProfessional.Tests")]
