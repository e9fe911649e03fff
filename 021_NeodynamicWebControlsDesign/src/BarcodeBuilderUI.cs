/*
 * Hosts a barcode-editing tab view beneath a toolbar that lets the user change the barcode's
 * measurement unit, save the barcode as an image file, open page setup and print. The tab view
 * holds the one BarcodeProfessional instance, and the Barcode property reads and writes it there.
 * A unit change first rescales the barcode's length properties and only then switches its unit.
 * Printing goes through one PrintDocument shared by both dialogs, whose page handler draws the
 * barcode at the page margins. SymbologyEditor shows a drop-down list of symbologies with preview
 * images, where a click or Enter closes the list and the picked value is returned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Printing;
using Neodynamic.WebControls.BarcodeProfessional;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Drawing.Imaging;
using System.Windows.Forms.Design;
using System.Text;
using System.Drawing.Text;

namespace Neodynamic.WebControls.Design
{
    #region BarcodeBuilderUI
    /// <summary>
    /// User control for building a barcode: a toolbar docked at the top and a panel that fills the
    /// rest of the control with the tab view.
    /// </summary>
    public class BarcodeBuilderUI : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private ToolStrip m_ToolBar;
        private Panel m_Panel1;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton m_ToolBarSaveBarcode;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton m_ToolBarPageSetup;
        private ToolStripButton m_ToolBarPrintBarcode;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripComboBox toolStripBarcodeUnit;
        private ToolStripLabel toolStripLabel1;

        /// <summary>
        /// Shared by the page-setup and print dialogs in the constructor, so margins chosen in page
        /// setup are the ones PrintPage receives when printing.
        /// </summary>
        PrintDocument printDocument1 = new PrintDocument();
        PrintDialog printDialog1 = new PrintDialog();
        PageSetupDialog pageSetupDialog1 = new PageSetupDialog();
        SaveFileDialog saveFileDialog1 = new SaveFileDialog();

        /// <summary>
        /// Created when the field is initialised so the constructor's Barcode assignment, which
        /// writes into it, has a target.
        /// </summary>
        BarcodeBuilderUITabMain tabMain = new BarcodeBuilderUITabMain();

        public BarcodeBuilderUI ()
        {
            this.InitializeComponent();

            // Must follow InitializeComponent, because the Barcode setter selects an item in the
            // unit combo, which only has items once the designer code has run.
            this.Barcode = new BarcodeProfessional.BarcodeProfessional ();
                
            // The tab view fills the padded panel, so it takes all space below the toolbar.
            this.m_Panel1.Controls.Add(this.tabMain);
            this.tabMain.Dock = DockStyle.Fill;
            
            this.pageSetupDialog1.Document = this.printDocument1;
            this.printDialog1.Document = this.printDocument1;
            
            // One PrintPage call per print job; the handler never sets HasMorePages, so each print
            // produces a single page.
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            // Selects the Windows XP-style print dialog instead of the older one.
            this.printDialog1.UseEXDialog = true;
        }

        [Category("Barcode Builder UI"),
        Description("Gets or sets whether the tool bar options are displayed."),
        DefaultValue(true)]
        public bool DisplayToolBar
        {
            // Hides or shows the whole strip, including every item the narrower Display properties
            // control.
            get { return m_ToolBar.Visible; }
            set { this.m_ToolBar.Visible = value; }
        }

        [Category("Barcode Builder UI"),
        Description("Gets or sets whether the Unit tool bar option is displayed."),
        DefaultValue(true)]
        public bool DisplayToolBarUnitButton
        {
            // The getter reads only the label, and the setter toggles label and combo together so
            // the two stay paired.
            get { return this.toolStripLabel1.Visible ; }
            set { this.toolStripLabel1.Visible = value; this.toolStripBarcodeUnit.Visible = value; }
        }

        [Category("Barcode Builder UI"),
        Description("Gets or sets whether the Save Barcode tool bar option is displayed."),
        DefaultValue(true)]
        public bool DisplayToolBarSaveButton
        {
            get { return this.m_ToolBarSaveBarcode.Visible ; }
            set { this.m_ToolBarSaveBarcode.Visible = value ; }
        }

        [Category("Barcode Builder UI"),
        Description("Gets or sets whether the Print Barcode tool bar option is displayed."),
        DefaultValue(true)]
        public bool DisplayToolBarPrintButton
        {
            get { return this.m_ToolBarPrintBarcode.Visible ; }
            set { this.m_ToolBarPrintBarcode.Visible = value ; }
        }

        [Category("Barcode Builder UI"),
        Description("Gets or sets whether the Page Setup tool bar option is displayed."),
        DefaultValue(true)]
        public bool DisplayToolBarPageSetupButton
        {
            get { return this.m_ToolBarPageSetup.Visible ; }
            set { this.m_ToolBarPageSetup.Visible = value ; }
        }

        [Category("Barcode Builder UI"),
        Description("Gets or sets whether the first separator on the tool bar is displayed."),
        DefaultValue(true)]
        public bool DisplayToolBarSeparator1
        {
            get { return this.toolStripSeparator1.Visible; }
            set { this.toolStripSeparator1.Visible = value; }
        }

        [Category("Barcode Builder UI"),
        Description("Gets or sets whether the second separator on the tool bar is displayed."),
        DefaultValue(true)]
        public bool DisplayToolBarSeparator2
        {
            get { return this.toolStripSeparator2.Visible; }
            set { this.toolStripSeparator2.Visible = value; }
        }

        [Category("Barcode Builder UI"),
        Description("Gets or sets whether the Barcode Symbology Information Center tab page is displayed."),
        DefaultValue(true)]
        public bool DisplayTabBarcodeSymbologiesInfo
        {
            // Forwarded to the tab view, which owns the tab pages.
            get { return tabMain.DisplayTabBarcodeSymbologiesInfo; }
            set { tabMain.DisplayTabBarcodeSymbologiesInfo = value; }
        }

        [Category("Barcode Builder UI"),
        Description("Gets or sets whether the Online Demos And Step-By-Step Guides tab page is displayed."),
        DefaultValue(true)]
        public bool DisplayTabDemosAndGuides
        {
            get { return tabMain.DisplayTabDemosAndGuides; }
            set { tabMain.DisplayTabDemosAndGuides = value; }
        }

        /// <summary>
        /// Exposes the strip so a host can add or change items in code; it is hidden from the
        /// property grid.
        /// </summary>
        [Browsable(false)]
        public ToolStrip ToolBar
        {
            get { return m_ToolBar; }
        }

        /// <summary>
        /// Not serialised by the designer, since the instance lives in the tab view.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)]
        public BarcodeProfessional.BarcodeProfessional Barcode
        {
            set
            {
                // Assigned before the combo is updated because setting SelectedItem raises
                // SelectedIndexChanged, whose handler reads this.Barcode; it then sees a matching
                // unit and converts nothing. A null value throws when its unit is read.
                this.tabMain.Barcode = value;
                toolStripBarcodeUnit.SelectedItem = value.BarcodeUnit.ToString();
            }

            get { return this.tabMain.Barcode; }
        }

        /// <summary>
        /// Converts every length of the barcode when the user picks a different unit.
        /// </summary>
        private void toolStripBarcodeUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The item text is parsed as a BarcodeUnit name, so each combo item must spell an enum
            // member exactly or Enum.Parse throws.
            BarcodeUnit newBarcodeUnit = (BarcodeUnit)Enum.Parse(typeof(BarcodeUnit), this.toolStripBarcodeUnit.SelectedItem.ToString());
            // Equal units occur when the Barcode setter syncs the combo, and rescaling then would
            // be wrong.
            if (newBarcodeUnit != this.Barcode.BarcodeUnit)
            {
                // Lengths are converted while the barcode still reports the old unit, then the
                // unit is switched.
                this.UpdateBarcodeUnits(this.Barcode.BarcodeUnit, newBarcodeUnit) ;
                this.Barcode.BarcodeUnit = newBarcodeUnit ;
                // The tab view checks the minimum width only after both the numbers and the unit
                // are in their new state.
                this.tabMain.CheckBarcodeMinimumWidth();
            }
        }

        /// <summary>
        /// Rescales each listed length property from prevUnit to newUnit, passing four decimal
        /// digits to the converter. A length property left out of this list keeps its number
        /// unchanged under the new unit, so a bar height of 1 inch would read as 1 millimetre after
        /// switching to Millimeter.
        /// </summary>
        private void UpdateBarcodeUnits(BarcodeUnit prevUnit, BarcodeUnit newUnit)
        {
            const int defDecimalDigits = 4;

            this.Barcode.AztecCodeModuleSize = BarcodeUnitConvertor.ConvertTo(prevUnit, this.Barcode.AztecCodeModuleSize, newUnit, defDecimalDigits);
            this.Barcode.BottomPadding = BarcodeUnitConvertor.ConvertTo(prevUnit, this.Barcode.BottomPadding, newUnit, defDecimalDigits);
            this.Barcode.LeftPadding = BarcodeUnitConvertor.ConvertTo(prevUnit, this.Barcode.LeftPadding, newUnit, defDecimalDigits);
            this.Barcode.RightPadding = BarcodeUnitConvertor.ConvertTo(prevUnit, this.Barcode.RightPadding, newUnit, defDecimalDigits);
            this.Barcode.TopPadding = BarcodeUnitConvertor.ConvertTo(prevUnit, this.Barcode.TopPadding, newUnit, defDecimalDigits);
            this.Barcode.BarHeight = BarcodeUnitConvertor.ConvertTo(prevUnit, this.Barcode.BarHeight, newUnit, defDecimalDigits);
            this.Barcode.BarWidth = BarcodeUnitConvertor.ConvertTo(prevUnit, this.Barcode.BarWidth, newUnit, defDecimalDigits);
            this.Barcode.BearerBarWidth = BarcodeUnitConvertor.ConvertTo(prevUnit, this.Barcode.BearerBarWidth, newUnit, defDecimalDigits);
            // BorderWidth is a web Unit rather than a double, so it uses two other overloads: one
            // converts the value, which carries its own unit so no prevUnit is passed, and one
            // maps the BarcodeUnit to the Unit's type.
            this.Barcode.BorderWidth = new System.Web.UI.WebControls.Unit(
                                        BarcodeUnitConvertor.ConvertTo (this.Barcode.BorderWidth, newUnit), BarcodeUnitConvertor.ConvertTo(newUnit)
                                            );
            this.Barcode.BottomMargin = BarcodeUnitConvertor.ConvertTo(prevUnit, this.Barcode.BottomMargin, newUnit, defDecimalDigits);
            this.Barcode.DataMatrixModuleSize = BarcodeUnitConvertor.ConvertTo(prevUnit, this.Barcode.DataMatrixModuleSize, newUnit, defDecimalDigits);
            this.Barcode.EanUpcSupplementSeparation = BarcodeUnitConvertor.ConvertTo(prevUnit, this.Barcode.EanUpcSupplementSeparation, newUnit, defDecimalDigits);
            this.Barcode.EanUpcSupplementTopMargin = BarcodeUnitConvertor.ConvertTo(prevUnit, this.Barcode.EanUpcSupplementTopMargin, newUnit, defDecimalDigits);
            this.Barcode.GuardBarHeight = BarcodeUnitConvertor.ConvertTo(prevUnit, this.Barcode.GuardBarHeight, newUnit, defDecimalDigits);
            this.Barcode.PharmacodeBarsSpacing = BarcodeUnitConvertor.ConvertTo(prevUnit, this.Barcode.PharmacodeBarsSpacing, newUnit, defDecimalDigits);
            this.Barcode.PharmacodeThickBarWidth = BarcodeUnitConvertor.ConvertTo(prevUnit, this.Barcode.PharmacodeThickBarWidth, newUnit, defDecimalDigits);
            this.Barcode.PharmacodeThinBarWidth = BarcodeUnitConvertor.ConvertTo(prevUnit, this.Barcode.PharmacodeThinBarWidth, newUnit, defDecimalDigits);
            this.Barcode.Postal4StateBarsSpacing = BarcodeUnitConvertor.ConvertTo(prevUnit, this.Barcode.Postal4StateBarsSpacing, newUnit, defDecimalDigits);
            this.Barcode.Postal4StateTrackerBarHeight = BarcodeUnitConvertor.ConvertTo(prevUnit, this.Barcode.Postal4StateTrackerBarHeight, newUnit, defDecimalDigits);
            this.Barcode.Postal4StateTrackerBarWidth = BarcodeUnitConvertor.ConvertTo(prevUnit, this.Barcode.Postal4StateTrackerBarWidth, newUnit, defDecimalDigits);
            this.Barcode.PlanetHeightShortBar = BarcodeUnitConvertor.ConvertTo(prevUnit, this.Barcode.PlanetHeightShortBar, newUnit, defDecimalDigits);
            this.Barcode.PlanetHeightTallBar = BarcodeUnitConvertor.ConvertTo(prevUnit, this.Barcode.PlanetHeightTallBar, newUnit, defDecimalDigits);
            this.Barcode.PostnetHeightShortBar = BarcodeUnitConvertor.ConvertTo(prevUnit, this.Barcode.PostnetHeightShortBar, newUnit, defDecimalDigits);
            this.Barcode.PostnetHeightTallBar = BarcodeUnitConvertor.ConvertTo(prevUnit, this.Barcode.PostnetHeightTallBar, newUnit, defDecimalDigits);
            this.Barcode.QRCodeModuleSize = BarcodeUnitConvertor.ConvertTo(prevUnit, this.Barcode.QRCodeModuleSize, newUnit, defDecimalDigits);
            this.Barcode.QuietZoneWidth = BarcodeUnitConvertor.ConvertTo(prevUnit, this.Barcode.QuietZoneWidth, newUnit, defDecimalDigits);
            this.Barcode.TopMargin = BarcodeUnitConvertor.ConvertTo(prevUnit, this.Barcode.TopMargin, newUnit, defDecimalDigits);
            this.Barcode.MICRCharHeight = BarcodeUnitConvertor.ConvertTo(prevUnit, this.Barcode.MICRCharHeight, newUnit, defDecimalDigits);
            // FitBarsAreaToSize is a float SizeF; each side is widened to double for conversion
            // and narrowed back.
            this.Barcode.FitBarsAreaToSize = new SizeF(
                                                (float)BarcodeUnitConvertor.ConvertTo(prevUnit, (double)this.Barcode.FitBarsAreaToSize.Width, newUnit, defDecimalDigits),
                                                (float)BarcodeUnitConvertor.ConvertTo(prevUnit, (double)this.Barcode.FitBarsAreaToSize.Height, newUnit, defDecimalDigits)
                                            ) ;
        }

        /// <summary>
        /// Saves the barcode in a format picked from the save dialog, then opens the file with the
        /// shell's default handler.
        /// </summary>
        private void m_ToolBarSaveBarcode_Click(object sender, EventArgs e)
        {
            saveFileDialog1.Title = Strings.GetString("SaveDialogTitle");
            saveFileDialog1.Filter = Strings.GetString("SaveDialogFilter");

            // A save only starts when the dialog is confirmed and a file name is set.
            if (saveFileDialog1.ShowDialog() == DialogResult.OK &&
                saveFileDialog1.FileName != string.Empty)
            {
                //save barcode
                try
                {
                    // The using block closes the stream before Process.Start opens the file.
                    // FilterIndex is 1-based; indices outside the TIFF ones leave TiffCompression
                    // as it was. Apart from EPS, the image format comes from the file extension,
                    // not the filter index.
                    using (FileStream savedImage = (FileStream)saveFileDialog1.OpenFile())
                    {
                        //set TIFF compression based on the selected filter
                        if (saveFileDialog1.FilterIndex == 5) //TIFF CCITT_3
                            this.Barcode.TiffCompression = TiffCompression.CCITT3;
                        else if (saveFileDialog1.FilterIndex == 6) //TIFF CCITT_4
                            this.Barcode.TiffCompression = TiffCompression.CCITT4;
                        else if (saveFileDialog1.FilterIndex == 7) //TIFF LZW
                            this.Barcode.TiffCompression = TiffCompression.LZW;
                        else if (saveFileDialog1.FilterIndex == 8) //TIFF RLE
                            this.Barcode.TiffCompression = TiffCompression.RLE;
                        else if (saveFileDialog1.FilterIndex == 9) //TIFF No Compression
                            this.Barcode.TiffCompression = TiffCompression.None;

                        //check if EPS file type
                        if (saveFileDialog1.FilterIndex == 11 )
                            this.Barcode.SaveEpsImage(savedImage, System.Text.Encoding.Default);
                        else 
                            this.Barcode.Save(
                                savedImage, 
                                GetImageFormatFromFilter(saveFileDialog1.FileName), 
                                this.tabMain.HorizontalResolution, 
                                this.tabMain.HorizontalResolution);
                    }

                    //open the saved image
                    Process.Start(saveFileDialog1.FileName);
                }
                catch (Exception ex)
                {
                    // Any failure while opening, writing or launching the file lands here and is
                    // shown to the user; the stream has already been closed by the using block.
                    MessageBox.Show(ex.Message, Strings.GetString("ErrorSavingFile"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Maps a file extension to an ImageFormat.
        /// </summary>
        private ImageFormat GetImageFormatFromFilter(string fileName)
        {
            // Bitmap is the fallback for any extension the switch does not list.
            ImageFormat imgFormat = ImageFormat.Bmp;

            // The extension includes its leading dot and is empty when the name has none.
            string fileExt = Path.GetExtension(fileName);

            // The string switch is case-sensitive, so "chart.PNG" or "chart.jpeg" matches no case
            // and is saved as a bitmap.
            switch (fileExt)
            {
                case ".gif":
                    imgFormat = ImageFormat.Gif;
                    break;
                case ".jpg":
                    imgFormat = ImageFormat.Jpeg;
                    break;
                case ".png":
                    imgFormat = ImageFormat.Png;
                    break;
                case ".tif":
                case ".tiff":
                    imgFormat = ImageFormat.Tiff;
                    break;
                case ".wmf":
                    imgFormat = ImageFormat.Emf;
                    break;
                default:
                    break;
            }

            return imgFormat;
        }

         /// <summary>
         /// Draws the barcode with its top-left corner at the top-left of the page's margin area.
         /// </summary>
         private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            //get barcode print location in inches from the margins given in 1/100th inch
            double percentageOfCanvasWidthToUse = (double)e.MarginBounds.X / 100.0;
            // MarginBounds is in hundredths of an inch, so a default margin of 100 becomes 1.0
            // inch here.
            double percentageOfCanvasHeightToUse = (double)e.MarginBounds.Y / 100.0;

            //convert to barcode unit as new x,y coordinates where the barcode will be printed
            percentageOfCanvasWidthToUse = BarcodeUnitConvertor.ConvertTo(BarcodeUnit.Inch, percentageOfCanvasWidthToUse, this.Barcode.BarcodeUnit);
            // The barcode's own unit is used for the location because the barcode's lengths are
            // all held in that unit.
            percentageOfCanvasHeightToUse = BarcodeUnitConvertor.ConvertTo(BarcodeUnit.Inch, percentageOfCanvasHeightToUse, this.Barcode.BarcodeUnit);
            PointF barcodeLocation = new PointF((float) percentageOfCanvasWidthToUse, (float) percentageOfCanvasHeightToUse);

            // Location is given in the barcode unit, and the barcode renders itself onto the
            // printer's Graphics.
            this.Barcode.DrawOnCanvas(e.Graphics, barcodeLocation);
        }

        private void m_ToolBarPageSetup_Click(object sender, EventArgs e)
        {
            // The result is ignored: the dialog writes straight into the shared document's page
            // settings, and cancel leaves them unchanged.
            this.pageSetupDialog1.ShowDialog() ;
        }

        private void m_ToolBarPrintBarcode_Click(object sender, EventArgs e)
        {
            // Printing starts only after confirmation, using the printer chosen in the dialog on
            // the same shared document.
            if (this.printDialog1.ShowDialog() == DialogResult.OK)
                this.printDocument1.Print() ;
        }

        /// <summary>
        /// Disposes the designer's component container when disposing managed resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar and panel. The panel is added before the toolbar so the toolbar docks
        /// first and the Fill panel takes the space below it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BarcodeBuilderUI));
            this.m_ToolBar = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripBarcodeUnit = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_ToolBarSaveBarcode = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.m_ToolBarPageSetup = new System.Windows.Forms.ToolStripButton();
            this.m_ToolBarPrintBarcode = new System.Windows.Forms.ToolStripButton();
            this.m_Panel1 = new System.Windows.Forms.Panel();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ToolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_ToolBar
            // 
            this.m_ToolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripBarcodeUnit,
            this.toolStripSeparator1,
            this.m_ToolBarSaveBarcode,
            this.toolStripSeparator2,
            this.m_ToolBarPageSetup,
            this.m_ToolBarPrintBarcode});
            this.m_ToolBar.Location = new System.Drawing.Point(0, 0);
            this.m_ToolBar.Name = "m_ToolBar";
            this.m_ToolBar.Size = new System.Drawing.Size(710, 25);
            this.m_ToolBar.TabIndex = 0;
            this.m_ToolBar.Text = "m_ToolBar";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripLabel1.Image")));
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(48, 22);
            this.toolStripLabel1.Text = "Unit:";
            // 
            // toolStripBarcodeUnit
            // 
            this.toolStripBarcodeUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripBarcodeUnit.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // The items are the names of the control's BarcodeUnit members (Inch, Millimeter,
            // Centimeter, Mils), which toolStripBarcodeUnit_SelectedIndexChanged parses.
            this.toolStripBarcodeUnit.Items.AddRange(new object[] {
            "Inch",
            "Millimeter",
            "Centimeter",
            "Mils"});
            this.toolStripBarcodeUnit.Name = "toolStripBarcodeUnit";
            this.toolStripBarcodeUnit.Size = new System.Drawing.Size(121, 25);
            this.toolStripBarcodeUnit.SelectedIndexChanged += new System.EventHandler(this.toolStripBarcodeUnit_SelectedIndexChanged);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // m_ToolBarSaveBarcode
            // 
            this.m_ToolBarSaveBarcode.Image = ((System.Drawing.Image)(resources.GetObject("m_ToolBarSaveBarcode.Image")));
            this.m_ToolBarSaveBarcode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_ToolBarSaveBarcode.Name = "m_ToolBarSaveBarcode";
            this.m_ToolBarSaveBarcode.Size = new System.Drawing.Size(106, 22);
            this.m_ToolBarSaveBarcode.Text = "Save Barcode";
            this.m_ToolBarSaveBarcode.Click += new System.EventHandler(this.m_ToolBarSaveBarcode_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // m_ToolBarPageSetup
            // 
            this.m_ToolBarPageSetup.Image = ((System.Drawing.Image)(resources.GetObject("m_ToolBarPageSetup.Image")));
            this.m_ToolBarPageSetup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_ToolBarPageSetup.Name = "m_ToolBarPageSetup";
            this.m_ToolBarPageSetup.Size = new System.Drawing.Size(95, 22);
            this.m_ToolBarPageSetup.Text = "Page Setup";
            this.m_ToolBarPageSetup.Click += new System.EventHandler(this.m_ToolBarPageSetup_Click);
            // 
            // m_ToolBarPrintBarcode
            // 
            this.m_ToolBarPrintBarcode.Image = ((System.Drawing.Image)(resources.GetObject("m_ToolBarPrintBarcode.Image")));
            this.m_ToolBarPrintBarcode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_ToolBarPrintBarcode.Name = "m_ToolBarPrintBarcode";
            this.m_ToolBarPrintBarcode.Size = new System.Drawing.Size(107, 22);
            this.m_ToolBarPrintBarcode.Text = "Print Barcode";
            this.m_ToolBarPrintBarcode.Click += new System.EventHandler(this.m_ToolBarPrintBarcode_Click);
            // 
            // m_Panel1
            // 
            this.m_Panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_Panel1.Location = new System.Drawing.Point(0, 25);
            this.m_Panel1.Name = "m_Panel1";
            this.m_Panel1.Padding = new System.Windows.Forms.Padding(5);
            this.m_Panel1.Size = new System.Drawing.Size(710, 406);
            this.m_Panel1.TabIndex = 1;
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem1.Text = "toolStripMenuItem1";
            // 
            // BarcodeBuilderUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_Panel1);
            this.Controls.Add(this.m_ToolBar);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "BarcodeBuilderUI";
            this.Size = new System.Drawing.Size(710, 431);
            this.m_ToolBar.ResumeLayout(false);
            this.m_ToolBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
    #endregion
    
    #region SymbologyEditor
    public partial class SymbologyEditor : UITypeEditor
    {
        private sealed partial class SymbologyListBox: ListBox
        {
            /// <summary>
            /// Supplied through SetParams on every edit; CloseDropDown is called on it when an item
            /// is picked.
            /// </summary>
            IWindowsFormsEditorService windowsFormEditorService;
            /// <summary>
            /// Written when an item is clicked, read by EditValue after the drop-down closes, and
            /// used again in OnGotFocus to highlight the current value.
            /// </summary>
            Symbology selectedSymbology;
            UITypeEditor ownerEditor;

            /// <summary>
            /// Fixed owner-draw rows of 70 pixels leave room for a preview image and two lines of
            /// text.
            /// </summary>
            internal SymbologyListBox(UITypeEditor owner)
            {
                this.ownerEditor = owner;
                this.Size = new System.Drawing.Size(380, 210);
                this.ItemHeight = 70;
                this.DrawMode = DrawMode.OwnerDrawFixed;
                this.BorderStyle = BorderStyle.None;
                this.MinimumSize = new Size(300,210);
            }

            protected override void OnClick(EventArgs e)
            {
                base.OnClick(e);

                // Recorded before CloseDropDown, because closing lets DropDownControl in EditValue
                // return and read the selection at once.
                this.selectedSymbology = ((SymbologyListItem) this.SelectedItem).Symbology;
                windowsFormEditorService.CloseDropDown();

            }

            protected override void OnDrawItem(System.Windows.Forms.DrawItemEventArgs e)
            {
                base.OnDrawItem(e);

                // An index of -1 comes with no valid item, such as an empty list, and there is
                // nothing to draw.
                if(e.Index == -1 )
                    return;

                // Any drawing error is swallowed so one bad item cannot break the drop-down's
                // painting.
                try
                {
                    Color foreColor = Color.FromArgb(0, 102, 145);
                    Color symDescColor = Color.FromArgb(255, 102, 0);

                    // On a selected row both text colours switch to the system highlight text
                    // colour so they stay readable on the highlight background.
                    if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                    {
                        foreColor = SystemColors.HighlightText;
                        symDescColor = SystemColors.HighlightText;
                    }

                    // The background is painted first so the preview and text are drawn over it.
                    e.DrawBackground();
                    SymbologyListItem sli = this.Items[e.Index] as SymbologyListItem;

                    try
                    {
                        // A failed preview is swallowed by the inner catch, so the item's text is
                        // still drawn.
                        Image img = SymbologyListItem.GetSymbologyPreviewImage(sli.Symbology, SymbologyListItem.GetSymbologyImageFormat(sli.Symbology), new SizeF(1.1f, 0.6f));
                        
                        if (img != null)
                            e.Graphics.DrawImage(img, e.Bounds.X + 5, e.Bounds.Y + 7);
                    }
                    catch { }
                
                    // Text starts 120 pixels in, right of the preview, with the description at the
                    // top and the detail 17 pixels lower.
                    e.Graphics.DrawString(sli.SymbologyDescription,
                                    new Font("Microsoft Sans Serif", 8, FontStyle.Bold), new SolidBrush(foreColor),
                                    (float)(e.Bounds.X + 120), (float)(e.Bounds.Y + 3));

                    e.Graphics.DrawString(sli.SymbologyDescriptionDetail,
                                    new Font("tahoma", 8), new SolidBrush(symDescColor),
                                    (float)(e.Bounds.X + 120), (float)(e.Bounds.Y + 20));
                }
                catch { }
            }

            /// <summary>
            /// Enter is routed through OnClick so the keyboard commits a pick exactly like the
            /// mouse; returning true marks the key as handled.
            /// </summary>
            protected override bool ProcessDialogKey(System.Windows.Forms.Keys keyData)
            {
                if (keyData != Keys.Return)
                    return base.ProcessDialogKey(keyData);
                else
                {
                    OnClick(EventArgs.Empty);
                    return true;
                }
            }

            protected override void OnGotFocus(EventArgs e)
            {
                base.OnGotFocus(e);

                // Highlights the current value each time the list gets focus, since the same list
                // box is reused between edits.
                this.SelectSymbology(this.selectedSymbology);
            }
        }

        /// <summary>
        /// Created on first use and reused across later edits.
        /// </summary>
        SymbologyListBox symbListBox;

        public SymbologyEditor()
        {}

        /// <summary>
        /// Shows the list in a drop-down and returns the chosen symbology; with no context,
        /// provider or editor service the value is returned unchanged.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider serviceProvider, object value)
        {
            if (context != null && serviceProvider != null)
            {
                // The designer's service hosts the drop-down and lets the list close it.
                IWindowsFormsEditorService windowsFormEditorService = (IWindowsFormsEditorService)serviceProvider.GetService(typeof(IWindowsFormsEditorService));
                
                if (windowsFormEditorService != null)
                {
                    if (symbListBox == null)
                        symbListBox = new SymbologyListBox(this);

                    symbListBox.SetParams(windowsFormEditorService, (Symbology)value);
                
                    // Blocks until the list calls CloseDropDown or the user dismisses the
                    // drop-down.
                    windowsFormEditorService.DropDownControl(symbListBox);

                    // Read right after the drop-down closes, so it holds the last symbology
                    // picked.
                    value = symbListBox.SelectedSymbology;

                    symbListBox.SetParams();
                }
            }

            return value;
        }

        /// <summary>
        /// A drop-down style is reported only when a context exists; otherwise the base class
        /// decides.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null)
                return UITypeEditorEditStyle.DropDown;

            return base.GetEditStyle(context);
        }

    }
    #endregion
}
