/*
 * Holds the backing fields of several drawing settings and elements, plus the enums and string
 * constants that number or name their stored values. Enums with implicit values take their numbers
 * from declaration order, so two key lists that share member names can give those names different
 * numbers. ActionSerializationPropIndex and ShapeKind fix their numbers explicitly instead. The
 * string constants are spelled exactly like their own names.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace Neodynamic.WebControls.ImageDraw
{
	// The missing pieces of the partial classes: the fields behind their properties and the keys
	// their view state pairs are stored under.

	public sealed partial class DropShadow
	{
		/// <summary>
		/// These five settings line up with DropShadowViewState in the same order, so each one's
		/// key is its position, from distance at 0 to angle at 4.
		/// </summary>
		private int _Distance;
		private Color _Color;
		private int _Opacity;
		private int _Softness;
		private int _Angle;

		/// <summary>
		/// Members have implicit values from declaration order, so inserting or moving one
		/// renumbers every member after it.
		/// </summary>
		private enum DropShadowViewState
		{
			distance,
			color,
			opacity,
			softness,
			angle,
		}
	}

	public sealed partial class DecorativeBorder
	{
		private int _Width;
		private DashStyle _DashStyle;
		private Fill _Fill;

		private enum DecorativeBorderViewState
		{
			width,
			dashStyle,
			fill,
		}
	}

	public partial class DistortCorners
	{
		/// <summary>
		/// These are four coordinate pairs, each X beside its Y. DistortCornersViewState lists them
		/// in the same order, from x1 at 0 to y4 at 7.
		/// </summary>
		private int _X1;
		private int _Y1;
		private int _X2;
		private int _Y2;
		private int _X3;
		private int _Y3;
		private int _X4;
		private int _Y4;

		private enum DistortCornersViewState
		{
			x1,
			y1,
			x2,
			y2,
			x3,
			y3,
			x4,
			y4,
		}
	}

	public sealed partial class RedEyeRemoval
	{
		private RedEyeArea[] redEyeAreas;
		private int threshold;
	}

	public sealed partial class RemovePixel
	{
		/// <summary>
		/// color, colorTolerance and scanDirection take keys 2 to 4 in
		/// ActionSerializationPropIndex, after RedEyeRemoval's keys 0 and 1.
		/// </summary>
		private Color color;
		private byte colorTolerance;
		private ScanDirection scanDirection;
	}

	/// <summary>View state keys of RedEyeRemoval and RemovePixel.</summary>
	internal enum ActionSerializationPropIndex
	{
		/// <summary>
		/// Explicit values keep each key's number fixed even if members are reordered, and the five
		/// numbers do not overlap.
		/// </summary>
		RedEyeAreas = 0,
		Threshold = 1,
		Color = 2,
		ColorTolerance = 3,
		ScanDirection = 4,
	}

	public partial class RectangleShapeElement
	{
		internal enum ShapeKind
		{
			RectangleShape = 0,
			EllipseShape = 1,
		}

		/// <summary>
		/// An enum field without an initializer starts at 0, so typeInfo is RectangleShape until it
		/// is set, while corners starts at Corners.All instead.
		/// </summary>
		private ShapeKind typeInfo;
		private Corners corners = Corners.All;
	}

	/// <summary>View state keys of RectangleShapeElement.</summary>
	internal enum ElementSerializationPropIndex
	{
		/// <summary>
		/// Implicit values follow the listed order: Name is 0, Actions 18, Fill 19 and
		/// TextMultiStrokeWidths 30. Appending a member keeps the existing numbers, but inserting
		/// one shifts them.
		/// </summary>
		Name, X, Y, Width, Height, Text, TextForeColor, TextStrokeColor, TextStrokeWidth, TextAlignment,
		TextQuality, Roundness, StrokeDashStyle, StrokeLineJoinStyle, StrokeWidth, TextPadding, StrokeFill,
		Font, Actions, Fill, DataTextField, DataTextFormatString, NullDisplayText, ConvertEmptyStringToNull,
		Corners, StrokeAntialias, Dpi, RightToLeft, Visible, TextMultiStrokeColors, TextMultiStrokeWidths,
	}

	public partial class LineShapeElement
	{
		private LineOrientation orientation;
		private LineCapStyle startLineCap;
		private LineCapStyle endLineCap;
		private int startLineCapWidth;
		private int endLineCapWidth;
	}

	/// <summary>View state keys of LineShapeElement.</summary>
	internal enum LineShapeElementPropertyKeys
	{
		/// <summary>
		/// The first nineteen members, Name to Actions, match ElementSerializationPropIndex number
		/// for number. After that the lists part, so a shared name such as Dpi is 26 there and 29
		/// here, and the two enums can't stand in for each other.
		/// </summary>
		Name, X, Y, Width, Height, Text, TextForeColor, TextStrokeColor, TextStrokeWidth, TextAlignment,
		TextQuality, Roundness, StrokeDashStyle, StrokeLineJoinStyle, StrokeWidth, TextPadding, StrokeFill,
		Font, Actions, Orientation, StartLineCap, EndLineCap, StartLineCapWidth, EndLineCapWidth,
		DataTextField, DataTextFormatString, NullDisplayText, ConvertEmptyStringToNull, StrokeAntialias,
		Dpi, RightToLeft, Visible, TextMultiStrokeColors, TextMultiStrokeWidths,
	}

	public partial class RichTextElement
	{
		/// <summary>
		/// The string fields start null and the bool fields start false until they are assigned.
		/// </summary>
		private string _text;
		private string _dataTextField;
		private string _dataTextFormatString;
		private string _nullDisplayText;
		private bool _convertEmptyStringToNull;
		private bool _stretch;
		private TextRenderingHint _textQuality;
		private HorizontalAlignment _textAlignment;
		private Padding _padding;
		private int _lineSpacing;
		private Fill _background;
	}

	/// <summary>XML element names of the elements that name them here.</summary>
	internal static class ElementTypes
	{
		internal const string StarShapeElement = "StarShapeElement";
	}

	/// <summary>XML attribute names of the element settings that name them here.</summary>
	internal static class ElementProperties
	{
		/// <summary>
		/// Each value is spelled exactly like its constant's name, as in ElementTypes, so renaming
		/// a constant does not change the attribute name it holds.
		/// </summary>
		internal const string Actions = "Actions";
		internal const string Dpi = "Dpi";
		internal const string Fill = "Fill";
		internal const string Font = "Font";
		internal const string Height = "Height";
		internal const string InnerRadiusPercentage = "InnerRadiusPercentage";
		internal const string Name = "Name";
		internal const string Points = "Points";
		internal const string RightToLeft = "RightToLeft";
		internal const string Roundness = "Roundness";
		internal const string StrokeAntialias = "StrokeAntialias";
		internal const string StrokeDashStyle = "StrokeDashStyle";
		internal const string StrokeFill = "StrokeFill";
		internal const string StrokeLineJoinStyle = "StrokeLineJoinStyle";
		internal const string StrokeWidth = "StrokeWidth";
		internal const string Text = "Text";
		internal const string TextAlignment = "TextAlignment";
		internal const string TextForeColor = "TextForeColor";
		internal const string TextMultiStrokeColors = "TextMultiStrokeColors";
		internal const string TextMultiStrokeWidths = "TextMultiStrokeWidths";
		internal const string TextPadding = "TextPadding";
		internal const string TextQuality = "TextQuality";
		internal const string TextStrokeColor = "TextStrokeColor";
		internal const string TextStrokeWidth = "TextStrokeWidth";
		internal const string Visible = "Visible";
		internal const string Width = "Width";
		internal const string X = "X";
		internal const string Y = "Y";
	}
}
