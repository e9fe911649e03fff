using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Web.UI;
using System.Xml;

namespace Neodynamic.WebControls.ImageDraw
{
	/// <summary>
	/// Represents the filmstrip action that creates a filmstrip effect.
	/// </summary>
	public sealed class Filmstrip: Neodynamic.WebControls.ImageDraw.Action
	{
		/// <summary>
		/// Width, Height, PerforationWidth and Roundness are in the same units that Apply converts
		/// with ImageLoader.DpiToPixels.
		/// </summary>
		private int width;
		private int height;
		private FilmstripOrientation orientation;
		private Color perforationColor;
		private int perforationWidth;
		private int roundness;
		private Fill background;

		/// <summary>
		/// Initializes an instance of Filmstrip class.
		/// </summary>
		public Filmstrip(): this(200, 200, new Fill(Color.Black), 10, Color.White, 10, FilmstripOrientation.Vertical)
		{
		}

		/// <summary>
		/// Initializes an instance of Filmstrip class (extended).
		/// </summary>
		/// <param name="width" type="System.Int32">
		///     <para>
		///         Width (in pixels) of the filmstrip.
		///     </para>
		///     <para>
		///         Acceptable value are integers equal or above 1.
		///     </para>
		/// </param>
		/// <param name="height" type="System.Int32">
		///     <para>
		///         Height (in pixels) of the film.
		///     </para>
		///     <para>
		///         Acceptable value are integers equal or above 1.
		///     </para>
		/// </param>
		/// <param name="background" type="Neodynamic.WebControls.ImageDraw.Fill">
		///     <para>
		///         Background of the filmstrip.
		///     </para>
		/// </param>
		/// <param name="perforationWidth" type="System.Int32">
		///     <para>
		///         Width (in pixels) of the perforations.
		///     </para>
		///     <para>
		///         Acceptable value are integers equal or above 1.
		///     </para>
		/// </param>
		/// <param name="perforationColor" type="System.Drawing.Color">
		///     <para>
		///         Color of the perforations.
		///     </para>
		/// </param>
		/// <param name="roundness" type="System.Int32">
		///     <para>
		///         Roundness of the filmstrip.
		///     </para>
		/// </param>
		/// <param name="orientation" type="Neodynamic.WebControls.ImageDraw.FilmstripOrientation">
		///     <para>
		///         Orientation of the filmstrip.
		///     </para>
		/// </param>
		public Filmstrip(int width, int height, Fill background, int perforationWidth, Color perforationColor, int roundness,
						FilmstripOrientation orientation)
		{
			// These fields are set to the defaults and then overwritten by the arguments. The
			// constructor validates none of the arguments, so values below the setters' minimums
			// can still be stored here. The defaults (200, 200, Vertical, White, 10, 10) must
			// match what SaveViewState omits.
			this.width = 200;
			this.height = 200;
			this.orientation = FilmstripOrientation.Vertical;
			this.perforationColor = Color.White;
			this.perforationWidth = 10;
			this.roundness = 10;
			this.width = width;
			this.height = height;
			this.background = background;
			this.orientation = orientation;
			this.perforationColor = perforationColor;
			this.perforationWidth = perforationWidth;
			this.roundness = roundness;
		}


		/// <summary>
		/// Gets or sets the width of the filmstrip
		/// </summary>
		[Category("Layout")]
		[Description("Gets or sets the width of the filmstrip")]
		[DefaultValue(200)]
		[DesignerProperty]
		public int Width
		{
			get
			{
				return width;
			}
			set
			{
				if ((value < 1))
				{
					throw new ArgumentOutOfRangeException("value", "The value for Width must be equal or above 1.");
				}
				width = value;
			}
		}


		/// <summary>
		/// Gets or sets the height of the filmstrip
		/// </summary>
		[Category("Layout")]
		[Description("Gets or sets the height of the filmstrip")]
		[DefaultValue(200)]
		[DesignerProperty()]
		public int Height
		{
			get
			{
				return height;
			}
			set
			{
				if ((value < 1))
				{
					throw new ArgumentOutOfRangeException("value", "The value for Height must be equal or above 1.");
				}
				height = value;
			}
		}


		/// <summary>
		/// Gets the background of the filmstrip
		/// </summary>
		[Category("Appearance")]
		[DesignerProperty]
		[Description("Gets the background of the filmstrip")]
		[DefaultValue(typeof(Neodynamic.WebControls.ImageDraw.Fill), null), DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content), NotifyParentProperty(true)]
		public Fill Background
		{
			get
			{
				// Background is created on first access, so callers never see null even if the
				// constructor got null. It has no setter: Clone, LoadViewState and FromXml change
				// it in place through AssignFromString.
				if ((background == null))
				{
					background = new Fill(Color.Black);
				}
				return background;
			}
		}

		/// <summary>
		/// Gets or sets the perforations width of the filmstrip
		/// </summary>
		[Category("Appearance")]
		[Description("Gets or sets the perforations width of the filmstrip")]
		[DefaultValue(10)]
		[DesignerProperty]
		public int PerforationWidth
		{
			get
			{
				return perforationWidth;
			}
			set
			{
				if ((value < 1))
				{
					throw new ArgumentOutOfRangeException("value", "The value for PerforationWidth must be equal or above 1.");
				}
				perforationWidth = value;
			}
		}


		/// <summary>
		/// Gets or sets the perforations color of the filmstrip
		/// </summary>
		[Category("Appearance")]
		[Description("Gets or sets the perforations color of the filmstrip")]
		[DefaultValue(typeof(Color), "White")]
		[DesignerProperty]
		public Color PerforationColor
		{
			get
			{
				return perforationColor;
			}
			set
			{
				perforationColor = value;
			}
		}


		/// <summary>
		/// Gets or sets the corner roundness of the filmstrip content
		/// </summary>
		[Category("Appearance")]
		[Description("Gets or sets the corner roundness of the filmstrip content")]
		[DefaultValue(10)]
		[DesignerProperty]
		public int Roundness
		{
			get
			{
				return roundness;
			}
			set
			{
				if ((value < 0))
				{
					throw new ArgumentOutOfRangeException("value", "The value for Roundness must be equal or above 0.");
				}
				roundness = value;
			}
		}


		/// <summary>
		/// Gets or sets the orientation of the filmstrip
		/// </summary>
		[Category("Appearance")]
		[Description("Gets or sets the orientation of the filmstrip")]
		[DefaultValue(typeof(FilmstripOrientation), "Vertical")]
		[DesignerProperty]
		public FilmstripOrientation Orientation
		{
			get
			{
				return orientation;
			}
			set
			{
				orientation = value;
			}
		}


		internal override Bitmap ApplyEffect(Bitmap bitmap)
		{
			// The brush rectangle is grown by one unit on every side. For the default 200×200 it
			// becomes (-1, -1, 202, 202), so the brush area reaches past the strip's edge.
			Rectangle strip = new Rectangle(0, 0, Width, Height);
			strip.Inflate(1, 1);
			bool isHorizontal = (Orientation == FilmstripOrientation.Horizontal);
			return ImageEffects.DrawDottedFrame(bitmap, ImageLoader.DpiToPixels(Width, Dpi), ImageLoader.DpiToPixels(Height, Dpi), ImageLoader.DpiToPixels(PerforationWidth, Dpi),
				PerforationColor, ImageLoader.DpiToPixels(Roundness, Dpi), Background.CreateBrush(strip), isHorizontal);
		}

		/// <summary>
		/// Creates a copy of current Action and all its properties.
		/// </summary>
		public override Neodynamic.WebControls.ImageDraw.Action Clone()
		{
			// Background is copied through its string form instead of sharing the same Fill
			// instance. This way, later changes to the copy's fill do not affect the original.
			Filmstrip copy = new Filmstrip();
			copy.Height = this.Height;
			copy.Orientation = this.Orientation;
			copy.PerforationColor = this.PerforationColor;
			copy.PerforationWidth = this.PerforationWidth;
			copy.Roundness = this.Roundness;
			copy.Width = this.Width;
			copy.Background.AssignFromString(this.Background.ToString());
			return copy;
		}


		internal override object SaveViewState()
		{
			ArrayList values = new ArrayList();
			if ((Width != 200))
			{
				values.Add(new Pair(1, Width));
			}
			if ((Height != 200))
			{
				values.Add(new Pair(2, Height));
			}
			if ((Orientation != FilmstripOrientation.Vertical))
			{
				values.Add(new Pair(3, Orientation));
			}
			// The comparison uses Color equality, which also compares how a color was named. A
			// color with the same ARGB as White but created another way counts as different and is
			// stored.
			if ((PerforationColor != Color.White))
			{
				values.Add(new Pair(4, PerforationColor));
			}
			if ((PerforationWidth != 10))
			{
				values.Add(new Pair(5, PerforationWidth));
			}
			if ((Roundness != 10))
			{
				values.Add(new Pair(6, Roundness));
			}
			// Background is always stored because no default comparison is made for Fill. Its
			// invariant string form is used, so reloading does not depend on the current culture.
			values.Add(new Pair(7, Background.ToInvariantString()));
			return values;
		}


		internal override void LoadViewState(object csb)
		{
			if ((csb != null))
			{
				ArrayList states = (csb as ArrayList);
				if ((states != null))
				{
					foreach (object item in states)
					{
						Pair pair = item as Pair;
						if ((pair == null))
						{
							continue;
						}
						switch ((int)pair.First)
						{
							case 1:
								Width = (int)pair.Second;
								break;
							case 2:
								Height = (int)pair.Second;
								break;
							case 3:
								Orientation = (FilmstripOrientation)pair.Second;
								break;
							case 4:
								PerforationColor = (Color)pair.Second;
								break;
							case 5:
								PerforationWidth = (int)pair.Second;
								break;
							case 6:
								Roundness = (int)pair.Second;
								break;
							case 7:
								Background.AssignFromString((string)pair.Second);
								break;
						}
					}
				}
			}
		}

		internal override XmlElement ToXml()
		{
			XmlDocument doc = new XmlDocument();
			XmlElement action = doc.CreateElement(ResourceStrings.GetString(-684619725));

			// adding attributes
			action.SetAttribute(ResourceStrings.GetString(-684610787), this.Background.ToString());
			action.SetAttribute(ResourceStrings.GetString(-684621289), this.Height.ToString());
			action.SetAttribute(ResourceStrings.GetString(-684610770), this.Orientation.ToString());
			// The color is written as a signed ARGB integer, for example -1 for opaque white.
			// FromXml reads it back with Color.FromArgb, so a named color comes back as an unnamed
			// one.
			action.SetAttribute(ResourceStrings.GetString(-684610768), this.PerforationColor.ToArgb().ToString());
			action.SetAttribute(ResourceStrings.GetString(-684610617), this.PerforationWidth.ToString());
			action.SetAttribute(ResourceStrings.GetString(-684620331), this.Roundness.ToString());
			action.SetAttribute(ResourceStrings.GetString(-684621285), this.Width.ToString());

			return action;
		}

		/// <summary>
		/// Background is assigned first, before any attribute is checked. If a later attribute is
		/// missing or out of range, the exception leaves the earlier properties already changed.
		/// </summary>
		internal override void FromXml(XmlNode csb)
		{
			try
			{
				if ((csb.Name == ResourceStrings.GetString(-684619725)))
				{
					this.Background.AssignFromString(csb.Attributes[ResourceStrings.GetString(-684610787)].Value);
					this.Height = int.Parse(csb.Attributes[ResourceStrings.GetString(-684621289)].Value);
					this.Width = int.Parse(csb.Attributes[ResourceStrings.GetString(-684621285)].Value);
					this.Orientation = (FilmstripOrientation)Enum.Parse(typeof(FilmstripOrientation), csb.Attributes[ResourceStrings.GetString(-684610770)].Value);
					this.PerforationColor = Color.FromArgb(int.Parse(csb.Attributes[ResourceStrings.GetString(-684610768)].Value));
					this.PerforationWidth = int.Parse(csb.Attributes[ResourceStrings.GetString(-684610617)].Value);
					this.Roundness = int.Parse(csb.Attributes[ResourceStrings.GetString(-684620331)].Value);
				}
				else
				{
					throw new Exception(ResourceStrings.GetString(-684610578));
				}
			}
			catch (Exception e)
			{
				throw e;
			}
		}
	}
}
