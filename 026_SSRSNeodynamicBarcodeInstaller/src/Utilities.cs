/*
 * Locates Reporting Services and Visual Studio installations through HKEY_LOCAL_MACHINE lookups,
 * and edits their XML configuration files to add or remove the barcode control entries. Each
 * Get...Path method returns either a directory ending in a backslash or an empty string. Each one
 * swallows every exception, so a caller only has to test for empty. ManageXmlNode and
 * ManageXmlNode2 load a config file, insert or remove one element described by the XPath and
 * fragment constants at the top, and save only when something changed. SearchFile takes its
 * pattern from the static FileName field and reports its result through FileNamePath instead of a
 * parameter and a return value.
 */
namespace SSRSNeodynamicBarcodeInstaller
{
    using System;
    
    using System.Xml;
    using Microsoft.Win32;
    using System.Windows.Forms;
    using System.IO;
    using System.Diagnostics;
    using System.Reflection;

    internal class Utilities
    {
        /// <summary>
        /// XML fragment for a FullTrust code group whose membership test is a strong-name
        /// condition. Its Name attribute matches the last step of RSPreviewCodeGroupBarcodePath and
        /// RSsrvpolicyCodeGroupBarcodePath, so those paths select this element once it is inserted.
        /// That lets ManageXmlNode skip a duplicate add or find the element for removal.
        /// </summary>
        public static string RSBarcodeCodeGroup = "<CodeGroup class=\"UnionCodeGroup\" version=\"1\" PermissionSetName=\"FullTrust\" Name=\"NeodynamicBarcodeControl\" Description=\"This code group grants FullTrust to Neodynamic Barcode Professional for Reporting Services assembly.\"><IMembershipCondition class=\"StrongNameMembershipCondition\" version=\"1\"  PublicKeyBlob=\"0024000004800000940000000602000000240000525341310004000001000100AB4EE885870B9FFB1AA61F0D42494FBD581B32D8B332B314698D557F603FBCC3733E8F727FDF9F1ADEBD9AF1DA0A50E7FCF6C60725AA8BFCA478A0E7FBF1D791712594E2375CB07A0BE0F24D31829F9830D7FDC72EEA3CD5A0E39C22E347E3B1CABDE32ABA9CAF81CCF938FD730C451B86BD8DC6250078DFD88838DF4D9C73A7\"/></CodeGroup>";

        public static string RSPreviewCodeGroupBarcodePath = "/configuration/mscorlib/security/policy/PolicyLevel/CodeGroup[@class=\"FirstMatchCodeGroup\"]/CodeGroup[@class=\"FirstMatchCodeGroup\"]/CodeGroup[@Name=\"NeodynamicBarcodeControl\"]";
        public static string RSPreviewCodeGroupPath = "/configuration/mscorlib/security/policy/PolicyLevel/CodeGroup[@class=\"FirstMatchCodeGroup\"]/CodeGroup[@class=\"FirstMatchCodeGroup\"]";

        /// <summary>
        /// Designer config entries. ReportItemDesigner and ReportItems are bare element names
        /// rather than paths, which fits ManageXmlNode2. That method builds
        /// Extensions/ReportItemDesigner from the grandparent path plus the element name, and
        /// creates that element when it is missing.
        /// </summary>
        public static string RSReportDesignerBarcodeReportItemDesignerPath = "/Configuration/Extensions/ReportItemDesigner/ReportItem[@Name=\"NeodynamicBarcodeControl\"]";
        public static string RSReportDesignerExtensionsPath = "/Configuration/Extensions";
        public static string RSReportDesignerReportItemDesigner = "ReportItemDesigner";
        public static string RSReportDesignerBarcodeReportItemDesigner = "<ReportItem Name=\"NeodynamicBarcodeControl\" Type=\"Neodynamic.ReportingServices.BarcodeDesigner, Neodynamic.ReportingServices.Barcode\" />";

        public static string RSReportDesignerBarcodeReportItemPath = "/Configuration/Extensions/ReportItems/ReportItem[@Name=\"NeodynamicBarcodeControl\"]";
        public static string RSReportDesignerReportItems = "ReportItems";
        public static string RSReportDesignerBarcodeReportItem = "<ReportItem Name=\"NeodynamicBarcodeControl\" Type=\"Neodynamic.ReportingServices.BarcodeReportItem, Neodynamic.ReportingServices.Barcode\" />";

        /// <summary>
        /// Report server entries have the same shape as the designer's ReportItems set. The
        /// fragment's Name equals the predicate in the find path, so a repeated add is detected and
        /// skipped.
        /// </summary>
        public static string RSReportServerBarcodeReportItemPath = "/Configuration/Extensions/ReportItems/ReportItem[@Name=\"NeodynamicBarcodeControl\"]";
        public static string RSReportServerExtensionsPath = "/Configuration/Extensions";
        public static string RSReportServerReportItems = "ReportItems";
        public static string RSReportServerBarcodeReportItem = "<ReportItem Name=\"NeodynamicBarcodeControl\" Type=\"Neodynamic.ReportingServices.BarcodeReportItem, Neodynamic.ReportingServices.Barcode\" />";

        /// <summary>
        /// These paths have the same text as the RSPreview paths, so the single RSBarcodeCodeGroup
        /// fragment fits either policy file.
        /// </summary>
        public static string RSsrvpolicyCodeGroupBarcodePath = "/configuration/mscorlib/security/policy/PolicyLevel/CodeGroup[@class=\"FirstMatchCodeGroup\"]/CodeGroup[@class=\"FirstMatchCodeGroup\"]/CodeGroup[@Name=\"NeodynamicBarcodeControl\"]";
        public static string RSsrvpolicyCodeGroupPath = "/configuration/mscorlib/security/policy/PolicyLevel/CodeGroup[@class=\"FirstMatchCodeGroup\"]/CodeGroup[@class=\"FirstMatchCodeGroup\"]";


        internal const string RSDesignerDLL = "Microsoft.ReportingServices.Designer.dll";
        internal const string RSDesignerDLL11 = "Microsoft.ReportingServices.Designer.11.0.dll";

        /// <summary>
        /// Year numbers standing for Visual Studio releases. Several of them (2005, 2008, 2012,
        /// 2017) equal the SSRS constants below, so the two sets can't be told apart by value
        /// alone.
        /// </summary>
        internal const int VS2005 = 2005;
        internal const int VS2008 = 2008;
        internal const int VS2010 = 2010;
        internal const int VS2012 = 2012;
        internal const int VS2013 = 2013;
        internal const int VS2015 = 2015;
        internal const int VS2017 = 2017;

        /// <summary>
        /// Bare config file names. Every Get...Path method returns either empty or a directory
        /// ending in a backslash, so a name can be appended directly.
        /// </summary>
        internal const string RSsrvpolicy = "rssrvpolicy.config";
        internal const string RSreportserver = "rsreportserver.config";
        internal const string RSPreviewPolicy = "RSPreviewPolicy.config";
        internal const string RSReportDesigner = "RSReportDesigner.config";


        internal const int SSRS2005 = 2005;
        internal const int SSRS2008 = 2008;
        internal const int SSRS2012 = 2012;
        internal const int SSRS2014 = 2014;
        internal const int SSRS2016 = 2016;
        internal const int SSRS2017 = 2017;
        internal const int SSRS2019 = 2019;

        /// <summary>
        /// Search pattern handed to Directory.GetFiles by SearchFile; the wildcards * and ? are
        /// accepted there.
        /// </summary>
        public static string FileName; //File being searched...
        /// <summary>
        /// Result slot for SearchFile. It is overwritten on each match and never reset by
        /// SearchFile, so it keeps a value from an earlier search unless the caller sets it back to
        /// null first.
        /// </summary>
        public static string FileNamePath = null;
        
        /// <summary>
        /// Function uses the Microsoft.Win32.RegistryKey class to get the SQL Server 2005 Report Server
        /// </summary>  

        public static string GetSQLServer2005Path()
        {
            // Unlike the later versions, instances here are not filtered by key prefix: every
            // subkey of the SQL Server key is opened. An instance qualifies only if its
            // Setup\SQLPath contains "Reporting Services" and its Setup\Version starts with "9.",
            // and the first match wins. A missing root key makes the GetSubKeyNames call on null
            // throw, which the empty catch turns into string.Empty.
            try
            {
                Microsoft.Win32.RegistryKey Rs2005RSHKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\");

                foreach (string Key in Rs2005RSHKey.GetSubKeyNames())
                {
                    Microsoft.Win32.RegistryKey instance = Rs2005RSHKey.OpenSubKey(Key);
                    if (instance != null)
                    {
                        Microsoft.Win32.RegistryKey setup = instance.OpenSubKey(@"Setup");
                        if (setup != null)
                        {
                            string instancePath = (string)setup.GetValue("SQLPath");
                             if (instancePath != null && instancePath.Contains("Reporting Services"))

                             {
                                 // The SQLPath test alone would also accept newer Reporting
                                 // Services instances, so the Version prefix is what pins this to
                                 // 9.x. No separator is inserted: SQLPath D:\SQL\Reporting
                                 // Services\ gives D:\SQL\Reporting Services\ReportServer\.
                                 string vers = (string)setup.GetValue("Version");
                                 if (vers != null && vers.StartsWith("9."))
                                 {
                                    //instance path contains Reporting Services
                                    return instancePath + @"ReportServer\";
                                 }
                             }
                        }
                    }
                }
            }
            catch { }
	    return string.Empty;
        }
        /// <summary>
        /// Function uses the Microsoft.Win32.RegistryKey class to get the SQL Server 2008 Native Mode Report Server
        /// </summary>  
        public static string GetSQLServer2008Path()
        { 
            // Only subkeys whose names start with MSRS10 are examined. The first whose
            // Setup\SQLPath contains "Reporting Services" wins, and the result is SQLPath with
            // ReportServer\ appended. A missing root key or any registry error yields
            // string.Empty.
            try
            {
                Microsoft.Win32.RegistryKey Rs2008RSHKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\");

                foreach (string Key in Rs2008RSHKey.GetSubKeyNames())
                {
                    if (Key.StartsWith("MSRS10"))
                    {
                        Microsoft.Win32.RegistryKey instance = Rs2008RSHKey.OpenSubKey(Key);
                        if (instance != null)
                        {
                            Microsoft.Win32.RegistryKey setup = instance.OpenSubKey(@"Setup");
                            if (setup != null)
                            {
                                string instancePath = (string)setup.GetValue("SQLPath");
                                if (instancePath != null && instancePath.Contains("Reporting Services"))
                                {
                                    //instance path contains Reporting Services
                                    return instancePath + @"ReportServer\";
                                }
                            }
                        }

                    }

                }
            }
            catch { }
	    return string.Empty;
        }

        /// <summary>
        /// Same lookup as GetSQLServer2008Path with the MSRS11 prefix. For example, subkey
        /// MSRS11.SQL with SQLPath D:\SQL\Reporting Services\ returns D:\SQL\Reporting
        /// Services\ReportServer\.
        /// </summary>
        public static string GetSQLServer2012Path()
        {
            try
            {
                Microsoft.Win32.RegistryKey Rs2012RSHKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\");

                foreach (string Key in Rs2012RSHKey.GetSubKeyNames())
                {
                    if (Key.StartsWith("MSRS11"))
                    {
                        Microsoft.Win32.RegistryKey instance = Rs2012RSHKey.OpenSubKey(Key);
                        if (instance != null)
                        {
                            Microsoft.Win32.RegistryKey setup = instance.OpenSubKey(@"Setup");
                            if (setup != null)
                            {
                                string instancePath = (string)setup.GetValue("SQLPath");
                                if (instancePath != null && instancePath.Contains("Reporting Services"))
                                {
                                    //instance path contains Reporting Services
                                    return instancePath + @"ReportServer\";
                                }
                            }
                        }

                    }

                }
            }
            catch { }
	    return string.Empty;
        }

        /// <summary>
        /// Same lookup with the MSRS12 prefix. If several instances qualify, the one listed first
        /// by GetSubKeyNames is returned.
        /// </summary>
        public static string GetSQLServer2014Path()
        {
            try
            {
                Microsoft.Win32.RegistryKey Rs2014RSHKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\");

                foreach (string Key in Rs2014RSHKey.GetSubKeyNames())
                {
                    if (Key.StartsWith("MSRS12"))
                    {
                        Microsoft.Win32.RegistryKey instance = Rs2014RSHKey.OpenSubKey(Key);
                        if (instance != null)
                        {
                            Microsoft.Win32.RegistryKey setup = instance.OpenSubKey(@"Setup");
                            if (setup != null)
                            {
                                string instancePath = (string)setup.GetValue("SQLPath");
                                if (instancePath != null && instancePath.Contains("Reporting Services"))
                                {
                                    //instance path contains Reporting Services
                                    return instancePath + @"ReportServer\";
                                }
                            }
                        }

                    }

                }
            }
            catch { }
	    return string.Empty;
        }


        /// <summary>
        /// Same pattern for MSRS13 instances. The null checks on each OpenSubKey let an instance
        /// without a Setup key be skipped instead of aborting the scan.
        /// </summary>
        public static string GetSQLServer2016Path()
        {
            try
            {
                Microsoft.Win32.RegistryKey Rs2016RSHKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\");

                foreach (string Key in Rs2016RSHKey.GetSubKeyNames())
                {
                    if (Key.StartsWith("MSRS13"))
                    {
                        Microsoft.Win32.RegistryKey instance = Rs2016RSHKey.OpenSubKey(Key);
                        if (instance != null)
                        {
                            Microsoft.Win32.RegistryKey setup = instance.OpenSubKey(@"Setup");
                            if (setup != null)
                            {
                                string instancePath = (string)setup.GetValue("SQLPath");
                                if (instancePath != null && instancePath.Contains("Reporting Services"))
                                {
                                    //instance path contains Reporting Services
                                    return instancePath + @"ReportServer\";
                                }
                            }
                        }

                    }

                }
            }
            catch { }
	    return string.Empty;
        }
        /// <summary>
        /// Function uses the Microsoft.Win32.RegistryKey class to get the SQL Server 2017 Native Mode Report Server
        /// </summary>  
        public static string GetSQLServer2017Path()
        {

            // This version is identified by file version, not by registry key name. The method
            // reads RsConfigFilePath from SSRS\Setup and takes its directory. It accepts that
            // directory only when bin\Microsoft.ReportingServices.ProcessingCore.dll there has a
            // FileVersion starting with "14.".
            try
            {
                Microsoft.Win32.RegistryKey Rs2017RSHKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\SSRS\Setup");

                // Only the native SOFTWARE\Microsoft key is read here; unlike the Visual Studio
                // lookups, there is no Wow6432Node fallback.
                if (Rs2017RSHKey != null)
                {
                    string ConfigFilePath = (string)Rs2017RSHKey.GetValue("RsConfigFilePath");
                    if (ConfigFilePath != null)
                    {

                        // Adding 1 to stripCount keeps the trailing backslash:
                        // C:\RS\ReportServer\rsreportserver.config gives C:\RS\ReportServer\. With
                        // no backslash at all, LastIndexOf returns -1 and installdir becomes
                        // empty.
                        int stripCount = ConfigFilePath.LastIndexOf(@"\");
                        string installdir = ConfigFilePath.Substring(0, stripCount + 1);

                        string ProcessingCoreDll = installdir + @"bin\" + @"Microsoft.ReportingServices.ProcessingCore.dll";

                        // A null FileVersion throws here and the catch returns string.Empty. The
                        // same registry value serves 2019, so this version prefix is the only
                        // thing that separates the two.
                        if (File.Exists(ProcessingCoreDll) && FileVersionInfo.GetVersionInfo(ProcessingCoreDll).FileVersion.StartsWith("14."))
                        {
                            return installdir;

                        }
                    }

                }
            }
            catch { }

            return string.Empty;

        }

        /// <summary>
        /// Function uses the Microsoft.Win32.RegistryKey class to get the SQL Server 2019 Native Mode Report Server
        /// </summary>  
        public static string GetSQLServer2019Path()
        {

            try
            {
                // Shares the registry value and the directory derivation with
                // GetSQLServer2017Path; only the accepted FileVersion prefix differs. A file
                // version can't start with both "14." and "2019.", so at most one of the two
                // methods returns a path for a given install.
                Microsoft.Win32.RegistryKey Rs2019RSHKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\SSRS\Setup");

                if (Rs2019RSHKey != null)
                {
                    string ConfigFilePath = (string)Rs2019RSHKey.GetValue("RsConfigFilePath");
                    if (ConfigFilePath != null)
                    {

                        // Same slicing as in GetSQLServer2017Path: everything through the last
                        // backslash is kept.
                        int stripCount = ConfigFilePath.LastIndexOf(@"\");
                        string installdir = ConfigFilePath.Substring(0, stripCount + 1);

                        string ProcessingCoreDll = installdir + @"bin\" + @"Microsoft.ReportingServices.ProcessingCore.dll";

                        if (File.Exists(ProcessingCoreDll) && FileVersionInfo.GetVersionInfo(ProcessingCoreDll).FileVersion.StartsWith("2019."))
                        {
                            return installdir;

                        }
                    }

                }
            }
            catch { }

            return string.Empty;

        }

        /// <summary>
        /// Function uses the Microsoft.Win32.RegistryKey class to get the Visual Studio 2005 installation path required to install component on client
        /// </summary>  
        public static string GetVS2005InstallPath()
        {
            // Searches the SOFTWARE\Microsoft\VisualStudio key first, then its Wow6432Node copy,
            // for a subkey starting with "8.0" that has an InstallDir value. It returns InstallDir
            // plus PrivateAssemblies\ when that directory exists. A matching key without
            // InstallDir ends the current loop, so the search moves on to the next subtree.
            try
            {
                Microsoft.Win32.RegistryKey HKLMVSInstallation = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\VisualStudio\");

                foreach (string Key in HKLMVSInstallation.GetSubKeyNames())
                {
                    if (Key.StartsWith("8.0"))
                    {

                        Microsoft.Win32.RegistryKey VSKey = HKLMVSInstallation.OpenSubKey(Key);
                        // if VS is not installed then no need to check further.

                        if (VSKey.GetValue("InstallDir") == null)
                            break;

                        // InstallDir is joined without a separator: C:\VS\Common7\IDE\ gives
                        // C:\VS\Common7\IDE\PrivateAssemblies\. That directory must exist for the
                        // key to count.
                        string VSInstallLocation = VSKey.GetValue("InstallDir").ToString() + "PrivateAssemblies\\";
                        if (Directory.Exists(VSInstallLocation))
                        {

                           return VSInstallLocation;
                        }
                    }
                }

                //VS2005 on 64bits OS
                HKLMVSInstallation = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\VisualStudio\");

                // Second pass over the Wow6432Node subtree under the same rules. Where that key is
                // absent, calling GetSubKeyNames on null throws and the method falls through to
                // string.Empty.
                foreach (string Key in HKLMVSInstallation.GetSubKeyNames())
                {
                    if (Key.StartsWith("8.0"))
                    {

                        Microsoft.Win32.RegistryKey VSKey = HKLMVSInstallation.OpenSubKey(Key);
                        // if VS is not installed then no need to check further.

                        if (VSKey.GetValue("InstallDir") == null)
                            break;

                        string VSInstallLocation = VSKey.GetValue("InstallDir").ToString() + "PrivateAssemblies\\";
                        if (Directory.Exists(VSInstallLocation))
                        {

                            return VSInstallLocation;
                        }
                    }
                }
            }
            catch { }
            // If we find nothing... return an empty string.
            return string.Empty;
        }

        /// <summary>
        /// Function uses the Microsoft.Win32.RegistryKey class to get the Visual Studio 2008 installation path required to install component on client
        /// </summary>  
        public static string GetVS2008InstallPath()
        {
            // Same two-pass search as GetVS2005InstallPath with the 9.0 prefix. StartsWith is a
            // prefix test, so a key such as 9.0Exp qualifies as well. The first enumerated match
            // with an existing folder wins, unless an earlier match lacking InstallDir ends the
            // loop.
            try
            {
                Microsoft.Win32.RegistryKey HKLMVSInstallation = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\VisualStudio\");

                foreach (string Key in HKLMVSInstallation.GetSubKeyNames())
                {
                    if (Key.StartsWith("9.0"))
                    {

                        Microsoft.Win32.RegistryKey VSKey = HKLMVSInstallation.OpenSubKey(Key);
                        // if VS is not installed then no need to check further.

                        if (VSKey.GetValue("InstallDir") == null)
                            break;
                        string VSInstallLocation = VSKey.GetValue("InstallDir").ToString() + "PrivateAssemblies\\";
                        if (Directory.Exists(VSInstallLocation))
                        {
                            return VSInstallLocation;
                        }
                    }
                }

               //VS2008 on 64bits OS
                HKLMVSInstallation = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\VisualStudio\");

                 // Fallback pass over the Wow6432Node subtree, with the same prefix and folder
                 // test.
                 foreach (string Key in HKLMVSInstallation.GetSubKeyNames())
                {
                    if (Key.StartsWith("9.0"))
                    {

                        Microsoft.Win32.RegistryKey VSKey = HKLMVSInstallation.OpenSubKey(Key);
                        // if VS is not installed then no need to check further.

                        if (VSKey.GetValue("InstallDir") == null)
                            break;
                        string VSInstallLocation = VSKey.GetValue("InstallDir").ToString() + "PrivateAssemblies\\";
                        if (Directory.Exists(VSInstallLocation))
                        {
                            return VSInstallLocation;
                        }
                    }
                }
            }
            catch { }
            // If we find nothing... return an empty string.
            return string.Empty;
        }

        /// <summary>
        /// Function uses the Microsoft.Win32.RegistryKey class to get the Visual Studio 2010 installation path required to install component on client
        /// </summary>  
        public static string GetVS2010InstallPath()
        {
            // Same two-pass search keyed on the 10.0 prefix. A result is returned only if the
            // PrivateAssemblies folder exists on disk, so a leftover registry entry whose folder
            // is gone is passed over.
            try
            {
                Microsoft.Win32.RegistryKey HKLMVSInstallation = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\VisualStudio\");

                foreach (string Key in HKLMVSInstallation.GetSubKeyNames())
                {
                    if (Key.StartsWith("10.0"))
                    {

                        Microsoft.Win32.RegistryKey VSKey = HKLMVSInstallation.OpenSubKey(Key);
                        // if VS is not installed then no need to check further.

                        if (VSKey.GetValue("InstallDir") == null)
                            break;
                        string VSInstallLocation = VSKey.GetValue("InstallDir").ToString() + "PrivateAssemblies\\";
                        if (Directory.Exists(VSInstallLocation))
                        {
                            return VSInstallLocation;
                        }
                    }
                }

                //VS2010 on 64bits OS
                HKLMVSInstallation = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\VisualStudio\");

                foreach (string Key in HKLMVSInstallation.GetSubKeyNames())
                {
                    if (Key.StartsWith("10.0"))
                    {

                        Microsoft.Win32.RegistryKey VSKey = HKLMVSInstallation.OpenSubKey(Key);
                        // if VS is not installed then no need to check further.

                        if (VSKey.GetValue("InstallDir") == null)
                            break;
                        string VSInstallLocation = VSKey.GetValue("InstallDir").ToString() + "PrivateAssemblies\\";
                        if (Directory.Exists(VSInstallLocation))
                        {
                            return VSInstallLocation;
                        }
                    }
                }
            }
            catch { }
            // If we find nothing... return an empty string.
            return string.Empty;
        }

        /// <summary>
        /// Function uses the Microsoft.Win32.RegistryKey class to get the Visual Studio 2012 Installation Directory in order to install the 
        /// RSDesigner.dll in the PrivateAssemblies Directory 
        /// </summary>  
        public static string GetVS2012InstallPath()
        {
            // Prefix 11.0. Registry errors such as denied access are swallowed by the catch below,
            // so to a caller they look the same as Visual Studio being absent.
            try
            {
                Microsoft.Win32.RegistryKey HKLMVSInstallation = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\VisualStudio\");

                foreach (string Key in HKLMVSInstallation.GetSubKeyNames())
                {
                    if (Key.StartsWith("11.0"))
                    {

                        Microsoft.Win32.RegistryKey VSKey = HKLMVSInstallation.OpenSubKey(Key);
                        // if VS is not installed then no need to check further.

                        if (VSKey.GetValue("InstallDir") == null)
                            break;
                        string VSInstallLocation = VSKey.GetValue("InstallDir").ToString() + "PrivateAssemblies\\";
                        if (Directory.Exists(VSInstallLocation))
                        {
                            return VSInstallLocation;
                        }
                    }
                }

                //VS2012 on 64bits OS
                HKLMVSInstallation = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\VisualStudio\");

                foreach (string Key in HKLMVSInstallation.GetSubKeyNames())
                {
                    if (Key.StartsWith("11.0"))
                    {

                        Microsoft.Win32.RegistryKey VSKey = HKLMVSInstallation.OpenSubKey(Key);
                        // if VS is not installed then no need to check further.

                        if (VSKey.GetValue("InstallDir") == null)
                            break;
                        string VSInstallLocation = VSKey.GetValue("InstallDir").ToString() + "PrivateAssemblies\\";
                        if (Directory.Exists(VSInstallLocation))
                        {
                            return VSInstallLocation;
                        }
                    }
                }
            }
            catch { }
            // If we find nothing... return an empty string.
            return string.Empty;
        }

        /// <summary>
        /// Prefix 12.0 with the same two passes. An empty return covers both "not found in the
        /// registry" and "found but no PrivateAssemblies folder".
        /// </summary>
        public static string GetVS2013InstallPath()
        {
            try
            {
                Microsoft.Win32.RegistryKey HKLMVSInstallation = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\VisualStudio\");

                foreach (string Key in HKLMVSInstallation.GetSubKeyNames())
                {
                    if (Key.StartsWith("12.0"))
                    {

                        Microsoft.Win32.RegistryKey VSKey = HKLMVSInstallation.OpenSubKey(Key);
                        // if VS is not installed then no need to check further.

                        if (VSKey.GetValue("InstallDir") == null)
                            break;
                        string VSInstallLocation = VSKey.GetValue("InstallDir").ToString() + "PrivateAssemblies\\";
                        if (Directory.Exists(VSInstallLocation))
                        {
                            return VSInstallLocation;
                        }
                    }
                }

                 // Fallback pass over the Wow6432Node subtree.
                 HKLMVSInstallation = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\VisualStudio\");

                foreach (string Key in HKLMVSInstallation.GetSubKeyNames())
                {
                    if (Key.StartsWith("12.0"))
                    {

                        Microsoft.Win32.RegistryKey VSKey = HKLMVSInstallation.OpenSubKey(Key);
                        // if VS is not installed then no need to check further.

                        if (VSKey.GetValue("InstallDir") == null)
                            break;
                        string VSInstallLocation = VSKey.GetValue("InstallDir").ToString() + "PrivateAssemblies\\";
                        if (Directory.Exists(VSInstallLocation))
                        {
                            return VSInstallLocation;
                        }
                    }
                }
            }
            catch { }
            // If we find nothing... return an empty string.
            return string.Empty;
    
        }

        /// <summary>
        /// Prefix 14.0 matches Visual Studio registry keys. It is independent of the "14."
        /// file-version test in GetSQLServer2017Path.
        /// </summary>
        public static string GetVS2015InstallPath()
        {
            try
            {
                Microsoft.Win32.RegistryKey HKLMVSInstallation = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\VisualStudio\");

                foreach (string Key in HKLMVSInstallation.GetSubKeyNames())
                {
                    if (Key.StartsWith("14.0"))
                    {

                        Microsoft.Win32.RegistryKey VSKey = HKLMVSInstallation.OpenSubKey(Key);
                        // if VS is not installed then no need to check further.

                        if (VSKey.GetValue("InstallDir") == null)
                            break;
                        string VSInstallLocation = VSKey.GetValue("InstallDir").ToString() + "PrivateAssemblies\\";
                        if (Directory.Exists(VSInstallLocation))
                        {
                            return VSInstallLocation;
                        }
                    }
                }

                HKLMVSInstallation = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\VisualStudio\");

                foreach (string Key in HKLMVSInstallation.GetSubKeyNames())
                {
                    if (Key.StartsWith("14.0"))
                    {

                        Microsoft.Win32.RegistryKey VSKey = HKLMVSInstallation.OpenSubKey(Key);
                        // if VS is not installed then no need to check further.

                        if (VSKey.GetValue("InstallDir") == null)
                            break;
                        string VSInstallLocation = VSKey.GetValue("InstallDir").ToString() + "PrivateAssemblies\\";
                        if (Directory.Exists(VSInstallLocation))
                        {
                            return VSInstallLocation;
                        }
                    }
                }
            }
            catch { }
            // If we find nothing... return an empty string.
            return string.Empty;

        }

        /// <summary>
        /// Uses the SxS\VS7 layout instead of versioned subkeys: the 15.0 value under a VS7 key
        /// holds an install root. The target folder is tried as
        /// Common7\IDE\CommonExtensions\Microsoft\SSDTRS\ first, then ...\SSRS\. The native key is
        /// optional because of its null check. The Wow6432Node key has no such check, so if it is
        /// absent the method ends in the catch with an empty result.
        /// </summary>
        public static string GetVS2017InstallPath()
        {
            try
            {
                Microsoft.Win32.RegistryKey HKLMVSSxSInstallation = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\VisualStudio\SxS\");


                if (HKLMVSSxSInstallation != null)
                {
                    // Every VS7 key is tried in enumeration order. One without a 15.0 value ends
                    // this loop, and the search moves on to the Wow6432Node pass.
                    foreach (string Key in HKLMVSSxSInstallation.GetSubKeyNames())
                    {

                        if (Key.StartsWith("VS7"))
                        {

                            Microsoft.Win32.RegistryKey VSKey = HKLMVSSxSInstallation.OpenSubKey(Key);
                            // if VS is not installed then no need to check further.

                            if (VSKey.GetValue("15.0") == null)
                                break;
                            // No separator is inserted, so the 15.0 value needs its own trailing
                            // backslash: C:\VS\ gives
                            // C:\VS\Common7\IDE\CommonExtensions\Microsoft\SSDTRS\.
                            string VSInstallLocation = VSKey.GetValue("15.0").ToString() + "Common7\\IDE\\CommonExtensions\\Microsoft\\SSDTRS\\";
                            if (Directory.Exists(VSInstallLocation))
                            {
                                return VSInstallLocation;
                            }
                            // Checked only when the SSDTRS folder is absent, so SSDTRS wins if
                            // both folders exist.
                            VSInstallLocation = VSKey.GetValue("15.0").ToString() + "Common7\\IDE\\CommonExtensions\\Microsoft\\SSRS\\";
                            if (Directory.Exists(VSInstallLocation))
                            {
                                return VSInstallLocation;
                            }
                        }
                    }
                }

                HKLMVSSxSInstallation = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Microsoft\VisualStudio\SxS\");

                // Same two-folder check in the Wow6432Node subtree.
                foreach (string Key in HKLMVSSxSInstallation.GetSubKeyNames())
                {
                    if (Key.StartsWith("VS7"))
                    {

                        Microsoft.Win32.RegistryKey VSKey = HKLMVSSxSInstallation.OpenSubKey(Key);
                        // if VS is not installed then no need to check further.

                        if (VSKey.GetValue("15.0") == null)
                            break;
                        string VSInstallLocation = VSKey.GetValue("15.0").ToString() + "Common7\\IDE\\CommonExtensions\\Microsoft\\SSDTRS\\";
                        if (Directory.Exists(VSInstallLocation))
                        {
                            return VSInstallLocation;
                        }
                        VSInstallLocation = VSKey.GetValue("15.0").ToString() + "Common7\\IDE\\CommonExtensions\\Microsoft\\SSRS\\";
                        if (Directory.Exists(VSInstallLocation))
                        {
                            return VSInstallLocation;
                        }
                    }
                }
            }
            catch { }
            // If we find nothing... return an empty string.
            return string.Empty;

        }

        /// <summary>
        /// Function recurses the folder hierarchy to find a particular file.
        /// </summary> 
        /// 
        public static void SearchFile(string dir)
        {
            // Depth-first walk: for each subdirectory, any matching files in it are recorded in
            // FileNamePath, and then that subdirectory is searched recursively. Files directly in
            // dir itself are never matched. Because each match overwrites the field, the last one
            // visited is what remains. An access error at one level ends that level's loop but
            // keeps results already found.
            try
            {
                foreach (string sub_dir in Directory.GetDirectories(dir))
                {

                    foreach (string matchedFile in Directory.GetFiles(sub_dir, FileName))
                    {

                        FileNamePath = matchedFile;
                    }

                    // Used for a recursive search
                    SearchFile(sub_dir);
                }
            }
            // Ignore all Exceptions
            catch { }
        }



        /// <summary>
        /// This function will add or remove a node with a passed XPath. ie /Rs/Assembly
        /// if adding a node it will create it in the order that nodes are processed.
        /// </summary>
        /// <param name="fileName">File to Add/Remove node</param>
        /// <param name="xPathFindNode">Full XPath to find Node to Add/Remove</param>
        /// <param name="xPathFindParent">XPath to Add node to node found. if null will process xPathFindNode to find node</param>
        /// <param name="nodeXml">XML Fragment to add as child to parent node.</param>
        /// <param name="addNode">True = add node and its not there, False = remove node and it exisits</param>

        public static bool ManageXmlNode(bool addNode, string fileName, string xPathFindNode, string xPathFindParent, string nodeXml)
        {
            // Returns true when the file ends up in the requested state, whether or not it had to
            // be written. Returns false when the file can't be loaded or saved, the parent path
            // selects nothing, or the fragment fails to parse.
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(fileName);

                // The parent is looked up first. Without it nothing is changed and false is
                // returned, even for a removal where the node is already absent.
                XmlNode parentNode = xmlDocument.SelectSingleNode(xPathFindParent);

                if (parentNode != null)
                {
                    // The node lookup uses the full find path rather than searching under
                    // parentNode. That path must select the element the fragment produces, or
                    // repeated adds append duplicates.
                    XmlNode selectedNode = xmlDocument.SelectSingleNode(xPathFindNode);

                    if (addNode && selectedNode == null)
                    {

                        // The fragment is parsed in its own document and then imported, because a
                        // node can only be appended to the document that owns it. ImportNode with
                        // deep set to true also copies attributes and children.
                        XmlDocument fragment = new XmlDocument();
                        fragment.LoadXml(nodeXml);

                        XmlNode importNode = xmlDocument.ImportNode(fragment.DocumentElement, true);

                        parentNode.AppendChild(importNode);
                    }
                    else if (!addNode && selectedNode != null)
                    {
                        // RemoveChild requires selectedNode to be a direct child of parentNode. If
                        // the find path points elsewhere, it throws and the catch returns false.
                        parentNode.RemoveChild(selectedNode);
                    }
                    else
                    {
                        // The node is already present for an add, or already absent for a removal:
                        // report success without rewriting the file.
                        return true;
                    }

                    xmlDocument.Save(fileName);


                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// This function will add or remove 3 nodes, depending on add ieif add will add grandparent, parent then new node,
        /// or if remove  just remove selected node.
        /// </summary>
        /// <param name="fileName">File to Add/Remove node</param>
        /// <param name="xPathFindNode">Full XPath to find Node to Add/Remove</param>
        /// <param name="xPathFindGrandParent">XPath to Add grandparent node to node found. </param>
        /// <param name="parentName">Name of Parent node to create.</param>
        /// <param name="nodeXml">XML Fragment to add as child to parent node.</param>
        /// <param name="addNodes">True = add node and its not there, False = remove node and it exisits</param>

        public static bool ManageXmlNode2(bool addNodes, string fileName, string xPathFindNode, string xPathFindGrandParent, string parentName, string nodeXml)
        {
            // Handles a middle element that may be missing. The grandparent must exist, or false
            // is returned. The parent path is the grandparent path, a slash and parentName:
            // /Configuration/Extensions plus ReportItems gives
            // /Configuration/Extensions/ReportItems. Adding creates the parent when it is absent;
            // removing also deletes the parent once it has no children left.
            try
            {

                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(fileName);

                XmlNode grandparentNode = xmlDocument.SelectSingleNode(xPathFindGrandParent);

                if (grandparentNode != null)
                {
                    string xPathPath = xPathFindGrandParent + "/" + parentName;

                    XmlNode parentNode = xmlDocument.SelectSingleNode(xPathPath);

                    if (addNodes)
                    {

                        // A newly created parent is empty, so the find path is checked only when
                        // the parent already existed.
                        if (parentNode == null)
                        {
                            //create node
                            parentNode = xmlDocument.CreateElement(parentName);
                             grandparentNode.AppendChild(parentNode);
                        }
                        else 
                        {
                            //Neodynamic Barcode is already present nothing to do
                            XmlNode chNode = xmlDocument.SelectSingleNode(xPathFindNode);
                            if (chNode != null)
                                return true;
                        }

                         // Reached for a freshly created parent, or for an existing parent lacking
                         // the node. The fragment is imported and appended as in ManageXmlNode.
                         XmlDocument fragment = new XmlDocument();
                        fragment.LoadXml(nodeXml);

                        XmlNode importNode = xmlDocument.ImportNode(fragment.DocumentElement, true);

                        parentNode.AppendChild(importNode);
                        
                    }
                    else
                    { //Remove
                        //if node is not present nothing to do
                        if (parentNode == null)
                        {
                            return true;
                        }
                        // As in ManageXmlNode, the found node must be a direct child of
                        // parentNode; otherwise RemoveChild throws and false is returned.
                        XmlNode chNode = xmlDocument.SelectSingleNode(xPathFindNode);

                        if (chNode == null)
                            return true;

                            
                        parentNode.RemoveChild(chNode);

                        // Any remaining child node, comments included, keeps the parent in place.
                        if (parentNode.ChildNodes.Count == 0)
                            parentNode.ParentNode.RemoveChild(parentNode);
                        
                    } 
                    

                    // The file is saved after any add and after a removal that found the node.
                    // Paths that returned true earlier leave the file untouched.
                    xmlDocument.Save(fileName);


                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Returns the Neodynamic Barcode for Reporting Services installation folder path
        /// </summary> 
        public static string GetNeodynamicToolsFolder()
        {
            // Directory of the executing assembly's file. Path.GetDirectoryName gives it without a
            // trailing backslash, unlike the Get...Path results.
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

        }


    }
}
