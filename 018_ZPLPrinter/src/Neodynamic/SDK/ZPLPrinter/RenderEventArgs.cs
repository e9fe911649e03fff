using System;
using System.Collections.Generic;

namespace Neodynamic.SDK.ZPLPrinter
{
	/// <summary>
	/// Gets the event args for a <see cref="ZPLDesign.DesignerControl"/>'s Rendered event.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This class defines the event args of a <see cref="ZPLDesign.DesignerControl"/>'s Rendered event which is raised when a ZPL design has been rendered.
	/// </para>
	/// </remarks>
	public class RenderEventArgs : EventArgs
	{
		/// <summary>
		/// Null until the renderer assigns it.
		/// </summary>
		byte[] _buffer = null;
		/// <summary>
		/// Starts as an empty list. The setter accepts null, so readers cannot rely on a non-null
		/// value.
		/// </summary>
		List<ZPLElement> _renderedElements = new List<ZPLElement>();

		/// <summary>
		/// Gets or sets the ZPL string rendered.
		/// </summary>
		public byte[] Buffer { get { return _buffer; } set { _buffer = value; } }

		/// <summary>
		/// Gets or sets the list of ZPLElement objects (in ZPL) rendered after a ZPL design has been rendered.
		/// </summary>
		public List<ZPLElement> RenderedElements { get { return _renderedElements; } set { _renderedElements = value; } }
	}
}
