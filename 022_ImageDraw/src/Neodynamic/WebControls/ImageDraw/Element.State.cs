using System;
using System.Collections;

namespace Neodynamic.WebControls.ImageDraw
{
	/// <summary>
	/// The part of Element that holds its state: the fields behind the common properties, the
	/// offsets a composite image gives the element, and the Clone every element type overrides.
	/// </summary>
	public abstract partial class Element
	{
		private int _X;
		private int _Y;
		private int _Width;
		private int _Heigth;
		private int _DPI;
		private bool _Visible;
		private string _ClientName;
		private ActionCollection _Actions;
		private BitArray _isTrackingViewState;

		/// <summary>
		/// Pixel offsets of the element within a composite image that autosizes or centers its
		/// elements (set by the renderer before drawing).
		/// </summary>
		internal int offsetX;
		internal int offsetY;

		/// <summary>
		/// Returns a deep copy of the element, actions included.
		/// </summary>
		public abstract Element Clone();
	}
}
