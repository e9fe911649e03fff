using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Management;
using Microsoft.VisualBasic.FileIO;
using Microsoft.Win32;

namespace Valtatia.ExLabel.SDK
{
    /// <summary>
    /// Paths, text data files, the SQL connection string, the application ID kept in the
    /// registry and the hardware IDs that the licence is bound to.
    /// </summary>
    public static class GeneralMethods
    {
        private const string APP_ID_VALUE = "AppID";

        /// <summary>
        /// Full path with the separators of this system, so two spellings of one file compare
        /// equal.
        /// </summary>
        public static string NormalizePath(string strPath)
        {
            if (string.IsNullOrWhiteSpace(strPath)) return "";
            string p = strPath.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
            return Path.GetFullPath(p).TrimEnd(Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Creates the folder when it is missing.
        /// </summary>
        public static void CheckDir(string strPath)
        {
            if (!string.IsNullOrWhiteSpace(strPath) && !Directory.Exists(strPath))
                Directory.CreateDirectory(strPath);
        }

        public static string GetAppPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// The application ID under the given key of the current user's registry: null when it
        /// was never set, "-1" when the key cannot be read.
        /// </summary>
        public static string GetAppID(string strKeyPath)
        {
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(strKeyPath))
                    return key?.GetValue(APP_ID_VALUE) as string;
            }
            catch (Exception)
            {
                return "-1";
            }
        }

        public static void SetAppID(string strKeyPath, string strAppID)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(strKeyPath))
                key.SetValue(APP_ID_VALUE, strAppID);
        }

        /// <summary>
        /// Reads a delimited text file (comma, or tab when the first line has tabs and no commas)
        /// into a table. Without a header row the columns are named Field1, Field2, ...
        /// </summary>
        public static DataTable ReadTextFileToDataTable(string strFilePath, string strTableName, bool blnFirstRowIsHeader)
        {
            return ConvertCSVDataToDataTable(File.ReadAllText(strFilePath), strTableName, blnFirstRowIsHeader);
        }

        public static DataTable ConvertCSVDataToDataTable(string strData, string strTableName, bool blnFirstRowIsHeader)
        {
            var dt = new DataTable(strTableName);
            string firstLine = new StringReader(strData).ReadLine() ?? "";
            string delimiter = firstLine.Contains("\t") && !firstLine.Contains(",") ? "\t" : ",";
            using (var parser = new TextFieldParser(new StringReader(strData)))
            {
                parser.TextFieldType = FieldType.Delimited;
                parser.SetDelimiters(delimiter);
                parser.HasFieldsEnclosedInQuotes = true;
                bool first = true;
                while (!parser.EndOfData)
                {
                    string[] fields = parser.ReadFields();
                    if (fields == null) continue;
                    if (first)
                    {
                        for (int i = 0; i < fields.Length; i++)
                        {
                            string name = blnFirstRowIsHeader ? fields[i].Trim() : "Field" + (i + 1);
                            if (name.Length == 0 || dt.Columns.Contains(name)) name = "Field" + (i + 1);
                            dt.Columns.Add(name, typeof(string));
                        }
                        first = false;
                        if (blnFirstRowIsHeader) continue;
                    }
                    while (dt.Columns.Count < fields.Length) dt.Columns.Add("Field" + (dt.Columns.Count + 1), typeof(string));
                    dt.Rows.Add(fields);
                }
            }
            return dt;
        }

        public static byte[] GetImageBinary(Image objImage, ImageFormat objFormat)
        {
            using (var ms = new MemoryStream())
            {
                objImage.Save(ms, objFormat);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Deletes the file when it is there; a failure is left to the caller's log.
        /// </summary>
        public static void DeleteFile(string strFilePath)
        {
            if (File.Exists(strFilePath)) File.Delete(strFilePath);
        }

        public static string BuildConnectionString(bool blnUseWindowsAuth, string strServer, string strDatabase, string strTimeOut, string strUserName, string strPassword)
        {
            var csb = new SqlConnectionStringBuilder();
            csb.DataSource = strServer;
            csb.InitialCatalog = strDatabase;
            csb.IntegratedSecurity = blnUseWindowsAuth;
            if (!blnUseWindowsAuth)
            {
                csb.UserID = strUserName;
                csb.Password = strPassword;
            }
            if (int.TryParse(strTimeOut, out int timeout) && timeout > 0) csb.ConnectTimeout = timeout;
            return csb.ConnectionString;
        }

        private static string WmiValue(string strClass, string strProperty)
        {
            try
            {
                using (var searcher = new ManagementObjectSearcher("SELECT " + strProperty + " FROM " + strClass))
                    foreach (ManagementObject mo in searcher.Get())
                        return Convert.ToString(mo[strProperty]) ?? "";
            }
            catch (Exception)
            {
            }
            return "";
        }

        public static string ProcessorID
        {
            get { return WmiValue("Win32_Processor", "ProcessorId"); }
        }

        public static string MotherBoardID
        {
            get { return WmiValue("Win32_BaseBoard", "SerialNumber"); }
        }
    }
}
