/*
 * Round-trips network and installed printers through the library's internal printer serializer,
 * reached by reflection, and compares the fields read back with those set.
 */
using System.Net;
using System.Reflection;
using Xunit;

namespace Neodynamic.SDK.Web.Tests
{
	// The printer part of a print job read back the way it is written.
	public class ClientPrinterRoundTripTests
	{
		/// <summary>
		/// Both methods are static and non-public, so they are looked up by name; whatever
		/// Serialize returns goes unchanged into Deserialize.
		/// </summary>
		static ClientPrinter RoundTrip(ClientPrinter cp)
		{
			System.Type serializer = typeof(ClientPrinter).Assembly.GetType("Neodynamic.SDK.Web.ClientPrinterSerializer");
			object data = serializer.GetMethod("Serialize", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { cp });
			return (ClientPrinter)serializer.GetMethod("Deserialize", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new[] { data });
		}

		[Fact]
		public void NetworkAndInstalledPrintersReadBackTheirFields()
		{
			var np = (NetworkPrinter)RoundTrip(new NetworkPrinter(IPAddress.Parse("127.0.0.1"), 9100));
			Assert.Equal(IPAddress.Parse("127.0.0.1"), np.IPAddress);
			Assert.Equal(9100, np.Port);
			// IPAddress is cleared so only the DNS name is left to carry the address.
			var dns = (NetworkPrinter)RoundTrip(new NetworkPrinter("printer.local", 9100) { IPAddress = null });
			Assert.Equal("printer.local", dns.DnsName);

			var ip = (InstalledPrinter)RoundTrip(new InstalledPrinter("Zebra", true, "Tray 2", null));
			Assert.Equal("Zebra", ip.PrinterName);
			Assert.True(ip.PrintToDefaultIfNotFound);
			Assert.Equal("Tray 2", ip.TrayName);
			// A null paper name may come back as null or empty; either passes.
			Assert.True(string.IsNullOrEmpty(ip.PaperName));
		}
	}
}
