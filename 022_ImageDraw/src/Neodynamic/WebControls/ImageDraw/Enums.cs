/*
 * Defines the option sets the ImageDraw code reads, plus EXIF tag ids and field types. Most are
 * plain enums numbered from 0. CachingMethod starts at -1, Corners is a flag set, and the two EXIF
 * enums are stored as 16-bit values. Some of these are parsed by name from markup, such as
 * WarpShape and CircleTextLayout in WordArtShapeConverter. The shape enums are cast to one
 * another. So both the names and the numbers carry meaning, and changing either changes what
 * stored markup or casts produce.
 */
namespace Neodynamic.WebControls.ImageDraw {
    using System;

    public enum BitmapMaskLocation {
        Center = 0,
        Custom = 1,
    }

    public enum CachingMethod {
        /// <summary>
        /// None is -1, so default(CachingMethod), which is 0, means Memory rather than None.
        /// </summary>
        None = -1,
        Memory = 0,
        Disk = 1,
        SQLServerDb = 2,
    }

    public enum CalloutType {
        Rectangle = 0,
        Oval = 1,
    }

    public enum CircleTextLayout {
        Rotate = 0,
        Vertical = 1,
        Perpendicular = 2,
    }

    public enum ColorDepth {
        Format16bpp = 0,
        Format24bpp = 1,
        Format32bpp = 2,
        Format32bppAlpha = 3,
    }

    [Flags]
    public enum Corners {
        /// <summary>
        /// All is 0, the empty flag set. HasFlag(Corners.All) is true for every value and OR-ing
        /// All into a value changes nothing, so All can only be recognised by testing for equality.
        /// As an example of a combined value, TopLeft | BottomRight is 9.
        /// </summary>
        All = 0,
        TopLeft = 1,
        TopRight = 2,
        BottomLeft = 4,
        BottomRight = 8,
    }

    public enum DitherMethod {
        Threshold = 0,
        PatternDiffusion = 1,
        FloydSteinberg = 2,
    }

    // The enums below are used by the controls, elements and actions but were not in the
    // sources; their members are the ones the code names, in the order the code implies.

    public enum ImageDrawFormat {
        Bmp = 0,
        Gif = 1,
        Jpeg = 2,
        Png = 3,
    }

    public enum RenderingMethod {
        Default = 0,
        HttpHandler = 1,
        PostRequest = 2,
    }

    /// <summary>
    /// FadeShape, FocalShape and FeatherShape list their common members in the same order, since
    /// the focal actions cast their shape to FadeShape.
    /// </summary>
    public enum FadeShape {
        Rectangle = 0,
        Oval = 1,
        RoundedRectangle = 2,
        Polygon = 3,
        Star = 4,
        Path = 5,
        RoundedPolygon = 6,
        RoundedStar = 7,
        RoundedPath = 8,
    }

    public enum FocalShape {
        Rectangle = 0,
        Oval = 1,
        RoundedRectangle = 2,
        Polygon = 3,
        Star = 4,
        Path = 5,
        RoundedPolygon = 6,
        RoundedStar = 7,
        RoundedPath = 8,
    }

    public enum FeatherShape {
        Rectangle = 0,
        Oval = 1,
        RoundedRectangle = 2,
        Polygon = 3,
        Star = 4,
        Path = 5,
        RoundedPolygon = 6,
        RoundedStar = 7,
        RoundedPath = 8,
        /// <summary>
        /// VerticalSides and HorizontalSides exist only here. Cast to FadeShape or FocalShape they
        /// give 9 and 10, which name no member in those enums.
        /// </summary>
        VerticalSides = 9,
        HorizontalSides = 10,
    }

    /// <summary>Fit: the shape takes the image size; Auto: Width and Height give it.</summary>
    public enum FadeSizing {
        Fit = 0,
        Auto = 1,
    }

    public enum FocalSizing {
        Fit = 0,
        Auto = 1,
    }

    public enum FeatherSizing {
        Fit = 0,
        Auto = 1,
    }

    /// <summary>Center: the shape is centred; Custom: X and Y place it.</summary>
    public enum FadeLocation {
        Center = 0,
        Custom = 1,
    }

    public enum FocalLocation {
        Center = 0,
        Custom = 1,
    }

    public enum FlipType {
        Horizontal = 0,
        Vertical = 1,
    }

    public enum SkewType {
        Parallelogram = 0,
        Plain = 1,
        Parabolic = 2,
    }

    public enum SkewOrientation {
        Horizontal = 0,
        Vertical = 1,
    }

    public enum PerspectiveOrientation {
        LeftToRight = 0,
        RightToLeft = 1,
        TopToBottom = 2,
        BottomToTop = 3,
    }

    /// <summary>
    /// Has 32 members numbered 0 to 31 with no gaps. Each Heavy or Rounded variant sits next to its
    /// base shape.
    /// </summary>
    public enum LineCapStyle {
        Flat = 0,
        Simple = 1,
        Rounded = 2,
        Square = 3,
        RoundedSquare = 4,
        Arrow = 5,
        RoundedArrow = 6,
        Circle = 7,
        Diamond = 8,
        RoundedDiamond = 9,
        Pentagon = 10,
        RoundedPentagon = 11,
        Hexagon = 12,
        RoundedHexagon = 13,
        Octagon = 14,
        RoundedOctagon = 15,
        Star3Points = 16,
        Star3PointsHeavy = 17,
        RoundedStar3Points = 18,
        Star4Points = 19,
        Star4PointsHeavy = 20,
        RoundedStar4Points = 21,
        Star5Points = 22,
        Star5PointsHeavy = 23,
        RoundedStar5Points = 24,
        Star6Points = 25,
        Star6PointsHeavy = 26,
        RoundedStar6Points = 27,
        Burst12Points = 28,
        Burst16Points = 29,
        Burst20Points = 30,
        Burst24Points = 31,
    }

    public enum LineOrientation {
        Horizontal = 0,
        Vertical = 1,
        DiagonalUp = 2,
        DiagonalDown = 3,
    }

    /// <summary>All clears every matching pixel; the others sweep in from one edge.</summary>
    public enum ScanDirection {
        All = 0,
        Left = 1,
        Right = 2,
        Top = 3,
        Bottom = 4,
    }

    public enum FillType {
        Solid = 0,
        Pattern = 1,
        Gradient = 2,
        Texture = 3,
    }

    public enum GradientShape {
        Line = 0,
        Path = 1,
    }

    public enum GradientShade {
        None = 0,
        Triangle = 1,
        SigmaBell = 2,
    }

    /// <summary>
    /// WordArtShape.GetWarpPoints uses a default fraction of 0.25 for any member whose name starts
    /// with "Cascade" and 0.5 for the rest, so renaming the Cascade members changes that default.
    /// None, Plain and the four SemicirclePath members have no case in that method's switch.
    /// </summary>
    public enum WarpShape {
        None = 0,
        Plain = 1,
        Rectangle = 2,
        CustomQuadrilateral = 3,
        SlantUp = 4,
        SlantDown = 5,
        SlantLeft = 6,
        SlantRight = 7,
        FadeUp = 8,
        FadeDown = 9,
        FadeLeft = 10,
        FadeRight = 11,
        CascadeUp = 12,
        CascadeDown = 13,
        SemicirclePathUp = 14,
        SemicirclePathDown = 15,
        SemicirclePathLeft = 16,
        SemicirclePathRight = 17,
    }

    public enum TextSizing {
        None = 0,
        Stretch = 1,
        FitToWidth = 2,
    }

    public enum LockAspectRatio {
        None = 0,
        WidthBased = 1,
        HeightBased = 2,
        Fit = 3,
        FitIfMax = 4,
    }

    public enum ReflectionLocation {
        Auto = 0,
        Custom = 1,
    }

    /// <summary>
    /// Vertical is 0 here, the reverse of FlipType, SkewOrientation and LineOrientation, so
    /// default(FilmstripOrientation) is Vertical.
    /// </summary>
    public enum FilmstripOrientation {
        Vertical = 0,
        Horizontal = 1,
    }

    public enum ImageSource {
        File = 0,
        Base64String = 1,
        Binary = 2,
        Image = 3,
    }

    /// <summary>Same spelling as the GraphicsUnit members that a font may use.</summary>
    public enum FontUnit {
        Point = 0,
        Pixel = 1,
        Inch = 2,
        Millimeter = 3,
        Document = 4,
        World = 5,
    }

    public enum HorizontalAlignment {
        Left = 0,
        Center = 1,
        Right = 2,
    }

    /// <summary>
    /// Numbered like ImageSource, but the second name differs (Base64 here, Base64String there). A
    /// numeric cast between the two keeps the meaning, while parsing one's name as the other fails
    /// for that member.
    /// </summary>
    public enum MaskType {
        File = 0,
        Base64 = 1,
        Binary = 2,
        Image = 3,
    }

    /// <summary>EXIF tag ids (the values the EXIF specification gives).</summary>
    public enum ExifTags : ushort {
        ImageDescription = 0x010E,
        Make = 0x010F,
        Model = 0x0110,
        Orientation = 0x0112,
        XResolution = 0x011A,
        YResolution = 0x011B,
        ResolutionUnit = 0x0128,
        Software = 0x0131,
        DateTime = 0x0132,
        Artist = 0x013B,
        Copyright = 0x8298,
        ExposureTime = 0x829A,
        FNumber = 0x829D,
        SubIFDOffset = 0x8769,
        GPSInfo = 0x8825,
        ISOSpeedRatings = 0x8827,
        DateTimeOriginal = 0x9003,
        DateTimeDigitized = 0x9004,
        FocalLength = 0x920A,
        PixelXDimension = 0xA002,
        PixelYDimension = 0xA003,
    }

    /// <summary>EXIF field types (the values the EXIF specification gives).</summary>
    enum ExifTypes : ushort {
        Byte = 1,
        Ascii = 2,
        Short = 3,
        Long = 4,
        Rational = 5,
        SByte = 6,
        Undefined = 7,
        SShort = 8,
        SLong = 9,
        SRational = 10,
        Float = 11,
        Double = 12,
    }
}
