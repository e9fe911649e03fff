using System;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Resources;

[assembly: AssemblyTitle("Barcode for WinRT (WinRT)")]
[assembly: AssemblyDescription("Neodynamic Barcode .NET library")]
[assembly: AssemblyCompany("Neodynamic SRL")]
[assembly: AssemblyProduct("Neodynamic Barcode for WinRT (SDK-Trial)")]
[assembly: AssemblyTrademark("Neodynamic")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCulture("")]
[assembly: ComVisible(false)]
[assembly: CLSCompliant(false)]

[assembly: AssemblyVersion("1.0.4500.0")]
