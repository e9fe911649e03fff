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
	/// Represents the feather action that creates a feathering effect.
	/// </summary>
	public sealed class Feather: Neodynamic.WebControls.ImageDraw.Action
	{
		/// <summary>
		/// All shape settings are kept side by side, but Apply passes every one of them to the
		/// effect whatever the Shape. Which values take effect is left to ImageEffects.
		/// </summary>
		private FeatherShape shape;
		private int featherRadius;
		private FeatherSizing sizing;
		private int width;
		private int height;
		private string pathPoints;
		private int starInnerRadiusPercentage;
		private int roundness;
		private int starPoints;
		private int polygonSides;

		/// <summary>
		/// Initializes an instance of Feather class.
		/// </summary>
		public Feather(): this(FeatherShape.Rectangle, 5)
		{
		}

		/// <summary>
		/// Initializes an instance of Feather class (extended).
		/// </summary>
		/// <param name="shape" type="Neodynamic.WebControls.ImageDraw.FeatherShape">
		///     <para>
		///         Region/area's shape used for feathering.
		///     </para>
		/// </param>
		/// <param name="radius" type="System.Int32">
		///     <para>
		///         Amount of feathering.
		///     </para>
		/// </param>
		public Feather(FeatherShape shape, int radius)
		{
			// These field defaults must match the values SaveViewState leaves out (radius 5, size
			// 100, star and polygon 5, inner 50%, empty path). Otherwise a value equal to the
			// default would never reach view state. Roundness is left at the language default of
			// 0, which SaveViewState also treats as its default.
			featherRadius = 5;
			sizing = FeatherSizing.Fit;
			width = 100;
			height = 100;
			pathPoints = string.Empty;
			starInnerRadiusPercentage = 50;
			starPoints = 5;
			polygonSides = 5;
			this.shape = shape;
			// The radius is assigned to the field directly, so the constructor does not apply the
			// 0..100 check that the FeatherRadius setter enforces.
			featherRadius = radius;
		}


		/// <summary>
		/// Gets or sets the area/region's shape used for feathering.
		/// </summary>
		[Category("Appearance")]
		[Description("Gets or sets the area/region's shape used for feathering.")]
		[DefaultValue(typeof(FeatherShape), "Rectangle")]
		[DesignerProperty]
		public FeatherShape Shape
		{
			get
			{
				return shape;
			}
			set
			{
				shape = value;
			}
		}


		/// <summary>
		/// Gets or sets the area/region's size type used for feathering. If it is Fit, then the area/region's size will automatically fit to the target Element's size; otherwise, the area/region's size must be specified by Width and Height properties.
		/// </summary>
		[Category("Layout")]
		[Description("Gets or sets the area/region's size type used for feathering. If it is Fit, then the area/region's size will automatically fit to the target Element's size; otherwise, the area/region's size must be specified by Width and Height properties.")]
		[DefaultValue(typeof(FeatherSizing), "Fit")]
		[DesignerProperty]
		public FeatherSizing Sizing
		{
			get
			{
				return sizing;
			}
			set
			{
				sizing = value;
			}
		}


		/// <summary>
		/// Gets or sets the amount of feathering.
		/// </summary>
		[Category("Appearance")]
		[Description("Gets or sets the amount of feathering.")]
		[DefaultValue(100)]
		[DesignerProperty()]
		public int FeatherRadius
		{
			get
			{
				return featherRadius;
			}
			set
			{
				// The setter accepts 0 through 100 inclusive and throws for anything else.
				// LoadViewState and FromXml also go through this setter, so out-of-range stored
				// data throws there too.
				if ((value < 0 || value > 100))
				{
					throw new ArgumentOutOfRangeException("value", "The value for FeatherRadius must be equal or above 0 and equal or less than 100.");
				}
				featherRadius = value;
			}
		}


		/// <summary>
		/// Gets or sets the width of the feathering shape area/region
		/// </summary>
		[Category("Layout")]
		[Description("Gets or sets the width of the feathering shape area/region")]
		[DefaultValue(100)]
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
		/// Gets or sets the height of the feathering shape area/region
		/// </summary>
		[Category("Layout")]
		[Description("Gets or sets the height of the feathering shape area/region")]
		[DefaultValue(100)]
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
		/// Gets or sets a string containing pairs of point describing the path for feathering. Use it for performing Path or RoundedPath feathering.
		/// </summary>
		[Category("Appearance")]
		[Description("Gets or sets a string containing pairs of point describing the path for feathering. Use it for performing Path or RoundedPath feathering.")]
		[DefaultValue("")]
		[DesignerProperty()]
		public string PathPoints
		{
			get
			{
				return pathPoints;
			}
			set
			{
				pathPoints = value;
			}
		}


		/// <summary>
		/// Gets or sets the number of points of the star shape used for feathering.
		/// </summary>
		[Category("Appearance")]
		[Description("Gets or sets the number of points of the star shape used for feathering.")]
		[DefaultValue(5)]
		[DesignerProperty]
		public int StarPoints
		{
			get
			{
				return starPoints;
			}
			set
			{
				if ((value < 3))
				{
					throw new ArgumentOutOfRangeException("value", "The value for StarPoints must be equal or above 3.");
				}
				starPoints = value;
			}
		}


		/// <summary>
		/// Gets or sets the number of sides of the polygon shape used for feathering.
		/// </summary>
		[Category("Appearance")]
		[Description("Gets or sets the number of sides of the polygon shape used for feathering.")]
		[DefaultValue(5)]
		[DesignerProperty]
		public int PolygonSides
		{
			get
			{
				return polygonSides;
			}
			set
			{
				if ((value < 3))
				{
					throw new ArgumentOutOfRangeException("value", "The value for PolygonSides must be equal or above 3.");
				}
				polygonSides = value;
			}
		}


		/// <summary>
		/// Gets or sets the shape roundness used for feathering.
		/// </summary>
		[Category("Appearance")]
		[Description("Gets or sets the shape roundness used for feathering.")]
		[DefaultValue(0)]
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
		/// Gets or sets the inner radius percentage of the star shape used for feathering.
		/// </summary>
		[Category("Appearance")]
		[Description("Gets or sets the inner radius percentage of the star shape used for feathering.")]
		[DefaultValue(50)]
		[DesignerProperty]
		public int StarInnerRadiusPercentage
		{
			get
			{
				return starInnerRadiusPercentage;
			}
			set
			{
				// The setter accepts 1 through 100 inclusive, so a star's inner radius is never 0%
				// of its outer radius.
				if ((value < 1 || value > 100))
				{
					throw new ArgumentOutOfRangeException("value", "The value for StarInnerRadiusPercentage must be equal or above 1 and equal or less than 100.");
				}
				starInnerRadiusPercentage = value;
			}
		}


		/// <summary>
		/// Lengths are scaled by ImageLoader with the Dpi factor before drawing: radius, width,
		/// height, roundness and every number in PathPoints. StarPoints, PolygonSides and the
		/// inner-radius percentage are counts or ratios, so they are passed unscaled. The bitmap is
		/// changed in place, and the same instance is returned.
		/// </summary>
		internal override Bitmap ApplyEffect(Bitmap bitmap)
		{
			ImageEffects.ApplyFeatherShape(bitmap, Shape, Sizing, ImageLoader.DpiToPixels(FeatherRadius, Dpi), ImageLoader.DpiToPixels(Width, Dpi),
				ImageLoader.DpiToPixels(Height, Dpi), ImageLoader.MultiplyCsvInts(PathPoints, Dpi), StarPoints, PolygonSides, ImageLoader.DpiToPixels(Roundness, Dpi), StarInnerRadiusPercentage);
			return bitmap;
		}


		/// <summary>
		/// Creates a copy of current Action and all its properties.
		/// </summary>
		public override Neodynamic.WebControls.ImageDraw.Action Clone()
		{
			// The copy starts from the parameterless constructor's defaults and then goes through
			// the public setters. Every value copied must therefore pass the same range checks as
			// the original.
			Feather copy = new Feather();
			copy.FeatherRadius = this.FeatherRadius;
			copy.Height = this.Height;
			copy.PathPoints = this.PathPoints;
			copy.PolygonSides = this.PolygonSides;
			copy.Roundness = this.Roundness;
			copy.Shape = this.Shape;
			copy.Sizing = this.Sizing;
			copy.StarInnerRadiusPercentage = this.StarInnerRadiusPercentage;
			copy.StarPoints = this.StarPoints;
			copy.Width = this.Width;
			return copy;
		}


		/// <summary>
		/// Only values that differ from the constructor defaults are stored, which keeps view state
		/// small. Each value is tagged with a numeric key that LoadViewState must map back to the
		/// same property. Renumbering a key on one side only would load values into the wrong
		/// property.
		/// </summary>
		internal override object SaveViewState()
		{
			ArrayList values = new ArrayList();
			if ((FeatherRadius != 5))
			{
				values.Add(new Pair(2, FeatherRadius));
			}
			if ((Height != 100))
			{
				values.Add(new Pair(5, Height));
			}
			if ((PathPoints != string.Empty))
			{
				values.Add(new Pair(6, PathPoints));
			}
			if ((PolygonSides != 5))
			{
				values.Add(new Pair(8, PolygonSides));
			}
			if ((Roundness != 0))
			{
				values.Add(new Pair(10, Roundness));
			}
			// Shape is compared with the enum's zero value, not a named member. Whichever
			// FeatherShape member has value 0 is never written to view state.
			if ((Shape != 0))
			{
				values.Add(new Pair(1, Shape));
			}
			if ((Sizing != FeatherSizing.Fit))
			{
				values.Add(new Pair(3, Sizing));
			}
			if ((StarInnerRadiusPercentage != 50))
			{
				values.Add(new Pair(9, StarInnerRadiusPercentage));
			}
			if ((StarPoints != 5))
			{
				values.Add(new Pair(7, StarPoints));
			}
			if ((Width != 100))
			{
				values.Add(new Pair(4, Width));
			}
			return values;
		}


		/// <summary>
		/// Keys that are unknown or are not Pair items are skipped. A property missing from the
		/// list keeps its current value, which is the default when the object is new. The casts
		/// assume each value has the type SaveViewState wrote for that key.
		/// </summary>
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
							case 2:
								FeatherRadius = (int)pair.Second;
								break;
							case 5:
								Height = (int)pair.Second;
								break;
							case 6:
								PathPoints = (string)pair.Second;
								break;
							case 8:
								PolygonSides = (int)pair.Second;
								break;
							case 10:
								Roundness = (int)pair.Second;
								break;
							case 1:
								Shape = (FeatherShape)pair.Second;
								break;
							case 3:
								Sizing = (FeatherSizing)pair.Second;
								break;
							case 9:
								StarInnerRadiusPercentage = (int)pair.Second;
								break;
							case 7:
								StarPoints = (int)pair.Second;
								break;
							case 4:
								Width = (int)pair.Second;
								break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Unlike view state, every property is written, including defaults. This way FromXml can
		/// read each attribute without a fallback. The element is created in a new XmlDocument, so
		/// the caller must import it before adding it to another document.
		/// </summary>
		internal override XmlElement ToXml()
		{
			XmlDocument doc = new XmlDocument();
			XmlElement action = doc.CreateElement(ResourceStrings.GetString(-684619739));

			// adding attributes
			action.SetAttribute(ResourceStrings.GetString(-684616447), this.Shape.ToString());
			action.SetAttribute(ResourceStrings.GetString(-684615683), this.FeatherRadius.ToString());
			action.SetAttribute(ResourceStrings.GetString(-684616403), this.Sizing.ToString());
			action.SetAttribute(ResourceStrings.GetString(-684621285), this.Width.ToString());
			action.SetAttribute(ResourceStrings.GetString(-684621289), this.Height.ToString());
			action.SetAttribute(ResourceStrings.GetString(-684614727), this.PathPoints.ToString());
			action.SetAttribute(ResourceStrings.GetString(-684616390), this.PolygonSides.ToString());
			action.SetAttribute(ResourceStrings.GetString(-684616243), this.StarPoints.ToString());
			action.SetAttribute(ResourceStrings.GetString(-684616226), this.StarInnerRadiusPercentage.ToString());
			action.SetAttribute(ResourceStrings.GetString(-684620331), this.Roundness.ToString());

			return action;
		}

		/// <summary>
		/// Every attribute is required. If one is absent, the Attributes indexer returns null and
		/// reading Value throws a NullReferenceException. Values still pass the property setters,
		/// so out-of-range numbers throw ArgumentOutOfRangeException, and properties set before the
		/// failure keep their new values.
		/// </summary>
		internal override void FromXml(XmlNode csb)
		{
			try
			{
				if ((csb.Name == ResourceStrings.GetString(-684619739)))
				{
					// Enum.Parse is case-sensitive here. It also accepts a numeric string, which
					// ToXml never writes.
					this.Shape = (FeatherShape)Enum.Parse(typeof(FeatherShape), csb.Attributes[ResourceStrings.GetString(-684616447)].Value);
					this.Sizing = (FeatherSizing)Enum.Parse(typeof(FeatherSizing), csb.Attributes[ResourceStrings.GetString(-684616403)].Value);
					this.FeatherRadius = int.Parse(csb.Attributes[ResourceStrings.GetString(-684615683)].Value);
					this.Height = int.Parse(csb.Attributes[ResourceStrings.GetString(-684621289)].Value);
					this.PathPoints = csb.Attributes[ResourceStrings.GetString(-684614727)].Value;
					this.PolygonSides = int.Parse(csb.Attributes[ResourceStrings.GetString(-684616390)].Value);
					this.Roundness = int.Parse(csb.Attributes[ResourceStrings.GetString(-684620331)].Value);
					this.StarInnerRadiusPercentage = int.Parse(csb.Attributes[ResourceStrings.GetString(-684616226)].Value);
					this.StarPoints = int.Parse(csb.Attributes[ResourceStrings.GetString(-684616243)].Value);
					this.Width = int.Parse(csb.Attributes[ResourceStrings.GetString(-684621285)].Value);
				}
				else
				{
					throw new Exception(ResourceStrings.GetString(-684615807));
				}
			}
			catch (Exception e)
			{
				throw e;
			}
		}
	}
}
