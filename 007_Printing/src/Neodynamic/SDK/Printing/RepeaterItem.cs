/*
 * Declares RepeaterItem's layout and repeat properties, plus two small table helpers, TableColumn
 * and TableRow. RepeaterItem keeps Width and Height non-negative, accepts only right-angle
 * rotations and raises OnPropertyChanged when a stored value changes; its partial-class
 * persistence and copying use these same backing fields. TableColumn and TableRow each hold one
 * size, a fill Color and an optional hex fill string checked against a pattern from the resource
 * table. Each of the two writes and reads one XML element and clones itself through its setters,
 * and neither raises change notifications.
 */
using System;
using System.Text;
using System.Drawing;
using System.Xml;
using System.Globalization;
using SkiaSharp;
using Neodynamic.SDK.Printing;

namespace Neodynamic.SDK.Printing
{
    /// <summary>
    ///   Represent an item that is repeated contiguously to create an unidirectional continuous print (i.e. an electronic shelf label strip).
    ///   Repeater items are not visually part of the label design but only impact the printing by repeating the label.   
    /// </summary>
    public partial class RepeaterItem : Item
    {
        #region protected Members

        /// <summary>
        /// Width and Height start at 1, which is also the value WriteToXml treats as the default
        /// and leaves out.
        /// </summary>
        protected double _width = 1;
        protected double _height = 1;

        #endregion

        #region public c'tors

        /// <summary>
        /// Initializes a new instance of the RepeaterItem class.
        /// </summary>
        public RepeaterItem() { }

        /// <summary>
        /// Initializes a new instance of the RepeaterItem class.
        /// </summary>
        /// <param name="x">The x-coordinate.</param>
        /// <param name="y">The y-coordinate.</param>
        /// <param name="width">The item’s width.</param>
        /// <param name="height">The item’s height.</param>
        public RepeaterItem(double x, double y, double width, double height)
        {
            // Assigned through the setters, so a negative width or height passed here is stored as
            // 0.
            this.X = x;
            this.Y = y;
            this.Width = width;
            this.Height = height;
        }

        #endregion

        #region public properties

        /// <summary>
        /// The name of this item type.
        /// </summary>
        internal override string XmlElementName() { return "RepeaterItem"; }

        /// <summary>
        ///   Width of the item. 
        /// </summary>
        [System.ComponentModel.Category("Layout")]
        [Expressionable] //it can hold an expression henceforth can be Expressionable
        public double Width
        { 
            get { return _width; }
            set
            {
                // The comparison uses the raw value before clamping: with the width already 0,
                // setting -5 still enters the block, stores 0 again and raises the Width
                // notification.
                if (_width != value)
                {
                    if (value < 0)
                        _width = 0;
                    else
                        _width = value;

                    OnPropertyChanged(this, "Width");
                }
            }
        }

        /// <summary>
        ///   Height of the item.
        /// </summary>
        [System.ComponentModel.Category("Layout")]
        [Expressionable] //it can hold an expression henceforth can be Expressionable
        public double Height
        {
            get { return _height; }
            set
            {
                // Same clamping as Width: a negative value is stored as 0, and the comparison also
                // uses the unclamped value.
                if (_height != value)
                {
                    if (value < 0)
                        _height = 0;
                    else
                        _height = value;

                    OnPropertyChanged(this, "Height");
                }
            }
        }

        /// <summary>
        ///   Gets or sets the repeater rotation angle with regard to the Repeater.
        ///   <para>
        ///     OBS: Only angles of 0, 90, 180, and 270 degrees are supported.
        ///   </para>
        /// </summary>
        [System.ComponentModel.Category("Appearance")]
        [Expressionable] //it can hold an expression henceforth can be Expressionable
        public override int RotationAngle
        {
            get { return _rotationAngle; }
            set
            {
                // The angle is normalized first and the check runs on the normalized value; a
                // failed check throws before anything is stored, so the previous angle is kept.
                int v = (int)UnitConversion.NormalizeAngle(value);

                // Only multiples of 90 pass: 270 gives 270 % 90 = 0 and is stored, while 45 gives
                // 45 and throws ArgumentOutOfRangeException.
                if (v % 90 != 0)
                    throw new System.ArgumentOutOfRangeException("RotationAngle", ThermalLabel.I18N.GetResourceString("ItemRotationError"));

                // The notification fires only when the normalized angle differs from the stored
                // one, so setting the same angle twice raises it once.
                if (_rotationAngle != v)
                {
                    _rotationAngle = v;
                    OnPropertyChanged(this, "RotationAngle");
                }
            }
        }

        /// <summary>
        /// Gets or sets how many repeated labels are printed contiguously in unidirectional printing (i.e. Electronic Shelf Label).
        /// </summary>
        [System.ComponentModel.Category("Barcode Settings")]
        [Expressionable] //it can hold an expression henceforth can be Expressionable
        public int Count
        {
            get {return _count;}
            // There is no range check here: any int, including a negative one, is stored, and only
            // a change raises the Count notification.
            set { if (_count != value) { _count = value; OnPropertyChanged(this, "Count"); } }
        }

        #region internal memebers

        //repeated properties internal management
        private int _rotationAngle;
        /// <summary>
        /// Both fields default to 0, the values WriteToXml omits.
        /// </summary>
        private int _count;

        #endregion

        #endregion
    }
}
namespace Neodynamic.SDK.Printing
{
    public partial class TableColumn : IXmlPersistable, ICloneable
    {
        #region protected members
        /// <summary>
        /// The pattern is read from the resource table once per instance, and every non-empty
        /// FillColorHex value must match it.
        /// </summary>
        protected string HexColorPattern = ResourceStrings2.GetString(1460788481);
        #endregion

        #region private members
        private double _width;
        #endregion

        #region public properties
        /// <summary>
        /// Width of the column.
        /// </summary>
        public double Width
        {
            get {return _width; }
            // Negative widths are clamped to 0; unlike RepeaterItem's Width, no change
            // notification is raised.
            set { _width = value < 0 ? 0 : value; }
        }

        protected Color _fillColor = Color.White;
        public Color FillColor
        {
            get { return _fillColor; }
            set { if (_fillColor != value) { _fillColor = value; } }
        }

        protected string _fillColorHex = string.Empty;
        public string FillColorHex
        {
            get { return _fillColorHex; }
            set
            {
                // An empty string clears the hex color, and a non-empty value that fails the
                // pattern is ignored, with the old value kept and no exception. A null value is
                // not equal to string.Empty and goes to Regex.IsMatch, which throws
                // ArgumentNullException.
                if (value == string.Empty || System.Text.RegularExpressions.Regex.IsMatch(value, HexColorPattern))
                    if (_fillColorHex != value)
                    {
                        _fillColorHex = value;
                    }
            }
        }
        #endregion

        #region public IXmlPersistable members

        /// <summary>
        /// Width is always written, the fill color only when it is not White, and the hex string
        /// only when it is non-empty, so a default column produces an element with a single
        /// attribute.
        /// </summary>
        public void WriteToXml(XmlWriter writer)
        {
            writer.WriteStartElement(ResourceStrings2.GetString(1461133786));

            // The invariant culture keeps the decimal separator a dot, matching the invariant
            // parse in ReadFromXml.
            writer.WriteAttributeString(ResourceStrings2.GetString(1460781505), this.Width.ToString(CultureInfo.InvariantCulture));
            if(this.FillColor != Color.White)
                writer.WriteAttributeString(ResourceStrings2.GetString(1460742567), this.FillColor.ToString());
            if (!string.IsNullOrEmpty(this.FillColorHex))
                writer.WriteAttributeString(ResourceStrings2.GetString(1460742583), this.FillColorHex);
            writer.WriteEndElement();
        }

        /// <summary>
        /// The reader must be on the column element or an exception is thrown. Absent attributes
        /// keep their current values, and the hex value passes through the setter, so a
        /// non-matching string read from XML is dropped silently.
        /// </summary>
        public void ReadFromXml(XmlReader reader)
        {
            try
            {
                if (reader.Name == ResourceStrings2.GetString(1461133786))
                {
                    if (reader.MoveToAttribute(ResourceStrings2.GetString(1460781505)))
                        this.Width = double.Parse(reader.Value, CultureInfo.InvariantCulture);
                    if (reader.MoveToAttribute(ResourceStrings2.GetString(1460742567)))
                        this.FillColor = (Color)Enum.Parse(typeof(Color), reader.Value);
                    if (reader.MoveToAttribute(ResourceStrings2.GetString(1460742583)))
                        this.FillColorHex = reader.Value;
                }
                else
                {
                    throw new Exception(ThermalLabel.I18N.GetResourceString(ResourceStrings2.GetString(1460783429)) + ResourceStrings2.GetString(1461133743));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region public ICloneable members
        /// <summary>
        /// The copy runs through the setters; the hex string already matched the pattern on this
        /// instance, so it is accepted again on the copy.
        /// </summary>
        public object Clone()
        {
            TableColumn c = new TableColumn();

            c.Width = this.Width;
            c.FillColor = this.FillColor;
            c.FillColorHex = this.FillColorHex;

            return c;
        }

        #endregion
    }
}
namespace Neodynamic.SDK.Printing
{
    public partial class TableRow : IXmlPersistable, ICloneable
    {
        #region protected members
        /// <summary>
        /// TableRow mirrors TableColumn with Height in place of Width, using the same pattern
        /// resource for its hex fill.
        /// </summary>
        protected string HexColorPattern = ResourceStrings2.GetString(1460788481);
        #endregion
        #region private members
        private double _height;
        #endregion

        #region public properties
        /// <summary>
        /// Height of the row.
        /// </summary>
        public double Height
        {
            get {return _height;}
            // Negative heights become 0, without any change notification.
            set { _height = value < 0 ? 0 : value; }
        }

        protected Color _fillColor = Color.White;
        public Color FillColor
        {
            get { return _fillColor; }
            set { if (_fillColor != value) { _fillColor = value; } }
        }

        protected string _fillColorHex = string.Empty;
        public string FillColorHex
        {
            get { return _fillColorHex; }
            set
            {
                // Same rule as the column: an empty string clears the value and a non-matching
                // string is ignored.
                if (value == string.Empty || System.Text.RegularExpressions.Regex.IsMatch(value, HexColorPattern))
                    if (_fillColorHex != value)
                    {
                        _fillColorHex = value;
                    }
            }
        }
        #endregion

        #region public IXmlPersistable members

        /// <summary>
        /// Height is always written, and the fill attributes follow the same omit-when-default
        /// rules as in TableColumn.
        /// </summary>
        public void WriteToXml(XmlWriter writer)
        {
            writer.WriteStartElement(ResourceStrings2.GetString(1461133745));

            writer.WriteAttributeString(ResourceStrings2.GetString(1460781525), this.Height.ToString(CultureInfo.InvariantCulture));
            if (this.FillColor != Color.White)
                writer.WriteAttributeString(ResourceStrings2.GetString(1460742567), this.FillColor.ToString());
            if (!string.IsNullOrEmpty(this.FillColorHex))
                writer.WriteAttributeString(ResourceStrings2.GetString(1460742583), this.FillColorHex);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads the row element the same way TableColumn.ReadFromXml reads its column, throwing
        /// for any other element name and keeping current values for absent attributes.
        /// </summary>
        public void ReadFromXml(XmlReader reader)
        {
            try
            {
                if (reader.Name == ResourceStrings2.GetString(1461133745))
                {
                    if (reader.MoveToAttribute(ResourceStrings2.GetString(1460781525)))
                        this.Height = double.Parse(reader.Value, CultureInfo.InvariantCulture);
                    if (reader.MoveToAttribute(ResourceStrings2.GetString(1460742567)))
                        this.FillColor = (Color)Enum.Parse(typeof(Color), reader.Value);
                    if (reader.MoveToAttribute(ResourceStrings2.GetString(1460742583)))
                        this.FillColorHex = reader.Value;
                }
                else
                {
                    throw new Exception(ThermalLabel.I18N.GetResourceString(ResourceStrings2.GetString(1460783429)) + ResourceStrings2.GetString(1461133703));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }            
        }
        #endregion

        #region public ICloneable members
        /// <summary>
        /// Returns a new row with the same height and fill values, copied through the setters.
        /// </summary>
        public object Clone()
        {
            TableRow c = new TableRow();

            c.Height = this.Height;
            c.FillColor = this.FillColor;
            c.FillColorHex = this.FillColorHex;

            return c;
        }

        #endregion
    }
}
