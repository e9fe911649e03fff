/*
 * Runs as a Windows service that polls a watch folder on a timer and prints each data file found
 * there through one shared ExLabelPrinting object. A file is either printed whole with the default
 * template, or read into a table and split into groups by a label-name column, a printer column or
 * both, each group printed on its own. A file whose printing throws is moved to the failed folder,
 * and any other is copied to the processed folder, before it leaves the watch folder. OnStart
 * loads the settings and starts the timer. Each tick pauses the timer, runs one pass of
 * ProceedSourceFolder and restarts it, so passes never overlap.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.ServiceProcess;
using Valtatia.Logging;
using Valtatia.ExLabel.My;
using System.Runtime.CompilerServices;
using System.IO;
using Valtatia.ExLabel.SDK;
using System.Data;

namespace Valtatia.ExLabel
{
	[DesignerGenerated()]
	public class PrintService : ServiceBase
    {
		/// <summary>
		/// Created in InitializeComponent and disposed with the service in Dispose.
		/// </summary>
		private IContainer components;

		private string m_strLogFolder;
		private string m_strLogFilePrefix;
		/// <summary>
		/// Seconds between passes; OnStart multiplies it by 1000 for the timer, so the default 1
		/// gives 1000 ms.
		/// </summary>
		private int m_intScheduleIntervalInSecond;
		private string m_strWatchFolder;
		private string m_strProcessedFolder;
		private string m_strFailedFolder;
		/// <summary>
		/// Extension without its dot; it becomes the pattern "*." + extension, so "csv" matches
		/// "*.csv".
		/// </summary>
		private string m_strDataFileExtension;
		private string m_strDefaultExLabelFilePath;
		/// <summary>
		/// False prints every file whole with the default template; true reads the file into a
		/// table and prints it group by group.
		/// </summary>
		private bool m_blnEnableDetectExLabelTemplate;
		private string m_strExLabelFolder;
		/// <summary>
		/// Name of the data column that holds each row's template name; empty turns off grouping by
		/// template.
		/// </summary>
		private string m_strExLabelDatafield;
		/// <summary>
		/// Name of the data column that holds each row's printer name; empty turns off grouping by
		/// printer.
		/// </summary>
		private string m_strPrinterDatafield;
		/// <summary>
		/// Null until LoadConfigurations runs, so a pass must not start before it.
		/// </summary>
		private SDK.ExLabelPrinting m_objExlabelPrinting;

		public PrintService() : base()
        {
			this.m_strLogFolder = "";
			this.m_strLogFilePrefix = "ExLabelPrintServiceLog";
			this.m_intScheduleIntervalInSecond = 1;
			this.m_strWatchFolder = "";
			this.m_strProcessedFolder = "";
			this.m_strFailedFolder = "";
			this.m_strDataFileExtension = "";
			this.m_strDefaultExLabelFilePath = "";
			this.m_blnEnableDetectExLabelTemplate = false;
			this.m_strExLabelFolder = "";
			this.m_strExLabelDatafield = "";
			this.m_strPrinterDatafield = "";

			this.InitializeComponent();
		}

		[DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && this.components != null)
				{
					this.components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new Container();
			this.ServiceName = "PrintService";
		}

		[AccessedThroughProperty("m_timer")]
		private System.Timers.Timer _m_timer;

		/// <summary>
		/// Assigning a timer detaches m_timer_Elapsed from the old one and attaches it to the new
		/// one, so setting this property is what wires up the tick handler. The setter locks on the
		/// service instance.
		/// </summary>
		private System.Timers.Timer m_timer
		{
			get
			{
				return this._m_timer;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				ElapsedEventHandler Method = this.m_timer_Elapsed;
				var xTimer = this._m_timer;
				if (xTimer != null)
					xTimer.Elapsed -= Method;
				this._m_timer = value;
				xTimer = this._m_timer;
				if (xTimer != null)
					xTimer.Elapsed += Method;
			}
		}

		/// <summary>
		/// A single ExLabelPrinting instance is reused for every file; its PrinterName is reset
		/// before each group, so a group with no printer of its own uses its label's printer.
		/// </summary>
		public void LoadConfigurations()
        {
			// Settings are copied into fields here, so later changes to the global settings reach
			// the service only when this runs again, as it does in OnStart.
			this.m_strLogFolder = MyAppSettingsModule.g_AppSettings.LoggingFolder;
			this.m_strWatchFolder = MyAppSettingsModule.g_AppSettings.WatchFolder;
			this.m_strProcessedFolder = MyAppSettingsModule.g_AppSettings.ProccessedFolder;
			this.m_strFailedFolder = MyAppSettingsModule.g_AppSettings.FailedFolder;
			this.m_intScheduleIntervalInSecond = MyAppSettingsModule.g_AppSettings.ScheduleIntervalInSecond;
			this.m_strDefaultExLabelFilePath = MyAppSettingsModule.g_AppSettings.DefaultExLabelFilePath;
			this.m_strDataFileExtension = MyAppSettingsModule.g_AppSettings.DataFileExtension;
			this.m_blnEnableDetectExLabelTemplate = MyAppSettingsModule.g_AppSettings.EnableDetectExLabelTemplate;
			this.m_strExLabelFolder = MyAppSettingsModule.g_AppSettings.ExLabelFolder;
			this.m_strExLabelDatafield = MyAppSettingsModule.g_AppSettings.ExLabelDatafield;
			this.m_strPrinterDatafield = MyAppSettingsModule.g_AppSettings.PrinterDatafield;

			this.m_objExlabelPrinting = new SDK.ExLabelPrinting();

			// The same three folders are checked again at the start of every pass.
			GeneralMethods.CheckDir(this.m_strWatchFolder);
            GeneralMethods.CheckDir(this.m_strProcessedFolder);
            GeneralMethods.CheckDir(this.m_strFailedFolder);
        }

        /// <summary>
        /// Runs one pass over the watch folder's top level, oldest file first. Any error outside a
        /// single file, such as a failing directory listing, is only logged, so the timer handler
        /// does not see it and the next pass tries again.
        /// </summary>
        public void ProceedSourceFolder()
        {
			try
            {
				GeneralMethods.CheckDir(this.m_strWatchFolder);
				GeneralMethods.CheckDir(this.m_strProcessedFolder);
				GeneralMethods.CheckDir(this.m_strFailedFolder);

				DirectoryInfo dirMain = new DirectoryInfo(this.m_strWatchFolder);
				// Sorting by LastWriteTime ascending prints files in the order they were written.
				IOrderedEnumerable<FileInfo> dataFiles = dirMain.GetFiles("*." + this.m_strDataFileExtension, SearchOption.TopDirectoryOnly).OrderBy(c => c.LastWriteTime);
				foreach (FileInfo objFile in dataFiles) {
					string strFileName = objFile.FullName;
					try
					{
						// Age is taken before the 200 ms pause. A file written 0.4 s ago gives
						// 0.4, is skipped and stays for a later pass. Math.Abs also skips a
						// timestamp up to 1 s in the future. The pause runs for every file,
						// skipped or not.
						TimeSpan t = DateTime.Now - objFile.LastWriteTime;
						Thread.Sleep(200);
						if (Math.Abs(t.TotalSeconds) > 1d)
						{
							if (!this.m_blnEnableDetectExLabelTemplate)
							{
								this.m_objExlabelPrinting.ExLabelFilePath = this.m_strDefaultExLabelFilePath;
								this.m_objExlabelPrinting.DataTextFilePath = strFileName;
								// Only the data file path is set here and no table is passed.
								this.m_objExlabelPrinting.PrintLabel(null, "");
                            }
							else
                            {
								DataTable dt = new DataTable();
								List<DataTable> tables = new List<DataTable>();

								dt = GeneralMethods.ReadTextFileToDataTable(strFileName, "Data", true);

								// With both columns set, rows are grouped on the pair: rows
								// (A,P1), (A,P2), (B,P1) give three tables. Field<string> throws
								// if a named column is missing, which sends the whole file to the
								// failed folder.
								if ((this.m_strExLabelDatafield.Trim().Length > 0) & (this.m_strPrinterDatafield.Trim().Length > 0))
								{
									// GroupBy keeps groups in the order their keys first appear,
									// and CopyToDataTable gives each group the source table's
									// columns.
									tables = (from row in dt.AsEnumerable()
											  group row by new { exLabelFile = row.Field<string>(this.m_strExLabelDatafield), printerName = row.Field<string>(this.m_strPrinterDatafield) } into g
											  select g.CopyToDataTable()).ToList();
								}
								else if (this.m_strExLabelDatafield.Trim().Length > 0)
                                {
									// Print Data segregated with each exlabel file.
									tables = (from row in dt.AsEnumerable()
											  group row by row.Field<string>(this.m_strExLabelDatafield) into g
											  select g.CopyToDataTable()).ToList();
								}
								else if (this.m_strPrinterDatafield.Trim().Length > 0)
                                {
									// Print Data segregated with each Printer.
									 tables = (from row in dt.AsEnumerable()
											   group row by row.Field<string>(this.m_strPrinterDatafield) into g
											   select g.CopyToDataTable()).ToList();
								}
								else
                                {
									// Print Data with default setting
									tables.Add(dt);
								}

								// Holds the last group failure. The remaining groups still print,
								// so a file can end in the failed folder after some of its groups
								// were already printed.
								Exception groupError = null;
								foreach (DataTable table in tables)
                                {
									try
									{
										this.m_objExlabelPrinting.PrinterName = "";
										// Only the ungrouped table can be empty. Then nothing
										// prints and the file still counts as processed.
										if (table.Rows.Count > 0)
										{
											string strCurExLabelFile = "";
											string strCurPrinterName = "";
											string exLabelFile = this.m_strDefaultExLabelFilePath;

											if (this.m_strExLabelDatafield.Trim().Length > 0)
											{
												// Every row in a group shares the grouped value, so
												// the first row stands for the group.
												strCurExLabelFile = table.Rows[0][this.m_strExLabelDatafield].ToString();
												// An empty or whitespace name keeps the default
												// template path.
												if (strCurExLabelFile.Trim().Length > 0) exLabelFile = this.GetExLabelTemplatePath(strCurExLabelFile);
											}

											if (this.m_strPrinterDatafield.Trim().Length > 0)
											{
												strCurPrinterName = table.Rows[0][this.m_strPrinterDatafield].ToString();
												// An empty printer name leaves PrinterName as the ""
												// set above.
												if (strCurPrinterName.Trim().Length > 0) this.m_objExlabelPrinting.PrinterName = strCurPrinterName;
											}

											this.m_objExlabelPrinting.ExLabelFilePath = exLabelFile;
											this.m_objExlabelPrinting.PrintLabel(table, "");
										}
									}
									catch (Exception ex)
									{
										Log.LogInfo("Error in printing File (partial): " + strFileName + ". " + ex.Message);
										groupError = ex;
									}
								}
								// A file with a failed group goes to the failed folder below.
								if (groupError != null) throw groupError;

                            }

							// Every group printed, so the file counts as processed. The copy
							// overwrites any existing file of the same name, and the source is
							// deleted even if the copy fails.
							string strDestFile = Path.Combine(this.m_strProcessedFolder, objFile.Name);
							try
							{
								File.Copy(strFileName, strDestFile, true);
							}
							catch (Exception ex)
                            {
								Log.LogError("Data File: " + strFileName + ". failed to move to folder " + this.m_strProcessedFolder + ". Error: " + ex.Message);
							}

							GeneralMethods.DeleteFile(strFileName);
							Log.LogInfo("Data File: " + strFileName + ". has been printed out.");
						}
					}
					catch (Exception ex)
					{
						// A failed print, or a failed group, sends the whole file to the failed
						// folder; it is deleted from the watch folder only once it is copied there.
						string strDestFile = Path.Combine(this.m_strFailedFolder, objFile.Name);
						try
						{
							// The source is deleted only after a successful copy. If the copy
							// fails, the file stays in the watch folder and is tried again on the
							// next pass.
							File.Copy(strFileName, strDestFile, true);
							GeneralMethods.DeleteFile(strFileName);
						}
						catch (Exception ex2)
						{
							Log.LogError("Data File: " + strFileName + ". failed to move to folder " + this.m_strFailedFolder + ". Error: " + ex2.Message);
						}

						Log.LogInfo("Error in printing File: " + strFileName + ". " + ex.Message);
					}
				}
			}
			catch(Exception ex)
            {
				Log.LogError("ProceedSourceFolder Error: " + ex.Message);
			}
			
		}

		/// <summary>
		/// Resolves a template name to name + ".etl" inside the label folder and throws if the
		/// result lands anywhere else. With folder C:\Labels, "Box" gives C:\Labels\Box.etl, while
		/// "..\Other\Box" gives C:\Other\Box.etl, which fails the prefix test, so that group fails.
		/// </summary>
		private string GetExLabelTemplatePath(string strLabelName)
		{
			// An empty folder setting means the process's current directory. A relative folder is
			// also resolved against it.
			string strBase = Path.GetFullPath(string.IsNullOrEmpty(this.m_strExLabelFolder) ? "." : this.m_strExLabelFolder);
			// The trailing separator stops C:\Labels2\x.etl from passing as inside C:\Labels.
			string strPrefix = strBase.EndsWith(Path.DirectorySeparatorChar.ToString()) ? strBase : strBase + Path.DirectorySeparatorChar;
			string strPath = Path.GetFullPath(Path.Combine(strBase, strLabelName + ".etl"));
			if (!strPath.StartsWith(strPrefix, StringComparison.OrdinalIgnoreCase))
				throw new InvalidOperationException("ExLabel file " + strLabelName + " is not located in folder " + this.m_strExLabelFolder + ".");
			return strPath;
		}

		/// <summary>
		/// Settings load first because the file log listener needs the log folder they supply.
		/// </summary>
		protected override void OnStart(string[] args)
        {
			this.LoadConfigurations();

			Log.AddListener(new FileLogListener(Valtatia.Logging.LogLevel.Information, m_strLogFolder, m_strLogFilePrefix));

			// The timer is created only once. A restart reuses it with the interval from the first
			// start.
			if (this.m_timer == null)
			{
				this.m_timer = new System.Timers.Timer();
				// checked makes a too-large second count throw OverflowException instead of
				// wrapping. A setting of 0 gives Interval 0, which Timer rejects with
				// ArgumentException.
				this.m_timer.Interval = checked(this.m_intScheduleIntervalInSecond * 1000);
			}
			// The first pass runs one interval after the start.
			this.m_timer.Enabled = true;

			Log.LogInfo("ExLabel File Watcher has been started.");
		}

		protected override void OnStop()
		{
			this.m_timer.Enabled = false;
			Log.LogInfo("ExLabel File Watcher has been stopped.");
		}

		private void m_timer_Elapsed(object sender, ElapsedEventArgs e)
		{
			try
			{
				// Disabled for the whole pass so a pass longer than the interval does not get a
				// second tick running beside it. The finally turns it back on even when the pass
				// throws.
				this.m_timer.Enabled = false;

				this.ProceedSourceFolder();
			}
			catch (Exception ex)
			{
				Log.LogError("m_Timer_Elapsed Error: " + ex.Message);
			}
			finally
            {
				this.m_timer.Enabled = true;
			}
		}
	}
}
