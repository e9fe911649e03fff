/*
 * Describes an oval shape element. It reuses its base class's rectangle layout and reports
 * ShapeType.Oval as its shape type.
 */
using System.Web.UI;
using System.Web.UI.Design;


namespace Neodynamic.WebControls.ImageDraw
{
	/// <summary>
	/// Represents a oval shape element.
	/// </summary>
	public class OvalShapeElement : RectangleShapeElement
	{
		public OvalShapeElement()
		{
		}

		internal override ShapeType ShapeType_
		{
			get { return ShapeType.Oval;}
		}

		/// <summary>
		/// Copies name, position, size and the shared rectangle-shape settings. It then clones each
		/// action one by one, so the two elements never share Action objects.
		/// </summary>
		public override Element Clone()
		{
			OvalShapeElement shape = new OvalShapeElement();
			shape.Name = Name;
			shape.X = X;
			shape.Y = Y;
			shape.Width = Width;
			shape.Height = Height;			
			CloneRectangleShape(shape);
			
			for (int i = 0; i < this.Actions.Count; i++)
			{
				shape.Actions.Add (Actions[i].Clone());
			}
			
			return shape;
		}
	

	}
}
