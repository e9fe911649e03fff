/*
 * Keeps the label editor form in step with its toolbar, its command line and its saved window
 * settings. The alignment helpers light up one of four "Text Align" toolbar buttons from a text or
 * barcode item's alignment, and can write a chosen alignment back onto that item. LoadLabelData
 * applies the shared CommandLineParams: it may hide the form, load a label file, print under a
 * license check and reload the editor; SecondInstance rebuilds those parameters from a copied-data
 * window message and runs LoadLabelData again. The remaining helpers convert editor content to
 * XML, turn the label's expression list into text and back, restore window state and size, and
 * advance the splash screen's progress bar.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Neodynamic.SDK.Printing;
using Neodynamic.Windows.Forms.ThermalLabelEditor;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTabbedMdi;
using Valtatia.Logging;
using Valtatia.Licensing;

namespace Valtatia.ExLabel
{
    public partial class frmLabelEditorSingle : Form
    {
        /// <summary>
        /// Only adds a highlight and never clears one, so the caller must reset the buttons first
        /// (SetTextAlignment does this) or an old highlight stays lit. The exact-type test means
        /// any other boxed value, or a subtype, matches neither branch and nothing changes. Barcode
        /// alignments map by their horizontal part, e.g. AboveRight lights "Text Align Right". The
        /// ref argument is only read here.
        /// </summary>
        private void GetTextAlignment(ref object objItemTextAlignment)
        {
            if (ReferenceEquals(objItemTextAlignment.GetType(), typeof(TextAlignment)))
            {
                object e = objItemTextAlignment;
                // Late-bound VB comparison of the boxed enum with each constant, with text
                // comparison set to false.
                if (Operators.ConditionalCompareObjectEqual(e, TextAlignment.Left, false))
                {
                    tbmMain.Tools["Text Align Left"].SharedProps.AppearancesLarge.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                    tbmMain.Tools["Text Align Left"].SharedProps.AppearancesSmall.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                }
                else if (Operators.ConditionalCompareObjectEqual(e, TextAlignment.Center, false))
                {
                    tbmMain.Tools["Text Align Center"].SharedProps.AppearancesLarge.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                    tbmMain.Tools["Text Align Center"].SharedProps.AppearancesSmall.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                }
                else if (Operators.ConditionalCompareObjectEqual(e, TextAlignment.Right, false))
                {
                    tbmMain.Tools["Text Align Right"].SharedProps.AppearancesLarge.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                    tbmMain.Tools["Text Align Right"].SharedProps.AppearancesSmall.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                }
                else if (Operators.ConditionalCompareObjectEqual(e, TextAlignment.Justify, false))
                {
                    tbmMain.Tools["Text Align Justify"].SharedProps.AppearancesLarge.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                    tbmMain.Tools["Text Align Justify"].SharedProps.AppearancesSmall.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                }
            }
            else if (ReferenceEquals(objItemTextAlignment.GetType(), typeof(BarcodeTextAlignment)))
            {
                object e = objItemTextAlignment;
                if (Operators.ConditionalCompareObjectEqual(e, BarcodeTextAlignment.AboveLeft, false))
                {
                    tbmMain.Tools["Text Align Left"].SharedProps.AppearancesLarge.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                    tbmMain.Tools["Text Align Left"].SharedProps.AppearancesSmall.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                }
                else if (Operators.ConditionalCompareObjectEqual(e, BarcodeTextAlignment.AboveCenter, false))
                {
                    tbmMain.Tools["Text Align Center"].SharedProps.AppearancesLarge.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                    tbmMain.Tools["Text Align Center"].SharedProps.AppearancesSmall.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                }
                else if (Operators.ConditionalCompareObjectEqual(e, BarcodeTextAlignment.AboveRight, false))
                {
                    tbmMain.Tools["Text Align Right"].SharedProps.AppearancesLarge.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                    tbmMain.Tools["Text Align Right"].SharedProps.AppearancesSmall.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                }
                else if (Operators.ConditionalCompareObjectEqual(e, BarcodeTextAlignment.AboveJustify, false))
                {
                    tbmMain.Tools["Text Align Justify"].SharedProps.AppearancesLarge.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                    tbmMain.Tools["Text Align Justify"].SharedProps.AppearancesSmall.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                }
            }
        }

        /// <summary>
        /// Clears all four buttons to the control colour, then lights the one for objTextAlignment
        /// and writes the matching value back through the ref argument, so the item keeps its own
        /// enum type. For example, Center on a barcode item stores
        /// BarcodeTextAlignment.AboveCenter. If the item holds neither enum type the button is
        /// still lit but the value is left as it was.
        /// </summary>
        private void SetTextAlignment(ref object objItemTextAlignment, TextAlignment objTextAlignment)
        {
            // Reset the backcolor
            tbmMain.Tools["Text Align Left"].SharedProps.AppearancesLarge.Appearance.BackColor = SystemColors.Control;
            tbmMain.Tools["Text Align Left"].SharedProps.AppearancesSmall.Appearance.BackColor = SystemColors.Control;
            tbmMain.Tools["Text Align Center"].SharedProps.AppearancesLarge.Appearance.BackColor = SystemColors.Control;
            tbmMain.Tools["Text Align Center"].SharedProps.AppearancesSmall.Appearance.BackColor = SystemColors.Control;
            tbmMain.Tools["Text Align Right"].SharedProps.AppearancesLarge.Appearance.BackColor = SystemColors.Control;
            tbmMain.Tools["Text Align Right"].SharedProps.AppearancesSmall.Appearance.BackColor = SystemColors.Control;
            tbmMain.Tools["Text Align Justify"].SharedProps.AppearancesLarge.Appearance.BackColor = SystemColors.Control;
            tbmMain.Tools["Text Align Justify"].SharedProps.AppearancesSmall.Appearance.BackColor = SystemColors.Control;

            // Only the four TextAlignment values listed here are handled; any other value leaves
            // every button cleared.
            switch (objTextAlignment)
            {
                case TextAlignment.Left:
                    tbmMain.Tools["Text Align Left"].SharedProps.AppearancesLarge.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                    tbmMain.Tools["Text Align Left"].SharedProps.AppearancesSmall.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                    if (ReferenceEquals(objItemTextAlignment.GetType(), typeof(TextAlignment))) objItemTextAlignment = TextAlignment.Left;
                    else if (ReferenceEquals(objItemTextAlignment.GetType(), typeof(BarcodeTextAlignment))) objItemTextAlignment = BarcodeTextAlignment.AboveLeft;
                    break;
                case TextAlignment.Center:
                    if (ReferenceEquals(objItemTextAlignment.GetType(), typeof(TextAlignment))) objItemTextAlignment = TextAlignment.Center;
                    else if (ReferenceEquals(objItemTextAlignment.GetType(), typeof(BarcodeTextAlignment))) objItemTextAlignment = BarcodeTextAlignment.AboveCenter;
                    tbmMain.Tools["Text Align Center"].SharedProps.AppearancesLarge.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                    tbmMain.Tools["Text Align Center"].SharedProps.AppearancesSmall.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                    break;
                case TextAlignment.Right:
                    if (ReferenceEquals(objItemTextAlignment.GetType(), typeof(TextAlignment))) objItemTextAlignment = TextAlignment.Right;
                    else if (ReferenceEquals(objItemTextAlignment.GetType(), typeof(BarcodeTextAlignment))) objItemTextAlignment = BarcodeTextAlignment.AboveRight;
                    tbmMain.Tools["Text Align Right"].SharedProps.AppearancesLarge.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                    tbmMain.Tools["Text Align Right"].SharedProps.AppearancesSmall.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                    break;
                case TextAlignment.Justify:
                    if (ReferenceEquals(objItemTextAlignment.GetType(), typeof(TextAlignment))) objItemTextAlignment = TextAlignment.Justify;
                    else if (ReferenceEquals(objItemTextAlignment.GetType(), typeof(BarcodeTextAlignment))) objItemTextAlignment = BarcodeTextAlignment.AboveJustify;
                    tbmMain.Tools["Text Align Justify"].SharedProps.AppearancesLarge.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                    tbmMain.Tools["Text Align Justify"].SharedProps.AppearancesSmall.Appearance.BackColor = ColorTranslator.FromHtml(HIGHLIGHT_COLOR_HEX);
                    break;
            }
        }

        /// <summary>
        /// Does nothing when no command-line parameters are set. It runs at startup and again each
        /// time SecondInstance replaces the parameters.
        /// </summary>
        public void LoadLabelData()
        {
            if (!(CommandLineParams is null))
            {
                bool blnLabelLoaded = false;
                bool blnReloadEditor = true;

                // Close() does not return from this method, so the rest of the steps still run on
                // the closing form.
                if (CommandLineParams.ExitApplicaion)
                    Close();

                if (CommandLineParams.SystemTrayMode)
                {
                    WindowState = FormWindowState.Minimized;
                    Hide();
                }

                // Makes sure a container exists before loading, so the later null check only fails
                // if LoadLabel clears it.
                if (m_lcLabelContainer is null)
                    m_lcLabelContainer = new SDK.LabelContainer();

                // Load the label if there is.
                if (!(CommandLineParams.LabelFile is null) && CommandLineParams.LabelFile.Trim().Length > 0)
                    blnLabelLoaded = LoadLabel(CommandLineParams.LabelFile, ref blnReloadEditor);

                if (!(m_lcLabelContainer is null))
                {
                    // Printing needs both a loaded label and the print flag. With no licensing
                    // object the label is processed with no check. With a loaded license it is
                    // processed unless the license has expired, which skips it without a message.
                    // Only an unloaded license shows the error.
                    if (blnLabelLoaded && CommandLineParams.PrintLabel)
                    {
                        if (!(m_lLicensing is null))
                        {
                            if (m_lLicensing.LicenseLoaded)
                            {
                                if (m_lLicensing.LicenseState != LicenseStatus.Expired)
                                    ProcessLabelCommandLine();
                            }
                            else
                            {
                                MessageBox.Show("Invalid License!", "ExLabel Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                        }
                        else
                        {
                            ProcessLabelCommandLine();
                        }
                    }
                }

                // Command-line loading is not counted as a user edit, so the modified flag is
                // cleared even when nothing was loaded.
                m_blnModified = false;
                if (!(m_LabelEditor is null))
                {
                    m_LabelEditor.EnableEditor();
                    // The non-short-circuit | evaluates both flags. The editor is reloaded when a
                    // label was loaded and either LoadLabel or the ReloadLabel option asked for
                    // it; Close runs first so the new label replaces the current one.
                    if (blnLabelLoaded && (blnReloadEditor | CommandLineParams.ReloadLabel))
                    {
                        m_LabelEditor.Close();
                        m_LabelEditor.LoadThermalLabel(m_lcLabelContainer.ThermalLabel);
                    }
                }
            }
        }

        /// <summary>
        /// Handles a message whose lParam points to a COPYDATASTRUCT. Its data is an ANSI Base64
        /// string that deserialises to a string array of command-line arguments.
        /// </summary>
        private void SecondInstance(ref Message m)
        {
            object objData = m.GetLParam(typeof(Win32APIs.COPYDATASTRUCT));
            // A null unmarshalled value falls back to a zeroed structure, whose byte count is 0.
            Win32APIs.COPYDATASTRUCT cdata = objData is null ? default(Win32APIs.COPYDATASTRUCT) : (Win32APIs.COPYDATASTRUCT)objData;
            int iLen = cdata.cbData;
            bool bTopMost = TopMost;
            // Setting TopMost to true and straight back to its earlier value brings the window to
            // the front without leaving it topmost.
            TopMost = true;
            TopMost = bTopMost;
            IntPtr proc = Process.GetCurrentProcess().MainWindowHandle;
            Win32APIs.FlashWindow(ref proc, true, true, 1);
            // cbData is used as the character count for the ANSI string, so one byte maps to one
            // character.
            string s = Marshal.PtrToStringAnsi(cdata.lpData, iLen);
            // Replaces the shared parameters before LoadLabelData reads them.
            CommandLineParams = new CommandLineParams((string[])SerialHelper.DeserializeFromBase64String(s));
            LoadLabelData();
        }

        /// <summary>
        /// Pumps the message queue before and after blocking, so the UI repaints around the pause.
        /// A value above int.MaxValue makes the checked cast throw; that exception, like any other
        /// here, is swallowed, so the call then returns without waiting.
        /// </summary>
        private void DelaymSeconds(long lngmSeconds)
        {
            try
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(checked((int)lngmSeconds));
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                // do nothing
            }
        }

        /// <summary>
        /// Sets the owner and key on the static license properties of the ThermalLabel printing and
        /// editor classes; both pairs are global for the process.
        /// </summary>
        private void LoadThermalLabelLicense()
        {
            ThermalLabel.LicenseOwner = "Valtatia PTY LTD-Ultimate Edition-OEM Developer License";
            ThermalLabel.LicenseKey = "YOUR-THERMALLABEL-LICENSE-KEY";
            ThermalLabelEditor.LicenseOwner = "Valtatia PTY LTD-OEM Developer License";
            ThermalLabelEditor.LicenseKey = "YOUR-THERMALLABEL-EDITOR-LICENSE-KEY";
        }

        /// <summary>
        /// Saves the editor content to memory and parses it back as XML, so the label's markup can
        /// be read without a file on disk.
        /// </summary>
        private System.Xml.XmlDocument GetThermalLabelXmlData(ThermalLabelEditor tleEditor)
        {
            System.Xml.XmlDocument xmlThermalLabelDoc = new System.Xml.XmlDocument();
            using (MemoryStream ms = new MemoryStream())
            {
                tleEditor.Save(ms, false);
                // Save leaves the stream at its end; rewinding lets Load read the document from
                // the start.
                ms.Position = 0L;
                xmlThermalLabelDoc.Load(ms);
            }

            return xmlThermalLabelDoc;
        }

        /// <summary>
        /// Joins the expressions with Environment.NewLine and adds no trailing separator. For
        /// example, ["a", "b"] gives "a" + NewLine + "b", and an empty list gives "".
        /// SetLabelExpressions splits this text back into a list.
        /// </summary>
        private string GetLabelExpressions(List<string> expressions)
        {
            int i;
            var labelExpression = new System.Text.StringBuilder();

            for (i = 0; i <= expressions.Count - 1; i++)
            {
                labelExpression.Append(expressions[i]);
                if (i < expressions.Count - 1)
                    labelExpression.Append(Environment.NewLine);
            }

            return labelExpression.ToString();
        }

        /// <summary>
        /// Always empties the label's expressions first, so null or whitespace-only text leaves the
        /// label with none.
        /// </summary>
        private void SetLabelExpressions(ref ThermalLabel tLabel, string strExpression)
        {
            // Set the expressions into the label object
            tLabel.Expressions.Clear();
            if (!string.IsNullOrWhiteSpace(strExpression))
            {
                string[] strExpressions;
                int i;
                // RemoveEmptyEntries drops blank lines such as those from doubled newlines, but
                // lines holding only spaces are kept. Splitting uses only Environment.NewLine, so
                // other line breaks stay inside an entry.
                strExpressions = strExpression.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                for (i = 0; i <= strExpressions.Length - 1; i++)
                    tLabel.Expressions.Add(strExpressions[i]);
            }
        }

        /// <summary>
        /// Saved settings count as valid only when size and location are both non-default, Y is not
        /// negative and width plus height is not negative. All four tests use the non-short-circuit
        /// &amp;.
        /// </summary>
        private void RestoreFormState()
        {
            try
            {
                if (MyAppSettingsModule.g_AppSettings.FormSize != default(Size) & MyAppSettingsModule.g_AppSettings.FormLocation != default(Point) & MyAppSettingsModule.g_AppSettings.FormLocation.Y >= 0 & MyAppSettingsModule.g_AppSettings.FormSize.Width + MyAppSettingsModule.g_AppSettings.FormSize.Height >= 0)
                {
                    // Only Maximized or Minimized is applied here; a saved Normal state leaves
                    // WindowState unchanged, and RestoreFormPosition then applies the size.
                    if (MyAppSettingsModule.g_AppSettings.FormWindowState == FormWindowState.Maximized | MyAppSettingsModule.g_AppSettings.FormWindowState == FormWindowState.Minimized) WindowState = MyAppSettingsModule.g_AppSettings.FormWindowState;
                }
                else
                {
                    // Missing or invalid settings open the form maximized.
                    WindowState = FormWindowState.Maximized;
                }
            }
            catch (Exception ex)
            {
                WindowState = FormWindowState.Maximized;
                // Clears any VB error state after the fallback to maximized.
                Information.Err().Clear();
            }
        }

        /// <summary>
        /// Uses the same validity test as RestoreFormState. The saved size is applied only for a
        /// Normal window, while a valid location is always applied. Invalid settings leave size and
        /// position unchanged.
        /// </summary>
        private void RestoreFormPosition()
        {
            try
            {
                if (MyAppSettingsModule.g_AppSettings.FormSize != default(Size) & MyAppSettingsModule.g_AppSettings.FormLocation != default(Point) & MyAppSettingsModule.g_AppSettings.FormLocation.Y >= 0 & MyAppSettingsModule.g_AppSettings.FormSize.Width + MyAppSettingsModule.g_AppSettings.FormSize.Height >= 0)
                {
                    if (MyAppSettingsModule.g_AppSettings.FormWindowState == FormWindowState.Normal) Size = MyAppSettingsModule.g_AppSettings.FormSize;
                    Location = MyAppSettingsModule.g_AppSettings.FormLocation;
                }
            }
            catch (Exception ex)
            {
                WindowState = FormWindowState.Maximized;
                Information.Err().Clear();
            }
        }

        private void ShowSplashScreenProgress(int intLoadingPercentage)
        {
            if (m_frmSplashScreen is object)
            {
                // Setting the progress bar's Value outside its Minimum and Maximum throws, and
                // nothing here catches it.
                m_frmSplashScreen.prbLoading.Value = intLoadingPercentage;
                // Lets the splash screen repaint, then waits 10 ms; DelaymSeconds pumps messages
                // again around that pause.
                Application.DoEvents();
                DelaymSeconds(10L);
            }
        }
    }
}
