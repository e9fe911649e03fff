/*
 * Serves as the program's entry point. It either shows the command-line help, runs as the print
 * service when "-srv" is given, or runs the desktop application. The desktop path first does an
 * optional one-shot print described by the parsed arguments, then, unless told not to, opens a
 * single-instance label editor in multi-tab or single-form mode. A later launch does not open a
 * second window; its arguments are reparsed into the shared m_Params and handed to the running
 * form.
 */
using System;
using System.Data;
using Microsoft.VisualBasic.CompilerServices;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win;
using Valtatia.Logging;
using System.Runtime.CompilerServices;
using System.IO.MemoryMappedFiles;
using System.Threading;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.MyServices.Internal;
using Valtatia.Licensing;
using Microsoft.VisualBasic.ApplicationServices;
using Valtatia.ExLabel.My;
using System.Linq;

namespace Valtatia.ExLabel
{
	[StandardModule]
	internal sealed class mdlMain
	{
		public static MemoryMappedFile SharedMemory;
		/// <summary>
		/// Parsed arguments shared by all methods here. DetectFormArgs replaces them on startup and
		/// again for each later launch.
		/// </summary>
		private static CommandLineParams m_Params;
		private static object m_lockObject = RuntimeHelpers.GetObjectValue(new object());

		private static void DetectFormArgs(string[] strArgs)
		{
			m_Params = new CommandLineParams(strArgs);
		}

		private static void LoadThermalLabelLicense()
		{
			Neodynamic.SDK.Printing.ThermalLabel.LicenseOwner = "YOUR_LICENSE_OWNER";
			Neodynamic.SDK.Printing.ThermalLabel.LicenseKey = "YOUR_LICENSE_KEY";
		}

		/// <summary>
		/// Pumps pending window messages before and after blocking the thread. A value beyond int
		/// range makes the checked cast throw, and a negative value other than -1 makes Sleep
		/// throw; the catch swallows both, so the call just returns.
		/// </summary>
		private static void DelaymSeconds(long lngmSeconds)
		{
			try
			{
				Application.DoEvents();
				Thread.Sleep(checked((int)lngmSeconds));
				Application.DoEvents();
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Returns an empty string for a null object or any state other than the three handled.
		/// </summary>
		public static string GetLicenseState(Valtatia.Licensing.Licensing objLicensing)
		{
			string text = "";
			if (objLicensing != null)
			{
				switch (objLicensing.LicenseState)
				{
					case LicenseStatus.TrialMode:
						{
							text = "Trial Mode";
							break;
						}
					case LicenseStatus.Licensed:
						{
							string licensedTo = objLicensing.LicensedTo;
							text = "Licensed to " + licensedTo;
							break;
						}
					case LicenseStatus.Expired:
						{
							text = "License Expired";
							break;
						}
					default:
						{
							text = "";
							break;
						}
				}
			}
			return text;
		}

		[STAThread()]
		public static void Main(string[] args)
		{
			// The license is set before any branch runs, so the service, the one-shot print and
			// the editor all start with it in place.
			LoadThermalLabelLicense();
			DetectFormArgs(args);
			if (m_Params.ShowHelp)
			{
				string msg = "Automated Printing: \"-p\" OR \"/p\" " + "\r\n" + "Label FileName: \"-f\" OR \"/f\" OR \"-af\" OR \"/af\" " + "\r\n" + "CSV DataSource FileName: \"-d\" OR \"/d\" " + "\r\n" + "Printer Name: \"-prn\" OR \"/prn\" " + "\r\n" + "How many Label Copies: \"-c\" OR \"/c\"";
				// After the help box Main returns without printing or opening any window.
				Interaction.MsgBox(msg);
			}
			else
			{
                // The "-srv" flag is read from the raw arguments, not from m_Params.
                // ServiceBase.Run blocks until the service stops.
                if (MyProject.Application.CommandLineArgs.Contains("-srv")) ServiceMain();
				else
				{
					ApplicationMain(args);
				}
			}
		}

		public static void ApplicationMain2(string[] args)
        {

        }

		public static void ApplicationMain(string[] args)
		{
			try
			{
				string strBarTendarFile = m_Params.LabelFile;
				if ((m_Params.PrintLabel) & (strBarTendarFile.Length > 0))
				{
					using (SDK.ExLabelPrinting objLabelPrinting = new SDK.ExLabelPrinting())
					{
						objLabelPrinting.ExLabelFilePath = strBarTendarFile;

						if (m_Params.DataSourceTextFile.Length > 0) objLabelPrinting.DataTextFilePath = m_Params.DataSourceTextFile;

						if (m_Params.PrinterName.Length > 0) objLabelPrinting.PrinterName = m_Params.PrinterName;

						// A copy count of 0 is treated as 1 and written back into m_Params.
						if (m_Params.Copies == 0) m_Params.Copies = 1;

						objLabelPrinting.NumberOfCopies = m_Params.Copies;

						// In clipboard mode the clipboard text is parsed as CSV data. Empty text
						// prints nothing, and the clipboard is cleared either way.
						if (m_Params.DataSourceClipboard)
						{
							string strData = Clipboard.GetText();

							if (strData.Length > 0)
                            {
								DataTable dtData = SDK.GeneralMethods.ConvertCSVDataToDataTable(strData, "Data", true);
								objLabelPrinting.PrintLabel(dtData, "");
                            }
							Clipboard.Clear();
						}
						else
						{
							objLabelPrinting.PrintLabel(null, "");
						}
						objLabelPrinting.Dispose();
					}
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				// A failed print writes its message to standard error and sets exit code 1. The
				// editor still opens afterwards unless NoUI is set.
				Console.Error.WriteLine(ex2.Message);
				Environment.ExitCode = 1;
				ProjectData.ClearProjectError();
			}
			// With NoUI the process ends after the command-line print.
			if (!m_Params.NoUI)
			{
				mdlDeclaration.g_lstPendingOpenFiles = new List<string>();

				if (MyAppSettingsModule.g_AppSettings.MultiTabMode)
                {
					using (frmMain objMain = new frmMain(null))
					{
						if (!m_Params.NoSplash) objMain.MySplashScreen = new frmSplashScreen();

						if ((m_Params.LabelFile != null)) objMain.CommandLineParams = m_Params;

						// XP Visual style
						Application.EnableVisualStyles();
						// Blocks until the main form closes. Later launches reach
						// NewInstanceHandler instead.
						SingleInstanceApplication.Run(objMain, NewInstanceHandler);
					}
				}
				else
				{
					using (frmLabelEditorSingle objMain = new frmLabelEditorSingle(null))
					{
						// Show SplashScreen
						if (!m_Params.NoSplash) objMain.MySplashScreen = new frmSplashScreen();

						if ((m_Params.LabelFile != null)) objMain.CommandLineParams = m_Params;

						// XP Visual style
						Application.EnableVisualStyles();
						SingleInstanceApplication.Run(objMain, NewInstanceHandler);
					}
				}
			}
		}

		public static void ServiceMain()
		{
            System.ServiceProcess.ServiceBase.Run(new PrintService());
        }

		#region Single-Instance
		public class SingleInstanceApplication : WindowsFormsApplicationBase
		{
			/// <summary>
			/// Setting IsSingleInstance makes a second launch pass its arguments to the first
			/// instance through StartupNextInstance and then exit.
			/// </summary>
			private SingleInstanceApplication() => IsSingleInstance = true;

			[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
			public static void Run(Form frm, StartupNextInstanceEventHandler startupNextInsHandler)
			{
				try
				{
					var app = new SingleInstanceApplication();
					app.MainForm = frm;
					app.StartupNextInstance += startupNextInsHandler;
					app.Run(Environment.GetCommandLineArgs());
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					Exception ex2 = ex;
					string msg = ex2.Message;
					MessageBox.Show(msg, "Error");
					ProjectData.ClearProjectError();
				}
			}
		}

		/// <summary>
		/// Runs in the first instance for each later launch. It brings the window forward, reparses
		/// the new arguments and has the main form act on them. The cast assumes the main form
		/// matches the current MultiTabMode setting; otherwise InvalidCastException is shown in the
		/// error box.
		/// </summary>
		public static void NewInstanceHandler(object sender, StartupNextInstanceEventArgs e)
		{
			e.BringToForeground = true;
            try
            {
				DetectFormArgs(e.CommandLine.ToArray());
				SingleInstanceApplication app = (SingleInstanceApplication)sender;

				if (MyAppSettingsModule.g_AppSettings.MultiTabMode)
				{
					var frmMain = (frmMain)app.ApplicationContext.MainForm;
					frmMain.CommandLineParams = m_Params;
					frmMain.ProcessLabelCommandLine();
				}
				else
				{
					var frm = (frmLabelEditorSingle)app.ApplicationContext.MainForm;
					frm.CommandLineParams = m_Params;
					frm.LoadLabelData();
				}
			}
            catch (Exception ex)
            {
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				MessageBox.Show(ex2.Message, "Error");
                ProjectData.ClearProjectError();
            }			
		}

		#endregion
	}
}
