using System.Diagnostics;
using System.Windows.Navigation;

/// <summary>
/// Opens the target of a WPF hyperlink in the system's default browser.
/// </summary>
internal sealed class HyperlinkHelpers
{
    internal static readonly HyperlinkHelpers Instance = new HyperlinkHelpers();

    private HyperlinkHelpers()
    {
    }

    internal void OnHyperlinkNavigate(object sender, RequestNavigateEventArgs e)
    {
        Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
        e.Handled = true;
    }
}
