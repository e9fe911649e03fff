/*
 * Loads a label file into the ThermalLabelEditor control and saves the edited design back. The
 * path constructor loads the container, stores its page size in inches and hands the label to the
 * editor. The Load handler creates an empty container if none was loaded, loads custom functions,
 * applies arrow-key steps from app settings and enables the editor. Save picks a target file,
 * rebuilds ThermalLabel from the editor while keeping the previous expressions, and writes the
 * template XML through the container.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Neodynamic.SDK.Printing;


namespace Valtatia.ExLabel
{
	public partial class frmLabelEditor
	{
		/// <summary>
		/// Chains to the parameterless constructor first, so tleEditor exists before
		/// LoadThermalLabel runs; an empty path leaves MyLabelContainer null for frmLabel_Load to
		/// replace.
		/// </summary>
		public frmLabelEditor(string strLabelFilePath) : this()

		{
			m_strLabelFilePath = strLabelFilePath;
			try
			{
				if (m_strLabelFilePath.Length > 0)
				{
					
					//Load Label
					MyLabelContainer = Valtatia.ExLabel.SDK.LabelContainer.LoadLabel(m_strLabelFilePath);
					MyLabelContainer.LabelFilePath = m_strLabelFilePath;
					
					if (MyLabelContainer != null && MyLabelContainer.ThermalLabel != null)
					{
						MyLabelContainer.PageSizeWidthInch = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.Convert(MyLabelContainer.ThermalLabel.UnitType, MyLabelContainer.ThermalLabel.Width, UnitType.Inch, 10);
						MyLabelContainer.PageSizeHeightInch = Neodynamic.Windows.ThermalLabelEditor.UnitUtils.Convert(MyLabelContainer.ThermalLabel.UnitType, MyLabelContainer.ThermalLabel.Height, UnitType.Inch, 10);
						tleEditor.LoadThermalLabel(MyLabelContainer.ThermalLabel);
					}
				}
			}
			catch(Exception ex)
			{

			}
		}

        /// <summary>
        /// Writes the editor's content into a memory stream and rewinds it to position 0 so
        /// XmlDocument.Load reads from the start.
        /// </summary>
        private XmlDocument GetThermalLabelXmlData()
		{
			
			XmlDocument xmlD = new XmlDocument();

			using (MemoryStream msD = new MemoryStream())
			{
					//save the contents in tleEditor object (Name, Item, Type)to a MemoryStream
				tleEditor.Save(msD, false);

					//make sure we're at the beggining of the MemoryStream
				msD.Position = 0;

					//load data into xml document
				xmlD.Load(msD);
			}

			
			return xmlD;
		}

		/// <summary>
		/// Joins with Environment.NewLine between items only, e.g. ["a","b"] gives "a" + NewLine +
		/// "b"; an empty list gives "".
		/// </summary>
		private string GetLabelExpressions(List<string> expressions)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i <= expressions.Count - 1; i++)
			{
				sb.Append(expressions[i]);
				if (i < expressions.Count - 1)
					sb.Append(Environment.NewLine);
			}
			return sb.ToString();
			
		}

		/// <summary>
		/// Inverse of GetLabelExpressions: clears the list, then splits on NewLine dropping empty
		/// pieces, so blank lines vanish and null or whitespace input leaves no expressions.
		/// </summary>
		private void SetLabelExpressions(ref ThermalLabel tLabel, string strExpression)
		{
			tLabel.Expressions.Clear();
			if (!string.IsNullOrWhiteSpace(strExpression))
			{
				var expressions = strExpression.Split(new string[]{Environment.NewLine}, StringSplitOptions.RemoveEmptyEntries);
				for (int i = 0; i <= expressions.Length - 1; i++)
					tLabel.Expressions.Add(expressions[i]);
			}
		}

		/// <summary>
		/// Returns false only when the dialog is cancelled; blnIsNewFilePath is set true only when
		/// the dialog supplies the path, otherwise it keeps the caller's value.
		/// </summary>
		public bool Save(ref bool blnIsNewFilePath, string strCurrentFileName, bool blnIsSaveAs)
		{
			string filename = "";
			// The stored path is reused only for a plain save whose file still exists; anything
			// else goes through the dialog, prefilled with strCurrentFileName.
			if ((!(blnIsSaveAs) && MyLabelContainer.LabelFilePath != null) && File.Exists(MyLabelContainer.LabelFilePath))
			{
				filename = MyLabelContainer.LabelFilePath;
			}
			else
			{
				using (var dlg = new SaveFileDialog())
				{
					dlg.Title = "Save Label Format";
					dlg.Filter = Conversions.ToString(m_strSaveFilter);
					dlg.FileName = strCurrentFileName;
					if (dlg.ShowDialog() == DialogResult.OK)
					{
						filename = dlg.FileName;
						blnIsNewFilePath = true;
					}
					else
					{
						return false;
					}
				}
			}

				//Get XML for tleEditor
			XmlDocument xmlLabelData = GetThermalLabelXmlData();

				//Get Label Expressions
			List<string> tempExpressions = MyLabelContainer.ThermalLabel.Expressions.ToList();

				//Get Thermal Label Object
			MyLabelContainer.ThermalLabel = tleEditor.CreateThermalLabel();


				//Format Label Expressions
			MyLabelContainer.LabelFilePath = filename;
            // A local copy is needed because a property cannot be passed by ref; it is written
            // back afterwards. The expressions re-applied here were read from the label before
            // CreateThermalLabel replaced it.
            Neodynamic.SDK.Printing.ThermalLabel tempObj = MyLabelContainer.ThermalLabel;
            SetLabelExpressions(ref tempObj, GetLabelExpressions(tempExpressions));
			MyLabelContainer.ThermalLabel = tempObj;

				//Save MyLabelContainer file
			XmlDocument xmlData = new XmlDocument();
			string strLabelData = MyLabelContainer.ThermalLabel.GetXmlTemplate(false);
			// Removes a leading UTF-8 byte order mark from the template text, so LoadXml gets text
			// starting at the XML itself.
			string str = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.UTF8.GetPreamble());
			if (strLabelData.StartsWith(str, StringComparison.Ordinal))
				strLabelData = strLabelData.Remove(0, str.Length);
			xmlData.LoadXml(strLabelData);
			MyLabelContainer.SaveLabel(filename, xmlData);

			return true;
		}

		private void frmLabel_Load(object sender, System.EventArgs e)
		{
			// Overrides the designer's None to block the cut, copy and paste shortcuts.
			tleEditor.DisableShortcuts = Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.CtrlX | Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.CtrlC | Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.CtrlV;
			if (MyLabelContainer == null)
				MyLabelContainer = new SDK.LabelContainer();
			
			//Load Header Custom Function
			var hcf = new SDK.LabelCustomFunction(MyLabelContainer);
			// Custom functions are loaded into the container before the editor is enabled.
			hcf.LoadCustomFunctions();
			
			tleEditor.ArrowKeysShortStep = MyAppSettingsModule.g_AppSettings.ArrowKeysShortStep;
			tleEditor.ArrowKeysLargeStep = MyAppSettingsModule.g_AppSettings.ArrowKeysLargeStep;

			tleEditor.EnableEditor();
			
			this.ActiveControl = tleEditor;

		}
	}
}
