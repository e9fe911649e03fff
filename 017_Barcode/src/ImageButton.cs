/*
 * Icon-only button: the constructor decodes an embedded image into Image, the Text setter throws
 * away any value so no caption is drawn with the icon, and the default size is 32 by 24 pixels.
 */
namespace Neodynamic.SDK.Barcode;
#region Using Directives
using System;
using System.Drawing;
using System.Windows.Forms;
#endregion

internal sealed class ImageButton : Button
{
		String base64String =  "AAABAAEAIAgaAAEAAQCwAAAAFgAAACgAAAAgAAAAMAAAAAEAAQAAAAAAAAEAADIAAAAyAAAA"+
					"AAAAAAAAAAAAAAAAAP///0D///+A////wP///8D///+A////wP///8D///+A////wP//"+
					"/4D///+A////wP///8D///+A////wP///8D////ZBwBg2QcAYP///8D///+A////wP///8D"+
					"///////9Y///tfv/+tV//+rVf//rVX//qtV//6rVf/iyVD/2rtv/9/HcP//////////"+
					"7fz//////////+T3//+rVf//21n//+rVf//////////WP////////////+rVf////r///+r"+
					"Vf////r///+rVf////////////+rVf////////////r/////Gv////////////////9Y////"+
					"wP///7X///+A////wP///+QHAGD5////wP///4D///9U////gP///8D///9Y/////4D/"+
					"//9Y////gP///1j///+A////WP///4D///9U////gP///1j///+A////wP///+QHAGD5////"+
					"wP///4D///9U////gP///8D///+A////wP///4D///9U////gP///+QHAGD5////wP///4D/"+
					"//9U////gP///8D///+A////wP///4D///+A////gP///+QHAGD5////wP///4D///+A////"+
					"wP///8D///+A////wP///8D///9Y////gP///+QHAGD5////wP///4D///9U////gP///8D/"+
					"//9Y////gP///4D///9U////gP///+QHAGAo0wAAVP///1j///+A////wP///8D///9Y///+"+
					"rVX//6tV//+rVf//rVX//qtV///9//8=";

		public ImageButton()
		{
			try
			{
				// A malformed string or unreadable image ends in the empty catch, leaving a button
				// with no image; the MemoryStream is left open because an Image loaded from a
				// stream keeps reading from it.
				this.Image = Bitmap.FromStream(new System.IO.MemoryStream(Convert.FromBase64String(base64String)));
			}
			catch{}
		}
		
		
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				// Any assigned text, including text set by a designer, is dropped.
				base.Text = String.Empty;
			}
		}
		
		
		   
		protected override Size DefaultSize
		{
			get
			{
				return new Size(32, 24);
			}
		}
	
}
