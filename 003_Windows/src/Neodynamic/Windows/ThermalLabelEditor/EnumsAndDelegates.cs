using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.Integration;
using System.Windows.Controls;
using winf = System.Windows.Forms;

namespace Neodynamic.Windows.ThermalLabelEditor
{
    /// <summary>
    /// Represents the delegate that handles the TextChanged event.
    /// </summary>
    public delegate void TextChangedEventHandler(object sender, TextChangedEventArgs e);
    
    /// <summary>
    /// Specifies the editor tools available.
    /// </summary>
	public enum EditorTool : int
	{
		/// <summary>
		/// Numeric values start at 0 and follow declaration order, so inserting a member in the
		/// middle shifts every value after it.
		/// </summary>
		Pointer = 0,
        Rectangle,
        Ellipse,
        Line,
        Text,
        Barcode,
        Image,
        Literal,
        RFIDTag,
        Table,
        Repeater
	}

    /// <summary>
    /// Specifies the clipboard mode
    /// </summary>
	public enum EditorClipboardMode
	{
		/// <summary>
		/// The internal WPF Application clipboard is used. Copy and Paste commands work inside the same Application across all ThermalLabelEditor instances.
		/// </summary>
		Internal = 0,
		/// <summary>
		/// The System Clipboard is used. Copy and Paste commands work in apps running outside your WPF Application.
		/// </summary>
		System
	} 

	/// <summary>
    /// Specifies the policy to follow when a Duplex Item goes out of the bounding box while being dragged or resized.
    /// </summary>
	public enum DuplexOutOfBoundsPolicy
	{
		/// <summary>
		/// Moves the item outside the bounding box. This is the default value.
		/// </summary>
		MoveOutsideBoundingBox = 0,
		/// <summary>
		/// Sets the item's visibility to false.
		/// </summary>
		SetInvisible,
		/// <summary>
		/// Raises to the user the DuplexOutOfBounds event and let him handler how to handle that item.
		/// </summary>
		RaiseValidationWarning,
		/// <summary>
		/// Moves the item off the printable area (beyond the label's right edge), so it is kept in the template but not printed.
		/// </summary>
		IgnoreItem
	}

    /// <summary>
    /// Represents the delegate that handles the DuplexOutOfBounds event.
    /// </summary>
    public delegate void DuplexOutOfBoundsEventHandler(object sender, DuplexOutOfBoundsEventArgs e);

	/// <summary>
    /// Specifies duplex sides.
    /// </summary>
    public enum DuplexSide
    {
        Front = 0,
        Back
    }

    /// <summary>
    /// Specifies the grid type.
    /// </summary>
    public enum GridType
    {
        Lines = 0,
        Dots = 1
    }

    /// <summary>
    /// Specifies the supported keyboard shortcuts by the Editor.
    /// </summary>
    [Flags]
    public enum KeyboardShortcuts
    {
        /// <summary>
        /// Each shortcut is a separate bit so shortcuts can be combined; All (4095) sets exactly
        /// the twelve bits from CtrlC up to ArrowKeys.
        /// </summary>
        None = 0,
    	CtrlC = 1,
        CtrlX = 2,
        CtrlV = 4,
        CtrlZ = 8,
        CtrlY = 16,
        CtrlA = 32,
        CtrlPlus = 64,
        CtrlMinus = 128,
        CtrlZero = 256,
        Delete = 512,
        F2 = 1024,
        ArrowKeys = 2048,
        /// <summary>
        /// Adding a new shortcut needs a new power of two, and All must be raised to include it.
        /// </summary>
        All = 4095
    }

    /// <summary>
    /// Specifies layout alignments that can be performed on selected items.
    /// </summary>
    public enum LayoutAlignment : int
    {
        /// <summary>
        /// The members are numbered implicitly from 0 in order, so reordering them changes their
        /// stored numeric values.
        /// </summary>
        Left = 0,
        Right,
        Bottom,
        Top,
        CenterHorizontal,
        CenterVertical,
        /// <summary>
        /// The two Distribute values spread the spacing between items instead of aligning their
        /// edges.
        /// </summary>
        DistributeHorizontal, //horizontal spacing
        DistributeVertical //vertical spacing
    }

    /// <summary>
    /// Occurs before a duplex design is going to be disabled, so it can be cancelled
    /// </summary>
    public delegate void BeforeDuplexDesignDisabledEventHandler(object sender, BeforeDuplexDesignDisabledEventArgs e);
    /// <summary>
    /// Occurs whenever a DuplexItemSide change is triggered since in this side it's not visible.
    /// </summary>
    public delegate void DuplexItemSideChangedEventHandler(object sender, DuplexItemSideChangedEventArgs e);
}
