/*
 * Shows an image inside an auto-scrolling inner panel that fills this one within a one-pixel
 * padding. The picture box sizes itself to its image. Setting an image or resizing the inner panel
 * centres a picture smaller than this panel and otherwise pins it to the top-left. Dragging with
 * the left button scrolls by the distance from the press point.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


/// <summary>
/// Panel that centres an image smaller than the view and lets a left-button drag scroll a larger
/// one (the settings panel's preview). Ported from the barcode builder UI's ImageScrollPanel.
/// </summary>
internal sealed class ImagePanel : System.Windows.Forms.Panel
{
	System.Windows.Forms.PictureBox imgBox;
	System.Windows.Forms.Panel dragImgBoxPanel;
	Point lastMouseClickedPoint = Point.Empty;

	public ImagePanel():base()
	{
		// The one-pixel padding is the border strip where the colour chosen in OnPaintBackground
		// shows around the docked inner panel.
		this.Padding = new System.Windows.Forms.Padding(1);
		
		this.dragImgBoxPanel = new System.Windows.Forms.Panel();
		this.dragImgBoxPanel.AutoScroll = true;
		this.dragImgBoxPanel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.dragImgBoxPanel.BackColor = System.Drawing.SystemColors.AppWorkspace;
		this.dragImgBoxPanel.SizeChanged += new System.EventHandler(this.panelImage_Resize);
		
		this.imgBox = new System.Windows.Forms.PictureBox();
		this.imgBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
		this.imgBox.Cursor = System.Windows.Forms.Cursors.NoMove2D;
		this.imgBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.imgBox_MouseDown);
		this.imgBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.imgBox_MouseMove);
		this.dragImgBoxPanel.Controls.Add(imgBox);
		
		this.Controls.Add(this.dragImgBoxPanel);
	}

	private void panelImage_Resize(object sender, EventArgs e)
	{
		// Centring needs both a smaller image and an unscrolled one (Left not negative); for
		// example, a 300-wide panel and a 100-wide image give Left 100.
		if (this.imgBox.Width < this.Width && this.imgBox.Left >= 0)
			this.imgBox.Left = (this.Width - this.imgBox.Width) / 2;
		else if (this.imgBox.Left > 0)
			this.imgBox.Left = 0;

		if (this.imgBox.Height < this.Height && this.imgBox.Top >= 0)
			this.imgBox.Top = (this.Height - this.imgBox.Height) / 2;
		else if (this.imgBox.Top > 0)
			this.imgBox.Top = 0;
	}

	private void imgBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
	{
		if (e.Button == System.Windows.Forms.MouseButtons.Left)
		{
			int difX = this.lastMouseClickedPoint.X - e.X;
			int difY = this.lastMouseClickedPoint.Y - e.Y;

			// AutoScrollPosition reads back negative but is set with positive values, so
			// subtracting it adds the current offset: scrolled to 50 it reads -50, and a 10-pixel
			// drag to the left sets 60.
			this.dragImgBoxPanel.AutoScrollPosition = new System.Drawing.Point(difX-this.dragImgBoxPanel.AutoScrollPosition.X, difY-this.dragImgBoxPanel.AutoScrollPosition.Y);
		}
	}

	private void imgBox_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
	{
		lastMouseClickedPoint=new Point(e.X, e.Y);
	}

	public Image GetImage()
	{
		return this.imgBox.Image;
	}

	public void SetImage(Image value)
	{
		this.imgBox.Image = value;
		this.Refresh();
		// Recentres after AutoSize has resized the box to the new image.
		panelImage_Resize(this, EventArgs.Empty);
	}

	protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
	{
		if (System.Windows.Forms.Application.RenderWithVisualStyles)
			this.BackColor = System.Windows.Forms.VisualStyles.VisualStyleInformation.TextControlBorder;
		else
			this.BackColor =  System.Drawing.SystemColors.ControlDark;

		base.OnPaintBackground (e);
	}
}
