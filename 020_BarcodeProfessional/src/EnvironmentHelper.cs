/// <summary>
/// Answers two environment questions. IsTargetProcess compares the current process name with a
/// resource string and returns false on any exception. GetBaseUrl joins scheme, a separator and
/// host, adding a second separator and the port only for a non-default port; the parameterless
/// overload needs a current HTTP request.
/// </summary>
internal sealed class EnvironmentHelper {
    public static bool IsTargetProcess() {
        bool result = default(bool);
        try {
            System.Diagnostics.Process process = System.Diagnostics.Process.GetCurrentProcess();
            if (process != null) {
                result = process.ProcessName == ResourceStrings.GetString(2108191679);
            }
            else {
                result = false;
            }
        }
        catch {
            result = false;
        }
        return result;
    }
    public static string GetBaseUrl() {
        return GetBaseUrl(System.Web.HttpContext.Current.Request.Url);
    }
    public static string GetBaseUrl(System.Uri uri) {
        string url = uri.Scheme + ResourceStrings.GetString(2108191628) + uri.Host;
        if (!uri.IsDefaultPort) {
            int port = uri.Port;
            url = url + ResourceStrings.GetString(2108191638) + port.ToString();
        }
        return url;
    }
}
