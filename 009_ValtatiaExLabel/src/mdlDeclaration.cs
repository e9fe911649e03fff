/*
 * Holds constants and static state shared across the application: prefixes and bracketed
 * indicators for label data sources, licensing and key strings, and global fields for copied
 * items, pending files, the updater and the licence file. The static constructor runs before the
 * class is first used and fills the path fields. The two lists are not created there, so they stay
 * null until other code assigns them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Neodynamic.SDK.Printing;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinToolbars;

namespace Valtatia.ExLabel
{
    static class mdlDeclaration
    {
        //=======================================================================================================================
        //variable and object declaration for Function-wide use
        //=======================================================================================================================
        public const string CUSTOM_FUNCTION_TERMINATOR = "CF_";
        public const string DATASOURCE_CUSTOM_FUNCTION = "Function: ";
        public const string DATASOURCE_FIELD = "Field: ";
        public const string DATASOURCE_AI_CODE = "AI Code: ";
        public const string DATASOURCE_CLOCK = "Clock";
        public const string DATASOURCE_FIELD_INDICATOR = "[DataFields!";
        public const string DATASOURCE_AI_INDICATOR = "[AICodes!";
        public const string THERMALLABEL_LICENSEOWNER = "Valtatia PTY LTD-Ultimate Edition-OEM Developer License";
        public const string THERMALLABEL_LICENSEKEY = "YOUR_THERMALLABEL_LICENSE_KEY";
        public const string THERMALLABELEDITOR_LICENSEOWNER = "Valtatia PTY LTD-OEM Developer License";
        public const string THERMALLABELEDITOR_LICENSEKEY = "YOUR_THERMALLABELEDITOR_LICENSE_KEY";
        public const string PRODUCT_ID = "YOUR_PRODUCT_ID";
        public const string EXTRA_INFO = "My extra info";
        /// <summary>
        /// The key is built only from literals, so it is still a compile-time constant; each "\r" +
        /// "\n" pair puts a Windows line ending between the PEM header, body lines and footer.
        /// </summary>
        public const string PUBLIC_KEY = "-----BEGIN RSA PUBLIC KEY-----" + "\r" + "\n" + "MIICCQKCAgDUzBL+LjQOK45XBy22vU9hH8ERroqBMDxMwyKhULWYQtGKUrzHBrpE" +
                "\r" + "\n" + "5tC5b98f7jEYqTkSTqdCX5/6asul2YOS+Nhj1iIaxOEqjjdRkIPiflENXLOxlg84" +
                "\r" + "\n" + "+H5/Oy+9Ye7SRVnRZrZt2Xdln2LwbFbHMC2TaVyHxykjJb8NyhP/mC83xHpg45pO" +
                "\r" + "\n" + "O2SOZYQHUEBW7pRIKtk4BLtq/GL7zHjmI/kSqceSedGPgh4kZTXG5+g+PhMJXyOO" +
                "\r" + "\n" + "A3lgSYEBxJNOX1qDuqjgts3PLBNjNWbfPsUsQ+YuHIPr0fXAl839DoyAoSrBNmeI" +
                "\r" + "\n" + "0yMEOD5fQ4h2dQZkOKrUmKe5PMTxSf9kK2iP/d7wx6sJHKmnaJnzQduDJzCKGH8g" +
                "\r" + "\n" + "EfieN+ke9+k0N27dd7zwTAIgI7DDb/Oe3E14VGa/1nR6tSrXoQUOjcQGqg5JrDvG" +
                "\r" + "\n" + "++XmnAplvBLFgti9zJdvf58yhDVS0bOe5mertJBV95Thf/teLMY5bBjbNrhCIk9G" +
                "\r" + "\n" + "Q5HoAgMUpHMfTeUvh/it3RtErctyYIERSCRmS/J64mp6flLie+fR0cJfnyZmBNlh" +
                "\r" + "\n" + "VCnhkdNipMiyGR23kAPTINABFduYWwpRNzxDneRJoGKDHJj0z6NsMI/gHHQAr1h1" +
                "\r" + "\n" + "u9T+xkosk1SElmUKMTi6kGYPCHpA9gOZvkCiofiMkatyW+KTKknoPQIDAQAB" +
                "\r" + "\n" + "-----END RSA PUBLIC KEY-----";
        /// <summary>
        /// Copied label items are stored together with the tab they came from
        /// (g_tabCopiedItemFrom), which starts as null meaning no copy source.
        /// </summary>
        public static List<Item> g_lstCopiedItem;
        public static List<string> g_lstPendingOpenFiles;
        public static string g_strUpdaterModulePath;
        public static bool g_blnUpdateAvailale;
        public static string g_strLicenceFile;
        public static MdiTab g_tabCopiedItemFrom;

        //=======================================================================================================================
        //variable and object definition and instantiation
        //=======================================================================================================================
        static mdlDeclaration()
        {
            // Application.StartupPath is the folder of the running executable, so the updater is
            // looked for beside it.
            g_strUpdaterModulePath = Path.Combine(Application.StartupPath, "updater.exe");
            // Starts false and remains so until other code sets it.
            g_blnUpdateAvailale = false;
            // CommonApplicationData is a machine-wide folder shared by all users, so every account
            // on the computer reads and writes the same licence file; the backslash-separated
            // subpath is appended as one piece by Path.Combine.
            g_strLicenceFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Valtatia\\ExLabel\\libSys.dat");
            g_tabCopiedItemFrom = null;
        }
    }
}
