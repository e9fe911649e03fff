using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Valtatia.ExLabel
{
	[DesignerGenerated()]
	public partial class frmLabelEditorSingle : System.Windows.Forms.Form
	{
	
		//Form overrides dispose to clean up the component list.
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && components != null)
				{
					components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
	
		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
	
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
	
		private System.Windows.Forms.ToolStripMenuItem _mnuCopy;
	
		private System.Windows.Forms.ToolStripMenuItem _mnuPaste;
	
		private System.Windows.Forms.ToolStripSeparator _toolStripMenuItem6;
	
		private System.Windows.Forms.ToolStripMenuItem _mnuSelectAll;
	
		private System.Windows.Forms.ToolStripMenuItem _mnuDeleteAll;
	
		private System.Windows.Forms.ToolStripMenuItem _s;
	
		private System.Windows.Forms.ToolStripMenuItem _mnuAlign;
	
		private System.Windows.Forms.ToolStripMenuItem _mnuAlignLeftEdges;
	
		private System.Windows.Forms.ToolStripMenuItem _mnuAlignRightEdges;
	
		private System.Windows.Forms.ToolStripMenuItem _mnuAlignTopEdges;
	
		private System.Windows.Forms.ToolStripMenuItem _mnuAlignBottomEdges;
	
		private System.Windows.Forms.ToolStripMenuItem _mnuArrange;
	
		private System.Windows.Forms.ToolStripMenuItem _mnuBringForward;
	
		private System.Windows.Forms.ToolStripMenuItem _mnuSendBackward;
	
		private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator5;
	
		private System.Windows.Forms.ToolStripMenuItem _mnuBringToFront;
	
		private System.Windows.Forms.ToolStripMenuItem _mnuSendToBack;
	
		private System.Windows.Forms.ToolStripMenuItem _mnuCenterInLabel;
	
		private System.Windows.Forms.ToolStripMenuItem _mnuCenterHorizontally;
	
		private System.Windows.Forms.ToolStripMenuItem _mnuCenterVertically;
	
		private System.Windows.Forms.ToolStripMenuItem _mnuSpacing;
	
		private System.Windows.Forms.ToolStripMenuItem _mnuSpaceHorizontally;
	
		private System.Windows.Forms.ToolStripMenuItem _mnuSpaceVertically;
	
		private System.Windows.Forms.ToolStripMenuItem _mnuMakeSameSize;
	
		private System.Windows.Forms.ToolStripMenuItem _mnuMakeSameSizeW;
	
		private System.Windows.Forms.ToolStripMenuItem _mnuMakeSameSizeH;
	
		private System.Windows.Forms.ToolStripMenuItem _mnuMakeSameSizeBoth;
	
		private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator6;
	
		private System.Windows.Forms.ToolStripMenuItem _mnuLockSelectedItems;
	
		private System.Windows.Forms.ToolStripMenuItem _mnuUnlockSelectedItems;
	
		private System.Windows.Forms.ToolStripMenuItem _OptionsToolStripMenuItem;
	
		private System.Windows.Forms.ToolStripMenuItem _mnuPrintServiceSetup;
	
		private System.Windows.Forms.ToolStripMenuItem _mnuHelp;
	
		private System.Windows.Forms.ToolStripMenuItem _mnuAboutExLabel;
	
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea __frmLabelEditor_Toolbars_Dock_Area_Left;
	
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager _tbmMain;
	
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea __frmLabelEditor_Toolbars_Dock_Area_Right;
	
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea __frmLabelEditor_Toolbars_Dock_Area_Bottom;
	
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea __frmLabelEditor_Toolbars_Dock_Area_Top;
	
		private System.Windows.Forms.ToolStripMenuItem _mnuPrintPreview;
	
		private Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor _tleEditor;
	
		private System.Windows.Forms.ToolStripMenuItem _ToolToolStripMenuItem;
	
		private System.Windows.Forms.ToolStripMenuItem _mnuUserPreferences;
	
		private System.Windows.Forms.ToolStripMenuItem _OpenExLabelToolStripMenuItem;
	
		private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator1;
	
		private System.Windows.Forms.ToolStripMenuItem _mnuExport;
	
		private System.Windows.Forms.ToolStripMenuItem _mnuExportToPDF;
	
		private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator2;
	
		private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator3;
	
		private System.Windows.Forms.ToolStripMenuItem _cmGroup;
	
		private System.Windows.Forms.ToolStripMenuItem _cmUngroup;
	
		private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator4;
	
		private System.Windows.Forms.ToolStripMenuItem _mnuGroupSelectedItems;
	
		private System.Windows.Forms.ToolStripMenuItem _mnuUngroupSelectedItem;
	}
	
}
