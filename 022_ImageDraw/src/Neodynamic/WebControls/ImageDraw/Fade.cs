/*
 * Fades a region of a bitmap by passing its shape, sizing, placement, fill and shape parameters to
 * ImageEffects.ApplyFadeShape. The constructor sets the defaults (Fit sizing, 100 by 100, five
 * star points and five polygon sides, 50 percent inner radius), and the setters enforce minimums
 * such as a Width and Height of at least 1. ShapeFill has no setter and is created on first read,
 * so Clone and both loaders copy it through its string form with AssignFromString. View state
 * holds Pairs keyed 1 to 13: the fill is always written, and the other values only when they
 * differ from their defaults. XML writes every value.
 */
using System;
using System.Web.UI;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml;

namespace Neodynamic.WebControls.ImageDraw {
	public sealed class Fade : Action {

		private FadeShape _shape;
		private FadeSizing _sizing;
		private FadeLocation _location;
		/// <summary>
		/// Null until ShapeFill is first read.
		/// </summary>
		private Fill _shapeFill;
		private int _width;
		private int _height;
		private int _x;
		private int _y;
		/// <summary>
		/// Not checked by its setter; it is passed as given to ApplyFadeShape.
		/// </summary>
		private string _pathPoints;
		private int _starPoints;
		private int _polygonSides;
		private int _roundness;
		private int _starInnerRadiusPercentage;

		/// <summary>
		/// Chains to the shape constructor, so a parameterless Fade is a Rectangle with every other
		/// default.
		/// </summary>
		public Fade () : this(FadeShape.Rectangle) {
		}
		
        public Fade (FadeShape shape) {
			this._sizing = FadeSizing.Fit;
			this._width = 100;
			this._height = 100;
			this._pathPoints = string.Empty;
			this._starInnerRadiusPercentage = 50; // 50%
			this._starPoints = 5;
			this._polygonSides = 5;
			this._shape = shape;
        }
        
		[Category("Appearance")]
		[DefaultValue(FadeShape.Rectangle)]
		[ImageDrawProperty]
		[Description("Gets or sets the area/region's shape used for fading.")]
		public FadeShape Shape {
			get {
				return _shape;
			}
			set {
				this._shape = value;
			}
		}

		[Category("Layout")]
		[DefaultValue(FadeSizing.Fit)]
		[ImageDrawProperty]
		[Description("Gets or sets the area/region's size type used for fading. If it is Fit, then the area/region's size will automatically fit to the target Element's size; otherwise, the area/region's size must be specified by Width and Height properties.")]
		public FadeSizing Sizing {
			get {
				return _sizing;
			}
			set {
				this._sizing = value;
			}
		}
   
		[Category("Layout")]
		[DefaultValue(FadeLocation.Center)]
		[ImageDrawProperty]
		[Description("Gets or sets how the area/region's shape used for fading will be positioned. If it is Center, then the area/region will be centered on the target Element; otherwise, the area/region's location must be specified by X and Y properties.")]
		public FadeLocation Location {
			get {
				return _location;
			}
			set {
				this._location = value;
			}
		}

		[Category("Appearance")]
		[ImageDrawProperty]
		[Description("Gets the shape's fill used for fading.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[NotifyParentProperty(true)]
		[DefaultValue(null)]
		public Fill ShapeFill  {
			get {
				// Created on first read with Transparent, Black and 0, so callers never receive
				// null; later reads return the same instance.
				if ( _shapeFill == null )
					_shapeFill = new Fill(Color.Transparent, Color.Black, 0);
				
				return _shapeFill;
			}
		}

		[Category("Layout")]
		[DefaultValue(100)]
		[ImageDrawProperty]
		[Description("Gets or sets the width of the fading shape area/region")]
		public int Width {
			get {
				return _width;
			}
			set {
				// Zero and negative sizes are rejected, so the fade region is at least 1 by 1.
				if ( value < 1 )
					throw new ArgumentOutOfRangeException("Width","Value must be greater than 0.");
          
				this._width = value;
			}
		}

		[Category("Layout")]
		[DefaultValue(100)]
		[ImageDrawProperty]
		[Description("Gets or sets the height of the fading shape area/region")]
		public int Height {
			get {
				return _height;
			}
			set {
				if ( value < 1 )
					throw new ArgumentOutOfRangeException("Height","Value must be greater than 0.");
          
				this._height = value;
			}
		}

		[Category("Layout")]
		[DefaultValue(0)]
		[ImageDrawProperty]
		[Description("Gets or sets the x-coordinate of the left side of the fading shape area/region.")]
		public int X {
			get {
				return _x;
			}
			set {
				this._x = value;
			}
		}

		[Category("Layout")]
		[DefaultValue(0)]
		[ImageDrawProperty]
		[Description("Gets or sets the y-coordinate of the top side of the fading shape area/region.")]
		public int Y {
			get {
				return _y;
			}
			set {
				this._y = value;
			}
		}

		[Category("Appearance")]
		[DefaultValue("")]
		[ImageDrawProperty]
		[Description("Gets or sets a string containing pairs of point describing the path for fading. Use it for performing Path or RoundedPath fading.")]
		public string PathPoints {
			get {
				return _pathPoints;
			}
			set {
				this._pathPoints = value;
			}
		}
        
		[Category("Appearance")]
		[DefaultValue(5)]
		[ImageDrawProperty]
		[Description("Gets or sets the number of points of the star shape used for fading.")]
		public int StarPoints {
			get {
				return _starPoints;
			}
			set {
				// At least three points or sides are required; smaller values throw.
				if ( value < 3 )
					throw new ArgumentOutOfRangeException("StarPoints","Value must be greater or equal to 3.");

				this._starPoints = value;
			}
		}

		[Category("Appearance")]
		[DefaultValue(5)]
		[ImageDrawProperty]
		[Description("Gets or sets the number of sides of the polygon shape used for fading.")]
		public int PolygonSides {
			get {
				return _polygonSides;
			}
			set {
				if ( value < 3 )
					throw new ArgumentOutOfRangeException("PolygonSides","Value must be greater or equal to 3.");

				this._polygonSides = value;
			}
		}

		[Category("Appearance")]
		[DefaultValue(0)]
		[ImageDrawProperty]
		[Description("Gets or sets the shape roundness used for fading.")]
		public int Roundness {
			get {
				return _roundness;
			}
			set {
				// Zero is the lowest value allowed and is the default; there is no upper limit.
				if ( value < 0 )
					throw new ArgumentOutOfRangeException("Roundness","Value must be 0 or greater.");

				this._roundness = value;
			}
		}

		[Category("Appearance")]
		[DefaultValue(50)]
		[ImageDrawProperty]
		[Description("Gets or sets the inner radius percentage of the star shape used for fading.")]
		public int StarInnerRadiusPercentage {
			get {
				return _starInnerRadiusPercentage;
			}
			set {
				// Percent of the star's radius, limited to 1..100.
				if ( value < 1 || value > 100)
					throw new ArgumentOutOfRangeException("StarInnerRadiusPercentage","Value must be [1..100].");

				this._starInnerRadiusPercentage = value;
			}
		}

		internal override System.Drawing.Bitmap ApplyEffect (System.Drawing.Bitmap bmp) {

			// Every setting is passed on, including those the chosen shape may not use.
			ImageEffects.ApplyFadeShape(bmp,Shape,Sizing,Location,X,Y,ShapeFill,Width,Height,PathPoints,StarPoints,PolygonSides,Roundness,StarInnerRadiusPercentage);

			// Returns the same bitmap object it received, so callers see the result through
			// changes ApplyFadeShape makes to bmp.
			return bmp;
		}

		/// <summary>
		/// A new Fade starts with the defaults and then takes each property. The fill goes through
		/// ToString and AssignFromString because ShapeFill is read-only, and the copy keeps its own
		/// Fill object.
		/// </summary>
		public override Action Clone () {
			Fade that;
			that = new Fade();
			that.ShapeFill.AssignFromString(this.ShapeFill.ToString());
            that.Height = this.Height;
            that.PathPoints = this.PathPoints;
            that.PolygonSides = this.PolygonSides;
            that.Roundness = this.Roundness;
            that.Shape = this.Shape;
            that.Sizing = this.Sizing;
            that.StarInnerRadiusPercentage = this.StarInnerRadiusPercentage;
            that.StarPoints = this.StarPoints;
            that.Width = this.Width;
			that.Location = this.Location;
			that.X = this.X;
			that.Y = this.Y;
			return that;
		}

		#region SaveViewState

		internal override object SaveViewState () {
			System.Collections.ArrayList viewState = new System.Collections.ArrayList();
			// Key 2 is always added, so the list is never empty. Example: with Width 200 and
			// everything else at its default, the list holds (2, fill string) and then (4, 200).
			viewState.Add(new Pair(2,ShapeFill.ToInvariantString()));
            // The keys are added out of numeric order. LoadViewState matches by key, so the order
            // in the list does not matter.
            if ( Height != 100 )
            	viewState.Add(new Pair(5,Height));
            if ( PathPoints != string.Empty )
            	viewState.Add(new Pair(6,PathPoints));
            if ( PolygonSides != 5 )
            	viewState.Add(new Pair(8,PolygonSides));
            if ( Roundness != 0 )
            	viewState.Add(new Pair(10,Roundness));
            if ( Shape != FadeShape.Rectangle )
            	viewState.Add(new Pair(1,Shape));
            if ( Sizing != FadeSizing.Fit )
            	viewState.Add(new Pair(3,Sizing));
            if ( StarInnerRadiusPercentage != 50 )
            	viewState.Add(new Pair(9,StarInnerRadiusPercentage));
            if ( StarPoints != 5 )
            	viewState.Add(new Pair(7,StarPoints));
            if ( Width != 100 )
            	viewState.Add(new Pair(4,Width));
			if ( Location != FadeLocation.Center)
            	viewState.Add(new Pair(11,Location));
			if ( X != 0 )
            	viewState.Add(new Pair(12,X));
			if ( Y != 0 )
            	viewState.Add(new Pair(13,Y));
			return viewState;
		}

		/// <summary>
		/// Each Pair is applied through its setter, so an out-of-range saved value throws. Non-Pair
		/// items and unknown keys are skipped, and keys that are absent leave their properties
		/// unchanged.
		/// </summary>
		internal override void LoadViewState (object savedState) {
			if ( savedState != null ){
				System.Collections.ArrayList state = savedState as System.Collections.ArrayList;
				if ( state != null ){
					for ( int i = 0; i < state.Count; i++ ){ 
						Pair p = state[i] as Pair;
						if ( p != null ) {
							switch ( (int)p.First ) {
							  case 2:
								  string shape = (string) p.Second;
								  // The fill is kept as its string form and rebuilt into the
								  // existing ShapeFill, because the property has no setter.
								  ShapeFill.AssignFromString(shape);
								  break;
							  case 5:
								  this.Height = (int)p.Second;
								  break;
							  case 6:
								  this.PathPoints = (string) p.Second;
								  break;
							  case 8:
								  this.PolygonSides = (int) p.Second;
								  break;
							  case 10:
								  this.Roundness = (int) p.Second;
								  break;
							  case 1:
								  this.Shape = (FadeShape) p.Second;
								  break;
							  case 3:
								  this.Sizing = (FadeSizing) p.Second;
								  break;
							  case 9:
								  this.StarInnerRadiusPercentage = (int) p.Second;
								  break;
							  case 7:
								  this.StarPoints = (int) p.Second;
								  break;
							  case 4:
								  this.Width = (int) p.Second;
								  break;
							  case 11:
								  this.Location = (FadeLocation) p.Second;
								  break;
							  case 12:
								  this.X = (int) p.Second;
								  break;
							  case 13:
								  this.Y = (int) p.Second;
								  break;								  
							}
						}
					}
				}
			}
		}

		#endregion

		#region SaveToXml
		/// <summary>
		/// Writes all thirteen settings from the fields, whether or not they hold defaults, with
		/// enums written by name.
		/// </summary>
		internal override XmlElement ToXml () {
			XmlDocument xmlDoc = new XmlDocument();
			System.Xml.XmlElement xmlFade = xmlDoc.CreateElement(ET_FADE);
			xmlFade.SetAttribute(AP_SHAPE, _shape.ToString());
			xmlFade.SetAttribute(AP_SHAPEFILL, ShapeFill.ToString());
			xmlFade.SetAttribute(AP_SIZING, _sizing.ToString());
			xmlFade.SetAttribute(AP_WIDTH, _width.ToString());
			xmlFade.SetAttribute(AP_HEIGHT, _height.ToString());
			xmlFade.SetAttribute(AP_PATHPOINTS, _pathPoints.ToString());
			xmlFade.SetAttribute(AP_POLYGONSIDES, _polygonSides.ToString());
			xmlFade.SetAttribute(AP_STARPOINTS, _starPoints.ToString());
			xmlFade.SetAttribute(AP_STARINNERRADIUSPERCENTAGE, _starInnerRadiusPercentage.ToString());
			xmlFade.SetAttribute(AP_ROUNDNESS, _roundness.ToString());
			xmlFade.SetAttribute(AP_LOCATION, _location.ToString());
			xmlFade.SetAttribute(AP_X, _x.ToString());
			xmlFade.SetAttribute(AP_Y, _y.ToString());

			return xmlFade;			
		}
		#endregion

        #region LoadFromXml
        /// <summary>
        /// Enum.Parse reads back the names that ToXml writes. A missing attribute is null, so
        /// reading its Value throws, a node with any other name also throws, and every exception is
        /// rethrown to the caller.
        /// </summary>
        internal override void FromXml (XmlNode node) {
            try {
				if (node.Name == ET_FADE) {
					Shape = (FadeShape)System.Enum.Parse(typeof(FadeShape), node.Attributes[AP_SHAPE].Value);
					Sizing = (FadeSizing)System.Enum.Parse(typeof(FadeSizing), node.Attributes[AP_SIZING].Value);
					ShapeFill.AssignFromString(node.Attributes[AP_SHAPEFILL].Value);
					// Numbers pass through the setters, so a Height of 0 or a StarPoints of 2 in
					// the XML throws ArgumentOutOfRangeException.
					Height = int.Parse(node.Attributes[AP_HEIGHT].Value);
					PathPoints = node.Attributes[AP_PATHPOINTS].Value;
					PolygonSides = int.Parse(node.Attributes[AP_POLYGONSIDES].Value);
					Roundness =  int.Parse(node.Attributes[AP_ROUNDNESS].Value);
					StarInnerRadiusPercentage = int.Parse(node.Attributes[AP_STARINNERRADIUSPERCENTAGE].Value);
					StarPoints = int.Parse(node.Attributes[AP_STARPOINTS].Value);
					Width = int.Parse(node.Attributes[AP_WIDTH].Value);
					Location = (FadeLocation)System.Enum.Parse(typeof(FadeLocation), node.Attributes[AP_LOCATION].Value);
					X = int.Parse(node.Attributes[AP_X].Value);
					Y = int.Parse(node.Attributes[AP_Y].Value);
				}
				else {
					throw new Exception("Node is not a Fade Element");
				}
            }
            catch (Exception ex) {
                throw ex;
            }
		}
        #endregion
	}
}
