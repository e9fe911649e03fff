/*
 * Defines three image actions: two focal effects that share one set of shape, sizing and location
 * settings, and a Gaussian blur. Each class derives from Action and implements the same set of
 * members. PerformAction hands the settings to EffectsAPI. Clone copies an instance. SaveViewState
 * and LoadViewState move the settings through ASP.NET view state as Pair entries. Serialize and
 * Deserialize turn them into an XML element named after an ImageActionTypes member and back. View
 * state keeps only values that differ from the constructor defaults, while XML always writes every
 * value. Clone, LoadViewState and Deserialize all assign through the validating setters, so an
 * out-of-range stored value throws instead of being accepted.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Web.UI;

namespace Neodynamic.WebControls.ImageDraw
{
    #region FocalSoften Effect

    /// <summary>
    /// Represents an action that performs a (twirl-distortion) focal soften effect into an image.
    /// </summary>
    public sealed class FocalSoften : Action
    {
        /// <summary>
        /// Focal region shape. It is set only by the constructor argument or the Shape property,
        /// and neither checks the value.
        /// </summary>
        private FocalShape _shape;
        private FocalSizing _sizing;
        /// <summary>
        /// Region width and height. The Sizing remarks say they apply when Sizing is not Fit. Both
        /// start at 100, and the setters keep them at 1 or more.
        /// </summary>
        private int _width;
        private int _height;
        /// <summary>
        /// Path points as text. It starts empty, and PerformAction passes it through
        /// FocalNormalizeRadiusForString with the DPI factor before the effect sees it.
        /// </summary>
        private string _pathPoints;
        private int _starInnerRadiusPercentage;
        /// <summary>
        /// Not assigned in the constructor, so it starts at 0. That matches DefaultValue(0) and the
        /// zero check in SaveViewState.
        /// </summary>
        private int _roundness;
        private int _starPoints;
        private int _polygonSides;
        /// <summary>
        /// Created on first read by the ShapeFill getter. Every member in this class reaches the
        /// fill through that getter, never through this field.
        /// </summary>
        private Fill _shapeFill;
        /// <summary>
        /// The constructor does not assign _location, _x, _y or _reverseEffect. They start at their
        /// type defaults: the enum's zero member, 0, 0 and false.
        /// </summary>
        private FocalLocation _location;
        private int _x;
        private int _y;
        private bool _reverseEffect;
        /// <summary>
        /// Effect strength, kept between 1 and 50 with a default of 5. Like the length values, it
        /// goes through FocalNormalizeRadius before EffectsAPI receives it.
        /// </summary>
        private int _softness;

        /// <summary>
        /// Initializes a new instance of the FocalSoften class with default values.
        /// </summary>
        public FocalSoften()
            : this(FocalShape.Oval)
        {
        }

        /// <summary>
        /// Initializes a new instance of the FocalSoften class to specified focal shape.
        /// </summary>
        /// <param name="shape">Gets or sets the area/region's shape used for creating the focal point</param>
        public FocalSoften(FocalShape shape)
            : base()
        {
            // These literals must match the DefaultValue attributes and the comparisons in
            // SaveViewState. If one is changed without the others, view state either drops a real
            // value or stores a default one it doesn't need.
            _sizing = FocalSizing.Fit;
            _width = 100;
            _height = 100;
            _pathPoints = string.Empty;
            _starInnerRadiusPercentage = 50;
            _starPoints = 5;
            _polygonSides = 5;
            _softness = 5;

            // The Shape setter does no checking, so assigning the field directly behaves the same
            // as going through the property.
            _shape = shape;    // We pass value directly to avoid to call default contructor
        }

        /// <summary>
        /// Gets or sets the softness.
        /// </summary>
        [Description("Gets or sets the softness.")]
        [Category("Appearance")]
        [DefaultValue(5)]
        public int Softness
        {
            get { return _softness; }
            set
            {
                // Both bounds are inclusive: 1 and 50 are accepted, while 0 or 51 throws and
                // leaves the previous value in place.
                if (value < 1 || value > 50)
                {
                    throw new ArgumentOutOfRangeException("value", "Value must be between 1 and 50.");
                }
                _softness = value;
            }
        }

        /// <summary>
        /// Gets or sets the area/region's shape used for creating the focal point.
        /// </summary>
        [Description("Gets or sets the area/region's shape used for creating the focal point.")]
        [Category("Appearance")]
        [DefaultValue(FocalShape.Oval)]
        public FocalShape Shape
        {
            get { return _shape; }
            set
            {
                // Accepts any FocalShape value, including an integer cast to the enum that matches
                // no named member.
                _shape = value;
            }
        }

        /// <summary>
        /// Gets or sets the area/region's size type used for creating the focal point.
        /// </summary>
        /// <remarks>
        /// If it is Fit, then the area/region's size will automatically fit to the target Element's size; 
        /// otherwise, the area/region's size must be specified by Width and Height properties.
        /// </remarks>
        [Description("Gets or sets the area/region's size type used for creating the focal point. If it is Fit, then the area/region's size will automatically fit to the target Element's size; otherwise, the area/region's size must be specified by Width and Height properties.")]
        [Category("Layout")]
        [DefaultValue(FocalSizing.Fit)]
        public FocalSizing Sizing
        {
            get { return _sizing; }
            set
            {
                _sizing = value;
            }
        }

        /// <summary>
        /// Gets or sets how the area/region's shape used for creating the focal point will be positioned.
        /// </summary>
        /// <remarks>
        /// If it is Center, then the area/region will be centered on the target Element; 
        /// otherwise, the area/region's location must be specified by X and Y properties.
        /// </remarks>
        [Description("Gets or sets how the area/region's shape used for creating the focal point will be positioned. If it is Center, then the area/region will be centered on the target Element; otherwise, the area/region's location must be specified by X and Y properties.")]
        [Category("Layout")]
        [DefaultValue(FocalLocation.Center)]
        public FocalLocation Location
        {
            get { return _location; }
            set
            {
                _location = value;
            }
        }

        /// <summary>
        /// Gets the shape's fill used for creating the focal point.
        /// </summary>
        [Description("Gets the shape's fill used for creating the focal point.")]
        [NotifyParentProperty(true)]
        [Category("Appearance")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Fill ShapeFill
        {
            get
            {
                // The first read creates the Fill, so this getter never returns null. Clone,
                // SaveViewState and Serialize can therefore call methods on it without a null
                // check. There is no setter: the fill changes only by mutating the returned
                // object, for example through FillFromString.
                if (_shapeFill == null)
                {
                    _shapeFill = new Fill();
                }
                return _shapeFill;
            }
        }

        /// <summary>
        /// Gets or sets the width of the focal shape area/region
        /// </summary>
        /// <remarks>
        /// Valid value range is 1 to Int32.MaxValue
        /// </remarks>
        [Description("Gets or sets the width of the focal shape area/region")]
        [Category("Layout")]
        [DefaultValue(100)]
        public int Width
        {
            get
            {
                return _width;
            }
            set
            {
                // Only the lower bound is checked: 1 passes, and 0 or any negative value throws.
                // The int type itself sets the upper limit.
                if (value < 1)
                {
                    throw new ArgumentOutOfRangeException("value", String.Format("Value must be > Int32.MinValue."));
                }
                _width = value;
            }
        }

        /// <summary>
        /// Gets or sets the height of the focal shape area/region
        /// </summary>
        /// <remarks>
        /// Valid value range is 1 to Int32.MaxValue
        /// </remarks>
        [Description("Gets or sets the height of the focal shape area/region")]
        [Category("Layout")]
        [DefaultValue(100)]
        public int Height
        {
            get
            {
                return _height;
            }
            set
            {
                // Same rule as Width: any value of 1 or more is accepted.
                if (value < 1)
                {
                    throw new ArgumentOutOfRangeException("value", String.Format("Value must be > Int32.MinValue."));
                }
                _height = value;
            }
        }

        /// <summary>
        /// Gets or sets a string containing pairs of point describing the path for creating the focal point. Use it for performing Path or RoundedPath focal shapes.
        /// </summary>
        /// <remarks>
        /// Example: 10:0,20:5,30:0,40:5
        /// </remarks>
        [Description("Gets or sets a string containing pairs of point describing the path for creating the focal point. Use it for performing Path or RoundedPath focal shapes.")]
        [Category("Appearance")]
        [DefaultValue("")]
        public string PathPoints
        {
            get { return _pathPoints; }
            set
            {
                // Accepts any string, including null. A null value is not empty, so SaveViewState
                // would store it, and Serialize would fail at PathPoints.ToString().
                _pathPoints = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of points of the star shape used for creating the focal point.
        /// </summary>
        [Description("Gets or sets the number of points of the star shape used for creating the focal point.")]
        [Category("Appearance")]
        [DefaultValue(5)]
        public int StarPoints
        {
            get { return _starPoints; }
            set
            {
                // At least three points are required, so 2 throws and 3 is the smallest value
                // accepted.
                if (value < 3)
                {
                    throw new ArgumentOutOfRangeException("value", "Must be > 2.");
                }
                _starPoints = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of sides of the polygon shape used for creating the focal point.
        /// </summary>
        [Description("Gets or sets the number of sides of the polygon shape used for creating the focal point.")]
        [Category("Appearance")]
        [DefaultValue(5)]
        public int PolygonSides
        {
            get { return _polygonSides; }
            set
            {
                // Same minimum as StarPoints: fewer than three sides throws.
                if (value < 3)
                {
                    throw new ArgumentOutOfRangeException("value", "Must be > 2.");
                }
                _polygonSides = value;
            }
        }

        /// <summary>
        /// Gets or sets the shape roundness used for creating the focal point.
        /// </summary>
        [Description("Gets or sets the shape roundness used for creating the focal point.")]
        [Category("Appearance")]
        [DefaultValue(0)]
        public int Roundness
        {
            get { return _roundness; }
            set
            {
                // Zero is accepted and only negative values throw. PerformAction passes Roundness
                // through FocalNormalizeRadius, so it is handled like the length values.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("value", "Must be >= 0.");
                }
                _roundness = value;
            }
        }

        /// <summary>
        /// Gets or sets the inner radius percentage of the star shape used for creating the focal point.
        /// </summary>
        [Description("Gets or sets the inner radius percentage of the star shape used for creating the focal point.")]
        [Category("Appearance")]
        [DefaultValue(50)]
        public int StarInnerRadiusPercentage
        {
            get { return _starInnerRadiusPercentage; }
            set
            {
                // Inclusive range: 1 and 100 pass, while 0 and 101 throw.
                if (value < 1 || value > 100)
                {
                    throw new ArgumentOutOfRangeException("value", "Value must between 1 and 100.");
                }
                _starInnerRadiusPercentage = value;
            }
        }

        /// <summary>
        /// Gets or sets the x-coordinate of the left side of the focal shape area/region.
        /// </summary>
        [Description("Gets or sets the x-coordinate of the left side of the focal shape area/region.")]
        [Category("Layout")]
        [DefaultValue(0)]
        public int X
        {
            get { return _x; }
            set
            {
                // X and Y have no range check, so negative values are kept. The Location remarks
                // say they apply when Location is not Center.
                _x = value;
            }
        }

        /// <summary>
        /// Gets or sets the y-coordinate of the top side of the focal shape area/region.
        /// </summary>
        [Description("Gets or sets the y-coordinate of the top side of the focal shape area/region.")]
        [Category("Layout")]
        [DefaultValue(0)]
        public int Y
        {
            get { return _y; }
            set
            {
                _y = value;
            }
        }

        /// <summary>
        /// Gets or sets whether focal soften effect should be reversed.
        /// </summary>
        [Description("Gets or sets whether focal soften effect should be reversed.")]
        [Category("Appearance")]
        [DefaultValue(false)]
        public bool ReverseEffect
        {
            get { return _reverseEffect; }
            set
            {
                _reverseEffect = value;
            }
        }

        /// <summary>
        /// Each length-like setting goes through FocalNormalizeRadius with NormalizeFactorForDPI:
        /// Softness, X, Y, Width, Height and Roundness. PathPoints goes through the string version
        /// with the same factor. The counts StarPoints and PolygonSides, and the percentage
        /// StarInnerRadiusPercentage, pass unchanged, as do the enums, the fill and ReverseEffect.
        /// </summary>
        internal override Bitmap PerformAction(Bitmap bmp)
        {
            EffectsAPI.FocalSoften(bmp, EffectsAPI.FocalNormalizeRadius(Softness, NormalizeFactorForDPI),
                Shape, Sizing, Location,
                EffectsAPI.FocalNormalizeRadius(X, NormalizeFactorForDPI), EffectsAPI.FocalNormalizeRadius(Y, NormalizeFactorForDPI),
                ShapeFill, EffectsAPI.FocalNormalizeRadius(Width, NormalizeFactorForDPI), EffectsAPI.FocalNormalizeRadius(Height, NormalizeFactorForDPI),
                EffectsAPI.FocalNormalizeRadiusForString(PathPoints, NormalizeFactorForDPI), StarPoints, PolygonSides, EffectsAPI.FocalNormalizeRadius(Roundness, NormalizeFactorForDPI), StarInnerRadiusPercentage,
                ReverseEffect);

            // The same Bitmap object that came in is returned. Whatever EffectsAPI.FocalSoften
            // does therefore has to be written into bmp itself.
            return bmp;
        }
        

        public override Action Clone()
        {
            // Starts from a default instance and copies each property through its setter. Any
            // property left out here would silently keep its default in the copy.
            FocalSoften retValue = new FocalSoften();
            // The fill is copied by writing it to a string and parsing that string into the
            // clone's own, freshly created Fill. The two instances therefore never share one Fill
            // object.
            retValue.ShapeFill.FillFromString(this.ShapeFill.ToString());

            // The setters validate again, but every value already passed the same checks on this
            // instance, so none of these assignments can throw.
            retValue.Height = this.Height;
            retValue.PathPoints = this.PathPoints;
            retValue.PolygonSides = this.PolygonSides;
            retValue.Roundness = this.Roundness;
            retValue.Shape = this.Shape;
            retValue.Sizing = this.Sizing;
            retValue.StarInnerRadiusPercentage = this.StarInnerRadiusPercentage;
            retValue.StarPoints = this.StarPoints;
            retValue.Width = this.Width;
            retValue.Location = this.Location;
            retValue.X = this.X;
            retValue.Y = this.Y;
            retValue.ReverseEffect = this.ReverseEffect;

            // The order of these copies does not matter, because no setter reads another property.
            retValue.Softness = this.Softness;

            return retValue;
        }      

        #region IStateManager methods
        internal override object SaveViewState()
        {
            // Each entry is a System.Web.UI.Pair whose First is a FilterEffectsViewState key and
            // whose Second is the boxed value. LoadViewState reads the same shape back.
            ArrayList _vsValues = new ArrayList();

            // The fill is always stored, using ToSerializedString, so a default instance produces
            // a list with exactly one pair.
            _vsValues.Add(new Pair(FilterEffectsViewState.ShapeFill, ShapeFill.ToSerializedString()));
         
            // Every other property is added only when it differs from its constructor default. For
            // example, a non-Oval Shape with StarPoints 7 and everything else at default yields
            // three pairs: ShapeFill, Shape and StarPoints.
            if (Height != 100)
            {
                _vsValues.Add(new Pair(FilterEffectsViewState.Height, Height));
            }
            if (PathPoints != string.Empty)
            {
                _vsValues.Add(new Pair(FilterEffectsViewState.PathPoints, PathPoints));
            }
            if (PolygonSides != 5)
            {
                _vsValues.Add(new Pair(FilterEffectsViewState.PolygonSides, PolygonSides));
            }
            if (Roundness != 0)
            {
                _vsValues.Add(new Pair(FilterEffectsViewState.Roundness, Roundness));
            }
            // Enum values are boxed as their own enum type, which lets LoadViewState cast them
            // straight back.
            if (Shape != FocalShape.Oval)
            {
                _vsValues.Add(new Pair(FilterEffectsViewState.Shape, Shape));
            }
            if (Sizing != FocalSizing.Fit)
            {
                _vsValues.Add(new Pair(FilterEffectsViewState.Sizing, Sizing));
            }
            if (StarInnerRadiusPercentage != 50)
            {
                _vsValues.Add(new Pair(FilterEffectsViewState.StarInnerRadiusPercentage, StarInnerRadiusPercentage));
            }
            if (StarPoints != 5)
            {
                _vsValues.Add(new Pair(FilterEffectsViewState.StarPoints, StarPoints));
            }
            if (Width != 100)
            {
                _vsValues.Add(new Pair(FilterEffectsViewState.Width, Width));
            }
            // The comparison is with Center, but the constructor never assigns Location. A fresh
            // instance therefore saves a Location pair unless Center is the enum's zero member.
            if (Location != FocalLocation.Center)
            {
                _vsValues.Add(new Pair(FilterEffectsViewState.Location, Location));
            }
            if (X != 0)
            {
                _vsValues.Add(new Pair(FilterEffectsViewState.X, X));
            }
            if (Y != 0)
            {
                _vsValues.Add(new Pair(FilterEffectsViewState.Y, Y));
            }
            if (ReverseEffect != false)
            {
                _vsValues.Add(new Pair(FilterEffectsViewState.ReverseEffect, ReverseEffect));
            }
            // Compared with 5, the value the constructor assigns.
            if (Softness != 5)
            {
                _vsValues.Add(new Pair(FilterEffectsViewState.Softness, Softness));
            }           

            return _vsValues;
        }

        /// <summary>
        /// Restores only the keys that are present. Absent keys leave the current values alone, so
        /// a correct restore depends on this instance still holding its constructor defaults for
        /// them.
        /// </summary>
        internal override void LoadViewState(object state)
        {
            // Null state, state that is not an ArrayList, and entries that are not Pair objects
            // are all skipped without any error.
            if (state != null)
            {
                ArrayList _vsValues = state as ArrayList;
                if (_vsValues != null)
                {
                    for (int t = 0; t < _vsValues.Count; t++)
                    {
                        Pair _pair = _vsValues[t] as Pair;
                        if (_pair != null)
                        {
                            // FilterEffectsViewState is shared with FocalTint. Any key this switch
                            // does not list, such as Color, falls to the default branch and is
                            // ignored.
                            switch ((FilterEffectsViewState)_pair.First)
                            {
                                case FilterEffectsViewState.ShapeFill:
                                    // This reads the ToSerializedString output written by
                                    // SaveViewState with FillFromString, so it relies on Fill
                                    // accepting that format.
                                    ShapeFill.FillFromString(((string)_pair.Second));
                                    break;
                                case FilterEffectsViewState.Height:
                                    // Unboxing needs the stored object to be an int exactly;
                                    // anything else throws InvalidCastException. The setter then
                                    // checks the range again, so a bad value throws after the
                                    // earlier pairs have already been applied.
                                    Height = (int)_pair.Second;
                                    break;
                                case FilterEffectsViewState.PathPoints:
                                    PathPoints = (string)_pair.Second;
                                    break;
                                case FilterEffectsViewState.PolygonSides:
                                    PolygonSides = (int)_pair.Second;
                                    break;
                                case FilterEffectsViewState.Roundness:
                                    Roundness = (int)_pair.Second;
                                    break;
                                case FilterEffectsViewState.Shape:
                                    // The boxed enum is cast straight back to FocalShape, matching
                                    // how SaveViewState stored it.
                                    Shape = (FocalShape)_pair.Second;
                                    break;
                                case FilterEffectsViewState.Sizing:
                                    Sizing = (FocalSizing)_pair.Second;
                                    break;
                                case FilterEffectsViewState.StarInnerRadiusPercentage:
                                    StarInnerRadiusPercentage = (int)_pair.Second;
                                    break;
                                case FilterEffectsViewState.StarPoints:
                                    StarPoints = (int)_pair.Second;
                                    break;
                                case FilterEffectsViewState.Width:
                                    Width = (int)_pair.Second;
                                    break;
                                case FilterEffectsViewState.Location:
                                    Location = (FocalLocation)_pair.Second;
                                    break;
                                case FilterEffectsViewState.X:
                                    X = (int)_pair.Second;
                                    break;
                                case FilterEffectsViewState.Y:
                                    Y = (int)_pair.Second;
                                    break;
                                case FilterEffectsViewState.ReverseEffect:
                                    // The unbox needs a boxed bool, which is what SaveViewState
                                    // writes for this key.
                                    ReverseEffect = (bool)_pair.Second;
                                    break;
                                case FilterEffectsViewState.Softness:
                                    // Softness is checked for 1 to 50 again, so a stored 0 would
                                    // throw here.
                                    Softness = (int)_pair.Second;
                                    break;                                                                                               
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region ISerializable

        /// <summary>
        /// Unlike view state, this writes every property whatever its value, so the element can be
        /// read back without knowing any defaults.
        /// </summary>
        internal override System.Xml.XmlElement Serialize()
        {
            // The element belongs to this new XmlDocument. Per the XmlDocument rules, a caller
            // must import it with ImportNode before appending it to a different document.
            System.Xml.XmlDocument _xmlDoc = new System.Xml.XmlDocument();
            // The element name is the FocalSoften member of ImageActionTypes, which is the same
            // name Deserialize checks for.
            System.Xml.XmlElement _xmlRoot = _xmlDoc.CreateElement(ImageActionTypes.FocalSoften.ToString());

            _xmlRoot.SetAttribute("Softness", Softness.ToString());
            _xmlRoot.SetAttribute("Shape", Shape.ToString());
            // The fill is written with ToString, not ToSerializedString. Deserialize reads it back
            // with FillFromString, the same pair of calls Clone uses.
            _xmlRoot.SetAttribute("ShapeFill", ShapeFill.ToString());
            _xmlRoot.SetAttribute("Sizing", Sizing.ToString());
            _xmlRoot.SetAttribute("Width", Width.ToString());
            _xmlRoot.SetAttribute("Height", Height.ToString());
            _xmlRoot.SetAttribute("PathPoints", PathPoints.ToString());
            _xmlRoot.SetAttribute("PolygonSides", PolygonSides.ToString());
            _xmlRoot.SetAttribute("StarPoints", StarPoints.ToString());
            _xmlRoot.SetAttribute("StarInnerRadiusPercentage", StarInnerRadiusPercentage.ToString());
            _xmlRoot.SetAttribute("Roundness", Roundness.ToString());
            // The bool TypeConverter writes "True" or "False", and Deserialize reads the value
            // back with the same converter.
            System.ComponentModel.TypeConverter _bc = System.ComponentModel.TypeDescriptor.GetConverter(typeof(bool));
            _xmlRoot.SetAttribute("ReverseEffect", _bc.ConvertToString(ReverseEffect));
            // Enums are written as their member names, which Enum.Parse turns back into values in
            // Deserialize.
            _xmlRoot.SetAttribute("Location", Location.ToString());
            // Int32.ToString here and Int32.Parse in Deserialize both use the current culture.
            _xmlRoot.SetAttribute("X", X.ToString());
            _xmlRoot.SetAttribute("Y", Y.ToString());
            
            return _xmlRoot;
        }

        /// <summary>
        /// Every attribute written by Serialize must be present. The XmlAttributeCollection indexer
        /// returns null for a missing name, so reading .Value on it throws NullReferenceException.
        /// </summary>
        internal override void Deserialize(System.Xml.XmlNode node)
        {            
            try
            {
                // Accepts only the element name that Serialize writes for this action. Any other
                // name goes to the else branch.
                if (node.Name == ImageActionTypes.FocalSoften.ToString())
                {
                    // Properties are assigned one by one through their setters, and nothing is
                    // rolled back. If a later attribute fails to parse or validate, the earlier
                    // properties on this instance have already changed.
                    Softness = Int32.Parse(node.Attributes["Softness"].Value);
                    // Enum.Parse is case-sensitive by default. It also accepts a numeric string,
                    // which gives an enum value even when no named member matches.
                    Shape = (FocalShape)Enum.Parse(typeof(FocalShape), node.Attributes["Shape"].Value);
                    Sizing = (FocalSizing)Enum.Parse(typeof(FocalSizing), node.Attributes["Sizing"].Value);
                    ShapeFill.FillFromString(node.Attributes["ShapeFill"].Value);
                    Height = Int32.Parse(node.Attributes["Height"].Value);
                    PathPoints = node.Attributes["PathPoints"].Value;
                    PolygonSides = Int32.Parse(node.Attributes["PolygonSides"].Value);
                    Roundness = Int32.Parse(node.Attributes["Roundness"].Value);
                    StarInnerRadiusPercentage = Int32.Parse(node.Attributes["StarInnerRadiusPercentage"].Value);
                    StarPoints = Int32.Parse(node.Attributes["StarPoints"].Value);
                    Width = Int32.Parse(node.Attributes["Width"].Value);
                    Location = (FocalLocation)Enum.Parse(typeof(FocalLocation), node.Attributes["Location"].Value);
                    X = Int32.Parse(node.Attributes["X"].Value);
                    Y = Int32.Parse(node.Attributes["Y"].Value);
                    System.ComponentModel.TypeConverter _bc = System.ComponentModel.TypeDescriptor.GetConverter(typeof(bool));
                    // The bool converter parses through Boolean.Parse, which ignores case. Any
                    // text other than true or false throws FormatException.
                    ReverseEffect = (bool)_bc.ConvertFromString(node.Attributes["ReverseEffect"].Value);
                }
                else
                {
                    // Reached when the element is for some other action, for example a FocalTint
                    // element passed to this class.
                    throw new Exception("Unable to deserialize node " + node.Name + ".");
                }
            }
            catch (Exception ex)
            {
                // Every exception from the name check, from parsing or from a setter reaches the
                // caller as the same exception object.
                throw ex;
            }
        }

        #endregion
    }

    #endregion 

    #region FocalTint Effect

    /// <summary>
    /// Represents an action that performs a focal color tint effect into an image.
    /// </summary>
    public sealed class FocalTint : Action
    {
        /// <summary>
        /// Same focal settings as FocalSoften, but a tint colour replaces Softness.
        /// </summary>
        private FocalShape _shape;
        private FocalSizing _sizing;
        private int _width;
        private int _height;
        private string _pathPoints;
        private int _starInnerRadiusPercentage;
        private int _roundness;
        private int _starPoints;
        private int _polygonSides;
        /// <summary>
        /// Created on first read by the ShapeFill getter. Every member below reaches the fill
        /// through that getter, never through this field.
        /// </summary>
        private Fill _shapeFill;
        /// <summary>
        /// The constructor does not assign _location, _x, _y, _reverseEffect or _roundness, so they
        /// start at their type defaults.
        /// </summary>
        private FocalLocation _location;
        private int _x;
        private int _y;
        private bool _reverseEffect;
        /// <summary>
        /// Tint colour, Blue by default. It goes to EffectsAPI as is, without DPI adjustment.
        /// </summary>
        private System.Drawing.Color _color;

        /// <summary>
        /// Initializes a new instance of the FocalTint class with default values.
        /// </summary>
        public FocalTint()
            : this(FocalShape.Oval)
        {
        }

        /// <summary>
        /// Initializes a new instance of the FocalTint class to specified focal shape.
        /// </summary>
        /// <param name="shape">Gets or sets the area/region's shape used for creating the focal point</param>
        public FocalTint(FocalShape shape)
            : base()
        {
            // These defaults must match the DefaultValue attributes and the checks in
            // SaveViewState, or view state will lose values or store values it doesn't need.
            _sizing = FocalSizing.Fit;
            _width = 100;
            _height = 100;
            _pathPoints = string.Empty;
            _starInnerRadiusPercentage = 50;
            _starPoints = 5;
            _polygonSides = 5;
            // Color.Blue is a named known colour, the same value the SaveViewState comparison
            // uses.
            _color = System.Drawing.Color.Blue;

            _shape = shape;    // We pass value directly to avoid to call default contructor
        }

        /// <summary>
        /// Gets or sets the color used for tinting.
        /// </summary>
        [Description("Gets or sets the color used for tinting.")]
        [Category("Appearance")]
        [DefaultValue(typeof(System.Drawing.Color), "Blue")]
        public Color Color
        {
            get { return _color; }
            set
            {
                // Any Color is accepted, including Color.Empty and colours with zero alpha.
                _color = value;
            }
        }

        /// <summary>
        /// Gets or sets the area/region's shape used for creating the focal point.
        /// </summary>
        [Description("Gets or sets the area/region's shape used for creating the focal point.")]
        [Category("Appearance")]
        [DefaultValue(FocalShape.Oval)]
        public FocalShape Shape
        {
            get { return _shape; }
            set
            {
                _shape = value;
            }
        }

        /// <summary>
        /// Gets or sets the area/region's size type used for creating the focal point.
        /// </summary>
        /// <remarks>
        /// If it is Fit, then the area/region's size will automatically fit to the target Element's size; 
        /// otherwise, the area/region's size must be specified by Width and Height properties.
        /// </remarks>
        [Description("Gets or sets the area/region's size type used for creating the focal point. If it is Fit, then the area/region's size will automatically fit to the target Element's size; otherwise, the area/region's size must be specified by Width and Height properties.")]
        [Category("Layout")]
        [DefaultValue(FocalSizing.Fit)]
        public FocalSizing Sizing
        {
            get { return _sizing; }
            set
            {
                _sizing = value;
            }
        }

        /// <summary>
        /// Gets or sets how the area/region's shape used for creating the focal point will be positioned.
        /// </summary>
        /// <remarks>
        /// If it is Center, then the area/region will be centered on the target Element; 
        /// otherwise, the area/region's location must be specified by X and Y properties.
        /// </remarks>
        [Description("Gets or sets how the area/region's shape used for creating the focal point will be positioned. If it is Center, then the area/region will be centered on the target Element; otherwise, the area/region's location must be specified by X and Y properties.")]
        [Category("Layout")]
        [DefaultValue(FocalLocation.Center)]
        public FocalLocation Location
        {
            get { return _location; }
            set
            {
                _location = value;
            }
        }

        /// <summary>
        /// Gets the shape's fill used for creating the focal point.
        /// </summary>
        [Description("Gets the shape's fill used for creating the focal point.")]
        [NotifyParentProperty(true)]
        [Category("Appearance")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Fill ShapeFill
        {
            get
            {
                // Created on first read, so ShapeFill never returns null and Clone, SaveViewState
                // and Serialize can call methods on it directly.
                if (_shapeFill == null)
                {
                    _shapeFill = new Fill();
                }
                return _shapeFill;
            }
        }

        /// <summary>
        /// Gets or sets the width of the focal shape area/region
        /// </summary>
        /// <remarks>
        /// Valid value range is 1 to Int32.MaxValue
        /// </remarks>
        [Description("Gets or sets the width of the focal shape area/region")]
        [Category("Layout")]
        [DefaultValue(100)]
        public int Width
        {
            get
            {
                return _width;
            }
            set
            {
                // Rejects anything below 1 and accepts every positive int.
                if (value < 1)
                {
                    throw new ArgumentOutOfRangeException("value", String.Format("Value must be > Int32.MinValue."));
                }
                _width = value;
            }
        }

        /// <summary>
        /// Gets or sets the height of the focal shape area/region
        /// </summary>
        /// <remarks>
        /// Valid value range is 1 to Int32.MaxValue
        /// </remarks>
        [Description("Gets or sets the height of the focal shape area/region")]
        [Category("Layout")]
        [DefaultValue(100)]
        public int Height
        {
            get
            {
                return _height;
            }
            set
            {
                // Same lower bound as Width.
                if (value < 1)
                {
                    throw new ArgumentOutOfRangeException("value", String.Format("Value must be > Int32.MinValue."));
                }
                _height = value;
            }
        }

        /// <summary>
        /// Gets or sets a string containing pairs of point describing the path for creating the focal point. Use it for performing Path or RoundedPath focal shapes.
        /// </summary>
        /// <remarks>
        /// Example: 10:0,20:5,30:0,40:5
        /// </remarks>
        [Description("Gets or sets a string containing pairs of point describing the path for creating the focal point. Use it for performing Path or RoundedPath focal shapes.")]
        [Category("Appearance")]
        [DefaultValue("")]
        public string PathPoints
        {
            get { return _pathPoints; }
            set
            {
                // Accepts null. Serialize calls PathPoints.ToString() and would throw on it.
                _pathPoints = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of points of the star shape used for creating the focal point.
        /// </summary>
        [Description("Gets or sets the number of points of the star shape used for creating the focal point.")]
        [Category("Appearance")]
        [DefaultValue(5)]
        public int StarPoints
        {
            get { return _starPoints; }
            set
            {
                // Three is the smallest star point count accepted.
                if (value < 3)
                {
                    throw new ArgumentOutOfRangeException("value", "Must be > 2.");
                }
                _starPoints = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of sides of the polygon shape used for creating the focal point.
        /// </summary>
        [Description("Gets or sets the number of sides of the polygon shape used for creating the focal point.")]
        [Category("Appearance")]
        [DefaultValue(5)]
        public int PolygonSides
        {
            get { return _polygonSides; }
            set
            {
                // Three is the smallest polygon side count accepted.
                if (value < 3)
                {
                    throw new ArgumentOutOfRangeException("value", "Must be > 2.");
                }
                _polygonSides = value;
            }
        }

        /// <summary>
        /// Gets or sets the shape roundness used for creating the focal point.
        /// </summary>
        [Description("Gets or sets the shape roundness used for creating the focal point.")]
        [Category("Appearance")]
        [DefaultValue(0)]
        public int Roundness
        {
            get { return _roundness; }
            set
            {
                // Only negative values throw, and zero is the default.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("value", "Must be >= 0.");
                }
                _roundness = value;
            }
        }

        /// <summary>
        /// Gets or sets the inner radius percentage of the star shape used for creating the focal point.
        /// </summary>
        [Description("Gets or sets the inner radius percentage of the star shape used for creating the focal point.")]
        [Category("Appearance")]
        [DefaultValue(50)]
        public int StarInnerRadiusPercentage
        {
            get { return _starInnerRadiusPercentage; }
            set
            {
                // Inclusive range from 1 to 100.
                if (value < 1 || value > 100)
                {
                    throw new ArgumentOutOfRangeException("value", "Value must between 1 and 100.");
                }
                _starInnerRadiusPercentage = value;
            }
        }

        /// <summary>
        /// Gets or sets the x-coordinate of the left side of the focal shape area/region.
        /// </summary>
        [Description("Gets or sets the x-coordinate of the left side of the focal shape area/region.")]
        [Category("Layout")]
        [DefaultValue(0)]
        public int X
        {
            get { return _x; }
            set
            {
                // No range check, so negative coordinates are kept as given.
                _x = value;
            }
        }

        /// <summary>
        /// Gets or sets the y-coordinate of the top side of the focal shape area/region.
        /// </summary>
        [Description("Gets or sets the y-coordinate of the top side of the focal shape area/region.")]
        [Category("Layout")]
        [DefaultValue(0)]
        public int Y
        {
            get { return _y; }
            set
            {
                _y = value;
            }
        }

        /// <summary>
        /// Gets or sets whether focal tint effect should be reversed.
        /// </summary>
        [Description("Gets or sets whether focal tint effect should be reversed.")]
        [Category("Appearance")]
        [DefaultValue(false)]
        public bool ReverseEffect
        {
            get { return _reverseEffect; }
            set
            {
                _reverseEffect = value;
            }
        }

        internal override Bitmap PerformAction(Bitmap bmp)
        {
            // Same normalization as FocalSoften: X, Y, Width, Height, Roundness and PathPoints are
            // adjusted with NormalizeFactorForDPI. Color, the counts, the percentage, the enums,
            // the fill and ReverseEffect are passed as they are.
            EffectsAPI.FocalTint(bmp, Color,
                Shape, Sizing, Location,
                EffectsAPI.FocalNormalizeRadius(X, NormalizeFactorForDPI), EffectsAPI.FocalNormalizeRadius(Y, NormalizeFactorForDPI),
                ShapeFill, EffectsAPI.FocalNormalizeRadius(Width, NormalizeFactorForDPI), EffectsAPI.FocalNormalizeRadius(Height, NormalizeFactorForDPI),
                EffectsAPI.FocalNormalizeRadiusForString(PathPoints, NormalizeFactorForDPI), StarPoints, PolygonSides, EffectsAPI.FocalNormalizeRadius(Roundness, NormalizeFactorForDPI), StarInnerRadiusPercentage,
                ReverseEffect);

            // Returns the input Bitmap object, so the tint must be applied to bmp in place.
            return bmp;
        }
        

        public override Action Clone()
        {
            // Copies onto a default instance through the setters. A property not listed here keeps
            // its default in the copy.
            FocalTint retValue = new FocalTint();
            // A string round trip gives the clone its own Fill object.
            retValue.ShapeFill.FillFromString(this.ShapeFill.ToString());  

            retValue.Height = this.Height;
            retValue.PathPoints = this.PathPoints;
            retValue.PolygonSides = this.PolygonSides;
            retValue.Roundness = this.Roundness;
            retValue.Shape = this.Shape;
            retValue.Sizing = this.Sizing;
            retValue.StarInnerRadiusPercentage = this.StarInnerRadiusPercentage;
            retValue.StarPoints = this.StarPoints;
            retValue.Width = this.Width;
            retValue.Location = this.Location;
            retValue.X = this.X;
            retValue.Y = this.Y;
            retValue.ReverseEffect = this.ReverseEffect;

            // Color is a value type, so the clone gets an independent copy.
            retValue.Color = this.Color;
            return retValue;
        }

        #region IStateManager methods
        internal override object SaveViewState()
        {
            ArrayList _vsValues = new ArrayList();

            // Always stored, so a default FocalTint still yields a list of one pair.
            _vsValues.Add(new Pair(FilterEffectsViewState.ShapeFill, ShapeFill.ToSerializedString()));
      
            // Each remaining value is stored only when it differs from its constructor default.
            if (Height != 100)
            {
                _vsValues.Add(new Pair(FilterEffectsViewState.Height, Height));
            }
            if (PathPoints != string.Empty)
            {
                _vsValues.Add(new Pair(FilterEffectsViewState.PathPoints, PathPoints));
            }
            if (PolygonSides != 5)
            {
                _vsValues.Add(new Pair(FilterEffectsViewState.PolygonSides, PolygonSides));
            }
            if (Roundness != 0)
            {
                _vsValues.Add(new Pair(FilterEffectsViewState.Roundness, Roundness));
            }
            if (Shape != FocalShape.Oval)
            {
                _vsValues.Add(new Pair(FilterEffectsViewState.Shape, Shape));
            }
            if (Sizing != FocalSizing.Fit)
            {
                _vsValues.Add(new Pair(FilterEffectsViewState.Sizing, Sizing));
            }
            if (StarInnerRadiusPercentage != 50)
            {
                _vsValues.Add(new Pair(FilterEffectsViewState.StarInnerRadiusPercentage, StarInnerRadiusPercentage));
            }
            if (StarPoints != 5)
            {
                _vsValues.Add(new Pair(FilterEffectsViewState.StarPoints, StarPoints));
            }
            if (Width != 100)
            {
                _vsValues.Add(new Pair(FilterEffectsViewState.Width, Width));
            }
            if (Location != FocalLocation.Center)
            {
                _vsValues.Add(new Pair(FilterEffectsViewState.Location, Location));
            }
            if (X != 0)
            {
                _vsValues.Add(new Pair(FilterEffectsViewState.X, X));
            }
            if (Y != 0)
            {
                _vsValues.Add(new Pair(FilterEffectsViewState.Y, Y));
            }
            if (ReverseEffect != false)
            {
                _vsValues.Add(new Pair(FilterEffectsViewState.ReverseEffect, ReverseEffect));
            }
            // The Color == operator compares the known-colour and name state as well as the ARGB
            // value. Color.FromArgb(Color.Blue.ToArgb()) is therefore unequal to Color.Blue and
            // gets stored, even though it looks the same.
            if (Color != Color.Blue)
            {
                // The Color struct is boxed, and LoadViewState unboxes it as System.Drawing.Color.
                _vsValues.Add(new Pair(FilterEffectsViewState.Color, Color));
            }
    
            return _vsValues;
        }

        /// <summary>
        /// Applies only the keys that are present and leaves every other property at its current
        /// value.
        /// </summary>
        internal override void LoadViewState(object state)
        {
            // Null state, state that is not an ArrayList, and entries that are not Pair objects
            // are all skipped without any error.
            if (state != null)
            {
                ArrayList _vsValues = state as ArrayList;
                if (_vsValues != null)
                {
                    for (int t = 0; t < _vsValues.Count; t++)
                    {
                        Pair _pair = _vsValues[t] as Pair;
                        if (_pair != null)
                        {
                            // A Softness key, which FocalTint never writes, would go to the
                            // default branch and be ignored.
                            switch ((FilterEffectsViewState)_pair.First)
                            {
                                case FilterEffectsViewState.ShapeFill:
                                    // Relies on FillFromString accepting the ToSerializedString
                                    // format written in SaveViewState.
                                    ShapeFill.FillFromString(((string)_pair.Second));
                                    break;
                                case FilterEffectsViewState.Height:
                                    // A non-int value throws InvalidCastException. An int below 1
                                    // passes the cast and is then rejected by the setter.
                                    Height = (int)_pair.Second;
                                    break;
                                case FilterEffectsViewState.PathPoints:
                                    PathPoints = (string)_pair.Second;
                                    break;
                                case FilterEffectsViewState.PolygonSides:
                                    PolygonSides = (int)_pair.Second;
                                    break;
                                case FilterEffectsViewState.Roundness:
                                    Roundness = (int)_pair.Second;
                                    break;
                                case FilterEffectsViewState.Shape:
                                    Shape = (FocalShape)_pair.Second;
                                    break;
                                case FilterEffectsViewState.Sizing:
                                    Sizing = (FocalSizing)_pair.Second;
                                    break;
                                case FilterEffectsViewState.StarInnerRadiusPercentage:
                                    StarInnerRadiusPercentage = (int)_pair.Second;
                                    break;
                                case FilterEffectsViewState.StarPoints:
                                    StarPoints = (int)_pair.Second;
                                    break;
                                case FilterEffectsViewState.Width:
                                    Width = (int)_pair.Second;
                                    break;
                                case FilterEffectsViewState.Location:
                                    Location = (FocalLocation)_pair.Second;
                                    break;
                                case FilterEffectsViewState.X:
                                    X = (int)_pair.Second;
                                    break;
                                case FilterEffectsViewState.Y:
                                    Y = (int)_pair.Second;
                                    break;
                                case FilterEffectsViewState.ReverseEffect:
                                    ReverseEffect = (bool)_pair.Second;
                                    break;
                                case FilterEffectsViewState.Color:
                                    // Unboxing needs exactly a boxed Color, which is what
                                    // SaveViewState stores.
                                    Color = (System.Drawing.Color)_pair.Second;
                                    break;     
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region ISerializable

        /// <summary>
        /// Writes all properties, defaults included, unlike SaveViewState.
        /// </summary>
        internal override System.Xml.XmlElement Serialize()
        {
            // The element is owned by this throwaway document. Per the XmlDocument rules, it must
            // be imported before it can join another document.
            System.Xml.XmlDocument _xmlDoc = new System.Xml.XmlDocument();
            System.Xml.XmlElement _xmlRoot = _xmlDoc.CreateElement(ImageActionTypes.FocalTint.ToString());

            // Stored as the signed ARGB integer. For example, Color.Blue is 0xFF0000FF, which is
            // written as -16776961. The colour's name is not kept.
            _xmlRoot.SetAttribute("Color", Color.ToArgb().ToString());
            _xmlRoot.SetAttribute("Shape", Shape.ToString());
            _xmlRoot.SetAttribute("ShapeFill", ShapeFill.ToString());
            _xmlRoot.SetAttribute("Sizing", Sizing.ToString());
            _xmlRoot.SetAttribute("Width", Width.ToString());
            _xmlRoot.SetAttribute("Height", Height.ToString());
            _xmlRoot.SetAttribute("PathPoints", PathPoints.ToString());
            _xmlRoot.SetAttribute("PolygonSides", PolygonSides.ToString());
            _xmlRoot.SetAttribute("StarPoints", StarPoints.ToString());
            _xmlRoot.SetAttribute("StarInnerRadiusPercentage", StarInnerRadiusPercentage.ToString());
            _xmlRoot.SetAttribute("Roundness", Roundness.ToString());
            // Gives "True" or "False", which Deserialize parses with the same converter.
            System.ComponentModel.TypeConverter _bc = System.ComponentModel.TypeDescriptor.GetConverter(typeof(bool));
            _xmlRoot.SetAttribute("ReverseEffect", _bc.ConvertToString(ReverseEffect));
            _xmlRoot.SetAttribute("Location", Location.ToString());
            _xmlRoot.SetAttribute("X", X.ToString());
            _xmlRoot.SetAttribute("Y", Y.ToString());
            
            return _xmlRoot;
        }

        /// <summary>
        /// Needs every attribute written by Serialize. A missing one comes back null from the
        /// indexer and throws NullReferenceException.
        /// </summary>
        internal override void Deserialize(System.Xml.XmlNode node)
        {            
            try
            {
                // Matches the element name Serialize writes for FocalTint.
                if (node.Name == ImageActionTypes.FocalTint.ToString())
                {
                    // FromArgb rebuilds a colour with the same channels but no name. A tint that
                    // was Blue therefore no longer equals Color.Blue after this round trip.
                    Color = Color.FromArgb(Int32.Parse(node.Attributes["Color"].Value));
                    // Parsing names is case-sensitive, so a differently cased name throws
                    // ArgumentException.
                    Shape = (FocalShape)Enum.Parse(typeof(FocalShape), node.Attributes["Shape"].Value);
                    Sizing = (FocalSizing)Enum.Parse(typeof(FocalSizing), node.Attributes["Sizing"].Value);
                    ShapeFill.FillFromString(node.Attributes["ShapeFill"].Value);
                    // Each setter validates its value. A failure partway through leaves the
                    // earlier properties already changed, with no rollback.
                    Height = Int32.Parse(node.Attributes["Height"].Value);
                    PathPoints = node.Attributes["PathPoints"].Value;
                    PolygonSides = Int32.Parse(node.Attributes["PolygonSides"].Value);
                    Roundness = Int32.Parse(node.Attributes["Roundness"].Value);
                    StarInnerRadiusPercentage = Int32.Parse(node.Attributes["StarInnerRadiusPercentage"].Value);
                    StarPoints = Int32.Parse(node.Attributes["StarPoints"].Value);
                    Width = Int32.Parse(node.Attributes["Width"].Value);
                    Location = (FocalLocation)Enum.Parse(typeof(FocalLocation), node.Attributes["Location"].Value);
                    X = Int32.Parse(node.Attributes["X"].Value);
                    Y = Int32.Parse(node.Attributes["Y"].Value);
                    System.ComponentModel.TypeConverter _bc = System.ComponentModel.TypeDescriptor.GetConverter(typeof(bool));
                    ReverseEffect = (bool)_bc.ConvertFromString(node.Attributes["ReverseEffect"].Value);
                }
                else
                {
                    // Raised for any other element name, such as a FocalSoften element.
                    throw new Exception("Unable to deserialize node " + node.Name + ".");
                }
            }
            catch (Exception ex)
            {
                // Exceptions reach the caller as the same objects that were thrown inside the try
                // block.
                throw ex;
            }
        }

        #endregion
    }

    #endregion

    #region GaussianBlur Effect

    /// <summary>
    /// Represents an action that performs a Gaussian blur effect into an image.
    /// </summary>
    public class GaussianBlur : Action
    {
        /// <summary>
        /// Blur strength, kept between 1 and 50 by the Radius setter.
        /// </summary>
        private int _radius;

        /// <summary>
        /// Initializes a new instance of the GaussianBlur class with default radius value.
        /// </summary>
        public GaussianBlur()
            : this(1)
        {
        }

        /// <summary>
        /// Initializes a new instance of the GaussianBlur class to specified radius blur.
        /// </summary>
        /// <param name="radius">Gets or sets the strength of the blur effect</param>
        public GaussianBlur(int radius)
            : base()
        {
            // Seeds the field with the default before the checked assignment below. An
            // out-of-range argument makes the Radius setter throw, so the constructor fails with
            // ArgumentOutOfRangeException.
            _radius = 1;

            this.Radius = radius;    // We pass value using property to ensure value is  valid
        }

        /// <summary>
        /// Gets or sets the strength of the blur effect.
        /// </summary>
        [Description("Gets or sets the strength of the blur effect.")]
        [Category("Gaussian Blur")]
        [DefaultValue(1)]
        public int Radius
        {
            get { return _radius; }
            set
            {
                // Inclusive bounds: 1 and 50 pass, while 0 and 51 throw.
                if (value < 1 || value > 50)
                {
                    throw new ArgumentOutOfRangeException("value", "Value must be between 1 and 50.");
                }
                _radius = value;
            }
        }

        internal override Bitmap PerformAction(Bitmap bmp)
        {
            // Returns whatever EffectsAPI.GaussianBlur returns, not necessarily bmp. Callers must
            // use this return value rather than assume the input bitmap was changed.
            return EffectsAPI.GaussianBlur(bmp, Radius);
        }
        

        public override Action Clone()
        {
            // Radius is the only setting, so passing it to the constructor copies the whole
            // action.
            GaussianBlur retValue = new GaussianBlur(this.Radius);            

            return retValue;
        }

        #region IStateManager methods
        /// <summary>
        /// The view state here is just the boxed int, with no Pair list around it.
        /// </summary>
        internal override object SaveViewState()
        {
            if (Radius != 1)
            {
                return Radius;
            }
            // Null stands for the default radius of 1. LoadViewState ignores null, so restoring
            // depends on this instance still having Radius 1.
            return null;
        }

        internal override void LoadViewState(object state)
        {
            if (state != null)
            {
                // Unboxing needs an int, and the setter checks the range again. A stored 0 would
                // throw ArgumentOutOfRangeException.
                Radius = (int)state;
            }
        }
        #endregion

        #region ISerializable

        /// <summary>
        /// Always writes Radius, even at its default of 1.
        /// </summary>
        internal override System.Xml.XmlElement Serialize()
        {
            System.Xml.XmlDocument _xmlDoc = new System.Xml.XmlDocument();
            // The element is owned by a new XmlDocument and must be imported before being added to
            // another one.
            System.Xml.XmlElement _xmlRoot = _xmlDoc.CreateElement(ImageActionTypes.GaussianBlur.ToString());

            _xmlRoot.SetAttribute("Radius", Radius.ToString());
            
            return _xmlRoot;
        }

        internal override void Deserialize(System.Xml.XmlNode node)
        {            
            try
            {
                // Accepts only the element name Serialize writes for GaussianBlur.
                if (node.Name == ImageActionTypes.GaussianBlur.ToString())
                {
                    // A missing attribute throws NullReferenceException, non-numeric text throws
                    // FormatException, and a value outside 1 to 50 throws from the Radius setter.
                    Radius = Int32.Parse(node.Attributes["Radius"].Value);
                }
                else
                {
                    // Raised for an element belonging to any other action type.
                    throw new Exception("Unable to deserialize node " + node.Name + ".");
                }
            }
            catch (Exception ex)
            {
                // Every exception from parsing, validation or the name check reaches the caller as
                // the same exception object.
                throw ex;
            }
        }

        #endregion
    }
    #endregion
}
