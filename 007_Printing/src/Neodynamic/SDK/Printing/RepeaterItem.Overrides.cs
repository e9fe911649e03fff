/*
 * Gives RepeaterItem no visual or printer output of its own and supplies its persistence, copying
 * and unit conversion. The render and command overrides return null or draw nothing, so the item
 * adds no pixels or command bytes. WriteToXml and ReadFromXml form a pair: the writer emits the
 * base attributes plus only those repeater attributes that differ from their defaults, and the
 * reader restores whichever attributes are present, leaving the rest at their current values.
 * Clone copies through public setters, while UpdateFrom copies straight into the backing fields of
 * an existing instance.
 */
using System;
using System.Xml;
using System.Globalization;
using SkiaSharp;
using Neodynamic.SDK.Printing;

namespace Neodynamic.SDK.Printing
{
    public partial class RepeaterItem
    {
        #region internal members

        internal string label = string.Empty;

        /// <summary>
        /// Returns null instead of a bitmap, since the item has no image of its own to rasterize.
        /// </summary>
        internal override SKBitmap RenderBitmap()
        {
            return null;
        }

        /// <summary>
        /// Empty body: nothing is drawn onto the canvas for this item.
        /// </summary>
        internal override void DrawTo(SKCanvas canvas) { }

        /// <summary>
        /// Each printer-language generator here returns null rather than an empty array, so no
        /// command bytes come from this item.
        /// </summary>
        internal override byte[] FingerPrintCommandBytes() { return null; }
        internal override byte[] BuiltinRasterCommandBytes() { return null; }
        internal override byte[] GetZplCommands() { return null; }
        internal override byte[] GetEplCommands() { return null; }

        #endregion
    }
}
namespace Neodynamic.SDK.Printing
{
    public partial class RepeaterItem
    {
        #region public IXmlPersistable members

        internal override void WriteToXml(XmlWriter writer)
        {
            writer.WriteStartElement(this.XmlElementName());

            //write common item attributes (i.e. Name, X, Y, etc.)
            base.WriteBaseItemAttributesToXml(writer);

            // Attributes are written only when they differ from the defaults (Width and Height 1,
            // RotationAngle and Count 0), so reading the element back into a new instance restores
            // the same values; the invariant culture writes a width of 2.5 as "2.5" under any
            // locale.
            if (this.Width != 1)
                writer.WriteAttributeString("Width", this.Width.ToString(CultureInfo.InvariantCulture));
            if (this.Height != 1)
                writer.WriteAttributeString("Height", this.Height.ToString(CultureInfo.InvariantCulture));
            if (this.RotationAngle != 0)
                writer.WriteAttributeString("RotationAngle", this.RotationAngle.ToString(CultureInfo.InvariantCulture));
            if (this.Count != 0)
                writer.WriteAttributeString("Count", this.Count.ToString(CultureInfo.InvariantCulture));

            writer.WriteEndElement();
        }


        /// <summary>
        /// The reader must be positioned on an element named like XmlElementName(), and any other
        /// name throws a localized invalid-data message. Missing attributes leave the current
        /// values untouched, and values go through the property setters, so a negative Width
        /// becomes 0 and a RotationAngle not divisible by 90 throws; malformed text makes Parse
        /// throw FormatException.
        /// </summary>
        internal override void ReadFromXml(XmlReader reader)
        {
            try
            {
                if (reader.Name == this.XmlElementName())
                {
                    //read common item attributes (i.e. Name, X, Y, etc.)
                    ReadBaseItemAttributesFromXml(reader);

                    if (reader.MoveToAttribute("Width"))
                        this.Width = double.Parse(reader.Value, CultureInfo.InvariantCulture);
                    if (reader.MoveToAttribute("Height"))
                        this.Height = double.Parse(reader.Value, CultureInfo.InvariantCulture);
                    if (reader.MoveToAttribute("RotationAngle"))
                        this.RotationAngle = int.Parse(reader.Value, CultureInfo.InvariantCulture);
                    if (reader.MoveToAttribute("Count"))
                        this.Count = int.Parse(reader.Value, CultureInfo.InvariantCulture);
                    if (reader.MoveToAttribute("ReadOnly"))
                        this.ReadOnly = bool.Parse(reader.Value);
                }
                else
                {
                    throw new Exception(ThermalLabel.I18N.GetResourceString("XmlInvalidData") + ":\n" + this.XmlElementName());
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
        /// Copies through the public setters, so RotationAngle is validated again and change
        /// notifications fire on the new instance rather than on this one.
        /// </summary>
        public override Item Clone()
        {
            RepeaterItem ti = new RepeaterItem();

            ti.Name = this.Name;
            ti.X = this.X;
            ti.Y = this.Y;
            ti.UnitType = this.UnitType;
            ti.Dpi = this.Dpi;
            ti.DataField = this.DataField;
            ti.DataFieldFormatString = this.DataFieldFormatString;
            ti.Comments = this.Comments;
            ti.CacheItemId = this.CacheItemId;
            ti.UseCache = this.UseCache;
            ti.Tag = this.Tag;
            ti.Height = this.Height;
            ti.Width = this.Width;
            ti.RotationAngle = this.RotationAngle;
            ti.Count = this.Count;
            ti.Locked = this.Locked;
            ti.Editable = this.Editable;
            ti.GroupName = this.GroupName;
            ti.Expression = this.Expression;
            ti.Visible = this.Visible;
            ti.Resizable = this.Resizable;
            ti.ReadOnly = this.ReadOnly;

            return ti;
        }


        /// <summary>
        /// Only another RepeaterItem is accepted; any other Item type throws ArgumentException.
        /// Values go straight into the backing fields, so the Width, Height, RotationAngle and
        /// Count setters are bypassed, with no OnPropertyChanged, clamping or angle check.
        /// </summary>
        public override void UpdateFrom(Item item)
        {
            if (item is RepeaterItem)
            {
                this._name = item.Name;
                this._x = item.X;
                this._y = item.Y;
                this._unitType = item.UnitType;
                this._dpi = item.Dpi;
                this._dataField = item.DataField;
                this._dataFieldFormatString = item.DataFieldFormatString;
                this._useCache = item.UseCache;
                this._cacheItemId = item.CacheItemId;
                this._printAsGraphic = item.PrintAsGraphic;
                this._comments = item.Comments;
                this._tag = item.Tag;
                this._expression = item.Expression;

                this._height = ((RepeaterItem)item).Height;
                this._width = ((RepeaterItem)item).Width;
                this._rotationAngle = ((RepeaterItem)item).RotationAngle;
                this._count = ((RepeaterItem)item).Count;

                this._locked = item.Locked;
                this._editable = item.Editable;
                this._visible = item.Visible;
                this._groupName = item.GroupName;
                this._resizable = item.Resizable;
                this._readonly = item.ReadOnly;
            }
            else
                throw new System.ArgumentException(ThermalLabel.I18N.GetResourceString("InvalidItem") + this.XmlElementName());
        }


        /// <summary>
        /// Each value is converted from the current UnitType at the item's Dpi and then rounded;
        /// UnitType is read by all four calls and not changed here, so it must still name the
        /// source unit while they run.
        /// </summary>
        public override void ConvertToUnit(UnitType unit, int numOfFractionalDigits = -1)
        {
            this.X = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(this.UnitType, this.X, unit, this.Dpi), numOfFractionalDigits);
            this.Y = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(this.UnitType, this.Y, unit, this.Dpi), numOfFractionalDigits);
            this.Width = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(this.UnitType, this.Width, unit, this.Dpi), numOfFractionalDigits);
            this.Height = MathExtensions.RoundToDigits(UnitConversion.ConvertUnits(this.UnitType, this.Height, unit, this.Dpi), numOfFractionalDigits);
        }

        #endregion
    }
}
