using Microsoft.VisualBasic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Valtatia.ExLabel
{
    public partial class frmMain : System.Windows.Forms.Form
    {

        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ExpExpBarAlignment = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem NewItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance NewItemAppearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance NewItemAppearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem NewItem2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance NewItem2Appearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance NewItem2Appearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem NewItem3 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance NewItem3Appearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance NewItem3Appearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem NewItem4 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance NewItem4Appearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance NewItem4Appearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem NewItem5 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance NewItem5Appearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance NewItem5Appearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem NewItem6 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance NewItem6Appearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance NewItem6Appearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem NewItem7 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance NewItem7Appearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance NewItem7Appearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem NewItem8 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance NewItem8Appearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance NewItem8Appearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem NewItem9 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance NewItem9Appearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance NewItem9Appearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem NewItem10 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance NewItem10Appearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance NewItem10Appearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem NewItem11 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance NewItem11_appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance NewItem11_appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem NewItem12 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance NewItem12Appearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance NewItem12Appearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem NewItem13 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance NewItem13Appearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance NewItem13Appearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance ExAppearanceAlignment = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance ActiveTabAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.UltraToolbar UltraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Main Toolbar");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save All");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print Preview");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Label Setup");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Database Setup");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Undo");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Redo");
            Infragistics.Win.UltraWinToolbars.UltraToolbar UltraToolbar3 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Objects Toolbar");
            Infragistics.Win.UltraWinToolbars.ButtonTool btToolPointer = new Infragistics.Win.UltraWinToolbars.ButtonTool("Pointer");
            Infragistics.Win.UltraWinToolbars.ButtonTool btToolRectangle = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rectangle");
            Infragistics.Win.UltraWinToolbars.ButtonTool btToolEllipse = new Infragistics.Win.UltraWinToolbars.ButtonTool("Ellipse");
            Infragistics.Win.UltraWinToolbars.ButtonTool btToolLine = new Infragistics.Win.UltraWinToolbars.ButtonTool("Line");
            Infragistics.Win.UltraWinToolbars.ButtonTool btTool = new Infragistics.Win.UltraWinToolbars.ButtonTool(NAME_TEXT);
            Infragistics.Win.UltraWinToolbars.ButtonTool btToolPicture = new Infragistics.Win.UltraWinToolbars.ButtonTool(NAME_PICTURE);
            Infragistics.Win.UltraWinToolbars.PopupMenuTool btToolBarcode = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(NAME_BARCODE);
            Infragistics.Win.UltraWinToolbars.ButtonTool btToolRFID = new Infragistics.Win.UltraWinToolbars.ButtonTool(NAME_RFID);
            Infragistics.Win.UltraWinToolbars.UltraToolbar UltraToolbar4 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Text Toolbar");
            Infragistics.Win.UltraWinToolbars.FontListTool FontListTool1 = new Infragistics.Win.UltraWinToolbars.FontListTool("Font");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool cmbTextSize = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Font Size");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Text Bold");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Text Italic");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Text Underline");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Text BW");
            Infragistics.Win.UltraWinToolbars.ButtonTool btTextLeft = new Infragistics.Win.UltraWinToolbars.ButtonTool("Text Align Left");
            Infragistics.Win.UltraWinToolbars.ButtonTool btTextCenter = new Infragistics.Win.UltraWinToolbars.ButtonTool("Text Align Center");
            Infragistics.Win.UltraWinToolbars.ButtonTool btTextRight = new Infragistics.Win.UltraWinToolbars.ButtonTool("Text Align Right");
            Infragistics.Win.UltraWinToolbars.ButtonTool btTextJustify = new Infragistics.Win.UltraWinToolbars.ButtonTool("Text Align Justify");
            Infragistics.Win.UltraWinToolbars.UltraToolbar UltraToolbar5 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("View Toolbar");
            Infragistics.Win.UltraWinToolbars.ButtonTool btZoomInRef = new Infragistics.Win.UltraWinToolbars.ButtonTool("Zoom In");
            Infragistics.Win.UltraWinToolbars.ButtonTool btZoomOutRef = new Infragistics.Win.UltraWinToolbars.ButtonTool("Zoom Out");
            Infragistics.Win.UltraWinToolbars.ButtonTool ultraButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Zoom 100");
            Infragistics.Win.UltraWinToolbars.ButtonTool ultraButtonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Fit Label In Window");
            Infragistics.Win.UltraWinToolbars.ButtonTool ultraButtonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Bring To Front");
            Infragistics.Win.UltraWinToolbars.ButtonTool btSendToBack = new Infragistics.Win.UltraWinToolbars.ButtonTool("Send To Back");
            Infragistics.Win.UltraWinToolbars.ButtonTool btTab = new Infragistics.Win.UltraWinToolbars.ButtonTool("Group");
            Infragistics.Win.UltraWinToolbars.ButtonTool btTab2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Ungroup");
            Infragistics.Win.UltraWinToolbars.ButtonTool btTab3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Expression");
            Infragistics.Win.UltraWinToolbars.ButtonTool btNewLabel = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
            Infragistics.Win.Appearance ExAppearanceNewLabel = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance btNewLabelAppearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btOpenDoc = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open");
            Infragistics.Win.Appearance btOpenDocAppearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance btOpenDocAppearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btSaveDoc = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
            Infragistics.Win.Appearance btSaveDocAppearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance btSaveDocAppearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btPrintDoc = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            Infragistics.Win.Appearance btPrintDocAppearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance btPrintDocAppearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btPrintPreviewDoc = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print Preview");
            Infragistics.Win.Appearance btPrintPreviewDocAppearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance btPrintPreviewDocAppearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btSetupDoc = new Infragistics.Win.UltraWinToolbars.ButtonTool("Label Setup");
            Infragistics.Win.Appearance btSetupDocAppearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance btSetupDocAppearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btSetupDatabase = new Infragistics.Win.UltraWinToolbars.ButtonTool("Database Setup");
            Infragistics.Win.Appearance btSetupDatabaseAppearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance btSetupDatabaseAppearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btCutDoc = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
            Infragistics.Win.Appearance btCutDocAppearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance btCutDocAppearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btCopyDoc = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
            Infragistics.Win.Appearance btCopyDocAppearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance btCopyDocAppearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btPasteDoc = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
            Infragistics.Win.Appearance btPasteDocAppearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance btPasteDocAppearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btUndoDocOp = new Infragistics.Win.UltraWinToolbars.ButtonTool("Undo");
            Infragistics.Win.Appearance btUndoDocOpAppearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance btUndoDocOpAppearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btRedoDocOp = new Infragistics.Win.UltraWinToolbars.ButtonTool("Redo");
            Infragistics.Win.Appearance btRedoDocOpAppearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance btRedoDocOpAppearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btPointer = new Infragistics.Win.UltraWinToolbars.ButtonTool("Pointer");
            Infragistics.Win.Appearance btPointerAppearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance btPointerAppearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btRectangle = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rectangle");
            Infragistics.Win.Appearance btRectangleAppearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance btRectangleAppearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btEllipse = new Infragistics.Win.UltraWinToolbars.ButtonTool("Ellipse");
            Infragistics.Win.Appearance btEllipseAppearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance btEllipseAppearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btLine = new Infragistics.Win.UltraWinToolbars.ButtonTool("Line");
            Infragistics.Win.Appearance btLineAppearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance btLineAppearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btText = new Infragistics.Win.UltraWinToolbars.ButtonTool(NAME_TEXT);
            Infragistics.Win.Appearance btTextAppearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance btTextAppearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool(NAME_PICTURE);
            Infragistics.Win.Appearance ButtonTool_1Appearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance ButtonTool_1Appearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(NAME_RFID);
            Infragistics.Win.Appearance ButtonTool2Appearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance ButtonTool2Appearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool btBarcode = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(NAME_BARCODE);
            Infragistics.Win.Appearance ExAppearanceBarcode = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance btBarcodeAppearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btEAN = new Infragistics.Win.UltraWinToolbars.ButtonTool("EAN-13");
            Infragistics.Win.UltraWinToolbars.ButtonTool btQR = new Infragistics.Win.UltraWinToolbars.ButtonTool("QR Code");
            Infragistics.Win.UltraWinToolbars.ButtonTool btC128 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Code 128");
            Infragistics.Win.UltraWinToolbars.ButtonTool btGS1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GS1-128");
            Infragistics.Win.UltraWinToolbars.ButtonTool btDataMatrix = new Infragistics.Win.UltraWinToolbars.ButtonTool("GS1 Data Matrix");
            Infragistics.Win.UltraWinToolbars.ButtonTool btTextItalic = new Infragistics.Win.UltraWinToolbars.ButtonTool("Text Italic");
            Infragistics.Win.Appearance btTextItalicAppearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance btTextItalicAppearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btTextUnderline = new Infragistics.Win.UltraWinToolbars.ButtonTool("Text Underline");
            Infragistics.Win.Appearance btTextUnderlineAppearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance btTextUnderlineAppearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btTextLeftAlign = new Infragistics.Win.UltraWinToolbars.ButtonTool("Text Align Left");
            Infragistics.Win.Appearance btTextLeftAlignAppearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance btTextLeftAlignAppearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btTextCenterAlign = new Infragistics.Win.UltraWinToolbars.ButtonTool("Text Align Center");
            Infragistics.Win.Appearance btTextCenterAlignAppearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance btTextCenterAlignAppearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btTextRightAlign = new Infragistics.Win.UltraWinToolbars.ButtonTool("Text Align Right");
            Infragistics.Win.Appearance btTextRightAlignAppearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance btTextRightAlignAppearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btTextJustifyAlign = new Infragistics.Win.UltraWinToolbars.ButtonTool("Text Align Justify");
            Infragistics.Win.Appearance btTextJustifyAlignAppearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance btTextJustifyAlignAppearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btZoomIn = new Infragistics.Win.UltraWinToolbars.ButtonTool("Zoom In");
            Infragistics.Win.Appearance btZoomInAppearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance btZoomInAppearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btZoomOut = new Infragistics.Win.UltraWinToolbars.ButtonTool("Zoom Out");
            Infragistics.Win.Appearance btZoomOutAppearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance btZoomOutAppearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btZoomTo100 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Zoom 100");
            Infragistics.Win.Appearance btZoomTo100Appearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance btZoomTo100Appearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btBringToFront = new Infragistics.Win.UltraWinToolbars.ButtonTool("Bring To Front");
            Infragistics.Win.Appearance btBringToFrontAppearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance btBringToFrontAppearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btSendToBackAppearance_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Send To Back");
            Infragistics.Win.Appearance btSendToBackAppearance_appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance btSendToBackAppearance_appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.FontListTool ucmbFontFace = new Infragistics.Win.UltraWinToolbars.FontListTool("Font");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool ucmbTextSize = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Font Size");
            Infragistics.Win.ValueList ValueList1 = new Infragistics.Win.ValueList(0);
            Infragistics.Win.ValueListItem EightPs = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem NinePs = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem TenPs = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem ElevenPs = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem TwelvePs = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem FourteenPs = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem SixteenPs = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem EighteenPs = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem TwentyPs = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem TwentyTwoPs = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem TwentyFourPs = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem TwentySixPs = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem TwentyEightPs = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem ThirtySixPs = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem FourtyEightps = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem SeventyTwops = new Infragistics.Win.ValueListItem();
            Infragistics.Win.UltraWinToolbars.ButtonTool btEAN13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EAN-13");
            Infragistics.Win.UltraWinToolbars.ButtonTool btQRCode = new Infragistics.Win.UltraWinToolbars.ButtonTool("QR Code");
            Infragistics.Win.UltraWinToolbars.ButtonTool btCode128 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Code 128");
            Infragistics.Win.UltraWinToolbars.ButtonTool btGS1_128_ = new Infragistics.Win.UltraWinToolbars.ButtonTool("GS1-128");
            Infragistics.Win.UltraWinToolbars.ButtonTool btGS1DataMatrix_ = new Infragistics.Win.UltraWinToolbars.ButtonTool("GS1 Data Matrix");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool49 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Text Bold");
            Infragistics.Win.Appearance btTextBoldAppearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance btTextBoldAppearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool50 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Text BW");
            Infragistics.Win.Appearance btTextBWAppearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance btTextBWAppearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btGroup = new Infragistics.Win.UltraWinToolbars.ButtonTool("Group");
            Infragistics.Win.Appearance btTabAppearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance btTabAppearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btUngroup = new Infragistics.Win.UltraWinToolbars.ButtonTool("Ungroup");
            Infragistics.Win.Appearance btTab2Appearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance btTab2Appearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btExpression = new Infragistics.Win.UltraWinToolbars.ButtonTool("Expression");
            Infragistics.Win.Appearance btTab3Appearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance btTab3Appearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btFitLabelInWindow = new Infragistics.Win.UltraWinToolbars.ButtonTool("Fit Label In Window");
            Infragistics.Win.Appearance btFitLabelInWindowAppearance_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance btFitLabelInWindowAppearance_2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool btSaveAll = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save All");
            Infragistics.Win.Appearance btSaveAllappearance_largeimage1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance ExAppearanceSaveAll = new Infragistics.Win.Appearance();
            this.cmSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripSeparator();
            this.cmUnlock = new System.Windows.Forms.ToolStripMenuItem();
            this.cmLock = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripSeparator();
            this.cmSendToBack = new System.Windows.Forms.ToolStripMenuItem();
            this.cmBringToFront = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
            this.cmSendBackward = new System.Windows.Forms.ToolStripMenuItem();
            this.cmBringForward = new System.Windows.Forms.ToolStripMenuItem();
            this.cmArrange = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this.cmSetPicture = new System.Windows.Forms.ToolStripMenuItem();
            this.cmFont = new System.Windows.Forms.ToolStripMenuItem();
            this.cmSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.cmPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.cmCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.cmCut = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsContext = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.cmGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.cmUngroup = new System.Windows.Forms.ToolStripMenuItem();
            this.cmProperties = new System.Windows.Forms.ToolStripMenuItem();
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
            this.tabMdiManager = new Infragistics.Win.UltraWinTabbedMdi.UltraTabbedMdiManager(this.components);
            this._frmLabelEditor_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.tbmMain = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._frmLabelEditor_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmLabelEditor_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmLabelEditor_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.msMenu = new DockAreaMenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuNew = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSave = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSaveAll = new System.Windows.Forms.ToolStripMenuItem();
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
            this.mnuAlignCentrersHorizontally = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAlignCentrersVertically = new System.Windows.Forms.ToolStripMenuItem();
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
            ((System.ComponentModel.ISupportInitialize)(this.uebAlignment)).BeginInit();
            this.cmsSystemTray.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabMdiManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbmMain)).BeginInit();
            this.msMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmSelectAll
            // 
            this.cmSelectAll.Name = "cmSelectAll";
            this.cmSelectAll.Size = new System.Drawing.Size(139, 22);
            this.cmSelectAll.Text = "Select All";
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            this.toolStripMenuItem11.Size = new System.Drawing.Size(136, 6);
            // 
            // cmUnlock
            // 
            this.cmUnlock.Name = "cmUnlock";
            this.cmUnlock.Size = new System.Drawing.Size(139, 22);
            this.cmUnlock.Text = "Unlock";
            // 
            // cmLock
            // 
            this.cmLock.Image = ((System.Drawing.Image)(resources.GetObject("cmLock.Image")));
            this.cmLock.Name = "cmLock";
            this.cmLock.Size = new System.Drawing.Size(139, 22);
            this.cmLock.Text = "Lock";
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Size = new System.Drawing.Size(136, 6);
            // 
            // cmSendToBack
            // 
            this.cmSendToBack.Name = "cmSendToBack";
            this.cmSendToBack.Size = new System.Drawing.Size(154, 22);
            this.cmSendToBack.Text = "Send to Back";
            // 
            // cmBringToFront
            // 
            this.cmBringToFront.Name = "cmBringToFront";
            this.cmBringToFront.Size = new System.Drawing.Size(154, 22);
            this.cmBringToFront.Text = "Bring to Front";
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(151, 6);
            // 
            // cmSendBackward
            // 
            this.cmSendBackward.Name = "cmSendBackward";
            this.cmSendBackward.Size = new System.Drawing.Size(154, 22);
            this.cmSendBackward.Text = "Send Backward";
            // 
            // cmBringForward
            // 
            this.cmBringForward.Name = "cmBringForward";
            this.cmBringForward.Size = new System.Drawing.Size(154, 22);
            this.cmBringForward.Text = "Bring Forward";
            // 
            // cmArrange
            // 
            this.cmArrange.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.cmBringForward, this.cmSendBackward, this.toolStripMenuItem9, this.cmBringToFront, this.cmSendToBack });
            this.cmArrange.Name = "cmArrange";
            this.cmArrange.Size = new System.Drawing.Size(139, 22);
            this.cmArrange.Text = "Arrange";
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(136, 6);
            // 
            // cmSetPicture
            // 
            this.cmSetPicture.Image = Valtatia.ExLabel.My.Resources.Resources.picture_filled16;
            this.cmSetPicture.Name = "cmSetPicture";
            this.cmSetPicture.Size = new System.Drawing.Size(139, 22);
            this.cmSetPicture.Text = "Set picture...";
            // 
            // cmFont
            // 
            this.cmFont.Name = "cmFont";
            this.cmFont.Size = new System.Drawing.Size(139, 22);
            this.cmFont.Text = "Font...";
            // 
            // cmSep1
            // 
            this.cmSep1.Name = "cmSep1";
            this.cmSep1.Size = new System.Drawing.Size(136, 6);
            // 
            // cmPaste
            // 
            this.cmPaste.Image = Valtatia.ExLabel.My.Resources.Resources.clipboard_paste16;
            this.cmPaste.Name = "cmPaste";
            this.cmPaste.Size = new System.Drawing.Size(139, 22);
            this.cmPaste.Text = "Paste";
            // 
            // cmCopy
            // 
            this.cmCopy.Image = Valtatia.ExLabel.My.Resources.Resources.clipboard_copy_text16;
            this.cmCopy.Name = "cmCopy";
            this.cmCopy.Size = new System.Drawing.Size(139, 22);
            this.cmCopy.Text = "Copy";
            // 
            // cmCut
            // 
            this.cmCut.Image = Valtatia.ExLabel.My.Resources.Resources.clipboard_cut16;
            this.cmCut.Name = "cmCut";
            this.cmCut.Size = new System.Drawing.Size(139, 22);
            this.cmCut.Text = "Cut";
            // 
            // cmsContext
            // 
            this.cmsContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.cmCut, this.cmCopy, this.cmPaste, this.cmSep1, this.cmFont, this.cmSetPicture, this.toolStripMenuItem8, this.cmArrange, this.toolStripMenuItem10, this.cmLock, this.cmUnlock, this.ToolStripSeparator3, this.cmGroup, this.cmUngroup, this.toolStripMenuItem11, this.cmSelectAll, this.cmProperties });
            this.cmsContext.Name = "contextMenuStrip1";
            this.cmsContext.Size = new System.Drawing.Size(140, 298);
            // 
            // ToolStripSeparator3
            // 
            this.ToolStripSeparator3.Name = "ToolStripSeparator3";
            this.ToolStripSeparator3.Size = new System.Drawing.Size(136, 6);
            // 
            // cmGroup
            // 
            this.cmGroup.Image = Valtatia.ExLabel.My.Resources.Resources.objects_group16;
            this.cmGroup.Name = "cmGroup";
            this.cmGroup.Size = new System.Drawing.Size(139, 22);
            this.cmGroup.Text = "Group";
            // 
            // cmUngroup
            // 
            this.cmUngroup.Image = Valtatia.ExLabel.My.Resources.Resources.objects_ungroup16;
            this.cmUngroup.Name = "cmUngroup";
            this.cmUngroup.Size = new System.Drawing.Size(139, 22);
            this.cmUngroup.Text = "Ungroup";
            // 
            // cmProperties
            // 
            this.cmProperties.Name = "cmProperties";
            this.cmProperties.Size = new System.Drawing.Size(139, 22);
            this.cmProperties.Text = "Properties...";
            // 
            // lblSelectionInfo
            // 
            this.lblSelectionInfo.BorderSides = ToolStripStatusLabelBorderSides.All;
            this.lblSelectionInfo.BorderStyle = Border3DStyle.SunkenInner;
            this.lblSelectionInfo.Name = "lblSelectionInfo";
            this.lblSelectionInfo.Size = new System.Drawing.Size(43, 19);
            this.lblSelectionInfo.Text = "Status";
            this.lblSelectionInfo.TextAlign = ContentAlignment.MiddleLeft;
            this.lblSelectionInfo.Visible = false;
            // 
            // ssStatus
            // 
            this.ssStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.lblSelectionInfo, this.tslMessage, this.tslLicenseState, this.tslProductVersion, this.tslVersionUpToDate, this.tslNewVersionAvailable });
            this.ssStatus.Location = new System.Drawing.Point(0, 671);
            this.ssStatus.Name = "ssStatus";
            this.ssStatus.Size = new System.Drawing.Size(1214, 24);
            this.ssStatus.SizingGrip = false;
            this.ssStatus.TabIndex = 0;
            this.ssStatus.Text = "statusStrip1";
            // 
            // tslMessage
            // 
            this.tslMessage.BorderSides = ToolStripStatusLabelBorderSides.All;
            this.tslMessage.BorderStyle = Border3DStyle.SunkenInner;
            this.tslMessage.DoubleClickEnabled = true;
            this.tslMessage.Name = "tslMessage";
            this.tslMessage.Size = new System.Drawing.Size(894, 19);
            this.tslMessage.Spring = true;
            this.tslMessage.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tslLicenseState
            // 
            this.tslLicenseState.BorderSides = ToolStripStatusLabelBorderSides.All;
            this.tslLicenseState.BorderStyle = Border3DStyle.SunkenInner;
            this.tslLicenseState.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tslLicenseState.Font = new Font("Segoe UI", 9.0f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.tslLicenseState.Name = "tslLicenseState";
            this.tslLicenseState.Size = new System.Drawing.Size(115, 19);
            this.tslLicenseState.Text = "Checking License...";
            // 
            // tslProductVersion
            // 
            this.tslProductVersion.BorderSides = ToolStripStatusLabelBorderSides.All;
            this.tslProductVersion.BorderStyle = Border3DStyle.SunkenInner;
            this.tslProductVersion.Name = "tslProductVersion";
            this.tslProductVersion.Size = new System.Drawing.Size(74, 19);
            this.tslProductVersion.Text = "2019.12.03.4";
            // 
            // tslVersionUpToDate
            // 
            this.tslVersionUpToDate.BorderSides = ToolStripStatusLabelBorderSides.All;
            this.tslVersionUpToDate.BorderStyle = Border3DStyle.SunkenInner;
            this.tslVersionUpToDate.Font = new Font("Segoe UI", 9.0f);
            this.tslVersionUpToDate.ForeColor = Color.Green;
            this.tslVersionUpToDate.Name = "tslVersionUpToDate";
            this.tslVersionUpToDate.Size = new System.Drawing.Size(116, 19);
            this.tslVersionUpToDate.Text = "Exlabel is up to date";
            // 
            // tslNewVersionAvailable
            // 
            this.tslNewVersionAvailable.BorderSides = ToolStripStatusLabelBorderSides.All;
            this.tslNewVersionAvailable.BorderStyle = Border3DStyle.SunkenInner;
            this.tslNewVersionAvailable.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tslNewVersionAvailable.ForeColor = Color.Blue;
            this.tslNewVersionAvailable.IsLink = true;
            this.tslNewVersionAvailable.Name = "tslNewVersionAvailable";
            this.tslNewVersionAvailable.Size = new System.Drawing.Size(127, 19);
            this.tslNewVersionAvailable.Text = "New Update Available";
            this.tslNewVersionAvailable.Visible = false;
            // 
            // uebAlignment
            // 
            this.uebAlignment.Dock = DockStyle.Right;
            this.uebAlignment.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            NewItemAppearance1.Image = Valtatia.ExLabel.My.Resources.Resources.align_left;
            NewItem.Key = "Align Left Edges";
            NewItem.Settings.AppearancesLarge.Appearance = NewItemAppearance1;
            NewItemAppearance2.Image = Valtatia.ExLabel.My.Resources.Resources.align_left32;
            NewItem.Settings.AppearancesSmall.Appearance = NewItemAppearance2;
            NewItem.Settings.Enabled = Infragistics.Win.DefaultableBoolean.False;
            NewItem.Text = "";
            NewItem.ToolTipText = "Align Left Edges";
            NewItem2Appearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.align_right;
            NewItem2.Key = "Align Right Edges";
            NewItem2.Settings.AppearancesLarge.Appearance = NewItem2Appearance_1;
            NewItem2Appearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.align_right32;
            NewItem2.Settings.AppearancesSmall.Appearance = NewItem2Appearance_2;
            NewItem2.Settings.Enabled = Infragistics.Win.DefaultableBoolean.False;
            NewItem2.Text = "";
            NewItem2.ToolTipText = "Align Right Edges";
            NewItem3Appearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.align_top;
            NewItem3.Key = "Align Top Edges";
            NewItem3.Settings.AppearancesLarge.Appearance = NewItem3Appearance_1;
            NewItem3Appearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.align_top32;
            NewItem3.Settings.AppearancesSmall.Appearance = NewItem3Appearance_2;
            NewItem3.Settings.Enabled = Infragistics.Win.DefaultableBoolean.False;
            NewItem3.Text = "";
            NewItem3.ToolTipText = "Align Top Edges";
            NewItem4Appearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.align_bottom;
            NewItem4.Key = "Align Bottom Edges";
            NewItem4.Settings.AppearancesLarge.Appearance = NewItem4Appearance_1;
            NewItem4Appearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.align_bottom32;
            NewItem4.Settings.AppearancesSmall.Appearance = NewItem4Appearance_2;
            NewItem4.Settings.Enabled = Infragistics.Win.DefaultableBoolean.False;
            NewItem4.Text = "";
            NewItem4.ToolTipText = "Align Bottom Edges";
            NewItem5Appearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.align_center_vertical;
            NewItem5.Key = "Align Centers Horizontally";
            NewItem5.Settings.AppearancesLarge.Appearance = NewItem5Appearance_1;
            NewItem5Appearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.align_center_vertical32;
            NewItem5.Settings.AppearancesSmall.Appearance = NewItem5Appearance_2;
            NewItem5.Settings.Enabled = Infragistics.Win.DefaultableBoolean.False;
            NewItem5.Text = "";
            NewItem5.ToolTipText = "Align Centers Horizontally";
            NewItem6Appearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.align_center;
            NewItem6.Key = "Align Centers Vertically";
            NewItem6.Settings.AppearancesLarge.Appearance = NewItem6Appearance_1;
            NewItem6Appearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.align_center32;
            NewItem6.Settings.AppearancesSmall.Appearance = NewItem6Appearance_2;
            NewItem6.Settings.Enabled = Infragistics.Win.DefaultableBoolean.False;
            NewItem6.Text = "";
            NewItem6.ToolTipText = "Align Centers Vertically";
            NewItem7Appearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.MoveCenter;
            NewItem7.Key = "Centers Horizontally";
            NewItem7.Settings.AppearancesLarge.Appearance = NewItem7Appearance_1;
            NewItem7Appearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.MoveCenter32;
            NewItem7.Settings.AppearancesSmall.Appearance = NewItem7Appearance_2;
            NewItem7.Settings.Enabled = Infragistics.Win.DefaultableBoolean.False;
            NewItem7.Text = "";
            NewItem7.ToolTipText = "Centers Horizontally";
            NewItem8Appearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.MoveCenterVertical;
            NewItem8.Key = "Centers Vertically";
            NewItem8.Settings.AppearancesLarge.Appearance = NewItem8Appearance_1;
            NewItem8Appearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.MoveCenterVertical32;
            NewItem8.Settings.AppearancesSmall.Appearance = NewItem8Appearance_2;
            NewItem8.Settings.Enabled = Infragistics.Win.DefaultableBoolean.False;
            NewItem8.Text = "";
            NewItem8.ToolTipText = "Centers Vertically";
            NewItem9Appearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.window_arrange_horizontal;
            NewItem9.Key = "Space Horizontally";
            NewItem9.Settings.AppearancesLarge.Appearance = NewItem9Appearance_1;
            NewItem9Appearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.window_arrange_horizontal32;
            NewItem9.Settings.AppearancesSmall.Appearance = NewItem9Appearance_2;
            NewItem9.Settings.Enabled = Infragistics.Win.DefaultableBoolean.False;
            NewItem9.Text = "";
            NewItem9.ToolTipText = "Space Horizontally";
            NewItem10Appearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.window_arrange_vertical;
            NewItem10.Key = "Space Vertically";
            NewItem10.Settings.AppearancesLarge.Appearance = NewItem10Appearance_1;
            NewItem10Appearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.window_arrange_vertical32;
            NewItem10.Settings.AppearancesSmall.Appearance = NewItem10Appearance_2;
            NewItem10.Settings.Enabled = Infragistics.Win.DefaultableBoolean.False;
            NewItem10.Text = "";
            NewItem10.ToolTipText = "Space Vertically";
            NewItem11_appearance1.Image = Valtatia.ExLabel.My.Resources.Resources.cell_size_width_filled;
            NewItem11.Key = "Make Same Size Width";
            NewItem11.Settings.AppearancesLarge.Appearance = NewItem11_appearance1;
            NewItem11_appearance2.Image = Valtatia.ExLabel.My.Resources.Resources.cell_size_width_filled32;
            NewItem11.Settings.AppearancesSmall.Appearance = NewItem11_appearance2;
            NewItem11.Settings.Enabled = Infragistics.Win.DefaultableBoolean.False;
            NewItem11.Text = "";
            NewItem11.ToolTipText = "Make Same Size Width";
            NewItem12Appearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.cell_size_height_filled;
            NewItem12.Key = "Make Same Size Height";
            NewItem12.Settings.AppearancesLarge.Appearance = NewItem12Appearance_1;
            NewItem12Appearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.cell_size_height_filled32;
            NewItem12.Settings.AppearancesSmall.Appearance = NewItem12Appearance_2;
            NewItem12.Settings.Enabled = Infragistics.Win.DefaultableBoolean.False;
            NewItem12.Text = "";
            NewItem12.ToolTipText = "Make Same Size Height";
            NewItem13Appearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.fullscreen_3_32;
            NewItem13.Key = "Make Same Size Both";
            NewItem13.Settings.AppearancesLarge.Appearance = NewItem13Appearance_1;
            NewItem13Appearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.fullscreen_3_32;
            NewItem13.Settings.AppearancesSmall.Appearance = NewItem13Appearance_2;
            NewItem13.Settings.Enabled = Infragistics.Win.DefaultableBoolean.False;
            NewItem13.Text = "";
            NewItem13.ToolTipText = "Make Same Size Both";
            ExpExpBarAlignment.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] { NewItem, NewItem2, NewItem3, NewItem4, NewItem5, NewItem6, NewItem7, NewItem8, NewItem9, NewItem10, NewItem11, NewItem12, NewItem13 });
            ExpExpBarAlignment.Text = "";
            this.uebAlignment.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] { ExpExpBarAlignment });
            this.uebAlignment.GroupSettings.HeaderVisible = Infragistics.Win.DefaultableBoolean.False;
            this.uebAlignment.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ListView;
            ExAppearanceAlignment.FontData.SizeInPoints = 5.0f;
            this.uebAlignment.ItemSettings.AppearancesLarge.Appearance = ExAppearanceAlignment;
            this.uebAlignment.Location = new System.Drawing.Point(1155, 104);
            this.uebAlignment.Name = "uebAlignment";
            this.uebAlignment.Size = new System.Drawing.Size(59, 567);
            this.uebAlignment.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.Listbar;
            this.uebAlignment.TabIndex = 2;
            // 
            // notifyIconMain
            // 
            this.notifyIconMain.ContextMenuStrip = this.cmsSystemTray;
            this.notifyIconMain.Icon = (System.Drawing.Icon)resources.GetObject("notifyIconMain.Icon");
            this.notifyIconMain.Text = "ExLabel";
            this.notifyIconMain.Visible = true;
            // 
            // cmsSystemTray
            // 
            this.cmsSystemTray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.OpenExLabelToolStripMenuItem, this.ToolStripSeparator1, this.ExitToolStripMenuItem });
            this.cmsSystemTray.Name = "cmsSystemTray";
            this.cmsSystemTray.Size = new System.Drawing.Size(147, 54);
            // 
            // OpenExLabelToolStripMenuItem
            // 
            this.OpenExLabelToolStripMenuItem.Name = "OpenExLabelToolStripMenuItem";
            this.OpenExLabelToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.OpenExLabelToolStripMenuItem.Text = "&Open ExLabel";
            // 
            // ToolStripSeparator1
            // 
            this.ToolStripSeparator1.Name = "ToolStripSeparator1";
            this.ToolStripSeparator1.Size = new System.Drawing.Size(143, 6);
            // 
            // ExitToolStripMenuItem
            // 
            this.ExitToolStripMenuItem.Name = "ExitToolStripMenuItem";
            this.ExitToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.ExitToolStripMenuItem.Text = "Exit";
            // 
            // tabMdiManager
            // 
            this.tabMdiManager.MdiParent = this;
            this.tabMdiManager.TabGroupSettings.CloseButtonLocation = Infragistics.Win.UltraWinTabs.TabCloseButtonLocation.HeaderArea;
            this.tabMdiManager.TabGroupSettings.TabStyle = Infragistics.Win.UltraWinTabs.TabStyle.PropertyPage2003;
            ActiveTabAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            ActiveTabAppearance.FontData.BoldAsString = "True";
            this.tabMdiManager.TabSettings.ActiveTabAppearance = ActiveTabAppearance;
            this.tabMdiManager.TabSettings.AllowClose = Infragistics.Win.DefaultableBoolean.True;
            this.tabMdiManager.TabSettings.TabCloseAction = Infragistics.Win.UltraWinTabbedMdi.MdiTabCloseAction.Hide;
            this.tabMdiManager.ViewStyle = Infragistics.Win.UltraWinTabbedMdi.ViewStyle.Office2007;
            // 
            // _frmLabelEditor_Toolbars_Dock_Area_Left
            // 
            this._frmLabelEditor_Toolbars_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
            this._frmLabelEditor_Toolbars_Dock_Area_Left.BackColor = Color.FromArgb(223, 233, 245);
            this._frmLabelEditor_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._frmLabelEditor_Toolbars_Dock_Area_Left.ForeColor = SystemColors.ControlText;
            this._frmLabelEditor_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 104);
            this._frmLabelEditor_Toolbars_Dock_Area_Left.Name = "_frmLabelEditor_Toolbars_Dock_Area_Left";
            this._frmLabelEditor_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 567);
            this._frmLabelEditor_Toolbars_Dock_Area_Left.ToolbarsManager = this.tbmMain;
            // 
            // tbmMain
            // 
            this.tbmMain.DesignerFlags = 1;
            this.tbmMain.DockWithinContainer = this;
            this.tbmMain.DockWithinContainerBaseType = typeof(Form);
            this.tbmMain.FloatingToolbarFadeDelay = 10;
            this.tbmMain.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.AllowAltClickToolDragging | Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.AllowCustomizeDialog | Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.AllowImageEditing;
            this.tbmMain.SaveSettingsFormat = Infragistics.Win.SaveSettingsFormat.Xml;
            this.tbmMain.SettingsKey = "frmLabelEditor.tbmMain";
            this.tbmMain.ShowFullMenusDelay = 500;
            this.tbmMain.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.WindowsVista;
            UltraToolbar1.DockedColumn = 0;
            UltraToolbar1.DockedRow = 0;
            UltraToolbar1.FloatingSize = new System.Drawing.Size(468, 38);
            ButtonTool16.InstanceProps.IsFirstInGroup = true;
            ButtonTool13.InstanceProps.IsFirstInGroup = true;
            UltraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { ButtonTool1, ButtonTool10, ButtonTool19, ButtonTool11, ButtonTool20, ButtonTool21, ButtonTool22, ButtonTool14, ButtonTool16, ButtonTool9, ButtonTool12, ButtonTool13, ButtonTool15 });
            UltraToolbar1.Text = "Main Toolbar";
            UltraToolbar3.DockedColumn = 1;
            UltraToolbar3.DockedRow = 0;
            btToolBarcode.InstanceProps.RecentlyUsed = false;
            UltraToolbar3.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { btToolPointer, btToolRectangle, btToolEllipse, btToolLine, btTool, btToolPicture, btToolBarcode, btToolRFID });
            UltraToolbar3.Text = "Objects Toolbar";
            UltraToolbar4.DockedColumn = 0;
            UltraToolbar4.DockedRow = 1;
            UltraToolbar4.FloatingSize = new System.Drawing.Size(571, 38);
            cmbTextSize.InstanceProps.IsFirstInGroup = true;
            cmbTextSize.InstanceProps.Width = 66;
            ButtonTool18.InstanceProps.IsFirstInGroup = true;
            btTextLeft.InstanceProps.IsFirstInGroup = true;
            UltraToolbar4.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { FontListTool1, cmbTextSize, ButtonTool18, ButtonTool17, ButtonTool23, ButtonTool24, btTextLeft, btTextCenter, btTextRight, btTextJustify });
            UltraToolbar4.Text = "Text Toolbar";
            UltraToolbar5.DockedColumn = 1;
            UltraToolbar5.DockedRow = 1;
            UltraToolbar5.FloatingSize = new System.Drawing.Size(196, 38);
            ultraButtonTool3.InstanceProps.IsFirstInGroup = true;
            btTab.InstanceProps.IsFirstInGroup = true;
            btTab3.InstanceProps.IsFirstInGroup = true;
            UltraToolbar5.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { btZoomInRef, btZoomOutRef, ultraButtonTool1, ultraButtonTool2, ultraButtonTool3, btSendToBack, btTab, btTab2, btTab3 });
            UltraToolbar5.Text = "View Toolbar";
            this.tbmMain.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] { UltraToolbar1, UltraToolbar3, UltraToolbar4, UltraToolbar5 });
            this.tbmMain.ToolbarSettings.UseLargeImages = Infragistics.Win.DefaultableBoolean.True;
            btNewLabelAppearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.document32;
            ExAppearanceNewLabel.Image = Valtatia.ExLabel.My.Resources.Resources.document16;
            btNewLabel.SharedPropsInternal.AppearancesLarge.Appearance = btNewLabelAppearance_1;
            btNewLabel.SharedPropsInternal.AppearancesSmall.Appearance = ExAppearanceNewLabel;
            btNewLabel.SharedPropsInternal.Caption = "New";
            btNewLabel.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            btOpenDocAppearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.open_filled32;
            btOpenDocAppearance_2.Image = resources.GetObject("Appearance31.Image");
            btOpenDoc.SharedPropsInternal.AppearancesLarge.Appearance = btOpenDocAppearance_1;
            btOpenDoc.SharedPropsInternal.AppearancesSmall.Appearance = btOpenDocAppearance_2;
            btOpenDoc.SharedPropsInternal.Caption = "Open";
            btOpenDoc.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            btSaveDocAppearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.save_filled32;
            btSaveDocAppearance_2.Image = resources.GetObject("Appearance33.Image");
            btSaveDoc.SharedPropsInternal.AppearancesLarge.Appearance = btSaveDocAppearance_1;
            btSaveDoc.SharedPropsInternal.AppearancesSmall.Appearance = btSaveDocAppearance_2;
            btSaveDoc.SharedPropsInternal.Caption = "Save";
            btPrintDocAppearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.printer32;
            btPrintDocAppearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.printer16;
            btPrintDoc.SharedPropsInternal.AppearancesLarge.Appearance = btPrintDocAppearance_1;
            btPrintDoc.SharedPropsInternal.AppearancesSmall.Appearance = btPrintDocAppearance_2;
            btPrintDoc.SharedPropsInternal.Caption = "Print";
            btPrintPreviewDocAppearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.print_preview32;
            btPrintPreviewDocAppearance_2.Image = resources.GetObject("Appearance37.Image");
            btPrintPreviewDoc.SharedPropsInternal.AppearancesLarge.Appearance = btPrintPreviewDocAppearance_1;
            btPrintPreviewDoc.SharedPropsInternal.AppearancesSmall.Appearance = btPrintPreviewDocAppearance_2;
            btPrintPreviewDoc.SharedPropsInternal.Caption = "Print Preview";
            btSetupDocAppearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.document_text_gear_filled_32px;
            btSetupDocAppearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.document_text_gear_filled_16px;
            btSetupDoc.SharedPropsInternal.AppearancesLarge.Appearance = btSetupDocAppearance_1;
            btSetupDoc.SharedPropsInternal.AppearancesSmall.Appearance = btSetupDocAppearance_2;
            btSetupDoc.SharedPropsInternal.Caption = "Label Setup";
            btSetupDatabaseAppearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.database_filled32;
            btSetupDatabaseAppearance_2.Image = resources.GetObject("Appearance41.Image");
            btSetupDatabase.SharedPropsInternal.AppearancesLarge.Appearance = btSetupDatabaseAppearance_1;
            btSetupDatabase.SharedPropsInternal.AppearancesSmall.Appearance = btSetupDatabaseAppearance_2;
            btSetupDatabase.SharedPropsInternal.Caption = "Database Setup";
            btCutDocAppearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.clipboard_cut32;
            btCutDocAppearance_2.Image = resources.GetObject("Appearance43.Image");
            btCutDoc.SharedPropsInternal.AppearancesLarge.Appearance = btCutDocAppearance_1;
            btCutDoc.SharedPropsInternal.AppearancesSmall.Appearance = btCutDocAppearance_2;
            btCutDoc.SharedPropsInternal.Caption = "Cut";
            btCopyDocAppearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.clipboard_copy_text32;
            btCopyDocAppearance_2.Image = resources.GetObject("Appearance45.Image");
            btCopyDoc.SharedPropsInternal.AppearancesLarge.Appearance = btCopyDocAppearance_1;
            btCopyDoc.SharedPropsInternal.AppearancesSmall.Appearance = btCopyDocAppearance_2;
            btCopyDoc.SharedPropsInternal.Caption = "Copy";
            btPasteDocAppearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.clipboard_paste32;
            btPasteDocAppearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.clipboard_paste16;
            btPasteDoc.SharedPropsInternal.AppearancesLarge.Appearance = btPasteDocAppearance_1;
            btPasteDoc.SharedPropsInternal.AppearancesSmall.Appearance = btPasteDocAppearance_2;
            btPasteDoc.SharedPropsInternal.Caption = "Paste";
            btUndoDocOpAppearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.command_undo_1_32;
            btUndoDocOpAppearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.command_undo_1_16;
            btUndoDocOp.SharedPropsInternal.AppearancesLarge.Appearance = btUndoDocOpAppearance_1;
            btUndoDocOp.SharedPropsInternal.AppearancesSmall.Appearance = btUndoDocOpAppearance_2;
            btUndoDocOp.SharedPropsInternal.Caption = "Undo";
            btRedoDocOpAppearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.command_redo_1_32;
            btRedoDocOpAppearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.command_redo_1_16;
            btRedoDocOp.SharedPropsInternal.AppearancesLarge.Appearance = btRedoDocOpAppearance_1;
            btRedoDocOp.SharedPropsInternal.AppearancesSmall.Appearance = btRedoDocOpAppearance_2;
            btRedoDocOp.SharedPropsInternal.Caption = "Redo";
            btPointerAppearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.tool_selection_direct32;
            btPointerAppearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.tool_selection_direct16;
            btPointer.SharedPropsInternal.AppearancesLarge.Appearance = btPointerAppearance_1;
            btPointer.SharedPropsInternal.AppearancesSmall.Appearance = btPointerAppearance_2;
            btPointer.SharedPropsInternal.Caption = "Pointer";
            btRectangleAppearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.tool_draw_rectangle32;
            btRectangleAppearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.tool_draw_rectangle16;
            btRectangle.SharedPropsInternal.AppearancesLarge.Appearance = btRectangleAppearance_1;
            btRectangle.SharedPropsInternal.AppearancesSmall.Appearance = btRectangleAppearance_2;
            btRectangle.SharedPropsInternal.Caption = "Rectangle";
            btEllipseAppearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.tool_draw_ellipse32;
            btEllipseAppearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.tool_draw_ellipse16;
            btEllipse.SharedPropsInternal.AppearancesLarge.Appearance = btEllipseAppearance_1;
            btEllipse.SharedPropsInternal.AppearancesSmall.Appearance = btEllipseAppearance_2;
            btEllipse.SharedPropsInternal.Caption = "Ellipse";
            btLineAppearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.tool_draw_line32;
            btLineAppearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.tool_draw_line16;
            btLine.SharedPropsInternal.AppearancesLarge.Appearance = btLineAppearance_1;
            btLine.SharedPropsInternal.AppearancesSmall.Appearance = btLineAppearance_2;
            btLine.SharedPropsInternal.Caption = "Line";
            btTextAppearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.text_box32;
            btTextAppearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.text_box16;
            btText.SharedPropsInternal.AppearancesLarge.Appearance = btTextAppearance_1;
            btText.SharedPropsInternal.AppearancesSmall.Appearance = btTextAppearance_2;
            btText.SharedPropsInternal.Caption = NAME_TEXT;
            ButtonTool_1Appearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.picture_filled32;
            ButtonTool_1Appearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.picture_filled16;
            ButtonTool_1.SharedPropsInternal.AppearancesLarge.Appearance = ButtonTool_1Appearance_1;
            ButtonTool_1.SharedPropsInternal.AppearancesSmall.Appearance = ButtonTool_1Appearance_2;
            ButtonTool_1.SharedPropsInternal.Caption = NAME_PICTURE;
            ButtonTool2Appearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.proximity_card_filled32;
            ButtonTool2Appearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.proximity_card_filled16;
            ButtonTool2.SharedPropsInternal.AppearancesLarge.Appearance = ButtonTool2Appearance_1;
            ButtonTool2.SharedPropsInternal.AppearancesSmall.Appearance = ButtonTool2Appearance_2;
            ButtonTool2.SharedPropsInternal.Caption = NAME_RFID;
            btBarcode.InstanceProps.Caption = NAME_BARCODE;
            btBarcode.Settings.PopupStyle = Infragistics.Win.UltraWinToolbars.PopupStyle.Menu;
            btBarcodeAppearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.barcode32;
            ExAppearanceBarcode.Image = Valtatia.ExLabel.My.Resources.Resources.barcode16;
            btBarcode.SharedPropsInternal.AppearancesLarge.Appearance = btBarcodeAppearance_1;
            btBarcode.SharedPropsInternal.AppearancesSmall.Appearance = ExAppearanceBarcode;
            btBarcode.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            btBarcode.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { btEAN, btQR, btC128, btGS1, btDataMatrix });
            btTextItalicAppearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.character_italic_small32;
            btTextItalicAppearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.character_italic_small16;
            btTextItalic.SharedPropsInternal.AppearancesLarge.Appearance = btTextItalicAppearance_1;
            btTextItalic.SharedPropsInternal.AppearancesSmall.Appearance = btTextItalicAppearance_2;
            btTextItalic.SharedPropsInternal.Caption = "Text Italic";
            btTextUnderlineAppearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.character_underline_small32;
            btTextUnderlineAppearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.character_underline_small16;
            btTextUnderline.SharedPropsInternal.AppearancesLarge.Appearance = btTextUnderlineAppearance_1;
            btTextUnderline.SharedPropsInternal.AppearancesSmall.Appearance = btTextUnderlineAppearance_2;
            btTextUnderline.SharedPropsInternal.Caption = "Text Underline";
            btTextLeftAlignAppearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.paragraph_align_left32;
            btTextLeftAlignAppearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.paragraph_align_left16;
            btTextLeftAlign.SharedPropsInternal.AppearancesLarge.Appearance = btTextLeftAlignAppearance_1;
            btTextLeftAlign.SharedPropsInternal.AppearancesSmall.Appearance = btTextLeftAlignAppearance_2;
            btTextLeftAlign.SharedPropsInternal.Caption = "Text Align Left";
            btTextCenterAlignAppearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.paragraph_align_center32;
            btTextCenterAlignAppearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.paragraph_align_center16;
            btTextCenterAlign.SharedPropsInternal.AppearancesLarge.Appearance = btTextCenterAlignAppearance_1;
            btTextCenterAlign.SharedPropsInternal.AppearancesSmall.Appearance = btTextCenterAlignAppearance_2;
            btTextCenterAlign.SharedPropsInternal.Caption = "Text Align Center";
            btTextRightAlignAppearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.paragraph_align_right32;
            btTextRightAlignAppearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.paragraph_align_right16;
            btTextRightAlign.SharedPropsInternal.AppearancesLarge.Appearance = btTextRightAlignAppearance_1;
            btTextRightAlign.SharedPropsInternal.AppearancesSmall.Appearance = btTextRightAlignAppearance_2;
            btTextRightAlign.SharedPropsInternal.Caption = "Text Align Right";
            btTextJustifyAlignAppearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.paragraph_align_justified32;
            btTextJustifyAlignAppearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.paragraph_align_justified16;
            btTextJustifyAlign.SharedPropsInternal.AppearancesLarge.Appearance = btTextJustifyAlignAppearance_1;
            btTextJustifyAlign.SharedPropsInternal.AppearancesSmall.Appearance = btTextJustifyAlignAppearance_2;
            btTextJustifyAlign.SharedPropsInternal.Caption = "Text Align Justify";
            btZoomInAppearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.zoom_in32;
            btZoomInAppearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.zoom_in16;
            btZoomIn.SharedPropsInternal.AppearancesLarge.Appearance = btZoomInAppearance_1;
            btZoomIn.SharedPropsInternal.AppearancesSmall.Appearance = btZoomInAppearance_2;
            btZoomIn.SharedPropsInternal.Caption = "Zoom In";
            btZoomOutAppearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.zoom_out32;
            btZoomOutAppearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.zoom_out16;
            btZoomOut.SharedPropsInternal.AppearancesLarge.Appearance = btZoomOutAppearance_1;
            btZoomOut.SharedPropsInternal.AppearancesSmall.Appearance = btZoomOutAppearance_2;
            btZoomOut.SharedPropsInternal.Caption = "Zoom Out";
            btZoomTo100Appearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.tool_zoom32;
            btZoomTo100Appearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.tool_zoom16;
            btZoomTo100.SharedPropsInternal.AppearancesLarge.Appearance = btZoomTo100Appearance_1;
            btZoomTo100.SharedPropsInternal.AppearancesSmall.Appearance = btZoomTo100Appearance_2;
            btZoomTo100.SharedPropsInternal.Caption = "Reset Zoom to 100%";
            btBringToFrontAppearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.object_position_bring_front32;
            btBringToFrontAppearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.object_position_bring_front16;
            btBringToFront.SharedPropsInternal.AppearancesLarge.Appearance = btBringToFrontAppearance_1;
            btBringToFront.SharedPropsInternal.AppearancesSmall.Appearance = btBringToFrontAppearance_2;
            btBringToFront.SharedPropsInternal.Caption = "Bring To Front";
            btSendToBackAppearance_appearance1.Image = Valtatia.ExLabel.My.Resources.Resources.object_position_send_back32;
            btSendToBackAppearance_appearance2.Image = Valtatia.ExLabel.My.Resources.Resources.object_position_send_back16;
            btSendToBackAppearance_1.SharedPropsInternal.AppearancesLarge.Appearance = btSendToBackAppearance_appearance1;
            btSendToBackAppearance_1.SharedPropsInternal.AppearancesSmall.Appearance = btSendToBackAppearance_appearance2;
            btSendToBackAppearance_1.SharedPropsInternal.Caption = "Send To Back";
            ucmbFontFace.SharedPropsInternal.Caption = "Font";
            ucmbTextSize.AutoComplete = true;
            ucmbTextSize.DropDownStyle = Infragistics.Win.DropDownStyle.Default;
            ucmbTextSize.SharedPropsInternal.Caption = "Font Size";
            ucmbTextSize.SharedPropsInternal.Width = 70;
            EightPs.DataValue = 8;
            EightPs.DisplayText = "8";
            NinePs.DataValue = "9";
            NinePs.DisplayText = "9";
            TenPs.DataValue = "10";
            TenPs.DisplayText = "10";
            ElevenPs.DataValue = "11";
            ElevenPs.DisplayText = "11";
            TwelvePs.DataValue = "12";
            TwelvePs.DisplayText = "12";
            FourteenPs.DataValue = "14";
            FourteenPs.DisplayText = "14";
            SixteenPs.DataValue = "16";
            SixteenPs.DisplayText = "16";
            EighteenPs.DataValue = "18";
            EighteenPs.DisplayText = "18";
            TwentyPs.DataValue = "20";
            TwentyPs.DisplayText = "20";
            TwentyTwoPs.DataValue = "22";
            TwentyTwoPs.DisplayText = "22";
            TwentyFourPs.DataValue = "24";
            TwentyFourPs.DisplayText = "24";
            TwentySixPs.DataValue = "26";
            TwentySixPs.DisplayText = "26";
            TwentyEightPs.DataValue = "28";
            TwentyEightPs.DisplayText = "28";
            ThirtySixPs.DataValue = "36";
            ThirtySixPs.DisplayText = "36";
            FourtyEightps.DataValue = "48";
            FourtyEightps.DisplayText = "48";
            SeventyTwops.DataValue = "72";
            SeventyTwops.DisplayText = "72";
            ValueList1.ValueListItems.AddRange(new Infragistics.Win.ValueListItem[] { EightPs, NinePs, TenPs, ElevenPs, TwelvePs, FourteenPs, SixteenPs, EighteenPs, TwentyPs, TwentyTwoPs, TwentyFourPs, TwentySixPs, TwentyEightPs, ThirtySixPs, FourtyEightps, SeventyTwops });
            ucmbTextSize.ValueList = ValueList1;
            btEAN13.SharedPropsInternal.Caption = "EAN-13";
            btQRCode.SharedPropsInternal.Caption = "QR Code";
            btCode128.SharedPropsInternal.Caption = "Code 128";
            btGS1_128_.SharedPropsInternal.Caption = "GS1-128";
            btGS1DataMatrix_.SharedPropsInternal.Caption = "GS1 Data Matrix";
            btTextBoldAppearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.character_bold_small32;
            btTextBoldAppearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.character_bold_small16;
            ButtonTool49.SharedPropsInternal.AppearancesLarge.Appearance = btTextBoldAppearance_1;
            ButtonTool49.SharedPropsInternal.AppearancesSmall.Appearance = btTextBoldAppearance_2;
            ButtonTool49.SharedPropsInternal.Caption = "Text Bold";
            btTextBWAppearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.character_black_white32;
            btTextBWAppearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.character_black_white16;
            ButtonTool50.SharedPropsInternal.AppearancesLarge.Appearance = btTextBWAppearance_1;
            ButtonTool50.SharedPropsInternal.AppearancesSmall.Appearance = btTextBWAppearance_2;
            ButtonTool50.SharedPropsInternal.Caption = "Text BW";
            btTabAppearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.objects_group32;
            btTabAppearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.objects_group16;
            btGroup.SharedPropsInternal.AppearancesLarge.Appearance = btTabAppearance_1;
            btGroup.SharedPropsInternal.AppearancesSmall.Appearance = btTabAppearance_2;
            btGroup.SharedPropsInternal.Caption = "Group";
            btTab2Appearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.objects_ungroup32;
            btTab2Appearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.objects_ungroup16;
            btUngroup.SharedPropsInternal.AppearancesLarge.Appearance = btTab2Appearance_1;
            btUngroup.SharedPropsInternal.AppearancesSmall.Appearance = btTab2Appearance_2;
            btUngroup.SharedPropsInternal.Caption = "Ungroup";
            btTab3Appearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.effects32;
            btTab3Appearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.effects16;
            btExpression.SharedPropsInternal.AppearancesLarge.Appearance = btTab3Appearance_1;
            btExpression.SharedPropsInternal.AppearancesSmall.Appearance = btTab3Appearance_2;
            btExpression.SharedPropsInternal.Caption = "Expression";
            btFitLabelInWindowAppearance_1.Image = Valtatia.ExLabel.My.Resources.Resources.fullscreen_2_32;
            btFitLabelInWindowAppearance_2.Image = Valtatia.ExLabel.My.Resources.Resources.fullscreen_2_16;
            btFitLabelInWindow.SharedPropsInternal.AppearancesLarge.Appearance = btFitLabelInWindowAppearance_1;
            btFitLabelInWindow.SharedPropsInternal.AppearancesSmall.Appearance = btFitLabelInWindowAppearance_2;
            btFitLabelInWindow.SharedPropsInternal.Caption = "Fit Label In Window";
            btSaveAllappearance_largeimage1.Image = Valtatia.ExLabel.My.Resources.Resources.save_all_filled32;
            ExAppearanceSaveAll.Image = Valtatia.ExLabel.My.Resources.Resources.save_all_filled16;
            btSaveAll.SharedPropsInternal.AppearancesLarge.Appearance = btSaveAllappearance_largeimage1;
            btSaveAll.SharedPropsInternal.AppearancesSmall.Appearance = ExAppearanceSaveAll;
            btSaveAll.SharedPropsInternal.Caption = "Save All";
            this.tbmMain.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { btNewLabel, btOpenDoc, btSaveDoc, btPrintDoc, btPrintPreviewDoc, btSetupDoc, btSetupDatabase, btCutDoc, btCopyDoc, btPasteDoc, btUndoDocOp, btRedoDocOp, btPointer, btRectangle, btEllipse, btLine, btText, ButtonTool_1, ButtonTool2, btBarcode, btTextItalic, btTextUnderline, btTextLeftAlign, btTextCenterAlign, btTextRightAlign, btTextJustifyAlign, btZoomIn, btZoomOut, btZoomTo100, btBringToFront, btSendToBackAppearance_1, ucmbFontFace, ucmbTextSize, btEAN13, btQRCode, btCode128, btGS1_128_, btGS1DataMatrix_, ButtonTool49, ButtonTool50, btGroup, btUngroup, btExpression, btFitLabelInWindow, btSaveAll });
            this.tbmMain.UseLargeImagesOnToolbar = true;
            // 
            // _frmLabelEditor_Toolbars_Dock_Area_Right
            // 
            this._frmLabelEditor_Toolbars_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
            this._frmLabelEditor_Toolbars_Dock_Area_Right.BackColor = Color.FromArgb(223, 233, 245);
            this._frmLabelEditor_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._frmLabelEditor_Toolbars_Dock_Area_Right.ForeColor = SystemColors.ControlText;
            this._frmLabelEditor_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(1214, 104);
            this._frmLabelEditor_Toolbars_Dock_Area_Right.Name = "_frmLabelEditor_Toolbars_Dock_Area_Right";
            this._frmLabelEditor_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 567);
            this._frmLabelEditor_Toolbars_Dock_Area_Right.ToolbarsManager = this.tbmMain;
            // 
            // _frmLabelEditor_Toolbars_Dock_Area_Top
            // 
            this._frmLabelEditor_Toolbars_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
            this._frmLabelEditor_Toolbars_Dock_Area_Top.BackColor = Color.FromArgb(223, 233, 245);
            this._frmLabelEditor_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._frmLabelEditor_Toolbars_Dock_Area_Top.ForeColor = SystemColors.ControlText;
            this._frmLabelEditor_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 24);
            this._frmLabelEditor_Toolbars_Dock_Area_Top.Name = "_frmLabelEditor_Toolbars_Dock_Area_Top";
            this._frmLabelEditor_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(1214, 80);
            this._frmLabelEditor_Toolbars_Dock_Area_Top.ToolbarsManager = this.tbmMain;
            // 
            // _frmLabelEditor_Toolbars_Dock_Area_Bottom
            // 
            this._frmLabelEditor_Toolbars_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
            this._frmLabelEditor_Toolbars_Dock_Area_Bottom.BackColor = Color.FromArgb(223, 233, 245);
            this._frmLabelEditor_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._frmLabelEditor_Toolbars_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
            this._frmLabelEditor_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 671);
            this._frmLabelEditor_Toolbars_Dock_Area_Bottom.Name = "_frmLabelEditor_Toolbars_Dock_Area_Bottom";
            this._frmLabelEditor_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(1214, 0);
            this._frmLabelEditor_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.tbmMain;
            // 
            // msMenu
            // 
            this.msMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuFile, this.mnuEdit, this.s, this.ToolToolStripMenuItem, this.OptionsToolStripMenuItem, this.mnuHelp });
            this.msMenu.Location = new System.Drawing.Point(0, 0);
            this.msMenu.Name = "msMenu";
            this.msMenu.Size = new System.Drawing.Size(1214, 24);
            this.msMenu.TabIndex = 0;
            this.msMenu.Text = "menuStrip1";
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuNew, this.mnuOpen, this.mnuSave, this.mnuSaveAs, this.mnuSaveAll, this.mnuClose, this.toolStripMenuItem2, this.mnuPrint, this.mnuPrintPreview, this.ToolStripSeparator2, this.mnuLabelSetup, this.mnuDatabaseSetup, this.mnuExport, this.toolStripMenuItem3, this.mnuRecentFiles, this.ToolStripSeparator7, this.mnuExit });
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Size = new System.Drawing.Size(37, 20);
            this.mnuFile.Text = "&File";
            // 
            // mnuNew
            // 
            this.mnuNew.Name = "mnuNew";
            this.mnuNew.Size = new System.Drawing.Size(187, 22);
            this.mnuNew.Text = "&New";
            // 
            // mnuOpen
            // 
            this.mnuOpen.Name = "mnuOpen";
            this.mnuOpen.Size = new System.Drawing.Size(187, 22);
            this.mnuOpen.Text = "&Open...";
            // 
            // mnuSave
            // 
            this.mnuSave.Name = "mnuSave";
            this.mnuSave.ShortcutKeys = Keys.S | Keys.Control;
            this.mnuSave.Size = new System.Drawing.Size(187, 22);
            this.mnuSave.Text = "&Save";
            // 
            // mnuSaveAs
            // 
            this.mnuSaveAs.Name = "mnuSaveAs";
            this.mnuSaveAs.Size = new System.Drawing.Size(187, 22);
            this.mnuSaveAs.Text = "Save As...";
            // 
            // mnuSaveAll
            // 
            this.mnuSaveAll.Name = "mnuSaveAll";
            this.mnuSaveAll.ShortcutKeys = Keys.S | Keys.Shift | Keys.Control;
            this.mnuSaveAll.Size = new System.Drawing.Size(187, 22);
            this.mnuSaveAll.Text = "Save All";
            // 
            // mnuClose
            // 
            this.mnuClose.Name = "mnuClose";
            this.mnuClose.Size = new System.Drawing.Size(187, 22);
            this.mnuClose.Text = "&Close";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(184, 6);
            // 
            // mnuPrint
            // 
            this.mnuPrint.Name = "mnuPrint";
            this.mnuPrint.ShortcutKeys = Keys.P | Keys.Control;
            this.mnuPrint.Size = new System.Drawing.Size(187, 22);
            this.mnuPrint.Text = "&Print...";
            // 
            // mnuPrintPreview
            // 
            this.mnuPrintPreview.Name = "mnuPrintPreview";
            this.mnuPrintPreview.Size = new System.Drawing.Size(187, 22);
            this.mnuPrintPreview.Text = "Print Preview";
            // 
            // ToolStripSeparator2
            // 
            this.ToolStripSeparator2.Name = "ToolStripSeparator2";
            this.ToolStripSeparator2.Size = new System.Drawing.Size(184, 6);
            // 
            // mnuLabelSetup
            // 
            this.mnuLabelSetup.Name = "mnuLabelSetup";
            this.mnuLabelSetup.Size = new System.Drawing.Size(187, 22);
            this.mnuLabelSetup.Text = "Label &Setup...";
            // 
            // mnuDatabaseSetup
            // 
            this.mnuDatabaseSetup.Name = "mnuDatabaseSetup";
            this.mnuDatabaseSetup.Size = new System.Drawing.Size(187, 22);
            this.mnuDatabaseSetup.Text = "Database Setup...";
            // 
            // mnuExport
            // 
            this.mnuExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuExportToPDF });
            this.mnuExport.Name = "mnuExport";
            this.mnuExport.Size = new System.Drawing.Size(187, 22);
            this.mnuExport.Text = "&Export";
            this.mnuExport.Visible = false;
            // 
            // mnuExportToPDF
            // 
            this.mnuExportToPDF.Name = "mnuExportToPDF";
            this.mnuExportToPDF.Size = new System.Drawing.Size(110, 22);
            this.mnuExportToPDF.Text = "To PDF";
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(184, 6);
            // 
            // mnuRecentFiles
            // 
            this.mnuRecentFiles.Name = "mnuRecentFiles";
            this.mnuRecentFiles.Size = new System.Drawing.Size(187, 22);
            this.mnuRecentFiles.Text = "Recent Files";
            // 
            // ToolStripSeparator7
            // 
            this.ToolStripSeparator7.Name = "ToolStripSeparator7";
            this.ToolStripSeparator7.Size = new System.Drawing.Size(184, 6);
            // 
            // mnuExit
            // 
            this.mnuExit.Name = "mnuExit";
            this.mnuExit.Size = new System.Drawing.Size(187, 22);
            this.mnuExit.Text = "E&xit";
            // 
            // mnuEdit
            // 
            this.mnuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuUndo, this.mnuRedo, this.toolStripMenuItem5, this.mnuCut, this.mnuCopy, this.mnuPaste, this.toolStripMenuItem6, this.mnuSelectAll, this.mnuDeleteAll });
            this.mnuEdit.Name = "mnuEdit";
            this.mnuEdit.Size = new System.Drawing.Size(39, 20);
            this.mnuEdit.Text = "&Edit";
            // 
            // mnuUndo
            // 
            this.mnuUndo.Name = "mnuUndo";
            this.mnuUndo.ShortcutKeys = Keys.Z | Keys.Control;
            this.mnuUndo.Size = new System.Drawing.Size(164, 22);
            this.mnuUndo.Text = "Undo";
            // 
            // mnuRedo
            // 
            this.mnuRedo.Name = "mnuRedo";
            this.mnuRedo.ShortcutKeys = Keys.Y | Keys.Control;
            this.mnuRedo.Size = new System.Drawing.Size(164, 22);
            this.mnuRedo.Text = "Redo";
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(161, 6);
            // 
            // mnuCut
            // 
            this.mnuCut.Name = "mnuCut";
            this.mnuCut.ShortcutKeys = Keys.X | Keys.Control;
            this.mnuCut.Size = new System.Drawing.Size(164, 22);
            this.mnuCut.Text = "Cut";
            // 
            // mnuCopy
            // 
            this.mnuCopy.Name = "mnuCopy";
            this.mnuCopy.ShortcutKeyDisplayString = "";
            this.mnuCopy.ShortcutKeys = Keys.C | Keys.Control;
            this.mnuCopy.Size = new System.Drawing.Size(164, 22);
            this.mnuCopy.Text = "Copy";
            // 
            // mnuPaste
            // 
            this.mnuPaste.Name = "mnuPaste";
            this.mnuPaste.ShortcutKeyDisplayString = "";
            this.mnuPaste.ShortcutKeys = Keys.V | Keys.Control;
            this.mnuPaste.Size = new System.Drawing.Size(164, 22);
            this.mnuPaste.Text = "Paste";
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(161, 6);
            // 
            // mnuSelectAll
            // 
            this.mnuSelectAll.Name = "mnuSelectAll";
            this.mnuSelectAll.ShortcutKeys = Keys.A | Keys.Control;
            this.mnuSelectAll.Size = new System.Drawing.Size(164, 22);
            this.mnuSelectAll.Text = "Select All";
            // 
            // mnuDeleteAll
            // 
            this.mnuDeleteAll.Name = "mnuDeleteAll";
            this.mnuDeleteAll.Size = new System.Drawing.Size(164, 22);
            this.mnuDeleteAll.Text = "Delete All";
            // 
            // s
            // 
            this.s.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuAlign, this.mnuArrange, this.mnuCenterInLabel, this.mnuSpacing, this.mnuMakeSameSize, this.ToolStripSeparator6, this.mnuLockSelectedItems, this.mnuUnlockSelectedItems, this.ToolStripSeparator4, this.mnuGroupSelectedItems, this.mnuUngroupSelectedItem });
            this.s.Name = "s";
            this.s.Size = new System.Drawing.Size(57, 20);
            this.s.Text = "F&ormat";
            // 
            // mnuAlign
            // 
            this.mnuAlign.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuAlignLeftEdges, this.mnuAlignRightEdges, this.mnuAlignTopEdges, this.mnuAlignBottomEdges, this.mnuAlignCentrersHorizontally, this.mnuAlignCentrersVertically });
            this.mnuAlign.Name = "mnuAlign";
            this.mnuAlign.Size = new System.Drawing.Size(158, 22);
            this.mnuAlign.Text = "Align";
            // 
            // mnuAlignLeftEdges
            // 
            this.mnuAlignLeftEdges.Name = "mnuAlignLeftEdges";
            this.mnuAlignLeftEdges.Size = new System.Drawing.Size(181, 22);
            this.mnuAlignLeftEdges.Text = "Left Edges";
            // 
            // mnuAlignRightEdges
            // 
            this.mnuAlignRightEdges.Name = "mnuAlignRightEdges";
            this.mnuAlignRightEdges.Size = new System.Drawing.Size(181, 22);
            this.mnuAlignRightEdges.Text = "Right Edges";
            // 
            // mnuAlignTopEdges
            // 
            this.mnuAlignTopEdges.Name = "mnuAlignTopEdges";
            this.mnuAlignTopEdges.Size = new System.Drawing.Size(181, 22);
            this.mnuAlignTopEdges.Text = "Top Edges";
            // 
            // mnuAlignBottomEdges
            // 
            this.mnuAlignBottomEdges.Name = "mnuAlignBottomEdges";
            this.mnuAlignBottomEdges.Size = new System.Drawing.Size(181, 22);
            this.mnuAlignBottomEdges.Text = "Bottom Edges";
            // 
            // mnuAlignCentrersHorizontally
            // 
            this.mnuAlignCentrersHorizontally.Name = "mnuAlignCentrersHorizontally";
            this.mnuAlignCentrersHorizontally.Size = new System.Drawing.Size(181, 22);
            this.mnuAlignCentrersHorizontally.Text = "Centers Horizontally";
            // 
            // mnuAlignCentrersVertically
            // 
            this.mnuAlignCentrersVertically.Name = "mnuAlignCentrersVertically";
            this.mnuAlignCentrersVertically.Size = new System.Drawing.Size(181, 22);
            this.mnuAlignCentrersVertically.Text = "Centers Vertically";
            // 
            // mnuArrange
            // 
            this.mnuArrange.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuBringForward, this.mnuSendBackward, this.ToolStripSeparator5, this.mnuBringToFront, this.mnuSendToBack });
            this.mnuArrange.Name = "mnuArrange";
            this.mnuArrange.Size = new System.Drawing.Size(158, 22);
            this.mnuArrange.Text = "Arrange";
            // 
            // mnuBringForward
            // 
            this.mnuBringForward.Name = "mnuBringForward";
            this.mnuBringForward.Size = new System.Drawing.Size(154, 22);
            this.mnuBringForward.Text = "Bring Forward";
            // 
            // mnuSendBackward
            // 
            this.mnuSendBackward.Name = "mnuSendBackward";
            this.mnuSendBackward.Size = new System.Drawing.Size(154, 22);
            this.mnuSendBackward.Text = "Send Backward";
            // 
            // ToolStripSeparator5
            // 
            this.ToolStripSeparator5.Name = "ToolStripSeparator5";
            this.ToolStripSeparator5.Size = new System.Drawing.Size(151, 6);
            // 
            // mnuBringToFront
            // 
            this.mnuBringToFront.Name = "mnuBringToFront";
            this.mnuBringToFront.Size = new System.Drawing.Size(154, 22);
            this.mnuBringToFront.Text = "Bring to Front";
            // 
            // mnuSendToBack
            // 
            this.mnuSendToBack.Name = "mnuSendToBack";
            this.mnuSendToBack.Size = new System.Drawing.Size(154, 22);
            this.mnuSendToBack.Text = "Send to Back";
            // 
            // mnuCenterInLabel
            // 
            this.mnuCenterInLabel.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuCenterHorizontally, this.mnuCenterVertically });
            this.mnuCenterInLabel.Name = "mnuCenterInLabel";
            this.mnuCenterInLabel.Size = new System.Drawing.Size(158, 22);
            this.mnuCenterInLabel.Text = "Center In Label";
            // 
            // mnuCenterHorizontally
            // 
            this.mnuCenterHorizontally.Name = "mnuCenterHorizontally";
            this.mnuCenterHorizontally.Size = new System.Drawing.Size(138, 22);
            this.mnuCenterHorizontally.Text = "Horizontally";
            // 
            // mnuCenterVertically
            // 
            this.mnuCenterVertically.Name = "mnuCenterVertically";
            this.mnuCenterVertically.Size = new System.Drawing.Size(138, 22);
            this.mnuCenterVertically.Text = "Vertically";
            // 
            // mnuSpacing
            // 
            this.mnuSpacing.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuSpaceHorizontally, this.mnuSpaceVertically });
            this.mnuSpacing.Name = "mnuSpacing";
            this.mnuSpacing.Size = new System.Drawing.Size(158, 22);
            this.mnuSpacing.Text = "Spacing";
            // 
            // mnuSpaceHorizontally
            // 
            this.mnuSpaceHorizontally.Name = "mnuSpaceHorizontally";
            this.mnuSpaceHorizontally.Size = new System.Drawing.Size(172, 22);
            this.mnuSpaceHorizontally.Text = "Space Horizontally";
            // 
            // mnuSpaceVertically
            // 
            this.mnuSpaceVertically.Name = "mnuSpaceVertically";
            this.mnuSpaceVertically.Size = new System.Drawing.Size(172, 22);
            this.mnuSpaceVertically.Text = "Space Vertically";
            // 
            // mnuMakeSameSize
            // 
            this.mnuMakeSameSize.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuMakeSameSizeW, this.mnuMakeSameSizeH, this.mnuMakeSameSizeBoth });
            this.mnuMakeSameSize.Name = "mnuMakeSameSize";
            this.mnuMakeSameSize.Size = new System.Drawing.Size(158, 22);
            this.mnuMakeSameSize.Text = "Make Same Size";
            // 
            // mnuMakeSameSizeW
            // 
            this.mnuMakeSameSizeW.Name = "mnuMakeSameSizeW";
            this.mnuMakeSameSizeW.Size = new System.Drawing.Size(110, 22);
            this.mnuMakeSameSizeW.Text = "Width";
            // 
            // mnuMakeSameSizeH
            // 
            this.mnuMakeSameSizeH.Name = "mnuMakeSameSizeH";
            this.mnuMakeSameSizeH.Size = new System.Drawing.Size(110, 22);
            this.mnuMakeSameSizeH.Text = "Height";
            // 
            // mnuMakeSameSizeBoth
            // 
            this.mnuMakeSameSizeBoth.Name = "mnuMakeSameSizeBoth";
            this.mnuMakeSameSizeBoth.Size = new System.Drawing.Size(110, 22);
            this.mnuMakeSameSizeBoth.Text = "Both";
            // 
            // ToolStripSeparator6
            // 
            this.ToolStripSeparator6.Name = "ToolStripSeparator6";
            this.ToolStripSeparator6.Size = new System.Drawing.Size(155, 6);
            // 
            // mnuLockSelectedItems
            // 
            this.mnuLockSelectedItems.Name = "mnuLockSelectedItems";
            this.mnuLockSelectedItems.Size = new System.Drawing.Size(158, 22);
            this.mnuLockSelectedItems.Text = "Lock...";
            // 
            // mnuUnlockSelectedItems
            // 
            this.mnuUnlockSelectedItems.Name = "mnuUnlockSelectedItems";
            this.mnuUnlockSelectedItems.Size = new System.Drawing.Size(158, 22);
            this.mnuUnlockSelectedItems.Text = "Unlock";
            // 
            // ToolStripSeparator4
            // 
            this.ToolStripSeparator4.Name = "ToolStripSeparator4";
            this.ToolStripSeparator4.Size = new System.Drawing.Size(155, 6);
            // 
            // mnuGroupSelectedItems
            // 
            this.mnuGroupSelectedItems.Name = "mnuGroupSelectedItems";
            this.mnuGroupSelectedItems.Size = new System.Drawing.Size(158, 22);
            this.mnuGroupSelectedItems.Text = "Group...";
            // 
            // mnuUngroupSelectedItem
            // 
            this.mnuUngroupSelectedItem.Name = "mnuUngroupSelectedItem";
            this.mnuUngroupSelectedItem.Size = new System.Drawing.Size(158, 22);
            this.mnuUngroupSelectedItem.Text = "Ungroup";
            // 
            // ToolToolStripMenuItem
            // 
            this.ToolToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuUserPreferences });
            this.ToolToolStripMenuItem.Name = "ToolToolStripMenuItem";
            this.ToolToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
            this.ToolToolStripMenuItem.Text = "&Tools";
            // 
            // mnuUserPreferences
            // 
            this.mnuUserPreferences.Name = "mnuUserPreferences";
            this.mnuUserPreferences.Size = new System.Drawing.Size(161, 22);
            this.mnuUserPreferences.Text = "User Preferences";
            // 
            // OptionsToolStripMenuItem
            // 
            this.OptionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuPrintServiceSetup });
            this.OptionsToolStripMenuItem.Name = "OptionsToolStripMenuItem";
            this.OptionsToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
            this.OptionsToolStripMenuItem.Text = "&Add-ins";
            // 
            // mnuPrintServiceSetup
            // 
            this.mnuPrintServiceSetup.Name = "mnuPrintServiceSetup";
            this.mnuPrintServiceSetup.Size = new System.Drawing.Size(172, 22);
            this.mnuPrintServiceSetup.Text = "Print Service Setup";
            // 
            // mnuHelp
            // 
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuAboutExLabel });
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Size = new System.Drawing.Size(44, 20);
            this.mnuHelp.Text = "&Help";
            // 
            // mnuAboutExLabel
            // 
            this.mnuAboutExLabel.Name = "mnuAboutExLabel";
            this.mnuAboutExLabel.Size = new System.Drawing.Size(150, 22);
            this.mnuAboutExLabel.Text = "&About ExLabel";
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1214, 695);
            this.Controls.Add(this.uebAlignment);
            this.Controls.Add(this._frmLabelEditor_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._frmLabelEditor_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._frmLabelEditor_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this.ssStatus);
            this.Controls.Add(this._frmLabelEditor_Toolbars_Dock_Area_Top);
            this.Controls.Add(this.msMenu);
            this.Icon = (System.Drawing.Icon)(resources.GetObject("$this.Icon"));
            this.IsMdiContainer = true;
            this.KeyPreview = true;
            this.Name = "frmMain";
            this.Text = "ExLabel";
            this.cmsContext.ResumeLayout(false);
            this.ssStatus.ResumeLayout(false);
            this.ssStatus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uebAlignment)).EndInit();
            this.cmsSystemTray.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabMdiManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbmMain)).EndInit();
            this.msMenu.ResumeLayout(false);
            this.msMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
