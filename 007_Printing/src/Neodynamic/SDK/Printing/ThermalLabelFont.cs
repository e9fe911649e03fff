/*
 * Holds a font as a name plus a content string, treats two instances as equal when both strings
 * match, raises PropertyChanged when either string changes, and saves to or loads from XML as an
 * "F" element carrying Name and Data attributes. Both Equals overloads delegate to the ==
 * operator, and GetHashCode uses the same two fields, so equal fonts hash alike. ReadXml expects
 * the reader already positioned on the "F" element.
 */
using System;
using System.ComponentModel;
using System.Xml;
#pragma warning disable CS0618
namespace Neodynamic.SDK.Printing
{
    public class ThermalLabelFont : IXmlPersistable, INotifyPropertyChanged
    {
        public ThermalLabelFont() { }
        public ThermalLabelFont(string name, string data)
        {
            _FontName = name;
            _Data = data;
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        public override bool Equals(object obj)
        {
            if ((obj is ThermalLabelFont))
            {
                ThermalLabelFont f = (ThermalLabelFont)obj;
                return (this == f);
            }
            return false;
        }

        public bool Equals(ThermalLabelFont font)
        {
            return (this == font);
        }

        public override int GetHashCode()
        {
            // XOR of the two string hashes, so fonts that are equal under == always produce the
            // same value.
            return _FontName.GetHashCode() ^ _Data.GetHashCode();
        }

        public static bool operator ==(ThermalLabelFont f1, ThermalLabelFont f2)
        {
            // Casting to object forces reference comparison and avoids calling this operator
            // recursively; the same instance, or both null, counts as equal.
            if ((object)f1 == (object)f2)
            {
                return true;
            }
            // Exactly one side null means not equal.
            if (((object)f1 == null) || ((object)f2 == null))
            {
                return false;
            }
            return (f1._FontName == f2._FontName && f1._Data == f2._Data);
        }

        public static bool operator !=(ThermalLabelFont f1, ThermalLabelFont f2)
        {
            // Negating == keeps null handling identical for both operators.
            return !(f1 == f2);
        }

        private string _FontName = string.Empty;

        public string Name
        {
            get { return _FontName; }
            set
            {
                // Assigning the current value raises no event.
                if (_FontName != value)
                {
                    _FontName = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        private string _Data = string.Empty;

        public string Data
        {
            get { return _Data; }
            set
            {
                if (_Data != value)
                {
                    _Data = value;
                    OnPropertyChanged("Data");
                }
            }
        }

        #region "XML serialization"

        void IXmlPersistable.WriteToXml(XmlWriter writer)
        {
            WriteXml(writer);
        }

        void IXmlPersistable.ReadFromXml(XmlReader reader)
        {
            ReadXml(reader);
        }

        internal void WriteXml(XmlWriter writer)
        {
            // WriteXml writes this element name, and ReadXml checks for it.
            writer.WriteStartElement("F");
            writer.WriteAttributeString("Name", Name);
            writer.WriteAttributeString("Data", Data);
            writer.WriteEndElement();
        }

        internal void ReadXml(XmlReader reader)
        {
            try
            {
                // An attribute that is absent leaves the property at its current value.
                if (reader.Name == "F")
                {
                    // MoveToAttribute positions the reader on the attribute, so Value returns its
                    // text.
                    if (reader.MoveToAttribute("Name"))
                        Name = reader.Value;
                    if (reader.MoveToAttribute("Data"))
                        Data = reader.Value;
                }
                else
                    throw new Exception(ThermalLabel.I18N.GetResourceString("errDeserializeExpectingElem") + "'ThermalLabelFont'");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion
    }
}
