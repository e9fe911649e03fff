/*
 * Describes one action that makes a colour in a bitmap transparent. The target colour comes either
 * from the Color property or, when UseFirstPixel is set, from the image itself. Alpha, tolerance
 * and scan direction are passed on to ImageHelper.MakeTransparent, which changes the bitmap in
 * place. The settings can be cloned, stored in view state (only non-default values) and
 * round-tripped through an XML element. Every public constructor goes through the internal
 * three-argument one.
 */
using System;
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
	public sealed class MakeTransparent : Action
	{
		public MakeTransparent() : this(false, Color.White, 255){} 

		
		public MakeTransparent(bool useFirstPixel) : this(useFirstPixel, Color.White, 255){} 

		
		public MakeTransparent(Color color) : this(false, color, 255){}

		public MakeTransparent(Color color, byte alpha) : this(false, color, alpha){}

		
		/// <summary>
		/// ColorTolerance and ScanDirection are not set here, so they keep their field defaults
		/// until they are assigned.
		/// </summary>
		internal MakeTransparent(bool useFirstPixel, Color color, byte alpha) {
			_useFirstPixel = useFirstPixel;
			_color = color;
			_alpha = alpha;
		}
		
		

		[
		Category("Transparency"),
		Description("Gets or sets the transparent color"),
		DefaultValue(typeof(Color), "White"),
		UniqueFigure
		]		
		public Color Color
		{
			get
			{				
				return _color;
			}
			set
			{
				_color = value;
			}
		}



		[
		Category("Transparency"),
		Description("Gets or sets the alpha component value of the transparent color"),
		DefaultValue(255),
		UniqueFigure
		]		
		public byte Alpha
		{
			get
			{				
				return _alpha;
			}
			set
			{
				_alpha = value;
			}
		}

		
		
		[
		Category("Behavior"),
		Description("Gets or sets whether the first pixel color of an image will be used as the transparent color"),
		DefaultValue(false),		
		UniqueFigure		
		]		
		public bool UseFirstPixel
		{
			get
			{
				return _useFirstPixel;
			}
			set
			{
				_useFirstPixel = value;
			}
		}
		
			
		[
		Category("Transparency"),
		Description("Gets or sets the color tolerance for transparency. Color Tolerance represents the tonal range of colors that will be converted to transparent taking the specified color as starting point. If you enter 0, only adjacent pixels of exactly the same tone as the specified color will be converted to transparent; otherwise, a wider range of tones will be converted."),
		DefaultValue(0),		
		UniqueFigure
		]		
		public byte ColorTolerance
		{
			get
			{
				return _colorTolerance;
			}
			set
			{
				_colorTolerance = value;
			}
		}
	
	
		[
		Category("Behavior"),
		Description("Gets or sets the direction of the pixel scanning process."),
		DefaultValue(typeof(ScanDirection), "All"),
		UniqueFigure
		]	
		public ScanDirection ScanDirection
		{
			get
			{
				return _scanDirection;
			}
			set
			{
				_scanDirection = value;
			}
		}
		

					
		internal override Bitmap DrawAction (Bitmap img)
		{
			// Only the R, G and B parts of Color are passed on; the colour's own alpha is ignored
			// and the separate Alpha property is used instead.
			Color c = this.Color;
			ImageHelper.MakeTransparent(
				img,
				UseFirstPixel,
				Alpha,
				c.R, 
				c.G, 
				c.B,
				(int)ColorTolerance,
				(int)ScanDirection
				);
			
			// The bitmap given in is changed and returned as it is; no copy is made.
			return img;
		}
		
		public override Action Clone()
		{
			// The clone is built with the default constructor, then all five settings are copied
			// over it.
			MakeTransparent action = new MakeTransparent();
			action.Alpha = this.Alpha;
			action.Color = this.Color;
			action.UseFirstPixel = this.UseFirstPixel;
			action.ColorTolerance = this.ColorTolerance;
			action.ScanDirection = this.ScanDirection;
			return action ;
		}
		
		
		/// <summary>
		/// Each setting is saved only when it differs from its default, so an action with all
		/// defaults produces an empty list.
		/// </summary>
		internal override object SaveViewState()
		{
			ArrayList vs = new ArrayList();
			
			if (Color != Color.White)
			{
				vs.Add(new Pair(VSKeys.Color, Color));
			}
			
			if (Alpha != 255)
			{
				// Alpha and ColorTolerance are boxed as byte. LoadViewState unboxes them with a
				// byte cast, which only works for exactly that stored type.
				vs.Add(new Pair(VSKeys.Alpha, Alpha));
			}

			if (UseFirstPixel == true)
			{
				vs.Add(new Pair(VSKeys.UseFirstPixel, UseFirstPixel));
			}

			if (ColorTolerance != 0)
			{
				vs.Add(new Pair(VSKeys.ColorTolerance, ColorTolerance));
			}

			if (ScanDirection != ScanDirection.All)
			{
				vs.Add(new Pair(VSKeys.ScanDirection, ScanDirection));
			}

			return vs;
		}


		internal override void LoadViewState(object savedState)
		{
			if (savedState != null)
			{
				ArrayList vs = savedState as ArrayList;
				if (vs != null)
				{
					for (int i=0; i < vs.Count; i++)
					{
						Pair p = vs[i] as Pair;
						if (p != null)
						{
							switch ((int)p.First)
							{
								case VSKeys.Color:
									Color = (Color) p.Second;
									break;
									
								case VSKeys.Alpha:
									Alpha = (byte) p.Second;
									break;
									
								case VSKeys.UseFirstPixel:
									UseFirstPixel = (bool) p.Second;
									break;

								case VSKeys.ColorTolerance:
									ColorTolerance = (byte) p.Second;
									break;

								case VSKeys.ScanDirection:
									ScanDirection = (ScanDirection) p.Second;
									break;

							}
						}
					}
				}

			}

		}


		internal override XmlElement GetXmlNode()
		{
			XmlDocument doc = new XmlDocument();
			XmlElement el = doc.CreateElement("MakeTransparent");
			el.SetAttribute("Alpha", Alpha.ToString());
			el.SetAttribute("Color", Color.ToArgb().ToString());			
			el.SetAttribute("ColorTolerance", ColorTolerance.ToString());
			// The boolean converter writes the value as "True" or "False", and LoadFromXmlNode
			// reads it back with the same converter.
			TypeConverter tc = TypeDescriptor.GetConverter(typeof(bool));
			el.SetAttribute("UseFirstPixel", tc.ConvertToString(UseFirstPixel));
			// ScanDirection is written by its enum member name.
			el.SetAttribute("ScanDirection", ScanDirection.ToString());
			
			return el;
		}
		
		internal override void LoadFromXmlNode(XmlNode node)
		{
			try
			{
				if (node.Name == "MakeTransparent")
				{
					// Alpha, Color, ColorTolerance and UseFirstPixel are required. A missing
					// attribute or a value that will not parse throws to the caller.
					Alpha = Byte.Parse(node.Attributes["Alpha"].Value);					
					Color = Color.FromArgb(Int32.Parse(node.Attributes["Color"].Value));
					ColorTolerance = Byte.Parse(node.Attributes["ColorTolerance"].Value);					
					TypeConverter tc = TypeDescriptor.GetConverter(typeof(bool));
					UseFirstPixel = (bool) tc.ConvertFromString(node.Attributes["UseFirstPixel"].Value);
					
					// ScanDirection is optional. When the attribute is absent, the current value
					// is kept.
					if (node.Attributes["ScanDirection"] != null)
					{
						ScanDirection = (ScanDirection)Enum.Parse(typeof(ScanDirection), node.Attributes["ScanDirection"].Value);								
					}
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
		private bool _useFirstPixel;
		private Color _color;
		private byte _alpha;
		private byte _colorTolerance;
		private ScanDirection _scanDirection;

		/// <summary>
		/// Keys that tag each saved pair; a load restores them only through the matching case.
		/// </summary>
		private static class VSKeys
		{
			public const int UseFirstPixel = 1;
			public const int Color = 2;
			public const int Alpha = 3;
			public const int ColorTolerance = 4;
			public const int ScanDirection = 5;
		}

		#endregion
	}
}
