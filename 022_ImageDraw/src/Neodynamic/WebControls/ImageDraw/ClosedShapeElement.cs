using System;
using System.ComponentModel;
using System.Web.UI;

namespace Neodynamic.WebControls.ImageDraw
{
	/// <summary>
	/// Serves as a base class for the shapes that enclose an area (rectangle, oval, star, polygon,
	/// path and callout): a shape element with a fill for its inside.
	/// </summary>
	public abstract class ClosedShapeElement : ShapeElement
	{
		/// <summary>
		/// View state keys of the shape settings. The callout keeps 21 to 23 for its own keys.
		/// </summary>
		internal enum SProperties
		{
			Name = 0,
			X = 1,
			Y = 2,
			Width = 3,
			Height = 4,
			Text = 5,
			Font = 6,
			TextForeColor = 7,
			TextStrokeColor = 8,
			TextStrokeWidth = 9,
			TextQuality = 10,
			TextAlignment = 11,
			TextPadding = 12,
			StrokeWidth = 13,
			StrokeDashStyle = 14,
			StrokeLineJoinStyle = 15,
			StrokeFill = 16,
			Roundness = 17,
			Fill = 18,
			Actions = 19,
			Dpi = 20,
			DataTextField = 24,
			DataTextFormatString = 25,
			NullDisplayText = 26,
			ConvertEmptyStringToNull = 27,
			StrokeAntialias = 28,
			RightToLeft = 29,
			Visible = 30,
			TextMultiStrokeColors = 31,
			TextMultiStrokeWidths = 32,
		}

		private Fill _Fill;

		protected ClosedShapeElement()
		{
		}

		/// <summary>
		/// Gets the fill of the shape's inside (solid white unless changed).
		/// </summary>
		[NotifyParentProperty(true), DesignerProperty, Category("Appearance"), Description("Gets the shape's fill style."), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), PersistenceMode(PersistenceMode.InnerProperty)]
		public Fill Fill
		{
			get
			{
				if (_Fill == null)
					_Fill = new Fill();
				return _Fill;
			}
		}

		/// <summary>
		/// Copies the shape settings and the fill into the target.
		/// </summary>
		internal override void CopyTo(ShapeElement source)
		{
			base.CopyTo(source);
			ClosedShapeElement closed = source as ClosedShapeElement;
			if (closed != null)
				closed.Fill.AssignFromString(this.Fill.ToInvariantString());
		}
	}
}
