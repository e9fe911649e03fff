/*
 * Wraps a barcode settings panel in a user control that adds a toolbar for choosing the unit,
 * saving the barcode to a file, page setup and printing. The constructor builds the layout, docks
 * the settings control in the fill panel and assigns a fresh BarcodeProfessional. The Barcode
 * property passes that object to the settings control and shows its unit in the unit drop-down.
 * Every toolbar action reads the barcode back through the same property, so the object the
 * settings control holds is the one that gets saved or printed. Both print dialogs share one
 * PrintDocument, whose PrintPage handler draws the barcode at the corner of the page margins.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Diagnostics;
using System.IO;
using System.ComponentModel;
using System.Drawing;

namespace Neodynamic.SDK.Barcode
{
    /// <summary>
    /// Hosts the toolbar and the settings control; the Display properties below only change toolbar
    /// item visibility and never touch the barcode.
    /// </summary>
    [DescriptionAttribute("Neodynamic Barcode Builder UI provides a user interface featuring most of the barcode settings through inputs fields allowing end users to quickly and easily generate barcodes leveraging Barcode Professional component.")]
    public class BarcodeBuilderUI : UserControl
    {

        public BarcodeBuilderUI()
        {
            // Must run before the Barcode assignment, because the setter writes to toolBarUnitBox,
            // which InitializeComponent creates.
            InitializeComponent();
            // Goes through the property setter, which hands the object to the settings control and
            // selects its unit name in the drop-down. That selection raises SelectedIndexChanged,
            // and the handler skips the refresh when the unit already matches.
            Barcode = new BarcodeProfessional();
            // newPreview1 comes from its field initializer, which runs before this constructor
            // body, so it already exists; filling the panel gives it all the space below the
            // toolbar.
            this.panel1.Controls.Add(this.newPreview1);
            this.newPreview1.Dock = DockStyle.Fill;

            //init printing
            pageSetupDialog1.Document = printDocument1;
            // Both dialogs point at the same PrintDocument, so page settings chosen in Page Setup
            // are the ones Print uses.
            printDialog1.Document = printDocument1;
            // Subscribed once here; every Print call raises PrintPage through this handler.
            printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            printDialog1.UseEXDialog = true;
        }

        #region Events and variables

        /// <summary>
        /// Shared by the two dialogs and the PrintPage handler, and kept for the lifetime of the
        /// control.
        /// </summary>
        private PrintDocument printDocument1 = new PrintDocument();
        private PrintDialog printDialog1 = new PrintDialog();
        private PageSetupDialog pageSetupDialog1 = new PageSetupDialog();
        /// <summary>
        /// One instance is reused across saves, so the chosen FilterIndex carries over to the next
        /// click.
        /// </summary>
        private SaveFileDialog saveFileDialog1 = new SaveFileDialog();

        #endregion

        #region Methods

        /// <summary>
        /// Shows or hides the ToolBar
        /// </summary>
        [CategoryAttribute("Barcode Builder UI"),
        DescriptionAttribute("Gets or sets whether the tool bar options are displayed."),
        DefaultValueAttribute(true)]
        public bool DisplayToolBar
        {
            get
            {
                return this.toolStrip1.Visible;
            }
            set
            {
                this.toolStrip1.Visible = value;
            }
        }

        /// <summary>
        /// Shows or hides Unit button on the ToolBar 
        /// </summary>
        [CategoryAttribute("Barcode Builder UI"),
        DescriptionAttribute("Gets or sets whether the Unit tool bar option is displayed."),
        DefaultValueAttribute(true)]
        public bool DisplayToolBarUnitButton
        {
            get
            {
                return this.toolBarLabel.Visible;
            }
            set
            {
                // The label and the drop-down are toggled together, but the getter reads only the
                // label, so they stay in step only when changed through this property.
                this.toolBarLabel.Visible = value;
                this.toolBarUnitBox.Visible = value;
            }
        }

        /// <summary>
        /// Shows or hides Save Barcode button on the ToolBar 
        /// </summary>
        [CategoryAttribute("Barcode Builder UI"),
        DescriptionAttribute("Gets or sets whether the Save Barcode tool bar option is displayed."),
        DefaultValueAttribute(true)]
        public bool DisplayToolBarSaveButton
        {
            get
            {
                return this.toolBarSave.Visible;
            }
            set
            {
                this.toolBarSave.Visible = value;
            }
        }

        /// <summary>
        /// Shows or hides Print Barcode button on the ToolBar 
        /// </summary>
        [CategoryAttribute("Barcode Builder UI"),
        DescriptionAttribute("Gets or sets whether the Print Barcode tool bar option is displayed."),
        DefaultValueAttribute(true)]
        public bool DisplayToolBarPrintButton
        {
            get
            {
                return this.toolBarPrint.Visible;
            }
            set
            {
                this.toolBarPrint.Visible = value;
            }
        }

        /// <summary>
        /// Shows or hides Page Setup button on the ToolBar 
        /// </summary>
        [CategoryAttribute("Barcode Builder UI"),
        DescriptionAttribute("Gets or sets whether the Page Setup tool bar option is displayed."),
        DefaultValueAttribute(true)]
        public bool DisplayToolBarPageSetupButton
        {
            get
            {
                return this.toolBarPageSetup.Visible;
            }
            set
            {
                this.toolBarPageSetup.Visible = value;
            }
        }

        /// <summary>
        /// Shows or hides the first separator on the ToolBar 
        /// </summary>
        [CategoryAttribute("Barcode Builder UI"),
        DescriptionAttribute("Gets or sets whether the first separator on the tool bar is displayed."),
        DefaultValueAttribute(true)]
        public bool DisplayToolBarSeparator1
        {
            get
            {
                return this.toolBarSeparator1.Visible;
            }
            set
            {
                this.toolBarSeparator1.Visible = value;
            }
        }

        /// <summary>
        /// Shows or hides the second separator on the ToolBar 
        /// </summary>
        [CategoryAttribute("Barcode Builder UI"),
        DescriptionAttribute("Gets or sets whether the second separator on the tool bar is displayed."),
        DefaultValueAttribute(true)]
        public bool DisplayToolBarSeparator2
        {
            get
            {
                // Reads and writes toolBarSeparator3, which sits between Save Barcode and Page
                // Setup in the toolbar order.
                return this.toolBarSeparator3.Visible;
            }
            set
            {
                this.toolBarSeparator3.Visible = value;
            }
        }


        /// <summary>
        /// Returns the control's ToolBar object
        /// </summary>
        [BrowsableAttribute(false)]
        public ToolStrip ToolBar
        {
            get
            {
                // Returns the live strip, so callers can add, remove or restyle its items
                // directly.
                return this.toolStrip1;
            }
        }

        /// <summary>
        /// Specifies the BarcodeProfessional object which provides the barcode generation functionality.
        /// Use this object to set any advance configuration to the barcode generator.
        /// </summary>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), BrowsableAttribute(false)]
        public BarcodeProfessional Barcode
        {
            get
            {
                // No field in this class holds the barcode; each access reads it back from the
                // settings control.
                return this.newPreview1.GetBarcode();
            }
            set
            {
                this.newPreview1.SetBarcode(value);
                // value must not be null, since its unit is read here. The selection matches only
                // when the enum name equals one of the items Pixel, Millimeter, Inch or Display.
                toolBarUnitBox.SelectedItem = value.BarcodeUnit.ToString();
            }
        }

        #region Event Handlers
        private void toolBarUnitBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Parses the item text back into the enum by name, so "Millimeter" becomes
            // BarcodeUnit.Millimeter; this depends on the items spelling enum names exactly.
            BarcodeUnit bu = (BarcodeUnit)Enum.Parse(typeof(BarcodeUnit), toolBarUnitBox.SelectedItem.ToString());
            // Skipping equal values avoids a redundant refresh, including the echo raised when the
            // Barcode setter selects an item.
            if (bu != this.Barcode.BarcodeUnit)
            {
                this.Barcode.BarcodeUnit = bu;
                // Asks the settings control to show its settings again now that the unit has
                // changed.
                this.newPreview1.ShowBarcodeSettings();
            }
        }

        private void toolBarSave_Click(object sender, EventArgs e)
        {
            saveFileDialog1.Title = "Save Barcode";
            // The order of this filter fixes FilterIndex, which counts from 1: entries 1 to 4 are
            // BMP, JPEG, GIF and PNG, 5 to 9 are TIFF variants, 10 is EPS and 11 is PCX.
            saveFileDialog1.Filter = "Bitmap format (*.bmp)|*.bmp|Jpeg format(*.jpg)|*.jpg|Gif format (*.gif)|*.gif|Png format(*.png)|*.png|Tiff format(*.tif)|*.tif|Tiff with RLE compression format(*.tif)|*.tif|Tiff with CCITT3 compression format(*.tif)|*.tif|Tiff with CCITT4 compression format(*.tif)|*.tif|Tiff with LZW compression format(*.tif)|*.tif|Eps format(*.eps)|*.eps|Pcx format(*.pcx)|*.pcx";
            
            // Cancel, or an empty file name, leaves the barcode and the disk untouched.
            if (saveFileDialog1.ShowDialog() == DialogResult.OK && saveFileDialog1.FileName != string.Empty)
            {
                // Covers opening, writing and launching the file, and turns any failure into an
                // error box. The file is launched only after the using block has closed the
                // stream, so the data is flushed and the file released first.
                try
                {
                    //open the selected file
                    using (FileStream fs = (FileStream)saveFileDialog1.OpenFile())
                    {
                        // Only the TIFF entries change compression; entries 1 to 4, 10 and 11 keep
                        // whatever compression the barcode already had. For example, entry 7 sets
                        // CCITT3 and then saves through the image branch below, where the .tif
                        // extension selects TIFF.
                        if(saveFileDialog1.FilterIndex == 5) 
                            this.Barcode.TiffCompression = TiffCompression.TiffNone;
                        else if(saveFileDialog1.FilterIndex == 6) 
                            this.Barcode.TiffCompression = TiffCompression.TiffRle;
                        else if (saveFileDialog1.FilterIndex == 7) 
                            this.Barcode.TiffCompression = TiffCompression.TiffCcitt3;
                        else if (saveFileDialog1.FilterIndex == 8) 
                            this.Barcode.TiffCompression = TiffCompression.TiffCcitt4;
                        else if (saveFileDialog1.FilterIndex == 9) 
                            this.Barcode.TiffCompression = TiffCompression.TiffLzw;

                        // EPS and PCX use their own writers. Every other entry goes through Save,
                        // taking its format from the file extension rather than the filter, and
                        // the module size from the settings control.
                        if (saveFileDialog1.FilterIndex == 10)
                            this.Barcode.SaveEps(fs, Encoding.Default);
                        else if (saveFileDialog1.FilterIndex == 11)
                            this.Barcode.SavePcx(fs);
                        else
                            this.Barcode.Save(fs, GetImageFormat(saveFileDialog1.FileName), this.newPreview1.GetModuleSize());
                    }

                    //shell (open) the saved file
                    Process.Start(saveFileDialog1.FileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Save Barcode", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Maps an extension to a GDI+ image format by exact string comparison, with the leading
        /// dot included; an unlisted extension, or none, gives Bmp. "code.png" yields Png, while
        /// "code.PNG" matches no case and yields Bmp.
        /// </summary>
        private System.Drawing.Imaging.ImageFormat GetImageFormat(string fn)
        {
            System.Drawing.Imaging.ImageFormat imgFormat = System.Drawing.Imaging.ImageFormat.Bmp;
            switch (Path.GetExtension(fn))
            {
                case ".gif": imgFormat = System.Drawing.Imaging.ImageFormat.Gif; break;
                case ".jpg": imgFormat = System.Drawing.Imaging.ImageFormat.Jpeg; break;
                case ".png": imgFormat = System.Drawing.Imaging.ImageFormat.Png; break;
                case ".tif":
                case ".tiff":
                    imgFormat = System.Drawing.Imaging.ImageFormat.Tiff; break;
                case ".wmf": imgFormat = System.Drawing.Imaging.ImageFormat.Emf; break;
            }
            return imgFormat;
        }

        //Here we use a PrinDocument object to send our barcode to the printer.
        //And we're using the PrintPage event which is raised for each page
        //that is sent to print.
        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            // MarginBounds is measured in hundredths of an inch, so dividing gives inches; the .0
            // keeps a margin of 75 at 0.75 instead of truncating it to 0.
            double x = e.MarginBounds.X / 100.0;
            double y = e.MarginBounds.Y / 100.0;

            // Converts the margin corner from inches into the barcode's own unit, so the point
            // given to DrawOnCanvas is in that unit.
            x = BarcodeUtils2.ConvertUnits(BarcodeUnit.Inch, x, this.Barcode.BarcodeUnit);
            y = BarcodeUtils2.ConvertUnits(BarcodeUnit.Inch, y, this.Barcode.BarcodeUnit);
            PointF p = new PointF((float)x, (float)y);
            // Draws the barcode once and leaves HasMorePages at its default of false, so each
            // print job produces exactly one page.
            this.Barcode.DrawOnCanvas(e.Graphics, p);
        }

        private void toolBarPageSetup_Click(object sender, EventArgs e)
        {
            // The result is ignored because the dialog writes its changes straight into the shared
            // PrintDocument's page settings, and Cancel leaves them as they were.
            pageSetupDialog1.ShowDialog();
        }

        private void toolBarPrint_Click(object sender, EventArgs e)
        {
            //open PrintDialog and start printing if user selects Print
            if (printDialog1.ShowDialog() == DialogResult.OK)
            {
                // The printer chosen in the dialog is already on printDocument1.PrinterSettings,
                // because the dialog's Document is this same object.
                printDocument1.Print();
            }
        }

        private void toolBarButton1_Click(object sender, EventArgs e)
        {
            // Hands a fixed web address to the shell, which opens it with the default handler.
            Process.Start("http://www.neodynamic.com/Products/Barcode/");
        }

        private void toolBarButton2_Click(object sender, EventArgs e)
        {
            Process.Start("http://www.neodynamic.com/Reseller/");
        }

        #endregion Event Handlers

        #endregion Methods

        /// <summary>
        /// Disposes designer components only on explicit disposal. The base UserControl releases
        /// child controls, including the toolbar, panel1 and the settings control inside it.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStripSeparator toolBarSeparator1;
        private System.Windows.Forms.ToolStripButton toolBarSave;
        private System.Windows.Forms.ToolStripSeparator toolBarSeparator3;
        private System.Windows.Forms.ToolStripButton toolBarPageSetup;
        private System.Windows.Forms.ToolStripButton toolBarPrint;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripComboBox toolBarUnitBox;
        private System.Windows.Forms.ToolStripLabel toolBarLabel;
        private System.Windows.Forms.ToolStripSeparator toolBarSeparator4;
        private System.Windows.Forms.ToolStripButton toolBarButton1;
        private System.Windows.Forms.ToolStripButton toolBarButton2;
        /// <summary>
        /// Created by its field initializer rather than in InitializeComponent, and placed into
        /// panel1 by the constructor.
        /// </summary>
        private BarcodeSettingsControl newPreview1 = new BarcodeSettingsControl();
        /// <summary>
        /// Adds toolbar items in the order they appear from left to right. panel1 is added before
        /// toolStrip1, so the strip, being later in the collection, is docked across the top first
        /// and the Fill panel takes the remaining area. Layout is suspended while items are
        /// configured so it is computed once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Neodynamic.SDK.Barcode.BarcodeBuilderUI));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolBarLabel = new System.Windows.Forms.ToolStripLabel();
            this.toolBarUnitBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolBarSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolBarSave = new System.Windows.Forms.ToolStripButton();
            this.toolBarSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolBarPageSetup = new System.Windows.Forms.ToolStripButton();
            this.toolBarPrint = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBarSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolBarButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolBarButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolBarLabel,
            this.toolBarUnitBox,
            this.toolBarSeparator1,
            this.toolBarSave,
            this.toolBarSeparator3,
            this.toolBarPageSetup,
            this.toolBarPrint,
            this.toolBarSeparator4,
            this.toolBarButton1,
            this.toolBarButton2});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(847, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolBarLabel
            // 
            this.toolBarLabel.Image = ((System.Drawing.Image)(resources.GetObject("toolBarLabel.Image")));
            this.toolBarLabel.Name = "toolBarLabel";
            this.toolBarLabel.Size = new System.Drawing.Size(48, 22);
            this.toolBarLabel.Text = "&Units:";
            // 
            // toolBarUnitBox
            // 
            this.toolBarUnitBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolBarUnitBox.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolBarUnitBox.Items.AddRange(new object[] {
            "Pixel",
            "Millimeter",
            "Inch",
            "Display"});
            this.toolBarUnitBox.Name = "toolBarUnitBox";
            this.toolBarUnitBox.Size = new System.Drawing.Size(121, 25);
            this.toolBarUnitBox.SelectedIndexChanged += new System.EventHandler(this.toolBarUnitBox_SelectedIndexChanged);
            // 
            // toolBarSeparator1
            // 
            this.toolBarSeparator1.Name = "toolBarSeparator1";
            this.toolBarSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolBarSave
            // 
            this.toolBarSave.Image = ((System.Drawing.Image)(resources.GetObject("toolBarSave.Image")));
            this.toolBarSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarSave.Name = "toolBarSave";
            this.toolBarSave.Size = new System.Drawing.Size(106, 22);
            this.toolBarSave.Text = "Save Barcode";
            this.toolBarSave.Click += new System.EventHandler(this.toolBarSave_Click);
            // 
            // toolBarSeparator3
            // 
            this.toolBarSeparator3.Name = "toolBarSeparator3";
            this.toolBarSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolBarPageSetup
            // 
            this.toolBarPageSetup.Image = ((System.Drawing.Image)(resources.GetObject("toolBarPageSetup.Image")));
            this.toolBarPageSetup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarPageSetup.Name = "toolBarPageSetup";
            this.toolBarPageSetup.Size = new System.Drawing.Size(95, 22);
            this.toolBarPageSetup.Text = "Page Setup";
            this.toolBarPageSetup.Click += new System.EventHandler(this.toolBarPageSetup_Click);
            // 
            // toolBarPrint
            // 
            this.toolBarPrint.Image = ((System.Drawing.Image)(resources.GetObject("toolBarPrint.Image")));
            this.toolBarPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarPrint.Name = "toolBarPrint";
            this.toolBarPrint.Size = new System.Drawing.Size(107, 22);
            this.toolBarPrint.Text = "Print Barcode";
            this.toolBarPrint.Click += new System.EventHandler(this.toolBarPrint_Click);
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 25);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(5);
            this.panel1.Size = new System.Drawing.Size(847, 406);
            this.panel1.TabIndex = 1;
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem1.Text = "Unit";
            // 
            // toolBarSeparator4
            // 
            this.toolBarSeparator4.Name = "toolBarSeparator4";
            this.toolBarSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolBarButton1.Image")));
            this.toolBarButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarButton1.Name = "toolBarButton1";
            this.toolBarButton1.Size = new System.Drawing.Size(66, 22);
            this.toolBarButton1.Text = "Buy Now";
            this.toolBarButton1.Click += new System.EventHandler(this.toolBarButton1_Click);
            // 
            // toolBarButton2
            // 
            this.toolBarButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolBarButton2.Image")));
            this.toolBarButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarButton2.Name = "toolBarButton2";
            this.toolBarButton2.Size = new System.Drawing.Size(148, 22);
            this.toolBarButton2.Text = "Buy as Reseller";
            this.toolBarButton2.Click += new System.EventHandler(this.toolBarButton2_Click);
            // 
            // BarcodeBuilderUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "BarcodeBuilderUI";
            this.Size = new System.Drawing.Size(847, 431);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
