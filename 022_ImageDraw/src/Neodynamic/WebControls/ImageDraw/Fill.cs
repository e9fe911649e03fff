using System;
using System.Globalization;
using System.ComponentModel;
using System.Web;
using System.Text;

#region GDI+ References
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing.Printing;
#endregion //GDI+ References

namespace Neodynamic.WebControls.ImageDraw
{
	#region Fill Class

    /// <summary>
    /// Define a Fill object that is used throughout the different image controls that are able to draw the inner of a surface.
    /// This Class can be set either as Solid, Pattern, Gradient or Texture.
    /// </summary>
    [TypeConverter(typeof(FillConverter))]
    public class Fill : ICloneable
    {

        #region Class Instance Variables

        private FillType m_Type;
        private string m_BackgroundTextureUrl;
        private Color m_BackgroundColor;
        private Color m_ForegroundColor;
        private HatchStyle m_Pattern;
        private Color m_GradientColor1;
        private Color m_GradientColor2;
        private int m_GradientAngle;
        private WrapMode m_WrapMode;
        private GradientShade m_GradientShade;
        private int m_GradientShadeFocus;
        private int m_GradientShadeScale;
        private Color[] m_GradientBlendColors;
        private int[] m_GradientBlendFactors;
        private int[] m_GradientBlendPositions;
        private float m_GradientCenterPointX;
        private float m_GradientCenterPointY;
        private int m_GradientFocusScaleX;
        private int m_GradientFocusScaleY;
        /// <summary>
        /// Initialized to true so path gradients center on the shape unless a center point is
        /// chosen; every constructor also passes true.
        /// </summary>
        private bool m_GradientCentered = true;
        private GradientShape m_GradientShape;
        #endregion //Class Instance Variables



        #region Class Constructors

        /// <summary>
        /// Fill Constructor creates a Solid Fill object with default background color (White).
        /// </summary>
        /// <returns>Returns a Fill Object to be used by the Image control.</returns>
        public Fill()
            : this(
            FillType.Solid,	//Type
            HatchStyle.BackwardDiagonal, //Pattern
            Color.White,    //BackgroundColor
            Color.Black,    //ForegroundColor				
            Color.White,    //GradientColor1
            Color.Black,	//GradientColor2
            0,              //GradientAngle
            string.Empty,   //BackgroundTextureUrl
            WrapMode.Tile,   //WrapMode
            GradientShade.None, //GradientShade
            50,				//GradientShadeFocus
            100,             //GradientShadeScale
            null,           //GradientBlendColors
            null,           //GradientBlendFactors
            null,           //GradientBlendPositions
            0f,             //GradientCenterPointX
            0f,             //GradientCenterPointY
            00, 			//GradientFocusScaleX
            00,				//GradientFocusScaleY
            GradientShape.Line,//GradientShape
            true)  //GradientCentered
        {
        }


        /// <summary>
        /// Fill.Fill overloaded Constructor creates a Solid Fill object with a specific color.
        /// </summary>
        /// <param name="backgroundColor">The solid Color object</param>
        /// <returns>Returns a Fill Object to be used by the Image control.</returns>
        public Fill(Color backgroundColor)
            : this(
            FillType.Solid,	//Type
            HatchStyle.BackwardDiagonal, //Pattern
            backgroundColor, //BackgroundColor
            Color.Black,    //ForegroundColor				
            Color.White,    //GradientColor1
            Color.Black,	//GradientColor2
            0,              //GradientAngle
            string.Empty,   //BackgroundTextureUrl
            WrapMode.Tile,   //WrapMode
            GradientShade.None, //GradientShade
            50,				//GradientShadeFocus
            100,             //GradientShadeScale
            null,           //GradientBlendColors
            null,           //GradientBlendFactors
            null,           //GradientBlendPositions
            0f,             //GradientCenterPointX
            0f,             //GradientCenterPointY
            00, 			//GradientFocusScaleX
            00,				//GradientFocusScaleY
            GradientShape.Line, //GradientShape
            true)  //GradientCentered
        {
        }


        /// <summary>
        /// Fill.Fill overloaded Constructor creates a Pattern Fill object.
        /// </summary>
        /// <param name="pattern">The HatchStyle object to be drawn</param>
        /// <param name="backgroundColor">The Background color</param>
        /// <param name="foregroundColor">The Foreground color</param>
        /// <returns>Returns a Fill Object to be used by the Image control.</returns>
        public Fill(HatchStyle pattern, Color backgroundColor, Color foregroundColor)
            : this(
            FillType.Pattern,	//Type
            pattern,            //Pattern
            backgroundColor,    //BackgroundColor
            foregroundColor,    //ForegroundColor				
            Color.White,        //GradientColor1
            Color.Black,        //GradientColor2
            0,                  //GradientAngle
            string.Empty,      	//BackgroundTextureUrl
            WrapMode.Tile,       //WrapMode
            GradientShade.None, //GradientShade
            50,				//GradientShadeFocus
            100,             //GradientShadeScale
            null,           //GradientBlendColors
            null,           //GradientBlendFactors
            null,           //GradientBlendPositions
            0f,             //GradientCenterPointX
            0f,             //GradientCenterPointY
           00, 			//GradientFocusScaleX
            00,				//GradientFocusScaleY
            GradientShape.Line,
            true)  //GradientCentered
        {
        }


        /// <summary>
        /// Fill.Fill overloaded Constructor creates a Gradient Fill object.
        /// </summary>
        /// <param name="gradientColor1">Starting Gradient Color</param>
        /// <param name="gradientColor2">Ending Gradient Color</param>
        /// <param name="gradientAngle">Angle of Gradient</param>
        /// <returns>Returns a Fill Object to be used by the Image control.</returns>
        public Fill(Color gradientColor1, Color gradientColor2, int gradientAngle)
            : this(
            FillType.Gradient,	//Type
            HatchStyle.BackwardDiagonal, //Pattern
            Color.White, 	//BackgroundColor
            Color.Black, 	//ForegroundColor					
            gradientColor1, //GradientColor1
            gradientColor2, //GradientColor2
            gradientAngle,  //GradientAngle
            string.Empty,	//BackgroundTextureUrl
            WrapMode.Tile,   //WrapMode
            GradientShade.None, //GradientShade
            50,				//GradientShadeFocus
            100,             //GradientShadeScale
            null,           //GradientBlendColors
            null,           //GradientBlendFactors
            null,           //GradientBlendPositions
            0f,             //GradientCenterPointX
            0f,             //GradientCenterPointY
            00, 			//GradientFocusScaleX
            00,				//GradientFocusScaleY
            GradientShape.Line,
            true)  //GradientCentered
        {
        }

        //texture
        /// <summary>
        /// Fill.Fill overloaded Constructor creates a Texture Fill object.
        /// </summary>
        /// <param name="backgroundTextureUrl">Image URL</param>
        /// <param name="wrapMode">WrapMode enumeration value</param>
        /// <returns>Returns a Fill Object to be used by the Image control.</returns>
        public Fill(string backgroundTextureUrl, WrapMode wrapMode)
            : this(
            FillType.Texture,	//Type
            HatchStyle.BackwardDiagonal, //Pattern
            Color.White, 	//BackgroundColor
            Color.Black, 	//ForegroundColor					
            Color.White, 	//GradientColor1
            Color.Black, 	//GradientColor2
            0,				//GradientAngle
            backgroundTextureUrl,	//BackgroundTextureUrl
            wrapMode,   //WrapMode
            GradientShade.None, //GradientShade
            50,				//GradientShadeFocus
            100,             //GradientShadeScale
            null,           //GradientBlendColors
            null,           //GradientBlendFactors
            null,           //GradientBlendPositions
            0f,             //GradientCenterPointX
            0f,             //GradientCenterPointY
            00, 			//GradientFocusScaleX
            00,				//GradientFocusScaleY
            GradientShape.Line,
            true)  //GradientCentered
        {
        }


        /// <summary>
        /// All public constructors chain here and every value goes through its property setter, so
        /// out-of-range angles, shade values and focus scales throw ArgumentOutOfRangeException
        /// during construction.
        /// </summary>
        internal Fill(FillType type,
            HatchStyle pattern,
            Color backgroundColor, Color foregroundColor,
            Color gradientColor1, Color gradientColor2, int gradientAngle,
            string backgroundTextureUrl, WrapMode wrapMode, GradientShade gradientShade, int gradientShadeFocus, int gradientShadeScale, Color[] gradientBlendColors, int[] gradientBlendFactors, int[] gradientBlendPositions, float gradientCenterPointX, float gradientCenterPointY, int gradientFocusScaleX, int gradientFocusScaleY, GradientShape gradientShape, bool gradientCentered
            )
        {
            // Only Type decides which group of properties CreateBrush reads; the others are still
            // stored so the fill can be switched to another type without losing them.
            this.Type = type;
            this.Pattern = pattern;
            this.BackgroundColor = backgroundColor;
            this.ForegroundColor = foregroundColor;
            this.GradientColor1 = gradientColor1;
            this.GradientColor2 = gradientColor2;
            this.GradientAngle = gradientAngle;
            this.BackgroundTextureUrl = backgroundTextureUrl;
            this.WrapMode = wrapMode;
            this.GradientShade = gradientShade;
            this.GradientShadeFocus = gradientShadeFocus;
            this.GradientShadeScale = gradientShadeScale;
            this.GradientBlendColors = gradientBlendColors;
            this.GradientBlendFactors = gradientBlendFactors;
            this.GradientBlendPositions = gradientBlendPositions;
            this.GradientCenterPointX = gradientCenterPointX;
            this.GradientCenterPointY = gradientCenterPointY;
            this.GradientFocusScaleX = gradientFocusScaleX;
            this.GradientFocusScaleY = gradientFocusScaleY;
            this.GradientShape = gradientShape;
            this.GradientCentered = gradientCentered;

        }
        #endregion //Class Constructors

        #region Class Attributes

        /// <summary>
        /// Fill.Type is an FillType Enum that defines is the Fill type. This it can be set as Solid, Pattern, Gradient or Texture. This attribute can be set and retrieved.
        /// </summary>
        [
        DesignerProperty,
        NotifyParentProperty(true),
        Category("Appearance"),
        Description("Gets or sets the fill type."),
        DefaultValue(typeof(FillType), "Solid")
        ]
        public FillType Type
        {
            get
            {
                return m_Type;
            }
            set
            {
                m_Type = value;
            }
        }



        /// <summary>
        /// Fill.BackgroundColor is a Color object that defines the background color when this object is of type Solid or Pattern. The default is White. This attribute can be set and retrieved.
        /// </summary>
        [
        DesignerProperty,
        NotifyParentProperty(true),
        Category("Appearance"),
        Description("Gets or sets the background color used by Solid and Pattern fill types."),
        DefaultValue(typeof(Color), "White")
        ]
        public Color BackgroundColor
        {
            get
            {
                return m_BackgroundColor;
            }
            set
            {
                m_BackgroundColor = value;
            }
        }



        /// <summary>
        /// Fill.ForegroundColor is a Color object that defines the foreground color to be drawn when this object is of type Pattern. The default is Black. This attribute can be set and retrieved.
        /// </summary>
        [
        DesignerProperty,
        NotifyParentProperty(true),
        Category("Appearance"),
        Description("Gets or sets the foreground color used by Pattern fill type."),
        DefaultValue(typeof(Color), "Black")
        ]
        public Color ForegroundColor
        {
            get
            {
                return m_ForegroundColor;
            }
            set
            {
                m_ForegroundColor = value;
            }
        }



        /// <summary>
        /// Fill.Pattern is an HatchStyle Enum that defines the hatch style to be drawn when this object is of type Pattern. The default is HatchStyle.BackwardDiagonal. This attribute can be set and retrieved.
        /// </summary>
        [
        DesignerProperty,
        NotifyParentProperty(true),
        Category("Appearance"),
        Description("Gets or sets the pattern or hatch style used by Pattern fill type."),
        DefaultValue(typeof(HatchStyle), "BackwardDiagonal")
        ]
        public HatchStyle Pattern
        {
            get
            {
                return m_Pattern;
            }
            set
            {
                m_Pattern = value;
            }
        }


        /// <summary>
        /// Fill.GradientColor1 is a Color object that defines the starting color for the gradient when this object is of type Gradient. The default is White. This attribute can be set and retrieved.
        /// </summary>
        [
        DesignerProperty,
        NotifyParentProperty(true),
        Category("Appearance"),
        Description("Gets or sets the starting color used by Gradient fill type."),
        DefaultValue(typeof(Color), "White")
        ]
        public Color GradientColor1
        {
            get
            {
                return m_GradientColor1;
            }
            set
            {
                m_GradientColor1 = value;
            }
        }



        /// <summary>
        /// Fill.GradientColor2 is a Color object that defines the ending color for the gradient when this object is of type Gradient. The default is Black. This attribute can be set and retrieved.
        /// </summary>
        [
        DesignerProperty,
        NotifyParentProperty(true),
        Category("Appearance"),
        Description("Gets or sets the ending color used by Gradient fill type."),
        DefaultValue(typeof(Color), "Black")
        ]
        public Color GradientColor2
        {
            get
            {
                return m_GradientColor2;
            }
            set
            {
                m_GradientColor2 = value;
            }
        }



        /// <summary>
        /// Fill.GradientAngle is an int value that defines the angle for the gradient direction, when this object is of type Gradient. The default is 0. The range is [0..360]. This attribute can be set and retrieved.
        /// </summary>
        [
        DesignerProperty,
        NotifyParentProperty(true),
        Category("Appearance"),
        Description("Gets or sets the orientation angle used by Gradient fill type. It is measured counterclockwise from the x-axis."),
        DefaultValue(0)
        ]
        public int GradientAngle
        {
            get
            {
                return m_GradientAngle;
            }
            set
            {
                // The range 0 to 360 includes both ends, so 0 and 360 are both accepted and give
                // the same direction.
                if ((value < 0) || (value > 360))
                    throw new ArgumentOutOfRangeException(ResourceStrings.GetString(-684618512), ResourceStrings.GetString(-684617289));

                else
                    m_GradientAngle = value;
            }

        }



        /// <summary>
        /// Fill.BackgroundTextureUrl is a string value that determines the Image URL to be drawn whe this object is of type Texture. This attribute can be set and retrieved.
        /// </summary>
        [
        DesignerProperty,
        NotifyParentProperty(true),
        Category("Appearance"),
        Description("Gets or sets the image URL to fill the interior of a surface used by Texture fill type."),
        DefaultValue("")
        ]
        public string BackgroundTextureUrl
        {
            get
            {
                return m_BackgroundTextureUrl;
            }
            set
            {
                m_BackgroundTextureUrl = value;
            }
        }



        /// <summary>
        /// Fill.WrapMode is a WrapMode Enum that defines the wrap mode for the BackgroundTextureUrl when this object is of type Texture. Default is WrapMode.Tile. This attribute can be set and retrieved.
        /// </summary>
        [
        DesignerProperty,
        NotifyParentProperty(true),
        Category("Appearance"),
        Description("Gets or sets a WrapMode enumeration that indicates the wrap mode for Texture fill type."),
        DefaultValue(typeof(WrapMode), "Tile")
        ]
        public WrapMode WrapMode
        {
            get
            {
                return m_WrapMode;
            }
            set
            {
                m_WrapMode = value;
            }
        }


        /// <summary>
        /// Fill.GradientShade is an GradientShade Enum that defines the shading style to be drawn when this object is of type Gradient. The default is GradientShade.None. This attribute can be set and retrieved.
        /// </summary>
        [
        DesignerProperty,
        NotifyParentProperty(true),
        Category("Appearance"),
        Description("Gets or sets the shading style used for creating gradient fills."),
        DefaultValue(typeof(GradientShade), "None")
        ]
        public GradientShade GradientShade
        {
            get
            {
                return m_GradientShade;
            }
            set
            {
                m_GradientShade = value;
            }
        }


        /// <summary>
        /// Fill.GradientShadingFocus is a int value that defines the focus position of the brush’s effect. It defines the gradiuent's starting color. The default is 50. This attribute can be set and retreived.".
        /// </summary>
        [
        DesignerProperty,
        NotifyParentProperty(true),
        Category("Appearance"),
        Description("Gets or sets the position of the gradient's starting color. The position is a percentage of the distance between the boundary lines and must be in the range from 0 through 100."),
        DefaultValue(50)
        ]
        public int GradientShadeFocus
        {
            get
            {
                return m_GradientShadeFocus;
            }
            set
            {
                // The value is a percentage; CreateBrush divides it by 100, so 50 becomes a focus
                // of 0.5 along the gradient.
                if ((value < 0) || (value > 100))
                    throw new ArgumentOutOfRangeException(ResourceStrings.GetString(-684618512), ResourceStrings.GetString(-684615746));

                else
                    m_GradientShadeFocus = value;
            }
        }


        /// <summary>
        /// Fill.GradientShadingScale is a int value that defines the scale factor for the center point of the brush’s color, it defines the ending color.The default is 100. This attribute can be set and retreived.
        /// </summary>
        [
        DesignerProperty,
        NotifyParentProperty(true),
        Category("Appearance"),
        Description("Gets or sets the percentage of the gradient's starting color that gets blended, at the focus position, with the gradient's ending color. The scale parameter must be in the range from 0 through 100. The default value is 100, which specifies that the ending color is at full intensity."),
        DefaultValue(100)
        ]
        public int GradientShadeScale
        {
            get
            {
                return m_GradientShadeScale;
            }
            set
            {
                // The value is a percentage; CreateBrush divides it by 100, so the default of 100
                // becomes a blend scale of 1.0.
                if ((value < 0) || (value > 100))
                    throw new ArgumentOutOfRangeException(ResourceStrings.GetString(-684618512), ResourceStrings.GetString(-684616177));

                else
                    m_GradientShadeScale = value;
            }
        }


        /// <summary>
        /// Fill.GradientBlendColors is an array of objects that specifies the blended colors. The default is null. This property can be set and retrieved.".
        /// </summary>
        [
        DesignerProperty,
        NotifyParentProperty(true),
        Category("Appearance"),
        Description("Gets or sets the blend colors for gradient fills."),
        TypeConverter(typeof(GradientColorsConverter)),
        DefaultValue((string)null)
        ]
        public Color[] GradientBlendColors
        {
            get
            {
                return m_GradientBlendColors;
            }
            set
            {
                m_GradientBlendColors = value;
            }
        }


        /// <summary>
        /// Fill.GradientBlendFactors is an array of objects that specifies the blend factors for gradient fills, if the FillType.Gradient is used.
        /// If a Factor value is negative or greater than 100, it is ignored i.e. brush default value (0) is used instead.
        /// The default is null. This property can be set and retrieved.".
        /// </summary>
        [
        DesignerProperty,
        NotifyParentProperty(true),
        Category("Appearance"),
        Description("Gets or sets the blend factors for gradient fills. Factor values must be expressed in terms of percentages i.e. ranging from 0 to 100."),
        TypeConverter(typeof(BlendPercentagesConverter)),
        DefaultValue((string)null)
        ]
        public int[] GradientBlendFactors
        {
            get
            {
                return m_GradientBlendFactors;
            }
            set
            {
                m_GradientBlendFactors = value;
            }
        }


        /// <summary>
        /// Fill.GradientBlendPositions is an array of objects that specifies the blend positions for gradient fills, if the FillType.Gradient is used.
        /// If a Position value is negative or greater than 100, it is ignored i.e. brush default start and end points are used instead.
        /// The default value is null. This property can be set and retrieved.
        /// </summary>
        [
        DesignerProperty,
        NotifyParentProperty(true),
        Category("Appearance"),
        Description("Gets or sets the blend positions for gradient fills. Position values must be expressed in terms of percentages i.e. ranging from 0 to 100."),
        TypeConverter(typeof(BlendPercentagesConverter)),
        DefaultValue((string)null)
        ]
        public int[] GradientBlendPositions
        {
            get
            {
                return m_GradientBlendPositions;
            }
            set
            {
                m_GradientBlendPositions = value;
            }
        }

        /// <summary>
        /// Fill.GradientCenterPointX is a float value that determines the CenterPoint.X-coordinate of a PathGradientBrush object.
        /// The default value is 0.0. This property can be set and retrieved.".
        /// </summary>
        [
        DesignerProperty,
        NotifyParentProperty(true),
        Category("Appearance"),
        Description("Gets or sets the center point x-coordinate of the gradient fill."),
        DefaultValue(0f)
        ]
        public float GradientCenterPointX
        {
            get
            {
                return m_GradientCenterPointX;
            }
            set
            {
                m_GradientCenterPointX = value;
            }
        }



        /// <summary>
        /// Fill.GradientCenterPointY is a float value that determines the CenterPoint.Y-coordinate of a PathGradientBrush object.
        /// The default value is 0.0. This property can be set and retrieved.".
        /// </summary>
        [
        DesignerProperty,
        NotifyParentProperty(true),
        Category("Appearance"),
        Description("Gets or sets the center point y-coordinate of the gradient fill."),
        DefaultValue(0f)
        ]
        public float GradientCenterPointY
        {
            get
            {
                return m_GradientCenterPointY;
            }
            set
            {
                m_GradientCenterPointY = value;
            }
        }

        /// <summary>
        /// Fill.GradienFocusScaleX is a int value that defines the x-coordinate of the center of the focus for the gradient falloff.
        /// When focus is not used i.e. FocusScaleX and FocusScaleY are both zero, this brush behaves the same as a LinearGradientBrush.
        /// The default is 0 i.e. no focus is used. The valid range is from 0 to 100.
        /// </summary>
        [
        DesignerProperty,
        NotifyParentProperty(true),
        Category("Appearance"),
        Description("Gets or sets the focus point x-coordinate for the gradient falloff. Focus Point values must be expressed in terms of percentages i.e. ranging from 0 to 100."),
        DefaultValue(0)
        ]
        public int GradientFocusScaleX
        {
            get
            {
                return m_GradientFocusScaleX;
            }
            set
            {
                // The value is a percentage; CreateBrush divides it by 100, so 40 becomes a focus
                // scale of 0.4 on the path brush.
                if ((value < 0) || (value > 100))
                    throw new ArgumentOutOfRangeException(ResourceStrings.GetString(-684618512), ResourceStrings.GetString(-684615964));

                else
                    m_GradientFocusScaleX = value;

            }
        }


        /// <summary>
        /// Fill.GradienFocusScaleY is a int value that defines the y-coordinate of the center of the focus for the gradient falloff.
        /// When focus is not used i.e. FocusScaleX and FocusScaleY are both zero, this brush behaves the same as a LinearGradientBrush.
        /// The default is 0 i.e. no focus is used. The valid range is from 0 to 100.
        /// </summary>
        [
        DesignerProperty,
        NotifyParentProperty(true),
        Category("Appearance"),
        Description("Gets or sets the focus point y-coordinate for the gradient falloff. Focus Point values must be expressed in terms of percentages i.e. ranging from 0 to 100."),
        DefaultValue(0)
        ]
        public int GradientFocusScaleY
        {
            get
            {
                return m_GradientFocusScaleY;
            }
            set
            {
                // The same range rule and the same message key as GradientFocusScaleX are used.
                if ((value < 0) || (value > 100))
                    throw new ArgumentOutOfRangeException(ResourceStrings.GetString(-684618512), ResourceStrings.GetString(-684615964));

                else
                    m_GradientFocusScaleY = value;

            }
        }


        /// <summary>
        /// Fill.GradientShape is a GradientShape Enum that defines the shape to be drawn when this object is of type Gradient. The default is GradientShape.Line. This attribute can be set and retrieved.
        /// </summary>
        [
        DesignerProperty,
        NotifyParentProperty(true),
        Category("Appearance"),
        Description("Gets or sets the shape used for creating gradient fills."),
        DefaultValue(typeof(GradientShape), "Line")
        ]
        public GradientShape GradientShape
        {
            get
            {
                return m_GradientShape;
            }
            set
            {
                m_GradientShape = value;
            }
        }



        /// <summary>
        /// Fill.GradientCentered is a bool value that determines whether path gradient is centered or not. The default is True. This attribute can be set and retrieved.".
        /// </summary>
        [
        DesignerProperty,
        NotifyParentProperty(true),
        Category("Appearance"),
        Description("Gets or sets whether path gradient must be centered."),
        DefaultValue(true)
        ]
        public bool GradientCentered
        {
            get
            {
                return m_GradientCentered;
            }
            set
            {
                m_GradientCentered = value;
            }
        }

        #endregion //Class Attributes

        #region public methods

        /// <summary>
        /// Fill.ToString is a string that defines a text representation of a Fill object, produced by its type converter for the current culture.
        /// </summary>
        public override string ToString()
        {
            // The text form depends on the current culture, so it should not be stored;
            // ToInvariantString is the form that AssignFromString reads back.
            return this.ToString(CultureInfo.CurrentCulture);
        }


        public string ToString(CultureInfo culture)
        {
            TypeConverter typeConverter = TypeDescriptor.GetConverter(typeof(Fill));
            // The converter is looked up by type, so this output follows whatever FillConverter
            // produces for the given culture.
            return typeConverter.ConvertToString(null, culture, this);
        }


        #endregion //public methods

        #region internal methods

        //This method is to create a brush to fill a surface
        internal Brush CreateBrush()
        {
            // An empty rectangle is enough for Solid, Pattern and Texture fills, but a linear
            // gradient throws ArgumentException on it.
            return CreateBrush(Rectangle.Empty);
        }

        internal Brush CreateBrush(Rectangle rectangle, bool isEllipse)
        {
            // The rectangle and isEllipse values are passed on, and no points are given, so a path
            // gradient built here is an ellipse fitted to the rectangle, or its four corners.
            return CreateBrush(rectangle, null, 0, isEllipse);
        }

        internal Brush CreateBrush(Rectangle rectangle)
        {
            // With no points and isEllipse false, a path gradient follows the rectangle's four
            // corners.
            return CreateBrush(rectangle, null, 0, false);
        }

        /// <summary>
        /// The caller owns and must dispose the returned brush; for a path gradient only the
        /// temporary GraphicsPath is disposed here.
        /// </summary>
        internal Brush CreateBrush(Rectangle rectangle, PointF[] points, float tension, bool isEllipse)
        {

            //Create a brush to draw a surface
            Brush bResult;

            if (Type == FillType.Solid)
            {
                bResult = new SolidBrush(BackgroundColor);
            }
            else if (Type == FillType.Pattern)
            {
                bResult = new HatchBrush(Pattern, ForegroundColor, BackgroundColor);
            }
            else if (Type == FillType.Gradient)
            {
                // The shade values are kept as 0 to 100 and mapped to the 0 to 1 range the brush
                // methods take; for example 50 becomes 0.5 and 100 becomes 1.0.
                float focusPos = GradientShadeFocus / 100F;
                float scale = GradientShadeScale / 100F;

                if (GradientShape == GradientShape.Line)
                {
                    // A linear gradient needs an area to span, so an empty rectangle is rejected
                    // before the brush is made.
                    if (rectangle == Rectangle.Empty)
                        throw new System.ArgumentException(ResourceStrings.GetString(-684611261), ResourceStrings.GetString(-684611328));

                    // The rectangle is a copy of the argument, so growing it by one pixel on each
                    // side does not affect the caller; a 10x10 rectangle at (0,0) becomes 12x12 at
                    // (-1,-1).
                    rectangle.Inflate(1, 1);

                    // GradientColor1 is the starting color and GradientColor2 the ending one; the
                    // angle goes through InvertHueAngle before it reaches the brush.
                    LinearGradientBrush b = new LinearGradientBrush(rectangle, GradientColor1, GradientColor2, (float)ImageEffects.InvertHueAngle(GradientAngle));

                    // The shade is applied before the interpolation colors or blend factors are
                    // set, so those user settings are the last ones written to the brush.
                    if (GradientShade != GradientShade.None)
                        if (GradientShade == GradientShade.Triangle)
                            b.SetBlendTriangularShape(focusPos, scale);
                        else
                            b.SetSigmaBellShape(focusPos, scale);

                    //Set interpolation colors
                    if (HasColorInterpolations())
                        b.InterpolationColors = GetBlendInterpolations();
                    else if (HasBlendFactors())//If user specified color blend, set it
                        b.Blend = GetColorBlend();

                    bResult = b;
                }
                else
                {

                    // Caller-supplied points become a closed curve with the given tension; without
                    // points, the rectangle's corners are used.
                    PointF[] myPoints = points;

                    if (myPoints == null)
                    {
                        myPoints = new PointF[4];
                        myPoints[0] = new PointF(rectangle.X, rectangle.Y);
                        myPoints[1] = new PointF(rectangle.X + rectangle.Width, rectangle.Y);
                        myPoints[2] = new PointF(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height);
                        myPoints[3] = new PointF(rectangle.X, rectangle.Y + rectangle.Height);

                    }

                    // The brush does not need the path once it has been built, so the path is
                    // disposed at the end of this block.
                    using (GraphicsPath p = new GraphicsPath())
                    {

                        // The ellipse branch uses the rectangle and ignores any points that were
                        // passed.
                        if (isEllipse)
                            p.AddEllipse(rectangle);
                        else
                            p.AddClosedCurve(myPoints, tension);

                        PathGradientBrush b = new PathGradientBrush(p);

                        // GradientColor2 is the center color and GradientColor1 the surrounding
                        // color.
                        b.CenterColor = GradientColor2;
                        b.SurroundColors = new Color[] { GradientColor1 };

                        float centerX = GradientCenterPointX;
                        float centerY = GradientCenterPointY;

                        // When centered, the center is the middle of the path's bounds, in the
                        // brush's world coordinates; for example, bounds at (100,100) sized 40x20
                        // give a center of (120,110).
                        if (GradientCentered)
                        {
                            RectangleF bounds = p.GetBounds();
                            centerX = bounds.X + bounds.Width / 2;
                            centerY = bounds.Y + bounds.Height / 2;
                        }

                        b.CenterPoint = new PointF(centerX, centerY);

                        // When both focus scales are 0, as by default, no focus area is set; 40
                        // and 60 give a focus of 0.4 by 0.6.
                        b.FocusScales = new PointF(GradientFocusScaleX / 100F, GradientFocusScaleY / 100F);

                        if (GradientShade != GradientShade.None)
                            if (GradientShade == GradientShade.Triangle)
                                b.SetBlendTriangularShape(focusPos, scale);
                            else
                                b.SetSigmaBellShape(focusPos, scale);

                        //Set interpolation colors
                        if (HasColorInterpolations())
                            b.InterpolationColors = GetBlendInterpolations();
                        else if (HasBlendFactors())//If user specified color blend, set it
                            b.Blend = GetColorBlend();

                        bResult = b;
                    }
                }

            }
            else if (Type == FillType.Texture)
            {
                bResult = GetTextureBrush();
            }
            else
            {
                // An undefined FillType value reaches this branch; no brush is made for it.
                throw new Exception(ResourceStrings.GetString(-684611309));
            }

            //return brush
            return bResult;
        }


        private bool HasColorInterpolations()
        {
            return GradientBlendColors != null && GradientBlendColors.Length > 0;
        }

        private ColorBlend GetBlendInterpolations()
        {

            ColorBlend blend;
            int counter;
            float factor, relativeIntensity;
            int len;
            float[] positions;

            blend = new ColorBlend();

            if (GradientBlendColors != null && GradientBlendColors.Length > 0)
            {
                // A single blend color is paired with White so the blend has the two end points it
                // needs.
                if (GradientBlendColors.Length == 1)
                {
                    //Add more colors to the array at the end of the color blend element
                    blend.Colors = new Color[] { GradientBlendColors[0], Color.White };
                    blend.Positions = new float[] { 0, 1 };
                }
                else
                {
                    len = GradientBlendColors.Length;
                    positions = new float[len];

                    // Without explicit positions, the colors are spread evenly; 5 colors give the
                    // positions 0, 0.25, 0.5, 0.75 and 1.
                    relativeIntensity = 1F / (len - 1);
                    factor = 0;

                    // Explicit positions are used only when there is exactly one per color; with
                    // any other count, the even spacing is used instead.
                    bool isBlendPositionEmpty = (GradientBlendPositions == null) || (GradientBlendPositions.Length != len);

                    //Set array's bounding values (first and last elements)
                    positions[0] = factor;
                    // The first and last positions are always 0 and 1, whatever values
                    // GradientBlendPositions gives for those ends.
                    positions[len - 1] = 1;

                    //Fill in rest. First and last initial values were already filled
                    for (counter = 1; (counter <= len - 2); counter++)
                    {
                        //Set position
                        if (isBlendPositionEmpty)
                            factor += relativeIntensity;
                        else
                            if (GradientBlendPositions[counter] < 0 || GradientBlendPositions[counter] > 100)
                            factor = 0;
                        else
                            factor = (float)(GradientBlendPositions[counter]) / 100F;
                        // An out-of-range position becomes 0 for that middle entry; it does not
                        // fall back to the even-spaced value.
                        positions[counter] = factor;
                    }

                    blend.Colors = GradientBlendColors;
                    blend.Positions = positions;
                }

            }
            else
            {
                // Callers check HasColorInterpolations before calling this, so this White to Black
                // default is reached only if the method is called without that check.
                blend.Colors = new Color[] { Color.White, Color.Black };
                blend.Positions = new float[] { 0F, 1F };
            }
            return blend;
        }

        private bool HasBlendFactors()
        {
            return GradientBlendFactors != null && GradientBlendFactors.Length > 0;
        }

        private Blend GetColorBlend()
        {
            int counter, len;
            float factor, relativeIntensity;

            Blend b = new Blend();

            if (GradientBlendFactors != null && GradientBlendFactors.Length > 0)
            {

                len = GradientBlendFactors.Length;
                float[] positions = new float[len];

                // The step is 1/(len-1); for 3 factors without positions the positions are 0, 0.5
                // and 1.
                relativeIntensity = 1F / (len - 1);
                factor = 0;

                bool isBlendPositionEmpty = (GradientBlendPositions == null) || (GradientBlendPositions.Length != len);

                //Set array's bounding values (first and last elements)
                positions[0] = factor;
                // The end positions are fixed at 0 and 1 in the same way as in
                // GetBlendInterpolations.
                positions[len - 1] = 1;

                //Fill in rest. First and last initial values were already filled
                for (counter = 1; (counter <= len - 2); counter++)
                {
                    //Set position
                    if (isBlendPositionEmpty)
                        factor += relativeIntensity;
                    else
                        if (GradientBlendPositions[counter] < 0 || GradientBlendPositions[counter] > 100)
                            factor = 0;
                        else
                            factor = (float)(GradientBlendPositions[counter]) / 100F;

                    positions[counter] = factor;
                }

                float[] factors = new float[len];
                for (counter = 0; (counter < len); counter++)
                {
                    // Factors outside 0 to 100 become 0, and the others are scaled to the 0 to 1
                    // range; 75 becomes 0.75.
                    if (GradientBlendFactors[counter] < 0 || GradientBlendFactors[counter] > 100)
                        factors[counter] = 0;
                    else
                        factors[counter] = (float)(GradientBlendFactors[counter]) / 100F;
                }
                //finally set everything
                b.Factors = factors;
                b.Positions = positions;
            }
            else
            {
                // A single factor of 1 at position 0 is the default used when no factors are
                // given.
                b.Factors = new float[] { 1F };
                b.Positions = new float[] { 0F };
            }

            return b;
        }



        private Brush GetTextureBrush()
        {
            // A true value here means there is no current HTTP request; in that case no bitmap is
            // loaded and the next check throws.
            bool ishttp = HttpContext.Current == null; // is it out of http request context.
            Bitmap bmp = null;

            //Make sure input is valid
            if ((BackgroundTextureUrl == null) || (BackgroundTextureUrl.Length == 0))
                throw new ArgumentException(ResourceStrings.GetString(-684611119), ResourceStrings.GetString(-684611195));


            // The image is loaded only inside a request; the URL goes to ImageLoader, which gives
            // null when it cannot load the image.
            if (!ishttp)
                bmp = ImageLoader.LoadBitmap(BackgroundTextureUrl, -1);

            // The message has the URL added at its end, so the failing value appears in the
            // exception.
            if (bmp == null)
                throw new ArgumentException(ResourceStrings.GetString(-684611168) + BackgroundTextureUrl, ResourceStrings.GetString(-684611195));

            //Create texture brush
            TextureBrush myTextureBrush = new TextureBrush(bmp);
            // The brush keeps its own copy of the image.
            bmp.Dispose();
            // WrapMode affects only texture fills and is copied onto the brush each time one is
            // built.
            myTextureBrush.WrapMode = WrapMode;

            //Return texture brush - return as a Brush, not as an TextureBrush
            return myTextureBrush;
        }


        internal bool IsTransparent()
        {
            if (Type == FillType.Solid)
            {
                // Alpha 255 is the only value counted as opaque, so any lower alpha is reported as
                // transparent.
                return BackgroundColor.A != 255;
            }
            else if (Type == FillType.Pattern)//pattern
            {
                return BackgroundColor.A != 255 || ForegroundColor.A != 255;//any transparency
            }
            else if (Type == FillType.Gradient)//gradient
            {
                return GradientColor1.A != 255 || GradientColor2.A != 255;//any transparency
            }

            // Texture fills are always reported as opaque, even if the image has transparent
            // pixels.
            return false;
        }



        //This method is to load the aspects of the ViewState that contains a string representing the Fill object
        internal void AssignFromString(string myFillString)
        {
            //If myFillString is not empty
            if (myFillString.Length != 0)
            {
                //Use the Fill constructor to create a new Fill object
                TypeConverter converter = TypeDescriptor.GetConverter(typeof(Fill));
                Fill loadedFill;
                // The string is parsed with the invariant culture, so it must come from
                // ToInvariantString and not from the culture-dependent ToString.
                loadedFill = (Fill)converter.ConvertFromInvariantString(null, myFillString);

                //Take all the propeties from the object to populate the current members
                BackgroundColor = loadedFill.BackgroundColor;
                // Values are assigned through the setters; Type is set in the middle of this list
                // and nothing depends on that order.
                BackgroundTextureUrl = loadedFill.BackgroundTextureUrl;
                ForegroundColor = loadedFill.ForegroundColor;
                GradientAngle = loadedFill.GradientAngle;
                GradientColor1 = loadedFill.GradientColor1;
                GradientColor2 = loadedFill.GradientColor2;
                Pattern = loadedFill.Pattern;
                Type = loadedFill.Type;
                WrapMode = loadedFill.WrapMode;
                GradientShade = loadedFill.GradientShade;
                GradientShadeFocus = loadedFill.GradientShadeFocus;
                GradientShadeScale = loadedFill.GradientShadeScale;
                GradientBlendColors = loadedFill.GradientBlendColors;
                GradientBlendFactors = loadedFill.GradientBlendFactors;
                GradientBlendPositions = loadedFill.GradientBlendPositions;
                GradientCenterPointX = loadedFill.GradientCenterPointX;
                GradientCenterPointY = loadedFill.GradientCenterPointY;
                GradientFocusScaleX = loadedFill.GradientFocusScaleX;
                GradientFocusScaleY = loadedFill.GradientFocusScaleY;
                GradientCentered = loadedFill.GradientCentered;
                GradientShape = loadedFill.GradientShape;
            }
        }

        //This method is to create a string defining the object
        internal string ToInvariantString()
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(Fill));
            // The invariant form is what AssignFromString expects, so a fill saved in ViewState
            // loads the same under any culture.
            return converter.ConvertToInvariantString(this);
        }


        #endregion //internal methods

        #region ICloneable Members

        public object Clone()
        {
            // A new default Fill is made and every property is then copied over, including
            // GradientCentered and GradientShape.
            Fill cloned = new Fill();
            cloned.BackgroundColor = this.BackgroundColor;
            cloned.BackgroundTextureUrl = this.BackgroundTextureUrl;
            cloned.ForegroundColor = this.ForegroundColor;
            cloned.GradientAngle = this.GradientAngle;
            cloned.GradientColor1 = this.GradientColor1;
            cloned.GradientColor2 = this.GradientColor2;
            cloned.Pattern = this.Pattern;
            cloned.Type = this.Type;
            cloned.WrapMode = this.WrapMode;
            cloned.GradientShade = this.GradientShade;
            cloned.GradientShadeFocus = this.GradientShadeFocus;
            cloned.GradientShadeScale = this.GradientShadeScale;
            // The three array properties share their references with the source, so changing an
            // element in one Fill also changes the other.
            cloned.GradientBlendColors = this.GradientBlendColors;
            cloned.GradientBlendFactors = this.GradientBlendFactors;
            cloned.GradientBlendPositions = this.GradientBlendPositions;
            cloned.GradientCenterPointX = this.GradientCenterPointX;
            cloned.GradientCenterPointY = this.GradientCenterPointY;
            cloned.GradientFocusScaleX = this.GradientFocusScaleX;
            cloned.GradientFocusScaleY = this.GradientFocusScaleY;
            cloned.GradientCentered = this.GradientCentered;
            cloned.GradientShape = this.GradientShape;


            return cloned;
        }

        #endregion

    }
	#endregion //Fill Class

}
