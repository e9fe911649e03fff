/*
 * Holds the application's persisted settings (window geometry and state, folder paths, data file
 * extension, field names, arrow-key steps and a schedule interval) and reads and writes them as
 * XML with XmlSerializer. The constructor supplies defaults, and LoadSettings falls back to a
 * fresh default instance whenever the file is missing or cannot be read, so loading gives defaults
 * rather than an exception. The four SaveSettings overloads differ in two ways: whether they write
 * this instance or a given one, and whether they use the shared SettingsFile path or a
 * caller-supplied path. Only the parameterless instance overload lets exceptions reach the caller.
 * Every load and save creates the target directory first if it does not exist.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;
using Valtatia.ExLabel.SDK;

namespace Valtatia.ExLabel
{
    [Serializable]
    public class AppSetting
    {
        /// <summary>
        /// Window size, location and state; XmlSerializer writes these structs through their public
        /// read/write members, such as Width/Height and X/Y.
        /// </summary>
        public System.Drawing.Size FormSize;
        public System.Drawing.Point FormLocation;
        public System.Windows.Forms.FormWindowState FormWindowState;

        public string CustomerName;
        public string CustomSQLQuery;

        /// <summary>
        /// XmlSerializer skips private fields, so these values are persisted through the public
        /// properties below; the attribute hides the fields from the debugger's variable views.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _ArrowKeysShortStep;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _ArrowKeysLargeStep;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _MultiTabMode;
        /// <summary>
        /// The Processed, Failed and Logs folders start under the application path; the other
        /// folder and field settings start empty.
        /// </summary>
        public string WatchFolder;
        public string ProccessedFolder;
        public string FailedFolder;
        public string LoggingFolder;
        public string DataFileExtension;
        public string DefaultExLabelFilePath;
        public bool EnableDetectExLabelTemplate;
        public string ExLabelFolder;
        public string ExLabelDatafield;
        public string PrinterDatafield;
        public int ScheduleIntervalInSecond;

        public double ArrowKeysShortStep
        {
            get { return _ArrowKeysShortStep; }
            set { _ArrowKeysShortStep = value; }
        }

        public double ArrowKeysLargeStep
        {
            get { return _ArrowKeysLargeStep; }
            set { _ArrowKeysLargeStep = value; }
        }

        public bool MultiTabMode
        {
            get { return _MultiTabMode; }
            set { _MultiTabMode = value; }
        }

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor and runs it before applying
        /// elements from the file, so any setting absent from the XML keeps the default set here;
        /// for example, a file with no ScheduleIntervalInSecond element loads as 5.
        /// </summary>
        public AppSetting()
        {
            CustomerName = "";
            CustomSQLQuery = "";
            ArrowKeysShortStep = 1.0;
            ArrowKeysLargeStep = 10.0;
            MultiTabMode = false;
            WatchFolder = "";
            // Built once from GeneralMethods.GetAppPath() at construction; a loaded file replaces
            // them with whatever paths it stores.
            ProccessedFolder = GeneralMethods.GetAppPath() + "\\Processed";
            FailedFolder = GeneralMethods.GetAppPath() + "\\Failed";
            LoggingFolder = GeneralMethods.GetAppPath() + "\\Logs";
            DataFileExtension = "csv";
            DefaultExLabelFilePath = "";
            EnableDetectExLabelTemplate = false;
            ExLabelFolder = "";
            ExLabelDatafield = "";
            PrinterDatafield = "";
            ScheduleIntervalInSecond = 5;
        }

        #region "Serialize/De-Serialize Settings"

        /// <summary>
        /// Writes this instance to the shared settings file. Any exception is passed on to the
        /// caller, and a failed save may leave a truncated file behind.
        /// </summary>
        public void SaveSettings()
        {
            try
            {
                FileInfo settingsInfo = new FileInfo(SettingsFile);

                if (!settingsInfo.Directory.Exists)
                {
                    settingsInfo.Directory.Create();
                }

                using (FileStream fs = new FileStream(settingsInfo.FullName, FileMode.Create))
                {
                    XmlSerializer xs = new XmlSerializer(typeof(AppSetting));

                    xs.Serialize(fs, this);
                    fs.Flush();
                    fs.Close();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same steps as the instance overload but writes objSettings, and the empty catch discards
        /// every exception, so the caller gets no signal that the save failed.
        /// </summary>
        public static void SaveSettings(AppSetting objSettings)
        {
            try
            {
                FileInfo settingsInfo = new FileInfo(SettingsFile);

                if (!settingsInfo.Directory.Exists)
                {
                    settingsInfo.Directory.Create();
                }

                using (FileStream fs = new FileStream(settingsInfo.FullName, FileMode.Create))
                {
                    XmlSerializer xs = new XmlSerializer(typeof(AppSetting));

                    xs.Serialize(fs, objSettings);
                    fs.Flush();
                    fs.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Writes this instance to strPath instead of SettingsFile, discarding any exception like
        /// the static overloads.
        /// </summary>
        public void SaveSettings(string strPath)
        {
            try
            {
                FileInfo settingsInfo = new FileInfo(strPath);

                if (!settingsInfo.Directory.Exists)
                {
                    settingsInfo.Directory.Create();
                }

                using (FileStream fs = new FileStream(settingsInfo.FullName, FileMode.Create))
                {
                    XmlSerializer xs = new XmlSerializer(typeof(AppSetting));

                    xs.Serialize(fs, this);
                    fs.Flush();
                    fs.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Writes objSettings to strPath, discarding any exception.
        /// </summary>
        public static void SaveSettings(AppSetting objSettings, string strPath)
        {
            try
            {
                FileInfo settingsInfo = new FileInfo(strPath);

                if (!settingsInfo.Directory.Exists)
                {
                    settingsInfo.Directory.Create();
                }

                using (FileStream fs = new FileStream(settingsInfo.FullName, FileMode.Create))
                {
                    XmlSerializer xs = new XmlSerializer(typeof(AppSetting));

                    xs.Serialize(fs, objSettings);
                    fs.Flush();
                    fs.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// A missing file yields defaults, and any failure while opening or deserializing, such as
        /// malformed XML, is caught and also yields defaults; the file on disk is not touched here.
        /// </summary>
        public static AppSetting LoadSettings()
        {
            AppSetting objReturn;

            try
            {
                FileInfo settingsInfo = new FileInfo(SettingsFile);

                // The settings directory is created even on load, so a first run leaves an empty
                // folder behind.
                if (!settingsInfo.Directory.Exists)
                {
                    settingsInfo.Directory.Create();
                }

                if (settingsInfo.Exists)
                {
                    using (FileStream fs = new FileStream(settingsInfo.FullName, FileMode.Open))
                    {
                        XmlSerializer xs = new XmlSerializer(typeof(AppSetting));

                        objReturn = (AppSetting)xs.Deserialize(fs);

                        fs.Close();
                    }
                }
                else
                {
                    objReturn = new AppSetting();
                }
            }
            catch (Exception)
            {
                objReturn = new AppSetting();
            }

            return objReturn;
        }

        /// <summary>
        /// Same as LoadSettings() but for a caller-supplied path; a null or invalid strPath makes
        /// FileInfo throw inside the try, so the result is defaults.
        /// </summary>
        public static AppSetting LoadSettings(string strPath)
        {
            AppSetting objReturn;

            try
            {
                FileInfo settingsInfo = new FileInfo(strPath);

                if (!settingsInfo.Directory.Exists)
                {
                    settingsInfo.Directory.Create();
                }

                if (settingsInfo.Exists)
                {
                    using (FileStream fs = new FileStream(settingsInfo.FullName, FileMode.Open))
                    {
                        XmlSerializer xs = new XmlSerializer(typeof(AppSetting));

                        objReturn = (AppSetting)xs.Deserialize(fs);

                        fs.Close();
                    }
                }
                else
                {
                    objReturn = new AppSetting();
                }
            }
            catch (Exception)
            {
                objReturn = new AppSetting();
            }

            return objReturn;
        }
        #endregion

        /// <summary>
        /// Recomputed on every access as CommonApplicationData\Valtatia\ExLabel\settings.xml, a
        /// machine-wide folder shared by all users; the embedded backslash gives a two-level
        /// subfolder.
        /// </summary>
        public static string SettingsFile
        {
            get
            {
                return System.IO.Path.Combine(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Valtatia\\ExLabel"), "settings.xml");
            }
        }
    }
}
