using System.Xml.Serialization;
using System.Xml.Schema;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using Neodynamic.SDK.Barcode;

#pragma warning disable 0168
#pragma warning disable 0219
#pragma warning disable 0414
#pragma warning restore 219

namespace Neodynamic.SDK.Barcode
{
    /// <summary>
    /// Defines the possible finder shapes that can be selected.
    /// </summary>
    public enum ArtFinderShape
    {
        /// <summary>
        /// Specifies to draw finder shape cells using rectangle shapes with square corners.
        /// </summary>
        Rect,
        /// <summary>
        /// Specifies to draw finder shape cells using rectangle shapes with rounded corners.
        /// </summary>
        RoundRect,
        /// <summary>
        /// Specifies to draw finder shape cells using circles.
        /// </summary>
        Circle,
        Square = Rect
    }
}
