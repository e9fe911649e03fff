namespace Valtatia.ExLabel
{
	public partial class frmLabelEditorSingle
	{
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLabelEditorSingle));
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup UltraExplorerBarGroup1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem UltraExplorerBarItem1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance Appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem UltraExplorerBarItem2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance Appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem UltraExplorerBarItem3 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance Appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem UltraExplorerBarItem4 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance Appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem UltraExplorerBarItem5 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance Appearance25 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem UltraExplorerBarItem6 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance Appearance27 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem UltraExplorerBarItem7 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance Appearance29 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem UltraExplorerBarItem8 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance Appearance31 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem UltraExplorerBarItem9 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance Appearance33 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem UltraExplorerBarItem10 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance Appearance35 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem UltraExplorerBarItem11 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance Appearance37 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance39 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.UltraToolbar UltraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Main Toolbar");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print Preview");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Label Setup");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Database Setup");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Undo");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Redo");
			Infragistics.Win.UltraWinToolbars.UltraToolbar UltraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Objects Toolbar");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Pointer");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rectangle");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Ellipse");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Line");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolText = new Infragistics.Win.UltraWinToolbars.ButtonTool(NAME_TEXT);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolPicture = new Infragistics.Win.UltraWinToolbars.ButtonTool(NAME_PICTURE);
			Infragistics.Win.UltraWinToolbars.PopupMenuTool barcodeTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(NAME_BARCODE);
			Infragistics.Win.UltraWinToolbars.ButtonTool rfidTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(NAME_RFID);
			Infragistics.Win.UltraWinToolbars.UltraToolbar UltraToolbar3 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Text Toolbar");
			Infragistics.Win.UltraWinToolbars.FontListTool UltraToolbarsFontListTool1 = new Infragistics.Win.UltraWinToolbars.FontListTool("Font");
			Infragistics.Win.UltraWinToolbars.ComboBoxTool UltraToolbarsComboBoxTool2 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Font Size");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Text Bold");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Text Italic");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Text Underline");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Text BW");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Text Align Left");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Text Align Center");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Text Align Right");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Text Align Justify");
			Infragistics.Win.UltraWinToolbars.UltraToolbar UltraToolbar4 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("View Toolbar");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Zoom In");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Zoom Out");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Zoom 100");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Fit Label In Window");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Bring To Front");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Send To Back");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Group");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Ungroup");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Expression");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool34 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
			Infragistics.Win.Appearance Appearance_LargeImage = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool35 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open");
			Infragistics.Win.Appearance Appearance_LargeImage1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool36 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
			Infragistics.Win.Appearance Appearance_LargeImage2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool37 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
			Infragistics.Win.Appearance Appearance_LargeImage3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool38 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print Preview");
			Infragistics.Win.Appearance Appearance_LargeImage4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool39 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Label Setup");
			Infragistics.Win.Appearance Appearance_LargeImage5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage5 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool40 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Database Setup");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool41 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.Appearance Appearance_LargeImage6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage6 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool42 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.Appearance Appearance_LargeImage7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage7 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool43 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.Appearance Appearance_LargeImage8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage8 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool44 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Undo");
			Infragistics.Win.Appearance Appearance_LargeImage9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage9 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool45 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Redo");
			Infragistics.Win.Appearance Appearance_LargeImage10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage10 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool46 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Pointer");
			Infragistics.Win.Appearance Appearance_LargeImage11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage11 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool47 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rectangle");
			Infragistics.Win.Appearance Appearance_LargeImage12 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage12 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool48 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Ellipse");
			Infragistics.Win.Appearance Appearance_LargeImage13 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage13 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool49 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Line");
			Infragistics.Win.Appearance Appearance_LargeImage14 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage14 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool50 = new Infragistics.Win.UltraWinToolbars.ButtonTool(NAME_TEXT);
			Infragistics.Win.Appearance Appearance_LargeImage15 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage15 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool51 = new Infragistics.Win.UltraWinToolbars.ButtonTool(NAME_PICTURE);
			Infragistics.Win.Appearance Appearance_LargeImage16 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage16 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool52 = new Infragistics.Win.UltraWinToolbars.ButtonTool(NAME_RFID);
			Infragistics.Win.Appearance Appearance_LargeImage17 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage17 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool ButtonTool53 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(NAME_BARCODE);
			Infragistics.Win.Appearance Appearance_LargeImage18 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage18 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_LargeImage36 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage36 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool54 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EAN-13");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool55 = new Infragistics.Win.UltraWinToolbars.ButtonTool("QR Code");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool56 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Code 128");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool57 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GS1-128");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool58 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GS1 Data Matrix");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool59 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Text Italic");
			Infragistics.Win.Appearance Appearance_LargeImage19 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage19 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool60 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Text Underline");
			Infragistics.Win.Appearance Appearance_LargeImage20 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage20 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool61 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Text Align Left");
			Infragistics.Win.Appearance Appearance_LargeImage21 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage21 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool62 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Text Align Center");
			Infragistics.Win.Appearance Appearance_LargeImage22 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage22 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool63 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Text Align Right");
			Infragistics.Win.Appearance Appearance_LargeImage23 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage23 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool64 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Text Align Justify");
			Infragistics.Win.Appearance Appearance_LargeImage24 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage24 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool65 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Zoom In");
			Infragistics.Win.Appearance Appearance_LargeImage25 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage25 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool66 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Zoom Out");
			Infragistics.Win.Appearance Appearance_LargeImage26 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage26 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool67 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Zoom 100");
			Infragistics.Win.Appearance Appearance_LargeImage27 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage27 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool68 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Bring To Front");
			Infragistics.Win.Appearance Appearance_LargeImage28 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage28 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool69 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Send To Back");
			Infragistics.Win.Appearance Appearance_LargeImage29 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage29 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.FontListTool UltraToolbarsFontListTool3 = new Infragistics.Win.UltraWinToolbars.FontListTool("Font");
			Infragistics.Win.UltraWinToolbars.ComboBoxTool UltraToolbarsComboBoxTool4 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Font Size");
			Infragistics.Win.ValueList ValueList1 = new Infragistics.Win.ValueList(0);
			Infragistics.Win.ValueListItem ValueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem ValueListItem2 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem ValueListItem3 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem ValueListItem4 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem ValueListItem5 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem ValueListItem6 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem ValueListItem7 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem ValueListItem8 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem ValueListItem9 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem ValueListItem10 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem ValueListItem11 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem ValueListItem12 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem ValueListItem13 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem ValueListItem14 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem ValueListItem15 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem ValueListItem16 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool71 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EAN-13");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool72 = new Infragistics.Win.UltraWinToolbars.ButtonTool("QR Code");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool73 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Code 128");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool74 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GS1-128");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool75 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GS1 Data Matrix");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool76 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Text Bold");
			Infragistics.Win.Appearance Appearance_LargeImage30 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage30 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool77 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Text BW");
			Infragistics.Win.Appearance Appearance_LargeImage31 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage31 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool78 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Group");
			Infragistics.Win.Appearance Appearance_LargeImage32 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage32 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool79 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Ungroup");
			Infragistics.Win.Appearance Appearance_LargeImage33 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage33 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool80 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Expression");
			Infragistics.Win.Appearance Appearance_LargeImage34 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage34 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool81 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Fit Label In Window");
			Infragistics.Win.Appearance Appearance_LargeImage35 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance Appearance_SmallImage35 = new Infragistics.Win.Appearance();
			cmSelectAll = new System.Windows.Forms.ToolStripMenuItem();
			toolStripMenuItem11 = new System.Windows.Forms.ToolStripSeparator();
			cmUnlock = new System.Windows.Forms.ToolStripMenuItem();
			cmLock = new System.Windows.Forms.ToolStripMenuItem();
			toolStripMenuItem10 = new System.Windows.Forms.ToolStripSeparator();
			cmSendToBack = new System.Windows.Forms.ToolStripMenuItem();
			cmBringToFront = new System.Windows.Forms.ToolStripMenuItem();
			toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
			cmSendBackward = new System.Windows.Forms.ToolStripMenuItem();
			cmBringForward = new System.Windows.Forms.ToolStripMenuItem();
			cmArrange = new System.Windows.Forms.ToolStripMenuItem();
			toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
			cmSetPicture = new System.Windows.Forms.ToolStripMenuItem();
			cmFont = new System.Windows.Forms.ToolStripMenuItem();
			cmSep1 = new System.Windows.Forms.ToolStripSeparator();
			cmPaste = new System.Windows.Forms.ToolStripMenuItem();
			cmCopy = new System.Windows.Forms.ToolStripMenuItem();
			cmCut = new System.Windows.Forms.ToolStripMenuItem();
			cmsContext = new System.Windows.Forms.ContextMenuStrip(components);
			ToolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			cmGroup = new System.Windows.Forms.ToolStripMenuItem();
			cmUngroup = new System.Windows.Forms.ToolStripMenuItem();
			cmProperties = new System.Windows.Forms.ToolStripMenuItem();
			this.lblSelectionInfo = new System.Windows.Forms.ToolStripStatusLabel();
			this.ssStatus = new System.Windows.Forms.StatusStrip();
			this.tslMessage = new System.Windows.Forms.ToolStripStatusLabel();
			this.tslLicenseState = new System.Windows.Forms.ToolStripStatusLabel();
			this.tslProductVersion = new System.Windows.Forms.ToolStripStatusLabel();
			this.tslVersionUpToDate = new System.Windows.Forms.ToolStripStatusLabel();
			this.tslNewVersionAvailable = new System.Windows.Forms.ToolStripStatusLabel();
			this.uebAlignment = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
			this.notifyIconMain = new System.Windows.Forms.NotifyIcon(this.components);
			this.cmsSystemTray = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.OpenExLabelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.ExitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.bgwSystemCheck = new System.ComponentModel.BackgroundWorker();
			this.UltraTabbedMdiManager1 = new Infragistics.Win.UltraWinTabbedMdi.UltraTabbedMdiManager(this.components);
			this._frmLabelEditor_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.tbmMain = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this._frmLabelEditor_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._frmLabelEditor_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._frmLabelEditor_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.tleEditor = new Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor();
			this.msMenu = new DockAreaMenuStrip();
			this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuNew = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSave = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSaveAs = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuClose = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuPrint = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuPrintPreview = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuLabelSetup = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDatabaseSetup = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuExport = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuExportToPDF = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuRecentFiles = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuUndo = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuRedo = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCut = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuSelectAll = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDeleteAll = new System.Windows.Forms.ToolStripMenuItem();
			this.s = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuAlign = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuAlignLeftEdges = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuAlignRightEdges = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuAlignTopEdges = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuAlignBottomEdges = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuArrange = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuBringForward = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSendBackward = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuBringToFront = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSendToBack = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCenterInLabel = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCenterHorizontally = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCenterVertically = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSpacing = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSpaceHorizontally = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSpaceVertically = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuMakeSameSize = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuMakeSameSizeW = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuMakeSameSizeH = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuMakeSameSizeBoth = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuLockSelectedItems = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuUnlockSelectedItems = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuGroupSelectedItems = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuUngroupSelectedItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuUserPreferences = new System.Windows.Forms.ToolStripMenuItem();
			this.OptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuPrintServiceSetup = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuAboutExLabel = new System.Windows.Forms.ToolStripMenuItem();
			this.cmsContext.SuspendLayout();
			this.ssStatus.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.uebAlignment).BeginInit();
			this.cmsSystemTray.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.UltraTabbedMdiManager1).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.tbmMain).BeginInit();
			this.msMenu.SuspendLayout();
			this.SuspendLayout();
			//
			//cmSelectAll
			//
			cmSelectAll.Name = "cmSelectAll";
			cmSelectAll.Size = new System.Drawing.Size(139, 22);
			cmSelectAll.Text = "Select All";
			//
			//toolStripMenuItem11
			//
			toolStripMenuItem11.Name = "toolStripMenuItem11";
			toolStripMenuItem11.Size = new System.Drawing.Size(136, 6);
			//
			//cmUnlock
			//
			cmUnlock.Name = "cmUnlock";
			cmUnlock.Size = new System.Drawing.Size(139, 22);
			cmUnlock.Text = "Unlock";
			//
			//cmLock
			//
			cmLock.Image = (System.Drawing.Image)resources.GetObject("cmLock.Image");
			cmLock.Name = "cmLock";
			cmLock.Size = new System.Drawing.Size(139, 22);
			cmLock.Text = "Lock";
			//
			//toolStripMenuItem10
			//
			toolStripMenuItem10.Name = "toolStripMenuItem10";
			toolStripMenuItem10.Size = new System.Drawing.Size(136, 6);
			//
			//cmSendToBack
			//
			cmSendToBack.Name = "cmSendToBack";
			cmSendToBack.Size = new System.Drawing.Size(154, 22);
			cmSendToBack.Text = "Send to Back";
			//
			//cmBringToFront
			//
			cmBringToFront.Name = "cmBringToFront";
			cmBringToFront.Size = new System.Drawing.Size(154, 22);
			cmBringToFront.Text = "Bring to Front";
			//
			//toolStripMenuItem9
			//
			toolStripMenuItem9.Name = "toolStripMenuItem9";
			toolStripMenuItem9.Size = new System.Drawing.Size(151, 6);
			//
			//cmSendBackward
			//
			cmSendBackward.Name = "cmSendBackward";
			cmSendBackward.Size = new System.Drawing.Size(154, 22);
			cmSendBackward.Text = "Send Backward";
			//
			//cmBringForward
			//
			cmBringForward.Name = "cmBringForward";
			cmBringForward.Size = new System.Drawing.Size(154, 22);
			cmBringForward.Text = "Bring Forward";
			//
			//cmArrange
			//
			cmArrange.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				cmBringForward,
				cmSendBackward,
				toolStripMenuItem9,
				cmBringToFront,
				cmSendToBack
			});
			cmArrange.Name = "cmArrange";
			cmArrange.Size = new System.Drawing.Size(139, 22);
			cmArrange.Text = "Arrange";
			//
			//toolStripMenuItem8
			//
			toolStripMenuItem8.Name = "toolStripMenuItem8";
			toolStripMenuItem8.Size = new System.Drawing.Size(136, 6);
			//
			//cmSetPicture
			//
			cmSetPicture.Image = global::Valtatia.ExLabel.My.Resources.Resources.picture_filled16;
			cmSetPicture.Name = "cmSetPicture";
			cmSetPicture.Size = new System.Drawing.Size(139, 22);
			cmSetPicture.Text = "Set picture...";
			//
			//cmFont
			//
			cmFont.Name = "cmFont";
			cmFont.Size = new System.Drawing.Size(139, 22);
			cmFont.Text = "Font...";
			//
			//cmSep1
			//
			cmSep1.Name = "cmSep1";
			cmSep1.Size = new System.Drawing.Size(136, 6);
			//
			//cmPaste
			//
			cmPaste.Image = global::Valtatia.ExLabel.My.Resources.Resources.clipboard_paste16;
			cmPaste.Name = "cmPaste";
			cmPaste.Size = new System.Drawing.Size(139, 22);
			cmPaste.Text = "Paste";
			//
			//cmCopy
			//
			cmCopy.Image = global::Valtatia.ExLabel.My.Resources.Resources.clipboard_copy_text16;
			cmCopy.Name = "cmCopy";
			cmCopy.Size = new System.Drawing.Size(139, 22);
			cmCopy.Text = "Copy";
			//
			//cmCut
			//
			cmCut.Image = global::Valtatia.ExLabel.My.Resources.Resources.clipboard_cut16;
			cmCut.Name = "cmCut";
			cmCut.Size = new System.Drawing.Size(139, 22);
			cmCut.Text = "Cut";
			//
			//cmsContext
			//
			cmsContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				cmCut,
				cmCopy,
				cmPaste,
				cmSep1,
				cmFont,
				cmSetPicture,
				toolStripMenuItem8,
				cmArrange,
				toolStripMenuItem10,
				cmLock,
				cmUnlock,
				ToolStripSeparator3,
				cmGroup,
				cmUngroup,
				toolStripMenuItem11,
				cmSelectAll,
				cmProperties
			});
			cmsContext.Name = "contextMenuStrip1";
			cmsContext.Size = new System.Drawing.Size(140, 298);
			//
			//ToolStripSeparator3
			//
			ToolStripSeparator3.Name = "ToolStripSeparator3";
			ToolStripSeparator3.Size = new System.Drawing.Size(136, 6);
			//
			//cmGroup
			//
			cmGroup.Image = global::Valtatia.ExLabel.My.Resources.Resources.objects_group16;
			cmGroup.Name = "cmGroup";
			cmGroup.Size = new System.Drawing.Size(139, 22);
			cmGroup.Text = "Group";
			//
			//cmUngroup
			//
			cmUngroup.Image = global::Valtatia.ExLabel.My.Resources.Resources.objects_ungroup16;
			cmUngroup.Name = "cmUngroup";
			cmUngroup.Size = new System.Drawing.Size(139, 22);
			cmUngroup.Text = "Ungroup";
			//
			//cmProperties
			//
			cmProperties.Name = "cmProperties";
			cmProperties.Size = new System.Drawing.Size(139, 22);
			cmProperties.Text = "Properties...";
			//
			//lblSelectionInfo
			//
			this.lblSelectionInfo.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
			this.lblSelectionInfo.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
			this.lblSelectionInfo.Name = "lblSelectionInfo";
			this.lblSelectionInfo.Size = new System.Drawing.Size(43, 19);
			this.lblSelectionInfo.Text = "Status";
			this.lblSelectionInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblSelectionInfo.Visible = false;
			//
			//ssStatus
			//
			this.ssStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.lblSelectionInfo,
				this.tslMessage,
				this.tslLicenseState,
				this.tslProductVersion,
				this.tslVersionUpToDate,
				this.tslNewVersionAvailable
			});
			this.ssStatus.Location = new System.Drawing.Point(0, 671);
			this.ssStatus.Name = "ssStatus";
			this.ssStatus.Size = new System.Drawing.Size(1214, 24);
			this.ssStatus.SizingGrip = false;
			this.ssStatus.TabIndex = 0;
			this.ssStatus.Text = "statusStrip1";
			//
			//tslMessage
			//
			this.tslMessage.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
			this.tslMessage.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
			this.tslMessage.DoubleClickEnabled = true;
			this.tslMessage.Name = "tslMessage";
			this.tslMessage.Size = new System.Drawing.Size(989, 19);
			this.tslMessage.Spring = true;
			this.tslMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			//tslLicenseState
			//
			this.tslLicenseState.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
			this.tslLicenseState.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
			this.tslLicenseState.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tslLicenseState.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.tslLicenseState.Name = "tslLicenseState";
			this.tslLicenseState.Size = new System.Drawing.Size(20, 19);
			this.tslLicenseState.Text = "...";
			//
			//tslProductVersion
			//
			this.tslProductVersion.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
			this.tslProductVersion.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
			this.tslProductVersion.Name = "tslProductVersion";
			this.tslProductVersion.Size = new System.Drawing.Size(74, 19);
			this.tslProductVersion.Text = "2019.12.03.4";
			//
			//tslVersionUpToDate
			//
			this.tslVersionUpToDate.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
			this.tslVersionUpToDate.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
			this.tslVersionUpToDate.Font = new System.Drawing.Font("Segoe UI", 9f);
			this.tslVersionUpToDate.ForeColor = System.Drawing.Color.Green;
			this.tslVersionUpToDate.Name = "tslVersionUpToDate";
			this.tslVersionUpToDate.Size = new System.Drawing.Size(116, 19);
			this.tslVersionUpToDate.Text = "Exlabel is up to date";
			//
			//tslNewVersionAvailable
			//
			this.tslNewVersionAvailable.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
			this.tslNewVersionAvailable.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
			this.tslNewVersionAvailable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tslNewVersionAvailable.ForeColor = System.Drawing.Color.Blue;
			this.tslNewVersionAvailable.IsLink = true;
			this.tslNewVersionAvailable.Name = "tslNewVersionAvailable";
			this.tslNewVersionAvailable.Size = new System.Drawing.Size(127, 19);
			this.tslNewVersionAvailable.Text = "New Update Available";
			this.tslNewVersionAvailable.Visible = false;
			//
			//uebAlignment
			//
			this.uebAlignment.Dock = System.Windows.Forms.DockStyle.Right;
			this.uebAlignment.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			UltraExplorerBarItem1.Key = "Align Left Edges";
			Appearance1.Image = global::Valtatia.ExLabel.My.Resources.Resources.align_left;
			UltraExplorerBarItem1.Settings.AppearancesLarge.Appearance = Appearance1;
			UltraExplorerBarItem1.Text = "";
			UltraExplorerBarItem1.ToolTipText = "Align Left Edges";
			UltraExplorerBarItem2.Key = "Align Right Edges";
			Appearance3.Image = global::Valtatia.ExLabel.My.Resources.Resources.align_right;
			UltraExplorerBarItem2.Settings.AppearancesLarge.Appearance = Appearance3;
			UltraExplorerBarItem2.Text = "";
			UltraExplorerBarItem2.ToolTipText = "Align Right Edges";
			UltraExplorerBarItem3.Key = "Align Top Edges";
			Appearance13.Image = global::Valtatia.ExLabel.My.Resources.Resources.align_top;
			UltraExplorerBarItem3.Settings.AppearancesLarge.Appearance = Appearance13;
			UltraExplorerBarItem3.Text = "";
			UltraExplorerBarItem3.ToolTipText = "Align Top Edges";
			UltraExplorerBarItem4.Key = "Align Bottom Edges";
			Appearance15.Image = global::Valtatia.ExLabel.My.Resources.Resources.align_bottom;
			UltraExplorerBarItem4.Settings.AppearancesLarge.Appearance = Appearance15;
			UltraExplorerBarItem4.Text = "";
			UltraExplorerBarItem4.ToolTipText = "Align Bottom Edges";
			UltraExplorerBarItem5.Key = "Align Centers Horizontally";
			Appearance25.Image = global::Valtatia.ExLabel.My.Resources.Resources.align_center_vertical;
			UltraExplorerBarItem5.Settings.AppearancesLarge.Appearance = Appearance25;
			UltraExplorerBarItem5.Text = "";
			UltraExplorerBarItem5.ToolTipText = "Align Centers Horizontally";
			UltraExplorerBarItem6.Key = "Align Centers Vertically";
			Appearance27.Image = global::Valtatia.ExLabel.My.Resources.Resources.align_center;
			UltraExplorerBarItem6.Settings.AppearancesLarge.Appearance = Appearance27;
			UltraExplorerBarItem6.Text = "";
			UltraExplorerBarItem6.ToolTipText = "Align Centers Vertically";
			UltraExplorerBarItem7.Key = "Space Horizontally";
			Appearance29.Image = global::Valtatia.ExLabel.My.Resources.Resources.window_arrange_horizontal;
			UltraExplorerBarItem7.Settings.AppearancesLarge.Appearance = Appearance29;
			UltraExplorerBarItem7.Text = "";
			UltraExplorerBarItem7.ToolTipText = "Space Horizontally";
			UltraExplorerBarItem8.Key = "Space Vertically";
			Appearance31.Image = global::Valtatia.ExLabel.My.Resources.Resources.window_arrange_vertical;
			UltraExplorerBarItem8.Settings.AppearancesLarge.Appearance = Appearance31;
			UltraExplorerBarItem8.Text = "";
			UltraExplorerBarItem8.ToolTipText = "Space Vertically";
			UltraExplorerBarItem9.Key = "Make Same Size Width";
			Appearance33.Image = global::Valtatia.ExLabel.My.Resources.Resources.cell_size_width_filled;
			UltraExplorerBarItem9.Settings.AppearancesLarge.Appearance = Appearance33;
			UltraExplorerBarItem9.Text = "";
			UltraExplorerBarItem9.ToolTipText = "Make Same Size Width";
			UltraExplorerBarItem10.Key = "Make Same Size Height";
			Appearance35.Image = global::Valtatia.ExLabel.My.Resources.Resources.cell_size_height_filled;
			UltraExplorerBarItem10.Settings.AppearancesLarge.Appearance = Appearance35;
			UltraExplorerBarItem10.Text = "";
			UltraExplorerBarItem10.ToolTipText = "Make Same Size Height";
			UltraExplorerBarItem11.Key = "Make Same Size Both";
			Appearance37.Image = global::Valtatia.ExLabel.My.Resources.Resources.fullscreen_3_32;
			UltraExplorerBarItem11.Settings.AppearancesLarge.Appearance = Appearance37;
			UltraExplorerBarItem11.Text = "";
			UltraExplorerBarItem11.ToolTipText = "Make Same Size Both";
			UltraExplorerBarGroup1.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
				UltraExplorerBarItem1,
				UltraExplorerBarItem2,
				UltraExplorerBarItem3,
				UltraExplorerBarItem4,
				UltraExplorerBarItem5,
				UltraExplorerBarItem6,
				UltraExplorerBarItem7,
				UltraExplorerBarItem8,
				UltraExplorerBarItem9,
				UltraExplorerBarItem10,
				UltraExplorerBarItem11
			});
			UltraExplorerBarGroup1.Text = "";
			this.uebAlignment.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] { UltraExplorerBarGroup1 });
			this.uebAlignment.GroupSettings.HeaderVisible = Infragistics.Win.DefaultableBoolean.False;
			this.uebAlignment.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.Panel;
			Appearance39.FontData.SizeInPoints = 5f;
			this.uebAlignment.ItemSettings.AppearancesLarge.Appearance = Appearance39;
			this.uebAlignment.Location = new System.Drawing.Point(1155, 104);
			this.uebAlignment.Name = "uebAlignment";
			this.uebAlignment.Size = new System.Drawing.Size(59, 567);
			this.uebAlignment.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.Listbar;
			this.uebAlignment.TabIndex = 2;
			//
			//notifyIconMain
			//
			this.notifyIconMain.ContextMenuStrip = this.cmsSystemTray;
			this.notifyIconMain.Icon = (System.Drawing.Icon)resources.GetObject("notifyIconMain.Icon");
			this.notifyIconMain.Text = "ExLabel";
			this.notifyIconMain.Visible = true;
			//
			//cmsSystemTray
			//
			this.cmsSystemTray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.OpenExLabelToolStripMenuItem,
				this.ToolStripSeparator1,
				this.ExitToolStripMenuItem
			});
			this.cmsSystemTray.Name = "cmsSystemTray";
			this.cmsSystemTray.Size = new System.Drawing.Size(147, 54);
			//
			//OpenExLabelToolStripMenuItem
			//
			this.OpenExLabelToolStripMenuItem.Name = "OpenExLabelToolStripMenuItem";
			this.OpenExLabelToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
			this.OpenExLabelToolStripMenuItem.Text = "&Open ExLabel";
			//
			//ToolStripSeparator1
			//
			this.ToolStripSeparator1.Name = "ToolStripSeparator1";
			this.ToolStripSeparator1.Size = new System.Drawing.Size(143, 6);
			//
			//ExitToolStripMenuItem
			//
			this.ExitToolStripMenuItem.Name = "ExitToolStripMenuItem";
			this.ExitToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
			this.ExitToolStripMenuItem.Text = "Exit";
			//
			//UltraTabbedMdiManager1
			//
			this.UltraTabbedMdiManager1.MdiParent = this;
			//
			//_frmLabelEditor_Toolbars_Dock_Area_Left
			//
			this._frmLabelEditor_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._frmLabelEditor_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(223, 233, 245);
			this._frmLabelEditor_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._frmLabelEditor_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._frmLabelEditor_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 104);
			this._frmLabelEditor_Toolbars_Dock_Area_Left.Name = "_frmLabelEditor_Toolbars_Dock_Area_Left";
			this._frmLabelEditor_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 567);
			this._frmLabelEditor_Toolbars_Dock_Area_Left.ToolbarsManager = this.tbmMain;
			//
			//tbmMain
			//
			this.tbmMain.DesignerFlags = 0;
			this.tbmMain.DockWithinContainer = this;
			this.tbmMain.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
			this.tbmMain.FloatingToolbarFadeDelay = 10;
			this.tbmMain.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.AllowCustomizeDialog | Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.AllowAltClickToolDragging | Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.AllowImageEditing;
			this.tbmMain.SaveSettingsFormat = Infragistics.Win.SaveSettingsFormat.Binary;
			this.tbmMain.SettingsKey = "frmLabelEditor.tbmMain";
			this.tbmMain.ShowFullMenusDelay = 500;
			this.tbmMain.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2010;
			UltraToolbar1.DockedColumn = 0;
			UltraToolbar1.DockedRow = 0;
			UltraToolbar1.FloatingSize = new System.Drawing.Size(468, 38);
			ButtonTool8.InstanceProps.IsFirstInGroup = true;
			ButtonTool11.InstanceProps.IsFirstInGroup = true;
			UltraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
				ButtonTool1,
				ButtonTool2,
				ButtonTool3,
				ButtonTool4,
				ButtonTool5,
				ButtonTool6,
				ButtonTool7,
				ButtonTool8,
				ButtonTool9,
				ButtonTool10,
				ButtonTool11,
				ButtonTool12
			});
			UltraToolbar1.Text = "Main Toolbar";
			UltraToolbar2.DockedColumn = 1;
			UltraToolbar2.DockedRow = 0;
			barcodeTool.InstanceProps.RecentlyUsed = false;
			UltraToolbar2.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
				ButtonTool13,
				ButtonTool14,
				ButtonTool15,
				ButtonTool16,
				buttonToolText,
				buttonToolPicture,
				barcodeTool,
				rfidTool
			});
			UltraToolbar2.Text = "Objects Toolbar";
			UltraToolbar3.DockedColumn = 0;
			UltraToolbar3.DockedRow = 1;
			UltraToolbar3.FloatingSize = new System.Drawing.Size(571, 38);
			UltraToolbarsComboBoxTool2.InstanceProps.IsFirstInGroup = true;
			UltraToolbarsComboBoxTool2.InstanceProps.Width = 66;
			ButtonTool17.InstanceProps.IsFirstInGroup = true;
			ButtonTool21.InstanceProps.IsFirstInGroup = true;
			UltraToolbar3.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
				UltraToolbarsFontListTool1,
				UltraToolbarsComboBoxTool2,
				ButtonTool17,
				ButtonTool18,
				ButtonTool19,
				ButtonTool20,
				ButtonTool21,
				ButtonTool22,
				ButtonTool23,
				ButtonTool24
			});
			UltraToolbar3.Text = "Text Toolbar";
			UltraToolbar4.DockedColumn = 1;
			UltraToolbar4.DockedRow = 1;
			UltraToolbar4.FloatingSize = new System.Drawing.Size(196, 38);
			ButtonTool29.InstanceProps.IsFirstInGroup = true;
			ButtonTool31.InstanceProps.IsFirstInGroup = true;
			ButtonTool33.InstanceProps.IsFirstInGroup = true;
			UltraToolbar4.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
				ButtonTool25,
				ButtonTool26,
				ButtonTool27,
				ButtonTool28,
				ButtonTool29,
				ButtonTool30,
				ButtonTool31,
				ButtonTool32,
				ButtonTool33
			});
			UltraToolbar4.Text = "View Toolbar";
			this.tbmMain.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
				UltraToolbar1,
				UltraToolbar2,
				UltraToolbar3,
				UltraToolbar4
			});
			this.tbmMain.ToolbarSettings.UseLargeImages = Infragistics.Win.DefaultableBoolean.True;
			Appearance_LargeImage.Image = global::Valtatia.ExLabel.My.Resources.Resources.document32;
			ButtonTool34.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage;
			Appearance_SmallImage.Image = global::Valtatia.ExLabel.My.Resources.Resources.document16;
			ButtonTool34.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage;
			ButtonTool34.SharedPropsInternal.Caption = "New";
			ButtonTool34.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			Appearance_LargeImage1.Image = global::Valtatia.ExLabel.My.Resources.Resources.open_filled32;
			ButtonTool35.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage1;
			Appearance_SmallImage1.Image = resources.GetObject("Appearance16.Image");
			ButtonTool35.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage1;
			ButtonTool35.SharedPropsInternal.Caption = "Open";
			ButtonTool35.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			Appearance_LargeImage2.Image = global::Valtatia.ExLabel.My.Resources.Resources.save_filled32;
			ButtonTool36.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage2;
			Appearance_SmallImage2.Image = resources.GetObject("Appearance18.Image");
			ButtonTool36.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage2;
			ButtonTool36.SharedPropsInternal.Caption = "Save";
			Appearance_LargeImage3.Image = global::Valtatia.ExLabel.My.Resources.Resources.printer32;
			ButtonTool37.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage3;
			Appearance_SmallImage3.Image = global::Valtatia.ExLabel.My.Resources.Resources.printer16;
			ButtonTool37.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage3;
			ButtonTool37.SharedPropsInternal.Caption = "Print";
			Appearance_LargeImage4.Image = global::Valtatia.ExLabel.My.Resources.Resources.print_preview32;
			ButtonTool38.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage4;
			Appearance_SmallImage4.Image = resources.GetObject("Appearance22.Image");
			ButtonTool38.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage4;
			ButtonTool38.SharedPropsInternal.Caption = "Print Preview";
			Appearance_LargeImage5.Image = global::Valtatia.ExLabel.My.Resources.Resources.document_text_gear_filled_32px;
			ButtonTool39.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage5;
			Appearance_SmallImage5.Image = global::Valtatia.ExLabel.My.Resources.Resources.document_text_gear_filled_16px;
			ButtonTool39.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage5;
			ButtonTool39.SharedPropsInternal.Caption = "Label Setup";
			Appearance_LargeImage6.Image = global::Valtatia.ExLabel.My.Resources.Resources.database_filled32;
			ButtonTool40.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage6;
			Appearance_SmallImage6.Image = resources.GetObject("Appearance26.Image");
			ButtonTool40.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage6;
			ButtonTool40.SharedPropsInternal.Caption = "Database Setup";
			Appearance_LargeImage7.Image = global::Valtatia.ExLabel.My.Resources.Resources.clipboard_cut32;
			ButtonTool41.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage7;
			Appearance_SmallImage7.Image = resources.GetObject("Appearance28.Image");
			ButtonTool41.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage7;
			ButtonTool41.SharedPropsInternal.Caption = "Cut";
			Appearance_LargeImage8.Image = global::Valtatia.ExLabel.My.Resources.Resources.clipboard_copy_text32;
			ButtonTool42.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage8;
			Appearance_SmallImage8.Image = resources.GetObject("Appearance30.Image");
			ButtonTool42.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage8;
			ButtonTool42.SharedPropsInternal.Caption = "Copy";
			Appearance_LargeImage9.Image = global::Valtatia.ExLabel.My.Resources.Resources.clipboard_paste32;
			ButtonTool43.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage9;
			Appearance_SmallImage9.Image = global::Valtatia.ExLabel.My.Resources.Resources.clipboard_paste16;
			ButtonTool43.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage9;
			ButtonTool43.SharedPropsInternal.Caption = "Paste";
			Appearance_LargeImage10.Image = global::Valtatia.ExLabel.My.Resources.Resources.command_undo_1_32;
			ButtonTool44.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage10;
			Appearance_SmallImage10.Image = global::Valtatia.ExLabel.My.Resources.Resources.command_undo_1_16;
			ButtonTool44.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage10;
			ButtonTool44.SharedPropsInternal.Caption = "Undo";
			Appearance_LargeImage11.Image = global::Valtatia.ExLabel.My.Resources.Resources.command_redo_1_32;
			ButtonTool45.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage11;
			Appearance_SmallImage11.Image = global::Valtatia.ExLabel.My.Resources.Resources.command_redo_1_16;
			ButtonTool45.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage11;
			ButtonTool45.SharedPropsInternal.Caption = "Redo";
			Appearance_LargeImage12.Image = global::Valtatia.ExLabel.My.Resources.Resources.tool_selection_direct32;
			ButtonTool46.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage12;
			Appearance_SmallImage12.Image = global::Valtatia.ExLabel.My.Resources.Resources.tool_selection_direct16;
			ButtonTool46.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage12;
			ButtonTool46.SharedPropsInternal.Caption = "Pointer";
			Appearance_LargeImage13.Image = global::Valtatia.ExLabel.My.Resources.Resources.tool_draw_rectangle32;
			ButtonTool47.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage13;
			Appearance_SmallImage13.Image = global::Valtatia.ExLabel.My.Resources.Resources.tool_draw_rectangle16;
			ButtonTool47.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage13;
			ButtonTool47.SharedPropsInternal.Caption = "Rectangle";
			Appearance_LargeImage14.Image = global::Valtatia.ExLabel.My.Resources.Resources.tool_draw_ellipse32;
			ButtonTool48.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage14;
			Appearance_SmallImage14.Image = global::Valtatia.ExLabel.My.Resources.Resources.tool_draw_ellipse16;
			ButtonTool48.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage14;
			ButtonTool48.SharedPropsInternal.Caption = "Ellipse";
			Appearance_LargeImage15.Image = global::Valtatia.ExLabel.My.Resources.Resources.tool_draw_line32;
			ButtonTool49.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage15;
			Appearance_SmallImage15.Image = global::Valtatia.ExLabel.My.Resources.Resources.tool_draw_line16;
			ButtonTool49.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage15;
			ButtonTool49.SharedPropsInternal.Caption = "Line";
			Appearance_LargeImage16.Image = global::Valtatia.ExLabel.My.Resources.Resources.text_box32;
			ButtonTool50.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage16;
			Appearance_SmallImage16.Image = global::Valtatia.ExLabel.My.Resources.Resources.text_box16;
			ButtonTool50.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage16;
			ButtonTool50.SharedPropsInternal.Caption = NAME_TEXT;
			Appearance_LargeImage17.Image = global::Valtatia.ExLabel.My.Resources.Resources.picture_filled32;
			ButtonTool51.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage17;
			Appearance_SmallImage17.Image = global::Valtatia.ExLabel.My.Resources.Resources.picture_filled16;
			ButtonTool51.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage17;
			ButtonTool51.SharedPropsInternal.Caption = NAME_PICTURE;
			Appearance_LargeImage18.Image = global::Valtatia.ExLabel.My.Resources.Resources.proximity_card_filled32;
			ButtonTool52.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage18;
			Appearance_SmallImage18.Image = global::Valtatia.ExLabel.My.Resources.Resources.proximity_card_filled16;
			ButtonTool52.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage18;
			ButtonTool52.SharedPropsInternal.Caption = NAME_RFID;
			ButtonTool53.InstanceProps.Caption = NAME_BARCODE;
			ButtonTool53.Settings.PopupStyle = Infragistics.Win.UltraWinToolbars.PopupStyle.Menu;
			Appearance_LargeImage36.Image = global::Valtatia.ExLabel.My.Resources.Resources.barcode32;
			ButtonTool53.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage36;
			Appearance_SmallImage36.Image = global::Valtatia.ExLabel.My.Resources.Resources.barcode16;
			ButtonTool53.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage36;
			ButtonTool53.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			ButtonTool53.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
				ButtonTool54,
				ButtonTool55,
				ButtonTool56,
				ButtonTool57,
				ButtonTool58
			});
			Appearance_LargeImage19.Image = global::Valtatia.ExLabel.My.Resources.Resources.character_italic_small32;
			ButtonTool59.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage19;
			Appearance_SmallImage19.Image = global::Valtatia.ExLabel.My.Resources.Resources.character_italic_small16;
			ButtonTool59.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage19;
			ButtonTool59.SharedPropsInternal.Caption = "Text Italic";
			Appearance_LargeImage20.Image = global::Valtatia.ExLabel.My.Resources.Resources.character_underline_small32;
			ButtonTool60.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage20;
			Appearance_SmallImage20.Image = global::Valtatia.ExLabel.My.Resources.Resources.character_underline_small16;
			ButtonTool60.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage20;
			ButtonTool60.SharedPropsInternal.Caption = "Text Underline";
			Appearance_LargeImage21.Image = global::Valtatia.ExLabel.My.Resources.Resources.paragraph_align_left32;
			ButtonTool61.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage21;
			Appearance_SmallImage21.Image = global::Valtatia.ExLabel.My.Resources.Resources.paragraph_align_left16;
			ButtonTool61.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage21;
			ButtonTool61.SharedPropsInternal.Caption = "Text Align Left";
			Appearance_LargeImage22.Image = global::Valtatia.ExLabel.My.Resources.Resources.paragraph_align_center32;
			ButtonTool62.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage22;
			Appearance_SmallImage22.Image = global::Valtatia.ExLabel.My.Resources.Resources.paragraph_align_center16;
			ButtonTool62.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage22;
			ButtonTool62.SharedPropsInternal.Caption = "Text Align Center";
			Appearance_LargeImage23.Image = global::Valtatia.ExLabel.My.Resources.Resources.paragraph_align_right32;
			ButtonTool63.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage23;
			Appearance_SmallImage23.Image = global::Valtatia.ExLabel.My.Resources.Resources.paragraph_align_right16;
			ButtonTool63.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage23;
			ButtonTool63.SharedPropsInternal.Caption = "Text Align Right";
			Appearance_LargeImage24.Image = global::Valtatia.ExLabel.My.Resources.Resources.paragraph_align_justified32;
			ButtonTool64.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage24;
			Appearance_SmallImage24.Image = global::Valtatia.ExLabel.My.Resources.Resources.paragraph_align_justified16;
			ButtonTool64.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage24;
			ButtonTool64.SharedPropsInternal.Caption = "Text Align Justify";
			Appearance_LargeImage25.Image = global::Valtatia.ExLabel.My.Resources.Resources.zoom_in32;
			ButtonTool65.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage25;
			Appearance_SmallImage25.Image = global::Valtatia.ExLabel.My.Resources.Resources.zoom_in16;
			ButtonTool65.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage25;
			ButtonTool65.SharedPropsInternal.Caption = "Zoom In";
			Appearance_LargeImage26.Image = global::Valtatia.ExLabel.My.Resources.Resources.zoom_out32;
			ButtonTool66.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage26;
			Appearance_SmallImage26.Image = global::Valtatia.ExLabel.My.Resources.Resources.zoom_out16;
			ButtonTool66.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage26;
			ButtonTool66.SharedPropsInternal.Caption = "Zoom Out";
			Appearance_LargeImage27.Image = global::Valtatia.ExLabel.My.Resources.Resources.tool_zoom32;
			ButtonTool67.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage27;
			Appearance_SmallImage27.Image = global::Valtatia.ExLabel.My.Resources.Resources.tool_zoom16;
			ButtonTool67.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage27;
			ButtonTool67.SharedPropsInternal.Caption = "Reset Zoom to 100%";
			Appearance_LargeImage28.Image = global::Valtatia.ExLabel.My.Resources.Resources.object_position_bring_front32;
			ButtonTool68.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage28;
			Appearance_SmallImage28.Image = global::Valtatia.ExLabel.My.Resources.Resources.object_position_bring_front16;
			ButtonTool68.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage28;
			ButtonTool68.SharedPropsInternal.Caption = "Bring To Front";
			Appearance_LargeImage29.Image = global::Valtatia.ExLabel.My.Resources.Resources.object_position_send_back32;
			ButtonTool69.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage29;
			Appearance_SmallImage29.Image = global::Valtatia.ExLabel.My.Resources.Resources.object_position_send_back16;
			ButtonTool69.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage29;
			ButtonTool69.SharedPropsInternal.Caption = "Send To Back";
			UltraToolbarsFontListTool3.SharedPropsInternal.Caption = "Font";
			UltraToolbarsComboBoxTool4.AutoComplete = true;
			UltraToolbarsComboBoxTool4.DropDownStyle = Infragistics.Win.DropDownStyle.Default;
			UltraToolbarsComboBoxTool4.SharedPropsInternal.Caption = "Font Size";
			UltraToolbarsComboBoxTool4.SharedPropsInternal.Width = 70;
			ValueListItem1.DataValue = 8;
			ValueListItem1.DisplayText = "8";
			ValueListItem2.DataValue = "9";
			ValueListItem2.DisplayText = "9";
			ValueListItem3.DataValue = "10";
			ValueListItem3.DisplayText = "10";
			ValueListItem4.DataValue = "11";
			ValueListItem4.DisplayText = "11";
			ValueListItem5.DataValue = "12";
			ValueListItem5.DisplayText = "12";
			ValueListItem6.DataValue = "14";
			ValueListItem6.DisplayText = "14";
			ValueListItem7.DataValue = "16";
			ValueListItem7.DisplayText = "16";
			ValueListItem8.DataValue = "18";
			ValueListItem8.DisplayText = "18";
			ValueListItem9.DataValue = "20";
			ValueListItem9.DisplayText = "20";
			ValueListItem10.DataValue = "22";
			ValueListItem10.DisplayText = "22";
			ValueListItem11.DataValue = "24";
			ValueListItem11.DisplayText = "24";
			ValueListItem12.DataValue = "26";
			ValueListItem12.DisplayText = "26";
			ValueListItem13.DataValue = "28";
			ValueListItem13.DisplayText = "28";
			ValueListItem14.DataValue = "36";
			ValueListItem14.DisplayText = "36";
			ValueListItem15.DataValue = "48";
			ValueListItem15.DisplayText = "48";
			ValueListItem16.DataValue = "72";
			ValueListItem16.DisplayText = "72";
			ValueList1.ValueListItems.AddRange(new Infragistics.Win.ValueListItem[] {
				ValueListItem1,
				ValueListItem2,
				ValueListItem3,
				ValueListItem4,
				ValueListItem5,
				ValueListItem6,
				ValueListItem7,
				ValueListItem8,
				ValueListItem9,
				ValueListItem10,
				ValueListItem11,
				ValueListItem12,
				ValueListItem13,
				ValueListItem14,
				ValueListItem15,
				ValueListItem16
			});
			UltraToolbarsComboBoxTool4.ValueList = ValueList1;
			ButtonTool71.SharedPropsInternal.Caption = "EAN-13";
			ButtonTool72.SharedPropsInternal.Caption = "QR Code";
			ButtonTool73.SharedPropsInternal.Caption = "Code 128";
			ButtonTool74.SharedPropsInternal.Caption = "GS1-128";
			ButtonTool75.SharedPropsInternal.Caption = "GS1 Data Matrix";
			Appearance_LargeImage30.Image = global::Valtatia.ExLabel.My.Resources.Resources.character_bold_small32;
			ButtonTool76.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage30;
			Appearance_SmallImage30.Image = global::Valtatia.ExLabel.My.Resources.Resources.character_bold_small16;
			ButtonTool76.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage30;
			ButtonTool76.SharedPropsInternal.Caption = "Text Bold";
			Appearance_LargeImage31.Image = global::Valtatia.ExLabel.My.Resources.Resources.character_black_white32;
			ButtonTool77.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage31;
			Appearance_SmallImage31.Image = global::Valtatia.ExLabel.My.Resources.Resources.character_black_white16;
			ButtonTool77.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage31;
			ButtonTool77.SharedPropsInternal.Caption = "Text BW";
			Appearance_LargeImage32.Image = global::Valtatia.ExLabel.My.Resources.Resources.objects_group32;
			ButtonTool78.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage32;
			Appearance_SmallImage32.Image = global::Valtatia.ExLabel.My.Resources.Resources.objects_group16;
			ButtonTool78.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage32;
			ButtonTool78.SharedPropsInternal.Caption = "Group";
			Appearance_LargeImage33.Image = global::Valtatia.ExLabel.My.Resources.Resources.objects_ungroup32;
			ButtonTool79.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage33;
			Appearance_SmallImage33.Image = global::Valtatia.ExLabel.My.Resources.Resources.objects_ungroup16;
			ButtonTool79.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage33;
			ButtonTool79.SharedPropsInternal.Caption = "Ungroup";
			Appearance_LargeImage34.Image = global::Valtatia.ExLabel.My.Resources.Resources.effects32;
			ButtonTool80.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage34;
			Appearance_SmallImage34.Image = global::Valtatia.ExLabel.My.Resources.Resources.effects16;
			ButtonTool80.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage34;
			ButtonTool80.SharedPropsInternal.Caption = "Expression";
			Appearance_LargeImage35.Image = global::Valtatia.ExLabel.My.Resources.Resources.fullscreen_2_32;
			ButtonTool81.SharedPropsInternal.AppearancesLarge.Appearance = Appearance_LargeImage35;
			Appearance_SmallImage35.Image = global::Valtatia.ExLabel.My.Resources.Resources.fullscreen_2_16;
			ButtonTool81.SharedPropsInternal.AppearancesSmall.Appearance = Appearance_SmallImage35;
			ButtonTool81.SharedPropsInternal.Caption = "Fit Label In Window";
			this.tbmMain.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
				ButtonTool34,
				ButtonTool35,
				ButtonTool36,
				ButtonTool37,
				ButtonTool38,
				ButtonTool39,
				ButtonTool40,
				ButtonTool41,
				ButtonTool42,
				ButtonTool43,
				ButtonTool44,
				ButtonTool45,
				ButtonTool46,
				ButtonTool47,
				ButtonTool48,
				ButtonTool49,
				ButtonTool50,
				ButtonTool51,
				ButtonTool52,
				ButtonTool53,
				ButtonTool59,
				ButtonTool60,
				ButtonTool61,
				ButtonTool62,
				ButtonTool63,
				ButtonTool64,
				ButtonTool65,
				ButtonTool66,
				ButtonTool67,
				ButtonTool68,
				ButtonTool69,
				UltraToolbarsFontListTool3,
				UltraToolbarsComboBoxTool4,
				ButtonTool71,
				ButtonTool72,
				ButtonTool73,
				ButtonTool74,
				ButtonTool75,
				ButtonTool76,
				ButtonTool77,
				ButtonTool78,
				ButtonTool79,
				ButtonTool80,
				ButtonTool81
			});
			this.tbmMain.UseLargeImagesOnToolbar = true;
			//
			//_frmLabelEditor_Toolbars_Dock_Area_Right
			//
			this._frmLabelEditor_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._frmLabelEditor_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(223, 233, 245);
			this._frmLabelEditor_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._frmLabelEditor_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._frmLabelEditor_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(1214, 104);
			this._frmLabelEditor_Toolbars_Dock_Area_Right.Name = "_frmLabelEditor_Toolbars_Dock_Area_Right";
			this._frmLabelEditor_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 567);
			this._frmLabelEditor_Toolbars_Dock_Area_Right.ToolbarsManager = this.tbmMain;
			//
			//_frmLabelEditor_Toolbars_Dock_Area_Top
			//
			this._frmLabelEditor_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._frmLabelEditor_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(223, 233, 245);
			this._frmLabelEditor_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._frmLabelEditor_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._frmLabelEditor_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 24);
			this._frmLabelEditor_Toolbars_Dock_Area_Top.Name = "_frmLabelEditor_Toolbars_Dock_Area_Top";
			this._frmLabelEditor_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(1214, 80);
			this._frmLabelEditor_Toolbars_Dock_Area_Top.ToolbarsManager = this.tbmMain;
			//
			//_frmLabelEditor_Toolbars_Dock_Area_Bottom
			//
			this._frmLabelEditor_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._frmLabelEditor_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(223, 233, 245);
			this._frmLabelEditor_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._frmLabelEditor_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._frmLabelEditor_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 671);
			this._frmLabelEditor_Toolbars_Dock_Area_Bottom.Name = "_frmLabelEditor_Toolbars_Dock_Area_Bottom";
			this._frmLabelEditor_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(1214, 0);
			this._frmLabelEditor_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.tbmMain;
			//
			//tleEditor
			//
			this.tleEditor.ActiveToolItem = (Neodynamic.SDK.Printing.Item)null;
			this.tleEditor.AdornerFrameBorderColor = System.Drawing.Color.Black;
			this.tleEditor.AdornerHandlerBackColor = System.Drawing.Color.FromArgb(0, 255, 0);
			this.tleEditor.AdornerHandlerBorderColor = System.Drawing.Color.Black;
			this.tleEditor.AdornerHandlerHoverBackColor = System.Drawing.Color.FromArgb(255, 0, 0);
			this.tleEditor.AdornerOutOfLabelColor = System.Drawing.Color.FromArgb(255, 0, 0);
			this.tleEditor.AdornerSelectionBackColor = System.Drawing.Color.FromArgb(128, 153, 204, 255);
			this.tleEditor.AdornerSelectionBorderColor = System.Drawing.Color.FromArgb(153, 204, 255);
			this.tleEditor.ContextMenuStrip = cmsContext;
			this.tleEditor.DisableShortcuts = Neodynamic.Windows.ThermalLabelEditor.KeyboardShortcuts.None;
			this.tleEditor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tleEditor.GridColor = System.Drawing.Color.FromArgb(128, 230, 230, 230);
			this.tleEditor.ItemToolTipBackColor = System.Drawing.Color.FromArgb(245, 245, 245);
			this.tleEditor.ItemToolTipBorderColor = System.Drawing.Color.FromArgb(128, 128, 128);
			this.tleEditor.ItemToolTipForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.tleEditor.LabelDocumentFrameBackColor = System.Drawing.Color.White;
			this.tleEditor.LabelDocumentFrameBackgroundImage = "";
			this.tleEditor.LabelDocumentFrameBorderColor = System.Drawing.Color.White;
			this.tleEditor.Location = new System.Drawing.Point(0, 104);
			this.tleEditor.Name = "tleEditor";
			this.tleEditor.RefIconsOpacity = 1;
			this.tleEditor.RulerBackColor = System.Drawing.SystemColors.Control;
			this.tleEditor.RulerForeColor = System.Drawing.Color.DarkGray;
			this.tleEditor.RulerLinesColor = System.Drawing.Color.DarkGray;
			this.tleEditor.RulerSelectionColor = System.Drawing.Color.FromArgb(32, 0, 0, 0);
			this.tleEditor.Size = new System.Drawing.Size(1155, 567);
			this.tleEditor.TabIndex = 8;
			this.tleEditor.Zoom = 100;
			//
			//msMenu
			//
			this.msMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnuFile,
				this.mnuEdit,
				this.s,
				this.ToolToolStripMenuItem,
				this.OptionsToolStripMenuItem,
				this.mnuHelp
			});
			this.msMenu.Location = new System.Drawing.Point(0, 0);
			this.msMenu.Name = "msMenu";
			this.msMenu.Size = new System.Drawing.Size(1214, 24);
			this.msMenu.TabIndex = 0;
			this.msMenu.Text = "menuStrip1";
			//
			//mnuFile
			//
			this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnuNew,
				this.mnuOpen,
				this.mnuSave,
				this.mnuSaveAs,
				this.mnuClose,
				this.toolStripMenuItem2,
				this.mnuPrint,
				this.mnuPrintPreview,
				this.ToolStripSeparator2,
				this.mnuLabelSetup,
				this.mnuDatabaseSetup,
				this.mnuExport,
				this.toolStripMenuItem3,
				this.mnuRecentFiles,
				this.ToolStripSeparator7,
				this.mnuExit
			});
			this.mnuFile.Name = "mnuFile";
			this.mnuFile.Size = new System.Drawing.Size(37, 20);
			this.mnuFile.Text = "&File";
			//
			//mnuNew
			//
			this.mnuNew.Name = "mnuNew";
			this.mnuNew.Size = new System.Drawing.Size(164, 22);
			this.mnuNew.Text = "&New";
			//
			//mnuOpen
			//
			this.mnuOpen.Name = "mnuOpen";
			this.mnuOpen.Size = new System.Drawing.Size(164, 22);
			this.mnuOpen.Text = "&Open...";
			//
			//mnuSave
			//
			this.mnuSave.Name = "mnuSave";
			this.mnuSave.ShortcutKeys = System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control;
			this.mnuSave.Size = new System.Drawing.Size(164, 22);
			this.mnuSave.Text = "&Save";
			//
			//mnuSaveAs
			//
			this.mnuSaveAs.Name = "mnuSaveAs";
			this.mnuSaveAs.Size = new System.Drawing.Size(164, 22);
			this.mnuSaveAs.Text = "Save &As...";
			//
			//mnuClose
			//
			this.mnuClose.Name = "mnuClose";
			this.mnuClose.Size = new System.Drawing.Size(164, 22);
			this.mnuClose.Text = "&Close";
			//
			//toolStripMenuItem2
			//
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(161, 6);
			//
			//mnuPrint
			//
			this.mnuPrint.Name = "mnuPrint";
			this.mnuPrint.ShortcutKeys = System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control;
			this.mnuPrint.Size = new System.Drawing.Size(164, 22);
			this.mnuPrint.Text = "&Print...";
			//
			//mnuPrintPreview
			//
			this.mnuPrintPreview.Name = "mnuPrintPreview";
			this.mnuPrintPreview.Size = new System.Drawing.Size(164, 22);
			this.mnuPrintPreview.Text = "Print Preview";
			//
			//ToolStripSeparator2
			//
			this.ToolStripSeparator2.Name = "ToolStripSeparator2";
			this.ToolStripSeparator2.Size = new System.Drawing.Size(161, 6);
			//
			//mnuLabelSetup
			//
			this.mnuLabelSetup.Name = "mnuLabelSetup";
			this.mnuLabelSetup.Size = new System.Drawing.Size(164, 22);
			this.mnuLabelSetup.Text = "Label &Setup...";
			//
			//mnuDatabaseSetup
			//
			this.mnuDatabaseSetup.Name = "mnuDatabaseSetup";
			this.mnuDatabaseSetup.Size = new System.Drawing.Size(164, 22);
			this.mnuDatabaseSetup.Text = "Database Setup...";
			//
			//mnuExport
			//
			this.mnuExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuExportToPDF });
			this.mnuExport.Name = "mnuExport";
			this.mnuExport.Size = new System.Drawing.Size(164, 22);
			this.mnuExport.Text = "&Export";
			this.mnuExport.Visible = false;
			//
			//mnuExportToPDF
			//
			this.mnuExportToPDF.Name = "mnuExportToPDF";
			this.mnuExportToPDF.Size = new System.Drawing.Size(110, 22);
			this.mnuExportToPDF.Text = "To PDF";
			//
			//toolStripMenuItem3
			//
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(161, 6);
			//
			//mnuRecentFiles
			//
			this.mnuRecentFiles.Name = "mnuRecentFiles";
			this.mnuRecentFiles.Size = new System.Drawing.Size(164, 22);
			this.mnuRecentFiles.Text = "Recent Files";
			//
			//ToolStripSeparator7
			//
			this.ToolStripSeparator7.Name = "ToolStripSeparator7";
			this.ToolStripSeparator7.Size = new System.Drawing.Size(161, 6);
			//
			//mnuExit
			//
			this.mnuExit.Name = "mnuExit";
			this.mnuExit.Size = new System.Drawing.Size(164, 22);
			this.mnuExit.Text = "E&xit";
			//
			//mnuEdit
			//
			this.mnuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnuUndo,
				this.mnuRedo,
				this.toolStripMenuItem5,
				this.mnuCut,
				this.mnuCopy,
				this.mnuPaste,
				this.toolStripMenuItem6,
				this.mnuSelectAll,
				this.mnuDeleteAll
			});
			this.mnuEdit.Name = "mnuEdit";
			this.mnuEdit.Size = new System.Drawing.Size(39, 20);
			this.mnuEdit.Text = "&Edit";
			//
			//mnuUndo
			//
			this.mnuUndo.Name = "mnuUndo";
			this.mnuUndo.ShortcutKeys = System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control;
			this.mnuUndo.Size = new System.Drawing.Size(164, 22);
			this.mnuUndo.Text = "Undo";
			//
			//mnuRedo
			//
			this.mnuRedo.Name = "mnuRedo";
			this.mnuRedo.ShortcutKeys = System.Windows.Forms.Keys.Y | System.Windows.Forms.Keys.Control;
			this.mnuRedo.Size = new System.Drawing.Size(164, 22);
			this.mnuRedo.Text = "Redo";
			//
			//toolStripMenuItem5
			//
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			this.toolStripMenuItem5.Size = new System.Drawing.Size(161, 6);
			//
			//mnuCut
			//
			this.mnuCut.Name = "mnuCut";
			this.mnuCut.ShortcutKeys = System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control;
			this.mnuCut.Size = new System.Drawing.Size(164, 22);
			this.mnuCut.Text = "Cut";
			//
			//mnuCopy
			//
			this.mnuCopy.Name = "mnuCopy";
			this.mnuCopy.ShortcutKeyDisplayString = "Ctrl+C";
			this.mnuCopy.Size = new System.Drawing.Size(164, 22);
			this.mnuCopy.Text = "Copy";
			//
			//mnuPaste
			//
			this.mnuPaste.Name = "mnuPaste";
			this.mnuPaste.ShortcutKeyDisplayString = "Ctrl+V";
			this.mnuPaste.Size = new System.Drawing.Size(164, 22);
			this.mnuPaste.Text = "Paste";
			//
			//toolStripMenuItem6
			//
			this.toolStripMenuItem6.Name = "toolStripMenuItem6";
			this.toolStripMenuItem6.Size = new System.Drawing.Size(161, 6);
			//
			//mnuSelectAll
			//
			this.mnuSelectAll.Name = "mnuSelectAll";
			this.mnuSelectAll.ShortcutKeys = System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control;
			this.mnuSelectAll.Size = new System.Drawing.Size(164, 22);
			this.mnuSelectAll.Text = "Select All";
			//
			//mnuDeleteAll
			//
			this.mnuDeleteAll.Name = "mnuDeleteAll";
			this.mnuDeleteAll.Size = new System.Drawing.Size(164, 22);
			this.mnuDeleteAll.Text = "Delete All";
			//
			//s
			//
			this.s.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnuAlign,
				this.mnuArrange,
				this.mnuCenterInLabel,
				this.mnuSpacing,
				this.mnuMakeSameSize,
				this.ToolStripSeparator6,
				this.mnuLockSelectedItems,
				this.mnuUnlockSelectedItems,
				this.ToolStripSeparator4,
				this.mnuGroupSelectedItems,
				this.mnuUngroupSelectedItem
			});
			this.s.Name = "s";
			this.s.Size = new System.Drawing.Size(57, 20);
			this.s.Text = "F&ormat";
			//
			//mnuAlign
			//
			this.mnuAlign.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnuAlignLeftEdges,
				this.mnuAlignRightEdges,
				this.mnuAlignTopEdges,
				this.mnuAlignBottomEdges
			});
			this.mnuAlign.Name = "mnuAlign";
			this.mnuAlign.Size = new System.Drawing.Size(158, 22);
			this.mnuAlign.Text = "Align";
			//
			//mnuAlignLeftEdges
			//
			this.mnuAlignLeftEdges.Name = "mnuAlignLeftEdges";
			this.mnuAlignLeftEdges.Size = new System.Drawing.Size(148, 22);
			this.mnuAlignLeftEdges.Text = "Left Edges";
			//
			//mnuAlignRightEdges
			//
			this.mnuAlignRightEdges.Name = "mnuAlignRightEdges";
			this.mnuAlignRightEdges.Size = new System.Drawing.Size(148, 22);
			this.mnuAlignRightEdges.Text = "Right Edges";
			//
			//mnuAlignTopEdges
			//
			this.mnuAlignTopEdges.Name = "mnuAlignTopEdges";
			this.mnuAlignTopEdges.Size = new System.Drawing.Size(148, 22);
			this.mnuAlignTopEdges.Text = "Top Edges";
			//
			//mnuAlignBottomEdges
			//
			this.mnuAlignBottomEdges.Name = "mnuAlignBottomEdges";
			this.mnuAlignBottomEdges.Size = new System.Drawing.Size(148, 22);
			this.mnuAlignBottomEdges.Text = "Bottom Edges";
			//
			//mnuArrange
			//
			this.mnuArrange.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnuBringForward,
				this.mnuSendBackward,
				this.ToolStripSeparator5,
				this.mnuBringToFront,
				this.mnuSendToBack
			});
			this.mnuArrange.Name = "mnuArrange";
			this.mnuArrange.Size = new System.Drawing.Size(158, 22);
			this.mnuArrange.Text = "Arrange";
			//
			//mnuBringForward
			//
			this.mnuBringForward.Name = "mnuBringForward";
			this.mnuBringForward.Size = new System.Drawing.Size(154, 22);
			this.mnuBringForward.Text = "Bring Forward";
			//
			//mnuSendBackward
			//
			this.mnuSendBackward.Name = "mnuSendBackward";
			this.mnuSendBackward.Size = new System.Drawing.Size(154, 22);
			this.mnuSendBackward.Text = "Send Backward";
			//
			//ToolStripSeparator5
			//
			this.ToolStripSeparator5.Name = "ToolStripSeparator5";
			this.ToolStripSeparator5.Size = new System.Drawing.Size(151, 6);
			//
			//mnuBringToFront
			//
			this.mnuBringToFront.Name = "mnuBringToFront";
			this.mnuBringToFront.Size = new System.Drawing.Size(154, 22);
			this.mnuBringToFront.Text = "Bring to Front";
			//
			//mnuSendToBack
			//
			this.mnuSendToBack.Name = "mnuSendToBack";
			this.mnuSendToBack.Size = new System.Drawing.Size(154, 22);
			this.mnuSendToBack.Text = "Send to Back";
			//
			//mnuCenterInLabel
			//
			this.mnuCenterInLabel.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnuCenterHorizontally,
				this.mnuCenterVertically
			});
			this.mnuCenterInLabel.Name = "mnuCenterInLabel";
			this.mnuCenterInLabel.Size = new System.Drawing.Size(158, 22);
			this.mnuCenterInLabel.Text = "Center In Label";
			//
			//mnuCenterHorizontally
			//
			this.mnuCenterHorizontally.Name = "mnuCenterHorizontally";
			this.mnuCenterHorizontally.Size = new System.Drawing.Size(138, 22);
			this.mnuCenterHorizontally.Text = "Horizontally";
			//
			//mnuCenterVertically
			//
			this.mnuCenterVertically.Name = "mnuCenterVertically";
			this.mnuCenterVertically.Size = new System.Drawing.Size(138, 22);
			this.mnuCenterVertically.Text = "Vertically";
			//
			//mnuSpacing
			//
			this.mnuSpacing.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnuSpaceHorizontally,
				this.mnuSpaceVertically
			});
			this.mnuSpacing.Name = "mnuSpacing";
			this.mnuSpacing.Size = new System.Drawing.Size(158, 22);
			this.mnuSpacing.Text = "Spacing";
			//
			//mnuSpaceHorizontally
			//
			this.mnuSpaceHorizontally.Name = "mnuSpaceHorizontally";
			this.mnuSpaceHorizontally.Size = new System.Drawing.Size(172, 22);
			this.mnuSpaceHorizontally.Text = "Space Horizontally";
			//
			//mnuSpaceVertically
			//
			this.mnuSpaceVertically.Name = "mnuSpaceVertically";
			this.mnuSpaceVertically.Size = new System.Drawing.Size(172, 22);
			this.mnuSpaceVertically.Text = "Space Vertically";
			//
			//mnuMakeSameSize
			//
			this.mnuMakeSameSize.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnuMakeSameSizeW,
				this.mnuMakeSameSizeH,
				this.mnuMakeSameSizeBoth
			});
			this.mnuMakeSameSize.Name = "mnuMakeSameSize";
			this.mnuMakeSameSize.Size = new System.Drawing.Size(158, 22);
			this.mnuMakeSameSize.Text = "Make Same Size";
			//
			//mnuMakeSameSizeW
			//
			this.mnuMakeSameSizeW.Name = "mnuMakeSameSizeW";
			this.mnuMakeSameSizeW.Size = new System.Drawing.Size(110, 22);
			this.mnuMakeSameSizeW.Text = "Width";
			//
			//mnuMakeSameSizeH
			//
			this.mnuMakeSameSizeH.Name = "mnuMakeSameSizeH";
			this.mnuMakeSameSizeH.Size = new System.Drawing.Size(110, 22);
			this.mnuMakeSameSizeH.Text = "Height";
			//
			//mnuMakeSameSizeBoth
			//
			this.mnuMakeSameSizeBoth.Name = "mnuMakeSameSizeBoth";
			this.mnuMakeSameSizeBoth.Size = new System.Drawing.Size(110, 22);
			this.mnuMakeSameSizeBoth.Text = "Both";
			//
			//ToolStripSeparator6
			//
			this.ToolStripSeparator6.Name = "ToolStripSeparator6";
			this.ToolStripSeparator6.Size = new System.Drawing.Size(155, 6);
			//
			//mnuLockSelectedItems
			//
			this.mnuLockSelectedItems.Name = "mnuLockSelectedItems";
			this.mnuLockSelectedItems.Size = new System.Drawing.Size(158, 22);
			this.mnuLockSelectedItems.Text = "Lock...";
			//
			//mnuUnlockSelectedItems
			//
			this.mnuUnlockSelectedItems.Name = "mnuUnlockSelectedItems";
			this.mnuUnlockSelectedItems.Size = new System.Drawing.Size(158, 22);
			this.mnuUnlockSelectedItems.Text = "Unlock";
			//
			//ToolStripSeparator4
			//
			this.ToolStripSeparator4.Name = "ToolStripSeparator4";
			this.ToolStripSeparator4.Size = new System.Drawing.Size(155, 6);
			//
			//mnuGroupSelectedItems
			//
			this.mnuGroupSelectedItems.Name = "mnuGroupSelectedItems";
			this.mnuGroupSelectedItems.Size = new System.Drawing.Size(158, 22);
			this.mnuGroupSelectedItems.Text = "Group...";
			//
			//mnuUngroupSelectedItem
			//
			this.mnuUngroupSelectedItem.Name = "mnuUngroupSelectedItem";
			this.mnuUngroupSelectedItem.Size = new System.Drawing.Size(158, 22);
			this.mnuUngroupSelectedItem.Text = "Ungroup";
			//
			//ToolToolStripMenuItem
			//
			this.ToolToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuUserPreferences });
			this.ToolToolStripMenuItem.Name = "ToolToolStripMenuItem";
			this.ToolToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
			this.ToolToolStripMenuItem.Text = "&Tools";
			//
			//mnuUserPreferences
			//
			this.mnuUserPreferences.Name = "mnuUserPreferences";
			this.mnuUserPreferences.Size = new System.Drawing.Size(161, 22);
			this.mnuUserPreferences.Text = "User Preferences";
			//
			//OptionsToolStripMenuItem
			//
			this.OptionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuPrintServiceSetup });
			this.OptionsToolStripMenuItem.Name = "OptionsToolStripMenuItem";
			this.OptionsToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
			this.OptionsToolStripMenuItem.Text = "&Add-ins";
			//
			//mnuPrintServiceSetup
			//
			this.mnuPrintServiceSetup.Name = "mnuPrintServiceSetup";
			this.mnuPrintServiceSetup.Size = new System.Drawing.Size(172, 22);
			this.mnuPrintServiceSetup.Text = "Print Service Setup";
			//
			//mnuHelp
			//
			this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuAboutExLabel });
			this.mnuHelp.Name = "mnuHelp";
			this.mnuHelp.Size = new System.Drawing.Size(44, 20);
			this.mnuHelp.Text = "&Help";
			//
			//mnuAboutExLabel
			//
			this.mnuAboutExLabel.Name = "mnuAboutExLabel";
			this.mnuAboutExLabel.Size = new System.Drawing.Size(150, 22);
			this.mnuAboutExLabel.Text = "&About ExLabel";
			//
			//frmLabelEditor
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1214, 695);
			this.Controls.Add(this.tleEditor);
			this.Controls.Add(this.uebAlignment);
			this.Controls.Add(this._frmLabelEditor_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._frmLabelEditor_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._frmLabelEditor_Toolbars_Dock_Area_Bottom);
			this.Controls.Add(this.ssStatus);
			this.Controls.Add(this._frmLabelEditor_Toolbars_Dock_Area_Top);
			this.Controls.Add(this.msMenu);
			this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			this.IsMdiContainer = true;
			this.Name = "frmLabelEditor";
			this.Text = "ExLabel";
			this.cmsContext.ResumeLayout(false);
			this.ssStatus.ResumeLayout(false);
			this.ssStatus.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this.uebAlignment).EndInit();
			this.cmsSystemTray.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.UltraTabbedMdiManager1).EndInit();
			((System.ComponentModel.ISupportInitialize)this.tbmMain).EndInit();
			this.msMenu.ResumeLayout(false);
			this.msMenu.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
