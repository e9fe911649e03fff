using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Neodynamic.WebControls.BarcodeProfessional;

namespace Neodynamic.WebControls.Design
{
    /// <summary>
    /// One row of the symbology drop-down and of the symbologies tab (compare SymbologyItem in
    /// 017_Barcode). The product's captions and details are hidden resources that are not in the
    /// part, so the title is the Symbology member name and the detail line is empty.
    /// </summary>
    internal sealed class SymbologyListItem : IComparable
    {
        public SymbologyListItem(Symbology symbology, string description, string detail)
        {
            Symbology = symbology;
            SymbologyDescription = description;
            SymbologyDescriptionDetail = detail;
        }

        public Symbology Symbology { get; private set; }
        public string SymbologyDescription { get; private set; }
        public string SymbologyDescriptionDetail { get; private set; }

        public override string ToString() { return SymbologyDescription; }

        public int CompareTo(object obj)
        {
            return string.CompareOrdinal(SymbologyDescription, ((SymbologyListItem)obj).SymbologyDescription);
        }

        /// <summary>One item per Symbology member, sorted by name.</summary>
        public static ArrayList CreateAll()
        {
            var list = new ArrayList();
            foreach (Symbology s in Enum.GetValues(typeof(Symbology)))
                list.Add(new SymbologyListItem(s, s.ToString(), string.Empty));
            list.Sort();
            return list;
        }

        /// <summary>Every preview is drawn as PNG.</summary>
        public static ImageFormat GetSymbologyImageFormat(Symbology symbology)
        {
            return ImageFormat.Png;
        }

        /// <summary>
        /// Renders the control's default code in the given symbology at 96 dpi with its bars
        /// fitted to size (in inches). Any rendering fault propagates; the list box catches it.
        /// </summary>
        public static Image GetSymbologyPreviewImage(Symbology symbology, ImageFormat format, SizeF size)
        {
            var barcode = new BarcodeProfessional.BarcodeProfessional();
            barcode.Symbology = symbology;
            barcode.BarcodeUnit = BarcodeUnit.Inch;
            byte[] bytes = barcode.GetBarcodeImage(format, 96f, size);
            return Image.FromStream(new MemoryStream(bytes));
        }
    }
}
