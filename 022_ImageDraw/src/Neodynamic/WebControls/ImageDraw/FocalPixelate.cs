/*
 * Describes a focal pixelate action. It holds a focal shape's kind, size, placement, fill and
 * pixel size in validated properties, then applies them to a bitmap by passing them to
 * ImageEffects.ApplyFocalFadeWithWave, with lengths scaled through Dpi. The same settings travel
 * through three persistence paths that must stay in step: Clone copies them property by property,
 * SaveViewState and LoadViewState exchange a list of id/value pairs keyed by PropId, and ToXml and
 * FromXml write and read one attribute per property on a single element. Every restore path
 * assigns through the public setters, so restored values face the same range checks as user input.
 */
using System;
using System.Collections;
using System.Data;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using System.IO;
using System.Xml;

using Neodynamic.WebControls.ImageDraw;


namespace Neodynamic.WebControls.ImageDraw
{
    /// <summary>
    /// Represents a focal area/region in mosh pixelate style. 
    /// The size and location of the focal area/region can be handled automatically by Image Draw or 
    /// it can be specified manually using properties.
    /// It supports multiple focal shapes and also a path-based shape (RoundedPath or Path).
    /// </summary>
    public sealed class FocalPixelate : Action
    {
        /// <summary>
        /// Keys are stored as plain ints in the view-state pairs, and LoadViewState maps them back
        /// by casting. Renumbering a member therefore makes earlier saved state restore into the
        /// wrong property. A new property needs a fresh number, as PixelSize took 15.
        /// </summary>
        private enum PropId
        {
            SaveShape = 1,
            SaveShapeFill = 2,
            SaveSizing = 3,
            SaveWidth = 4,
            SaveHeight = 5,
            SavePathPoints = 6,
            SaveStarPoints = 7,
            SavePolygonSides = 8,
            SaveStarInnerRadiusPercentage = 9,
            SaveRoundness = 10,
            SaveLocation = 11,
            SaveX = 12,
            SaveY = 13,
            SaveReverseEffect = 14,
            SavePixelSize = 15
        }

        /// <summary>
        /// Has no initializer because both constructors route through the FocalShape overload,
        /// which always assigns it; the default constructor passes Oval.
        /// </summary>
        private FocalShape shape;
        private FocalSizing sizing = FocalSizing.Fit;
        /// <summary>
        /// These initial values must match the DefaultValue attributes and the constants
        /// SaveViewState compares against. If an initializer changes alone, a value equal to the
        /// old constant is not saved and comes back as the new initializer after LoadViewState.
        /// </summary>
        private int width = 100;
        private int height = 100;
        private string pathPoints = string.Empty;
        private int starInnerRadiusPercentage = 50;
        private int roundness;
        private int starPoints = 5;
        private int polygonSides = 5;
        /// <summary>
        /// Created lazily by the ShapeFill getter, so it is null only until the first read.
        /// </summary>
        private Fill shapeFill;
        /// <summary>
        /// Not initialized, so it starts at the enum's zero value; SaveViewState treats Center as
        /// the value it may skip.
        /// </summary>
        private FocalLocation location;
        private int positionX;
        private int positionY;
        private bool reverseEffect;
        /// <summary>
        /// The default of 10 matches the DefaultValue attribute and the constant checked in
        /// SaveViewState.
        /// </summary>
        private int pixelSize = 10;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public FocalPixelate()
            : this(FocalShape.Oval)
        {
        }

        /// <summary>
        /// Initializes a new instance of the FocalPixelate class using the specified focal shape.
        /// </summary>
        /// <param name="shape">Focal shape used for creating the colored focal point.</param>
        public FocalPixelate(FocalShape shape)
            : base()
        {
            // The default constructor passes Oval here, which is why SaveViewState can skip an
            // Oval shape.
            this.shape = shape;
        }
        
        #region Properties

        /// <summary>
        /// Gets or sets the pixel size.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets the pixel size.")]
        [DefaultValue(10)]
        [ImageDrawProperty]
        public int PixelSize
        {
            get { return pixelSize; }
            set
            {
                // Zero and negative sizes are rejected, so 1 is the smallest pixel size. This
                // setter throws ArgumentException rather than the ArgumentOutOfRangeException used
                // by the other setters, so a handler that catches only the latter does not catch
                // this one.
                if (value < 1)
                {
                    throw new System.ArgumentException(StringTable.GetString(-684610143), StringTable.GetString(-684618512)); 
                }

                pixelSize = value; 
            }
        }

        /// <summary>
        /// Gets or sets the area/region's shape used for creating the non-pixelated focal point.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets the area/region's shape used for creating the non-pixelated focal point.")]
        [DefaultValue(typeof(FocalShape), "Oval")]
        [ImageDrawProperty]
        public FocalShape Shape
        {
            get { return shape; }
            set
            {
                shape = value;
            }
        }

        /// <summary>
        /// Gets or sets the area/region's size type used for creating the non-pixelated focal point.
        /// If it is Fit, then the area/region's size will automatically fit to the target Element's size; 
        /// otherwise, the area/region's size must be specified by Width and Height properties.
        /// </summary>
        [Category("Layout")]
        [Description("Gets or sets the area/region's size type used for creating the non-pixelated focal point. If it is Fit, then the area/region's size will automatically fit to the target Element's size; otherwise, the area/region's size must be specified by Width and Height properties.")]
        [DefaultValue(typeof(FocalSizing), "Fit")]
        [ImageDrawProperty]
        public FocalSizing Sizing
        {
            get { return sizing; }
            set
            {
                sizing = value;
            }
        }

        /// <summary>
        /// Gets or sets how the area/region's shape used for creating the non-pixelated focal point will be positioned.
        /// If it is Center, then the area/region will be centered on the target Element; 
        /// otherwise, the area/region's location must be specified by X and Y properties.
        /// </summary>
        [Category("Layout")]
        [Description("Gets or sets how the area/region's shape used for creating the non-pixelated focal point will be positioned. If it is Center, then the area/region will be centered on the target Element; otherwise, the area/region's location must be specified by X and Y properties.")]
        [DefaultValue(typeof(FocalLocation), "Center")]
        [ImageDrawProperty]
        public FocalLocation Location
        {
            get { return location; }
            set
            {
                location = value;
            }
        }

        /// <summary>
        /// Gets the shape's fill used for creating the non-pixelated focal point.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets the shape's fill used for creating the non-pixelated focal point.")]
        [DefaultValue(typeof(Fill), null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), NotifyParentProperty(true)]
        [ImageDrawProperty]
        public Fill ShapeFill
        {
            // Never returns null: the first read creates an empty Fill and keeps it. Clone,
            // SaveViewState and ToXml all read this property, so they create a fill on an
            // untouched instance.
            get
            {
                if (shapeFill == null)
                    shapeFill = new Fill();
                
                return shapeFill; 
            }
        }

        /// <summary>
        /// Gets or sets the width of the focal shape area/region
        /// </summary>
        [Category("Layout")]
        [Description("Gets or sets the width of the focal shape area/region")]
        [DefaultValue(100)]
        [ImageDrawProperty]
        public int Width
        {
            get { return width; }
            set
            {

                // Zero and negative widths throw, so 1 is the minimum. The check runs on every
                // assignment, including those made by Clone, LoadViewState and FromXml.
                if (value < 1)
                {
                    throw new System.ArgumentOutOfRangeException(StringTable.GetString(-684618512), StringTable.GetString(-684611006));
                }

                width = value;

            }
        }

        /// <summary>
        /// Gets or sets the height of the focal shape area/region
        /// </summary>
        [Category("Layout")]
        [Description("Gets or sets the height of the focal shape area/region")]
        [DefaultValue(100)]
        [ImageDrawProperty]
        public int Height
        {
            get { return height; }
            set
            {
                // Same rule as Width: the minimum height is 1.
                if (value < 1)
                {
                    throw new System.ArgumentOutOfRangeException(StringTable.GetString(-684618512), StringTable.GetString(-684611049));
                }

                height = value;

            }
        }

        /// <summary>
        /// Gets or sets a string containing pairs of point describing the path for creating the non-pixelated focal point. Use it for performing Path or RoundedPath focal shapes.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets a string containing pairs of point describing the path for creating the non-pixelated focal point. Use it for performing Path or RoundedPath focal shapes.")]
        [DefaultValue("")]
        [ImageDrawProperty]
        public string PathPoints
        {
            get { return pathPoints; }
            set
            {
                // Stored as given with no parsing or check here. A malformed list only surfaces
                // when ApplyEffect passes it to ImageLoader.MultiplyCsvInts.
                pathPoints = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of points of the star shape used for creating the non-pixelated focal point.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets the number of points of the star shape used for creating the non-pixelated focal point.")]
        [DefaultValue(5)]
        [ImageDrawProperty]
        public int StarPoints
        {
            get { return starPoints; }
            set
            {
                // Fewer than three points throws, so a three-pointed star is the smallest allowed.
                if (value < 3)
                {
                    throw new System.ArgumentOutOfRangeException(StringTable.GetString(-684618512), StringTable.GetString(-684610464));
                }

                starPoints = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of sides of the polygon shape used for creating the non-pixelated focal point.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets the number of sides of the polygon shape used for creating the non-pixelated focal point.")]
        [DefaultValue(5)]
        [ImageDrawProperty]
        public int PolygonSides
        {
            get { return polygonSides; }
            set
            {
                // Fewer than three sides throws, so a triangle is the smallest polygon.
                if (value < 3)
                {
                    throw new System.ArgumentOutOfRangeException(StringTable.GetString(-684618512), StringTable.GetString(-684610331));
                }

                polygonSides = value;
            }
        }

        /// <summary>
        /// Gets or sets the shape roundness used for creating the non-pixelated focal point.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets the shape roundness used for creating the non-pixelated focal point.")]
        [DefaultValue(0)]
        [ImageDrawProperty]
        public int Roundness
        {
            get { return roundness; }
            set
            {
                // Zero is allowed; only negative values throw.
                if (value < 0)
                {
                    throw new System.ArgumentOutOfRangeException(StringTable.GetString(-684618512), StringTable.GetString(-684616987));
                }

                roundness = value;
            }
        }

        /// <summary>
        /// Gets or sets the inner radius percentage of the star shape used for creating the non-pixelated focal point.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets the inner radius percentage of the star shape used for creating the non-pixelated focal point.")]
        [DefaultValue(50)]
        [ImageDrawProperty]
        public int StarInnerRadiusPercentage
        {
            get { return starInnerRadiusPercentage; }
            set
            {
                // Both ends are inclusive: 1 and 100 pass, while 0 and 101 throw.
                if (value < 1 || value > 100)
                {
                    throw new System.ArgumentOutOfRangeException(StringTable.GetString(-684618512), StringTable.GetString(-684617050));
                }

                starInnerRadiusPercentage = value;
            }
        }

        /// <summary>
        /// Gets or sets the x-coordinate of the left side of the focal shape area/region.
        /// </summary>
        [Category("Layout")]
        [Description("Gets or sets the x-coordinate of the left side of the focal shape area/region.")]
        [DefaultValue(0)]
        [ImageDrawProperty]
        public int X
        {
            get { return positionX; }
            set
            {
                // No range check, so negative coordinates are accepted.
                positionX = value;
            }
        }

        /// <summary>
        /// Gets or sets the y-coordinate of the top side of the focal shape area/region.
        /// </summary>
        [Category("Layout")]
        [Description("Gets or sets the y-coordinate of the top side of the focal shape area/region.")]
        [DefaultValue(0)]
        [ImageDrawProperty]
        public int Y
        {
            get { return positionY; }
            set
            {
                positionY = value;
            }
        }

        /// <summary>
        /// Gets or sets whether focal pixelate effect should be reversed.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets whether focal pixelate effect should be reversed.")]
        [DefaultValue(false)]
        [ImageDrawProperty]
        public bool ReverseEffect
        {
            get { return reverseEffect; }
            set { reverseEffect = value; }
        }

        #endregion

        #region Private and protected methods

        /// <summary>
        /// The bitmap is changed in place and the same instance is returned. Pixel size, position,
        /// size, roundness and the path-point numbers are converted through Dpi. Counts and the
        /// percentage are passed unscaled.
        /// </summary>
        override internal Bitmap ApplyEffect(Bitmap bmp)
        {
            // Each length goes through DpiToPixels on its own, so PixelSize is scaled the same way
            // as Width and Height. ShapeFill is passed as the instance this action holds, not a
            // copy.
            ImageEffects.ApplyFocalFadeWithWave(bmp, ImageLoader.DpiToPixels(PixelSize, Dpi), Shape, Sizing, Location, ImageLoader.DpiToPixels(X, Dpi),
                                ImageLoader.DpiToPixels(Y, Dpi), ShapeFill, ImageLoader.DpiToPixels(Width, Dpi),
                                ImageLoader.DpiToPixels(Height, Dpi), ImageLoader.MultiplyCsvInts(PathPoints, Dpi), 
                                StarPoints, PolygonSides, ImageLoader.DpiToPixels(Roundness, Dpi), StarInnerRadiusPercentage, ReverseEffect);

            return bmp;
        }

        #endregion

        #region public methods
        /// <summary>
        /// Create and returns a clone (deep copy) of this FocalPixelate.
        /// </summary>
        public override Action Clone()
        {
            // The new instance starts from its initial values. Each line below overwrites one
            // property through its setter; the source's values already passed the same checks, so
            // these assignments cannot throw.
            var fc = new FocalPixelate();

            // ShapeFill has no setter, so the fill is carried over through its string form instead
            // of sharing the source's Fill object. The clone's getter creates its own Fill first.
            fc.ShapeFill.AssignFromString(this.ShapeFill.ToString());
            fc.Height = this.Height;
            fc.PathPoints = this.PathPoints;
            fc.PolygonSides = this.PolygonSides;
            fc.Roundness = this.Roundness;
            fc.Shape = this.Shape;
            fc.Sizing = this.Sizing;
            fc.StarInnerRadiusPercentage = this.StarInnerRadiusPercentage;
            fc.StarPoints = this.StarPoints;
            fc.Width = this.Width;
            fc.Location = this.Location;
            fc.X = this.X;
            fc.Y = this.Y;
            fc.ReverseEffect = this.ReverseEffect;
            // PixelSize is the one property the grayscale action lacks. A new property needs a
            // line here as well as in SaveViewState, LoadViewState, ToXml and FromXml.
            fc.PixelSize = this.PixelSize;

            return fc;
                        
        }

        #endregion

        #region Load/Save View State
        
        /// <summary>
        /// Builds a list of (PropId, value) pairs. The fill is always written, in its invariant
        /// string form; every other property is written only when it differs from its initial
        /// value, so an unchanged instance yields a one-entry list. For example, PixelSize 4 adds
        /// the pair (15, 4), while PixelSize 10 adds nothing.
        /// </summary>
        internal override object SaveViewState()
        {
            System.Collections.ArrayList s = new System.Collections.ArrayList();

            s.Add(new Pair((int)PropId.SaveShapeFill, ShapeFill.ToInvariantString()));

            if (Height != 100)
            {
                s.Add(new Pair((int)PropId.SaveHeight, Height));
            }
            if (PathPoints != string.Empty)
            {
                s.Add(new Pair((int)PropId.SavePathPoints, PathPoints));
            }
            if (PolygonSides != 5)
            {
                s.Add(new Pair((int)PropId.SavePolygonSides, PolygonSides));
            }
            if (Roundness != 0)
            {
                s.Add(new Pair((int)PropId.SaveRoundness, Roundness));
            }
            if (Shape != FocalShape.Oval)
            {
                s.Add(new Pair((int)PropId.SaveShape, Shape));
            }
            if (Sizing != FocalSizing.Fit)
            {
                s.Add(new Pair((int)PropId.SaveSizing, Sizing));
            }
            if (StarInnerRadiusPercentage != 50)
            {
                s.Add(new Pair((int)PropId.SaveStarInnerRadiusPercentage, StarInnerRadiusPercentage));
            }
            if (StarPoints != 5)
            {
                s.Add(new Pair((int)PropId.SaveStarPoints, StarPoints));
            }
            if (Width != 100)
            {
                s.Add(new Pair((int)PropId.SaveWidth, Width));
            }
            if (Location != FocalLocation.Center)
            {
                s.Add(new Pair((int)PropId.SaveLocation, Location));
            }
            if (X != 0)
            {
                s.Add(new Pair((int)PropId.SaveX, X));
            }
            if (Y != 0)
            {
                s.Add(new Pair((int)PropId.SaveY, Y));
            }
            if (ReverseEffect != false)
            {
                s.Add(new Pair((int)PropId.SaveReverseEffect, ReverseEffect));
            }
            if (PixelSize != 10)
            {
                s.Add(new Pair((int)PropId.SavePixelSize, PixelSize));
            }
            
            return s;
        }

        /// <summary>
        /// Applies only the pairs present. Properties with no pair keep their current values, which
        /// on a fresh instance are the initial values SaveViewState skipped. A null state returns
        /// at once, and a state that is not an ArrayList is ignored. Entries that are not Pairs are
        /// skipped, and ids with no case fall to default and are dropped.
        /// </summary>
        internal override void LoadViewState(object lState)
        {
            if (lState == null) { return; }

            System.Collections.ArrayList lStateArray = lState as System.Collections.ArrayList;

            if (lStateArray != null)
            {
                
                for (int i = 0; i < lStateArray.Count; i++)
                {
                    Pair pair = lStateArray[i] as Pair;

                    if (pair != null)
                    {
                        // First is unboxed to int before the enum cast, so a key stored as any
                        // other type throws InvalidCastException.
                        switch ((PropId)(int)pair.First)
                        {
                            case PropId.SaveShapeFill:
                                // The fill is loaded into the existing instance with
                                // AssignFromString, since ShapeFill cannot be replaced.
                                ShapeFill.AssignFromString((string)pair.Second);
                                break;
                            case PropId.SaveHeight:
                                // Each value is unboxed as the exact type that was saved. If a
                                // setter rejects a value, it throws and ends the loop, leaving the
                                // earlier pairs already applied.
                                Height = (int)pair.Second;
                                break;
                            case PropId.SavePathPoints:
                                PathPoints = (string)pair.Second;
                                break;
                            case PropId.SavePolygonSides:
                                PolygonSides = (int)pair.Second;
                                break;
                            case PropId.SaveRoundness:
                                Roundness = (int)pair.Second;
                                break;
                            case PropId.SaveShape:
                                // Enum values were boxed as their own enum type in SaveViewState,
                                // so this cast unboxes them directly.
                                Shape = (FocalShape)pair.Second;
                                break;
                            case PropId.SaveSizing:
                                Sizing = (FocalSizing)pair.Second;
                                break;
                            case PropId.SaveStarInnerRadiusPercentage:
                                StarInnerRadiusPercentage = (int)pair.Second;
                                break;
                            case PropId.SaveStarPoints:
                                StarPoints = (int)pair.Second;
                                break;
                            case PropId.SaveWidth:
                                Width = (int)pair.Second;
                                break;
                            case PropId.SaveLocation:
                                Location = (FocalLocation)pair.Second;
                                break;
                            case PropId.SaveX:
                                X = (int)pair.Second;
                                break;
                            case PropId.SaveY:
                                Y = (int)pair.Second;
                                break;
                            case PropId.SaveReverseEffect:
                                ReverseEffect = (bool)pair.Second;
                                break;
                            case PropId.SavePixelSize:
                                // Id 15 is handled only here. Without this case, a saved PixelSize
                                // would fall to default and be lost.
                                PixelSize = (int)pair.Second;
                                break;
                            default:
                                break;
                        }
                    }
                }

            }

        }


        #endregion

        #region Xml Serialization

        /// <summary>
        /// Writes every property as an attribute on one element whatever its value, unlike view
        /// state, which skips initial values. The element belongs to a throwaway XmlDocument, so a
        /// caller must import it before adding it to another document. Numbers and enums use
        /// ToString, giving enum member names.
        /// </summary>
        internal override XmlElement ToXml()
        {
            XmlDocument doc = new XmlDocument();

            // FromXml compares the node name against this same string-table entry, so both must
            // use one id.
            XmlElement actionElement = doc.CreateElement(StringTable.GetString(-684619549));

            // PixelSize is written first, but attribute order does not matter, because FromXml
            // looks up each attribute by name.
            actionElement.SetAttribute(StringTable.GetString(-684609668), this.PixelSize.ToString());
            actionElement.SetAttribute(StringTable.GetString(-684616447), this.Shape.ToString());
            actionElement.SetAttribute(StringTable.GetString(-684616419), this.ShapeFill.ToString());
            actionElement.SetAttribute(StringTable.GetString(-684616403), this.Sizing.ToString());
            actionElement.SetAttribute(StringTable.GetString(-684621285), this.Width.ToString());
            actionElement.SetAttribute(StringTable.GetString(-684621289), this.Height.ToString());
            actionElement.SetAttribute(StringTable.GetString(-684614727), this.PathPoints.ToString());
            actionElement.SetAttribute(StringTable.GetString(-684616390), this.PolygonSides.ToString());
            actionElement.SetAttribute(StringTable.GetString(-684616243), this.StarPoints.ToString());
            actionElement.SetAttribute(StringTable.GetString(-684616226), this.StarInnerRadiusPercentage.ToString());
            actionElement.SetAttribute(StringTable.GetString(-684620331), this.Roundness.ToString());

            // The Boolean TypeConverter is used both here and in FromXml, so the text written is
            // the text read back.
            TypeConverter boolconverter = TypeDescriptor.GetConverter(typeof(bool));
            actionElement.SetAttribute(StringTable.GetString(-684615381), boolconverter.ConvertToString(this.ReverseEffect));
            actionElement.SetAttribute(StringTable.GetString(-684616194), this.Location.ToString());
            actionElement.SetAttribute(StringTable.GetString(-684621301), this.X.ToString());
            actionElement.SetAttribute(StringTable.GetString(-684621309), this.Y.ToString());
            
            return actionElement;
        }		

        /// <summary>
        /// Reads every attribute by name and assigns it through its setter, so each value gets the
        /// usual range checks. All fifteen attributes that ToXml writes are required: a missing one
        /// makes the attribute indexer return null, and the Value access throws. A parse or
        /// validation failure partway through leaves the earlier properties already changed.
        /// </summary>
        internal override void FromXml(XmlNode actionNode)
        {
            try
            {
                if (actionNode.Name == StringTable.GetString(-684619549))
                {
                    // Int32.Parse throws FormatException on non-numeric text and OverflowException
                    // outside the Int32 range. A parsed 0 passes parsing, but the PixelSize setter
                    // then throws.
                    this.PixelSize = Int32.Parse(actionNode.Attributes[StringTable.GetString(-684609668)].Value);
                    // Enum.Parse here is case-sensitive and also accepts numeric text, including
                    // numbers that match no named member.
                    this.Shape = (FocalShape)Enum.Parse(typeof(FocalShape), actionNode.Attributes[StringTable.GetString(-684616447)].Value);
                    this.Sizing = (FocalSizing)Enum.Parse(typeof(FocalSizing), actionNode.Attributes[StringTable.GetString(-684616403)].Value);
                    this.ShapeFill.AssignFromString(actionNode.Attributes[StringTable.GetString(-684616419)].Value);
                    this.Height = Int32.Parse(actionNode.Attributes[StringTable.GetString(-684621289)].Value);
                    this.PathPoints = actionNode.Attributes[StringTable.GetString(-684614727)].Value;
                    this.PolygonSides = Int32.Parse(actionNode.Attributes[StringTable.GetString(-684616390)].Value);
                    this.Roundness = Int32.Parse(actionNode.Attributes[StringTable.GetString(-684620331)].Value);

                    this.StarInnerRadiusPercentage = Int32.Parse(actionNode.Attributes[StringTable.GetString(-684616226)].Value);
                    this.StarPoints = Int32.Parse(actionNode.Attributes[StringTable.GetString(-684616243)].Value);

                    this.Width = Int32.Parse(actionNode.Attributes[StringTable.GetString(-684621285)].Value);
                    this.Location = (FocalLocation)Enum.Parse(typeof(FocalLocation), actionNode.Attributes[StringTable.GetString(-684616194)].Value);
                    this.X = Int32.Parse(actionNode.Attributes[StringTable.GetString(-684621301)].Value);
                    this.Y = Int32.Parse(actionNode.Attributes[StringTable.GetString(-684621309)].Value);
                    TypeConverter boolconverter = TypeDescriptor.GetConverter(typeof(bool));
                    this.ReverseEffect = (bool)boolconverter.ConvertFromString(actionNode.Attributes[StringTable.GetString(-684615381)].Value);
                }
                else
                {
                    // A node with any other name is rejected rather than read, so XML for a
                    // different action cannot load into this type.
                    throw new System.Exception(StringTable.GetString(-684609780));
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

        }
        #endregion
    }


}
