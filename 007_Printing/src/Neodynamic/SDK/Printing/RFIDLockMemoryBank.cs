/*
 * Holds RFID lock settings for the kill password, the access password and the EPC and USER memory
 * banks, plus an Apply flag, and raises PropertyChanged only when a setter gets a different value.
 * Serialize writes the five values as one comma-separated string in a fixed order, and Deserialize
 * reads that same order back. RFIDLockMemoryBankConverter, linked through the TypeConverter
 * attribute, uses this pair to turn instances into strings and back. For code generation it
 * describes an instance as a call to the parameterless constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Threading;

namespace Neodynamic.SDK.Printing
{

    /// <summary>
    /// Defines whether a given memory bank is permanently locked.
    /// </summary>
    [TypeConverter(typeof(RFIDLockMemoryBankConverter))]
    public class RFIDLockMemoryBank : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing delegate for PropertyChanged: the add and remove accessors swap it atomically,
        /// and OnPropertyChanged reads it.
        /// </summary>
        private PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Builds the combined delegate from a snapshot and stores it only if the field still
            // holds that snapshot. If another thread changed the field meanwhile, CompareExchange
            // returns the newer value and the loop retries with it, so no concurrent subscription
            // is lost.
            add
            {
                PropertyChangedEventHandler chandler;
                PropertyChangedEventHandler chandler2 = this._propertyChanged;
                do
                {
                    chandler = chandler2;
                    PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler)Delegate.Combine(chandler, value);
                    chandler2 = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._propertyChanged, handler3, chandler);
                }
                while (chandler2 != chandler);
            }
            // Uses the same retry loop as add, with Delegate.Remove; removing a handler that was
            // never added leaves the list as it was.
            remove
            {
                PropertyChangedEventHandler chandler;
                PropertyChangedEventHandler chandler2 = this._propertyChanged;
                do
                {
                    chandler = chandler2;
                    PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler)Delegate.Remove(chandler, value);
                    chandler2 = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._propertyChanged, handler3, chandler);
                }
                while (chandler2 != chandler);
            }
        }

        /// <summary>
        /// Raises the System.ComponentModel.INotifyPropertyChanged.PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">The property that has a new value.</param>
        protected void OnPropertyChanged(string propertyName)
        {
            // With no subscribers, nothing is raised.
            if (this._propertyChanged != null)
            {
                this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Until a setter or Deserialize assigns them, these hold false and the enum's zero value.
        /// </summary>
        private bool _apply;
        private RFIDLockValue _killPassword;
        private RFIDLockValue _accessPassword;
        private RFIDLockValue _epcMemoryBank;
        private RFIDLockValue _userMemoryBank;


        /// <summary>
        /// Gets or sets a value indicating whether the lock is applied.
        /// </summary>
        public bool Apply 
        { 
            get { return _apply; }
            set
            {
                // This equality guard is repeated in every setter, so assigning the current value
                // raises no event. Because Deserialize goes through the setters, only the fields
                // whose parsed value differs send a notification.
                if (value != this._apply)
                {
                    this._apply = value;
                    this.OnPropertyChanged("Apply");
                }
            }
        }
        /// <summary>
        /// Gets or sets the kill password lock's mode.
        /// </summary>
        public RFIDLockValue KillPassword
        {
            get { return _killPassword; }
            set
            {
                if (value != this._killPassword)
                {
                    this._killPassword = value;
                    this.OnPropertyChanged("KillPassword");
                }
            }
        }
        /// <summary>
        /// Gets or sets the access password lock's mode.
        /// </summary>
        public RFIDLockValue AccessPassword 
        { 
            get { return _accessPassword; }
            set
            {
                if (value != this._accessPassword)
                {
                    this._accessPassword = value;
                    this.OnPropertyChanged("AccessPassword");
                }
            }
        }
        /// <summary>
        /// Gets or sets the EPC memory bank's lock mode.
        /// </summary>
        public RFIDLockValue EPCMemoryBank 
        { 
            get { return _epcMemoryBank; }
            set
            {
                if (value != this._epcMemoryBank)
                {
                    this._epcMemoryBank = value;
                    this.OnPropertyChanged("EPCMemoryBank");
                }
            }
        }
        /// <summary>
        /// Gets or sets the USER memory bank's lock mode.
        /// </summary>
        public RFIDLockValue USERMemoryBank 
        { 
            get { return _userMemoryBank; }
            set
            {
                if (value != this._userMemoryBank)
                {
                    this._userMemoryBank = value;
                    this.OnPropertyChanged("USERMemoryBank");
                }
            }
        }



        /// <summary>
        /// Converts the <see cref="RFIDLockMemoryBank"/> value to its equivalent string representation.
        /// </summary>
        /// <returns>String that represents the <see cref="RFIDLockMemoryBank"/> value</returns>
        internal string Serialize()
        {
            List<string> res = new List<string>();

            // The bool is formatted invariantly as True or False. Each enum value is written with
            // ToString, normally its member name, which Enum.Parse in Deserialize accepts back.
            res.Add(this.Apply.ToString(CultureInfo.InvariantCulture));
            res.Add(this.KillPassword.ToString());
            res.Add(this.AccessPassword.ToString());
            res.Add(this.EPCMemoryBank.ToString());
            res.Add(this.USERMemoryBank.ToString());

            return string.Join(",", res.ToArray());
        }

        /// <summary>
        ///  Converts the strictly formatted string to its <see cref="RFIDLockMemoryBank"/> equivalent.
        /// </summary>
        /// <param name="s">A specially-formatted string that contains lock values.</param>
        internal void Deserialize(string s)
        {
            string[] values = null;
            try
            {
                // A null or empty string leaves every field unchanged.
                if (!string.IsNullOrEmpty(s))
                {
                    values = s.Split(new char[] { ',' });

                    // A string that splits into any count other than five parts is ignored as a
                    // whole. With five parts, fields are assigned in order and the empty catch
                    // swallows the first parse failure, so the earlier fields keep their new
                    // values. For example, a valid Apply followed by an unknown kill-password name
                    // updates Apply and leaves the other four as they were.
                    if (values.Length == 5)
                    {
                        this.Apply = bool.Parse(values[0]);
                        this.KillPassword = (RFIDLockValue)Enum.Parse(typeof(RFIDLockValue), values[1]);
                        this.AccessPassword = (RFIDLockValue)Enum.Parse(typeof(RFIDLockValue), values[2]);                        
                        this.EPCMemoryBank = (RFIDLockValue)Enum.Parse(typeof(RFIDLockValue), values[3]);
                        this.USERMemoryBank = (RFIDLockValue)Enum.Parse(typeof(RFIDLockValue), values[4]);
                    }
                }
            }
            catch { }
        }

    }


    /// <summary>
    /// ExpandableObjectConverter lets a property grid show the sub-properties, while the string
    /// form below is the Serialize text.
    /// </summary>
    public class RFIDLockMemoryBankConverter : ExpandableObjectConverter
    {

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;

            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string) || destinationType == typeof(InstanceDescriptor))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // A null source yields a new default instance instead of an error.
            if (value == null)
                return new RFIDLockMemoryBank();

            if (value is string)
            {
                RFIDLockMemoryBank res = new RFIDLockMemoryBank();
                // Malformed text still returns an instance, because Deserialize ignores bad input
                // and keeps the defaults.
                res.Deserialize((string)value);
                return res;
            }

            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Any non-null value of another type is rejected with an ArgumentException whose
            // message comes from a localized resource string.
            if (value != null)
                if (value != null && !(value is RFIDLockMemoryBank))
                    throw new ArgumentException(ThermalLabel.I18N.GetResourceString("InvalidArgument") + "Value", "value");


            // String and InstanceDescriptor conversions are handled here. Other targets go to the
            // base converter.
            if (destinationType == typeof(string))
            {
                return ((RFIDLockMemoryBank)value).Serialize();
            }

            if (destinationType == typeof(InstanceDescriptor))
            {
                // Names the public parameterless constructor with no arguments. Passing false
                // marks the description as incomplete, so a code serializer also writes the
                // individual property values after construction.
                return new InstanceDescriptor(typeof(RFIDLockMemoryBank).GetConstructor(Type.EmptyTypes), null, false);
            }

            // All other source types and target types are left to the base converter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
