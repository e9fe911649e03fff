/*
 * PopulatePalette rebuilds the items from a fixed palette whose first entry is Transparent, adding
 * that entry only when include is true. OnDrawItem and SelectColor then translate between item
 * indexes and palette indexes, adding or subtracting one when Transparent was left out. That
 * translation holds only while Transparent stays first in fColors. Items hold colour names only,
 * so drawing and selection both go back to fColors for the actual Color.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


/// <summary>
/// Owner-drawn drop-down of named colours, each shown as a swatch plus its name; the item list
/// holds names, the colours live in fColors. Ported from the barcode builder UI's twin.
/// </summary>
internal sealed class ColorComboBox : System.Windows.Forms.ComboBox
{
	public ColorComboBox()
	{
		// OwnerDrawFixed sends every item through OnDrawItem at one fixed height.
		DrawMode = DrawMode.OwnerDrawFixed;
	}

	private Color[] fColors;
	private bool fIncludeTransparent = true;

	public void PopulatePalette(bool include)
	{
		fIncludeTransparent = include;

		// Clearing first lets the method run again, for example to switch Transparent on or off,
		// without duplicating names.
		Items.Clear();

		fColors = new Color[] {Color.Transparent, Color.Black, Color.White, Color.DimGray, Color.Gray, Color.DarkGray, 
				Color.Silver, Color.LightGray, Color.Gainsboro, Color.WhiteSmoke, Color.Maroon, Color.DarkRed, Color.Red,
				Color.Brown, Color.Firebrick, Color.IndianRed, Color.Snow, Color.LightCoral, Color.RosyBrown, Color.MistyRose, 
				Color.Salmon, Color.Tomato, Color.DarkSalmon, Color.Coral, Color.OrangeRed, Color.LightSalmon, Color.Sienna,
				Color.SeaShell, Color.Chocolate, Color.SaddleBrown, Color.SandyBrown, Color.PeachPuff, Color.Peru, Color.Linen,
				Color.Bisque, Color.DarkOrange, Color.BurlyWood, Color.Tan, Color.AntiqueWhite, Color.NavajoWhite, Color.BlanchedAlmond,
				Color.PapayaWhip, Color.Moccasin, Color.Orange, Color.Wheat, Color.OldLace, Color.FloralWhite, Color.DarkGoldenrod,
				Color.Goldenrod, Color.Cornsilk, Color.Gold, Color.Khaki, Color.LemonChiffon, Color.PaleGoldenrod, Color.DarkKhaki, 
				Color.Beige, Color.LightGoldenrodYellow, Color.Olive, Color.Yellow, Color.LightYellow, Color.Ivory, Color.OliveDrab,
				Color.YellowGreen, Color.DarkOliveGreen, Color.GreenYellow, Color.Chartreuse, Color.LawnGreen, Color.DarkSeaGreen, Color.LightGreen,
				Color.ForestGreen, Color.LimeGreen, Color.PaleGreen, Color.DarkGreen, Color.Green, Color.Lime, Color.Honeydew, Color.SeaGreen, 
				Color.MediumSeaGreen, Color.SpringGreen, Color.MintCream, Color.MediumSpringGreen, Color.MediumAquamarine, Color.Aquamarine, 
				Color.Turquoise, Color.LightSeaGreen, Color.MediumTurquoise, Color.DarkSlateGray, Color.PaleTurquoise, Color.Teal, Color.DarkCyan, 
				Color.Cyan, Color.Aqua, Color.LightCyan, Color.Azure, Color.DarkTurquoise, Color.CadetBlue, Color.PowderBlue, Color.LightBlue,
				Color.DeepSkyBlue, Color.SkyBlue, Color.LightSkyBlue, Color.SteelBlue, Color.AliceBlue, Color.DodgerBlue, Color.SlateGray,
				Color.LightSlateGray, Color.LightSteelBlue, Color.CornflowerBlue, Color.RoyalBlue, Color.MidnightBlue, Color.Lavender, 
				Color.Navy, Color.DarkBlue, Color.MediumBlue, Color.Blue, Color.GhostWhite, Color.SlateBlue, Color.DarkSlateBlue, 
				Color.MediumSlateBlue, Color.MediumPurple, Color.BlueViolet, Color.Indigo, Color.DarkOrchid, Color.DarkViolet, 
				Color.MediumOrchid, Color.Thistle, Color.Plum, Color.Violet, Color.Purple, Color.DarkMagenta, Color.Fuchsia, Color.Magenta,
				Color.Orchid, Color.MediumVioletRed, Color.DeepPink, Color.HotPink, Color.LavenderBlush, Color.PaleVioletRed, Color.Crimson,
				Color.Pink, Color.LightPink};


		// Transparent is the only colour ever skipped, and because it sits at index 0, every later
		// item is one position behind its palette entry.
		for (int i = 0; i < this.fColors.Length; i++)
			if (!this.fIncludeTransparent && this.fColors[i] == Color.Transparent) 
				continue;
			else
				this.Items.Add(this.fColors[i].Name);
	}

	protected override void OnDrawItem(DrawItemEventArgs e)
	{
		// The base call raises DrawItem for any outside handlers before this drawing runs.
		base.OnDrawItem (e);

		try
		{
			// Without Transparent, item 0 is Black, so e.Index 0 maps to fColors[1].
			int idx = (this.fIncludeTransparent ? e.Index : (e.Index + 1));
			e.DrawBackground();
            System.Drawing.Rectangle r = new System.Drawing.Rectangle(e.Bounds.X + 3, e.Bounds.Y + 3, 21, e.Bounds.Height - 6);
			// The swatch is 21 px wide, inset 3 px from the item's left and top edges.
			e.Graphics.FillRectangle(new System.Drawing.SolidBrush(this.fColors[idx]), r);
			e.Graphics.DrawRectangle(System.Drawing.Pens.Black, r);
			e.Graphics.DrawString(this.fColors[idx].Name, e.Font, new System.Drawing.SolidBrush(e.ForeColor), 28, (e.Bounds.Y + 3));
		}
		catch {}
	}

	public void SelectColor(Color color)
	{
		// The selection is reset first, so a colour not in the palette leaves nothing selected.
		this.SelectedIndex = -1;

		if (fColors != null)
		{
			int offset = (this.fIncludeTransparent ? 0 : 1);
			for (int i = 0; i < this.fColors.Length; i++)
			{
				// Color's == compares the name and known-colour state as well as ARGB, so
				// Color.FromArgb(255, 0, 0) does not match Color.Red.
				if (this.fColors[i] == color)
				{
					// Asking for Transparent when it was left out gives 0 - 1 = -1, which again
					// selects nothing.
					this.SelectedIndex = i - offset;
					break;
				}
			}
		}
	}

}
