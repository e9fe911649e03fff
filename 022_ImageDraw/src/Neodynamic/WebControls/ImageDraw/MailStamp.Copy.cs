/*
 * Describes one mail-stamp action: an image is set inside a padded border and a background with
 * perforated edges. Size, padding, colours and perforation size are held in fields; the actual
 * drawing is done by ImageHelper.MailStamp. The action can be copied with Clone and stored in two
 * ways. View state holds key/value pairs and leaves out scalars still at their defaults. XML holds
 * every setting as an attribute. Loading either form goes through the public setters, so the same
 * range checks apply to stored data as to direct assignment.
 */
using System;
using System.Text;
using System.Drawing;
using System.Xml;
using System.ComponentModel;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Security;
using System.Security.Permissions;

namespace Neodynamic.WebControls.ImageDraw
{

	public sealed class MailStamp : Action
	{
		/// <summary>
		/// These defaults (100x100 stamp, padding 10, white image border, 10x4 black perforations)
		/// are the same values SaveViewState checks against when it decides to leave a setting out,
		/// so the two must be changed together.
		/// </summary>
		public MailStamp() : this(100, 100, new Padding(10), Color.White, new Fill(), 10, 4, Color.Black){} 
		
		
		public MailStamp(int width, int height, Padding imagePadding, Color imageBorderColor,Fill background, int perforationWidth, int perforationHeight, Color perforationBorderColor) {
			_width = width;
			_height = height;
			_imagePadding = imagePadding;
			_background = background;
			_imageBorderColor = imageBorderColor;
			_perforationBorderColor = perforationBorderColor;
			_perforationHeight = perforationHeight;
			_perforationWidth = perforationWidth;
		}
	
	
	
		[
		Category("Layout"),
		Description ("Gets or sets the mail stamp width"),
		DefaultValue (100),
		UniqueFigure
		]
		public int Width
		{
			get
			{
				return _width;
			}
			set
			{
				// Zero and negative sizes are rejected here. The same check runs when a value is
				// restored from view state or XML, because those paths call this setter.
				if (value < 1)
				{
					throw new ArgumentOutOfRangeException("value", "Width must be greater than 0");
				}
				_width = value;
			}
		}



		[
		Category("Layout"),
		Description ("Gets or sets the mail stamp height"),
		DefaultValue(100),
		UniqueFigure
		]
		public int Height
		{
			get
			{
				return _height;
			}
			set
			{
				if (value < 1)
				{
					throw new ArgumentOutOfRangeException("value", "Height must be greater than 0");
				}
				_height = value;
			}
		}


		[
		Category("Appearance"),
		Description("Gets the mail stamp background"),
		DefaultValue(null),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		NotifyParentProperty(true),
		UniqueFigure
		]		
		public Fill Background
		{
			get
			{
				// Created on first read, so callers such as DrawAction and Clone never see null
				// even if a constructor was given a null Fill.
				if (_background == null)
				{
					_background = new Fill();
				}
				return _background;				 
			}
		}

		
		[
		Category("Layout"),
		Description ("Gets the amount of space to insert between the image and its margin in the mail stamp."),
		DefaultValue (null),
		DesignerSerializationVisibility (DesignerSerializationVisibility.Content),
		NotifyParentProperty (true),
		UniqueFigure
		]
		public Padding ImagePadding
		{
			get
			{				
				// Falls back to the same 10-unit padding as the default constructor when the
				// stored padding is null.
				if (_imagePadding == null)
				{
					_imagePadding = new Padding(10);
				}
				return _imagePadding;
			}
		}



		

		[
		Category("Appearance"),
		Description("Gets or sets the border color around the image"),
		DefaultValue(typeof(Color), "White"),
		UniqueFigure
		]	
		public Color ImageBorderColor
		{
			get
			{
				return _imageBorderColor;
			}
			set
			{
				_imageBorderColor = value;
			}
		}


		[
		Category("Appearance"),
		Description("Gets or sets the border color of the perforations"),
		DefaultValue(typeof(Color), "Black"),
		UniqueFigure
		]	
		public Color PerforationBorderColor
		{
			get
			{
				return _perforationBorderColor;
			}
			set
			{
				_perforationBorderColor = value;
			}
		}
		

		[
		Category("Appearance"),
		Description("Gets or sets the perforations width of the mail stamp"),
		DefaultValue(10),
		UniqueFigure
		]
		public int PerforationWidth
		{
			get
			{
				return _perforationWidth;
			}
			set
			{
				if (value < 1)
				{
					throw new ArgumentOutOfRangeException("value", "PerforationWidth must be greater than 0");
				}
				_perforationWidth = value;
			}
		}



		[
		Category("Appearance"),
		Description("Gets or sets the perforations height of the mail stamp"),
		DefaultValue(4),
		UniqueFigure
		]
		public int PerforationHeight
		{
			get
			{
				return _perforationHeight;
			}
			set
			{
				if (value < 1)
				{
					throw new ArgumentOutOfRangeException("value", "PerforationHeight must be greater than 0");
				}
				_perforationHeight = value;
			}
		}


		
		internal override Bitmap DrawAction (Bitmap img)
		{
			GraphicsUnit units = GraphicsUnit.Pixel;
			// The bounds are requested in pixels and rounded to whole pixels, so the background
			// fill is sized to the source image and not to the stamp's Width and Height.
			Rectangle imgSize = Rectangle.Round (img.GetBounds(ref units));
			// Each size, and each side of the padding, is converted from ImageUnits before
			// drawing. A new Padding is built for this, so the stored ImagePadding keeps its
			// original units.
			return ImageHelper.MailStamp (
				img, 
				GraphicsUnitConvertor.Convert (Width, ImageUnits), 
				GraphicsUnitConvertor.Convert (Height, ImageUnits), 
				GraphicsUnitConvertor.Convert (PerforationWidth, ImageUnits), 
				GraphicsUnitConvertor.Convert (PerforationHeight, ImageUnits), 
				new Padding(GraphicsUnitConvertor.Convert(ImagePadding.Left, ImageUnits), GraphicsUnitConvertor.Convert(ImagePadding.Top , ImageUnits), GraphicsUnitConvertor.Convert(ImagePadding.Right , ImageUnits), GraphicsUnitConvertor.Convert(ImagePadding.Bottom , ImageUnits)), 
				ImageBorderColor,
				Background.Get(imgSize),
				PerforationBorderColor
				);
		}
		
				
		public override Action Clone()
		{
			// The clone starts from the default constructor, so every setting must be copied
			// below; one left out would silently revert to its default.
			MailStamp action = new MailStamp();
			action.Height = this.Height;
			action.ImageBorderColor = this.ImageBorderColor;
			// The sides are copied one at a time into the clone's own Padding object, so later
			// edits to one instance's padding do not affect the other.
			action.ImagePadding.Left = ImagePadding.Left;
			action.ImagePadding.Top = ImagePadding.Top;
			action.ImagePadding.Right = ImagePadding.Right;
			action.ImagePadding.Bottom = ImagePadding.Bottom;
			action.PerforationBorderColor = this.PerforationBorderColor;
			action.PerforationHeight = this.PerforationHeight;
			action.PerforationWidth = this.PerforationWidth;
			action.Width = this.Width;
			// The background is copied through its string form, which gives the clone a separate
			// Fill with the same settings.
			action.Background.Set(this.Background.ToString());
			return action ;
		}
		
		
		internal override object SaveViewState()
		{
			ArrayList vs = new ArrayList();
			
			// Scalars are saved only when they differ from the constructor defaults. For example,
			// a 100x100 stamp with 4x10 black perforations and a white border adds no scalar pairs
			// at all.
			if (Width != 100)
			{
				vs.Add(new Pair(VSKeys.Width, Width));
			}
			
			if (Height != 100)
			{
				vs.Add(new Pair(VSKeys.Height, Height));
			}
			
			
			if (ImageBorderColor != Color.White)
			{
				vs.Add(new Pair(VSKeys.ImageBorderColor, ImageBorderColor));
			}
			
			if (PerforationBorderColor != Color.Black)
			{
				vs.Add(new Pair(VSKeys.PerforationBorderColor, PerforationBorderColor));
			}

			if (PerforationHeight != 4)
			{
				vs.Add(new Pair(VSKeys.PerforationHeight, PerforationHeight));
			}

			if (PerforationWidth != 10)
			{
				vs.Add(new Pair(VSKeys.PerforationWidth, PerforationWidth));
			}
			
			
			// Padding and background are always saved as nested state, whatever their values.
			vs.Add(new Pair(VSKeys.ImagePadding, ImagePadding.SaveViewState()));
			
			vs.Add(new Pair(VSKeys.Background, Background.SaveViewState()));

			return vs;
		}


		internal override void LoadViewState(object savedState)
		{
			if (savedState != null)
			{
				ArrayList vs = savedState as ArrayList;
				if (vs != null)
				{
					// Entries that are not Pair objects are skipped, and keys that match no case
					// are ignored. Any value that a setter rejects throws and stops the loop
					// part-way.
					for (int i=0; i < vs.Count; i++)
					{
						Pair p = vs[i] as Pair;
						if (p != null)
						{
							// Every key sets one independent property, so the order of the saved
							// pairs does not matter.
							switch ((int)p.First)
							{
								case VSKeys.Width:
									Width = (int) p.Second;
									break;
								case VSKeys.Height:
									Height = (int) p.Second;
									break;
									
								case VSKeys.ImageBorderColor:
									ImageBorderColor = (Color) p.Second;
									break;


								case VSKeys.PerforationBorderColor:
									PerforationBorderColor = (Color) p.Second;
									break;

									
								case VSKeys.PerforationWidth:
									PerforationWidth = (int) p.Second;
									break;

									
								case VSKeys.PerforationHeight:
									PerforationHeight = (int) p.Second;
									break;
								
								case VSKeys.Background:
									Background.Load((string) p.Second);
									break;
									
								case VSKeys.ImagePadding:
									ImagePadding.LoadViewState((string) p.Second);
									break;
							}
						}
					}
				}

			}

		}


		internal override XmlElement GetXmlNode()
		{
			// The element belongs to a new, separate XmlDocument. A caller has to import it into
			// its own document before appending it there.
			XmlDocument doc = new XmlDocument();
			XmlElement el = doc.CreateElement("MailStamp");
			el.SetAttribute("Background", Background.ToString());
			el.SetAttribute("Height", Height.ToString());			
			// Colours are written as signed ARGB integers; for example, opaque black (0xFF000000)
			// is written as -16777216.
			el.SetAttribute("ImageBorderColor", ImageBorderColor.ToArgb().ToString());
			el.SetAttribute("ImagePadding", ImagePadding.ToString());
			el.SetAttribute("PerforationBorderColor", PerforationBorderColor.ToArgb().ToString());
			el.SetAttribute("PerforationHeight", PerforationHeight.ToString());
			el.SetAttribute("PerforationWidth", PerforationWidth.ToString());
			el.SetAttribute("Width", Width.ToString());
			
			return el;
		}


		internal override void LoadFromXmlNode(XmlNode node)
		{
			try
			{
				// All eight attributes are required. A missing one makes .Value fail on a null
				// attribute, and a non-numeric value makes Int32.Parse throw; both errors reach
				// the caller.
				if (node.Name == "MailStamp")
				{
					Background.Load(node.Attributes["Background"].Value);
					Height = Int32.Parse(node.Attributes["Height"].Value);					
					Width = Int32.Parse(node.Attributes["Width"].Value);					
					ImageBorderColor = Color.FromArgb(Int32.Parse(node.Attributes["ImageBorderColor"].Value));
					ImagePadding.LoadViewState(node.Attributes["ImagePadding"].Value);
					PerforationBorderColor = Color.FromArgb(Int32.Parse(node.Attributes["PerforationBorderColor"].Value));
					PerforationHeight = Int32.Parse(node.Attributes["PerforationHeight"].Value);
					PerforationWidth = Int32.Parse(node.Attributes["PerforationWidth"].Value);
				}
				else
				{
					throw new Exception("Invalid action XML element");
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		
				
		#region Members

		private int _width;
		private int _height;
		private Padding _imagePadding;
		private Fill _background;
		private Color _imageBorderColor;
		private Color _perforationBorderColor;
		private int _perforationWidth;
		private int _perforationHeight;

		/// <summary>
		/// These integers tag each saved pair. They must stay unique within this class and must not
		/// change between a save and the matching load.
		/// </summary>
		private static class VSKeys
		{
			public const int Width = 1;
			public const int Height = 2;
			public const int ImageBorderColor = 3;
			public const int PerforationBorderColor = 4;
			public const int PerforationHeight = 5;
			public const int PerforationWidth = 6;
			public const int ImagePadding = 7;
			public const int Background = 8;
		}

		#endregion
	}
}
