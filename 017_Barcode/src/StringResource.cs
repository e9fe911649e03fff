/*
 * Holds a lazily created ResourceManager for a named resource set in this assembly, plus a
 * settable culture. Nothing here applies that culture to lookups; it is only stored and returned.
 */
namespace Neodynamic.SDK.Barcode;
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
internal sealed class StringResource
{
        // A strongly-typed resource class, for looking up localized strings, etc.
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Null until SetResourceCulture is called.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal StringResource()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager GetResourceManager()
        {
                // The manager is built on the first request, and the same cached instance is
                // returned after that.
                if ((resourceMan == null))
                {
                    // The base name must match the embedded resource name, or lookups through this
                    // manager throw MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Neodynamic.SDK.barcodebuilder.StringResource", typeof(StringResource).Assembly);
                    resourceMan = temp;
                }

                return resourceMan;
        }

        internal static global::System.Globalization.CultureInfo GetResourceCulture()
        {
                return resourceCulture;
        }

        internal static void SetResourceCulture(global::System.Globalization.CultureInfo culture)
        {
                resourceCulture = culture;
        }
    }
