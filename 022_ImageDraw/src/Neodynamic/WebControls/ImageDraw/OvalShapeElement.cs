namespace Neodynamic.WebControls.ImageDraw
{
	using System;
	using System.ComponentModel.Design;
	using System.Drawing.Printing;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	
	/// <summary>
	/// Represents an oval shape with image drawing capabilities.
	/// </summary>
	/// <remarks>
	/// <para>Use the <see cref="OvalShapeElement"/> class to include and draw an Oval shape on an <see cref="ImageDrawing"/> control.
	/// It supports actions applied to an image such as resize, rotate, blur, etc</para>
	/// <para>Role:Element</para>
	/// </remarks>
	public class OvalShapeElement : RectangleShapeElement
	{

		/// <summary>
		/// Initializes a new instance of the <see cref="OvalShapeElement"/> class.
		/// </summary>
		public OvalShapeElement() {}

		/// <summary>
		/// This is the only member that makes the element draw as an oval instead of a rectangle.
		/// Everything else comes from RectangleShapeElement.
		/// </summary>
		internal override RectangleShapeElement.ShapeKind GetShapeKind()
		{
			return RectangleShapeElement.ShapeKind.EllipseShape;
		}

		/// <summary>
		/// Returns a clone of the current <see cref="OvalShapeElement"/> object.
		/// </summary>
		/// <returns>
		/// A deep copy of the current <see cref="OvalShapeElement"/> object.
		/// </returns>
		public override Element Clone()
		{
			OvalShapeElement clonElem = new OvalShapeElement();
			clonElem.Name = this.Name;
			clonElem.X = this.X;
			clonElem.Y = this.Y;
			clonElem.Width = this.Width;
			clonElem.Height = this.Height;

			// CopyTo runs after the geometry has been copied. The actions are then cloned one by
			// one, so the new element never shares Action instances with this one.
			this.CopyTo(clonElem);

			for(int i=0; i<this.Actions.Count; i++)
				clonElem.Actions.Add(this.Actions[i].Clone());

			return clonElem;
		}
	}
}
