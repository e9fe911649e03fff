/*
 * Reads the registry under a hive key the caller passes in, reporting whether a subkey opens and
 * fetching a value as a string. Both methods swallow every exception: KeyExists then answers false
 * and GetStringValue returns null. They also do so when the subkey is absent, and GetStringValue
 * returns null when the named value is missing.
 */
using Microsoft.Win32;

namespace Neodynamic.WPF
{
    class RegistryUtility
    {
        public static bool KeyExists(RegistryKey hiveKey, string strSubKey)
        {
            RegistryKey rk = null;
            try
            {
                rk = hiveKey.OpenSubKey(strSubKey);
                if (rk == null)
                    return false;
                else
                    return true;
            }
            catch
            {
            }
            return false;
        }

        public static string GetStringValue(RegistryKey hiveKey, string strSubKey, string strValue)
        {
            object objRet = null;

            RegistryKey rk = null;
            try
            {
                rk = hiveKey.OpenSubKey(strSubKey);
                if (rk == null)
                    return null;

                objRet = rk.GetValue(strValue);

                if (objRet == null)
                    return null;

                rk.Close();
                hiveKey.Close();
            }
            catch
            {
                return null;
            }

            // ToString turns whatever the value holds into text, so non-string registry data also
            // comes back as a string.
            return objRet.ToString();
        }
    }
}
