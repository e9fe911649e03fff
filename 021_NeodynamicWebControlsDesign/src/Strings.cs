using System;

namespace Neodynamic.WebControls.Design
{
    /// <summary>
    /// The design assembly's string resources (save-dialog title and filter, error captions).
    /// Their .resources file is not in the part, so every lookup throws.
    /// </summary>
    internal static class Strings
    {
        internal static string GetString(string name)
        {
            throw new NotSupportedException("Design string resource '" + name + "' is not in the part.");
        }
    }
}
