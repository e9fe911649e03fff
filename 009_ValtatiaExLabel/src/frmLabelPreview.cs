using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Neodynamic.SDK.Printing;
using Valtatia.ExLabel.SDK;

namespace Valtatia.ExLabel
{
    /// <summary>
    /// Shows the label as it prints, at the editor's zoom, with its records when it has them.
    /// </summary>
    public class frmLabelPreview : Form
    {
        private readonly LabelContainer m_lcLabelContainer;
        private readonly double m_dblZoomLevel;
        private PictureBox picLabel;

        public DataTable DataSource { get; set; }

        public frmLabelPreview(LabelContainer objLabelContainer, double zoomLevel = 100)
        {
            m_lcLabelContainer = objLabelContainer;
            m_dblZoomLevel = zoomLevel > 0 ? zoomLevel : 100;
            Text = "Print Preview";
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(800, 600);
            var pnl = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = SystemColors.AppWorkspace };
            picLabel = new PictureBox { Name = "picLabel", SizeMode = PictureBoxSizeMode.AutoSize, Location = new Point(10, 10) };
            pnl.Controls.Add(picLabel);
            Controls.Add(pnl);
            Load += frmLabelPreview_Load;
        }

        private void frmLabelPreview_Load(object sender, EventArgs e)
        {
            try
            {
                ThermalLabel tl = m_lcLabelContainer.ThermalLabel;
                if (DataSource != null && DataSource.Rows.Count > 0) tl.DataSource = DataSource;
                using (var pj = new PrintJob())
                using (var ms = new MemoryStream())
                {
                    var settings = new ImageSettings();
                    settings.ImageFormat = Neodynamic.SDK.Printing.ImageFormat.Png;
                    pj.ExportToImage(tl, ms, settings, 96 * m_dblZoomLevel / 100);
                    ms.Position = 0;
                    picLabel.Image = Image.FromStream(ms);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error");
            }
        }
    }
}
