using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Threading;

namespace Neodynamic.SDK.Printing
{
    /// <summary>
    /// Defines whether a given memory bank is permanently locked.
    /// </summary>
    [TypeConverter(typeof(RFIDPermaLockMemorySectionConverter))]
    public class RFIDPermaLockMemorySection : INotifyPropertyChanged
    {
        private PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Lock-free subscribe: the Combine is retried until CompareExchange shows no other
            // thread changed the field between the read and the write.
            add
            {
                PropertyChangedEventHandler chandler;
                PropertyChangedEventHandler handler2 = this._propertyChanged;
                do
                {
                    chandler = handler2;
                    PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler)Delegate.Combine(chandler, value);
                    handler2 = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._propertyChanged, handler3, chandler);
                }
                while (handler2 != chandler);
            }
            // Same retry pattern as add, using Remove. Removing a handler that was never added
            // leaves the list unchanged.
            remove
            {
                PropertyChangedEventHandler chandler;
                PropertyChangedEventHandler handler2 = this._propertyChanged;
                do
                {
                    chandler = handler2;
                    PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler)Delegate.Remove(chandler, value);
                    handler2 = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._propertyChanged, handler3, chandler);
                }
                while (handler2 != chandler);
            }
        }

        /// <summary>
        /// Raises the System.ComponentModel.INotifyPropertyChanged.PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">The property that has a new value.</param>
        protected void OnPropertyChanged(string propertyName)
        {
            // The field is read once for the check and again for the call, so a concurrent
            // unsubscribe in between can leave it null.
            if (this._propertyChanged != null)
            {
                this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        private bool _apply;
        private int _start;
        private int _numOfSections;


        /// <summary>
        /// Gets or sets a value indicating whether the lock is applied.
        /// </summary>
        public bool Apply
        {
            get { return _apply; }
            set
            {
                if (value != this._apply)
                {
                    this._apply = value;
                    this.OnPropertyChanged("Apply");
                }
            }
        }
        /// <summary>
        /// Gets or sets the starting section to be locked.
        /// </summary>
        public int StartingSection
        {
            get { return _start; }
            set
            {
                // Only a real change raises PropertyChanged. No range check is made, so negative
                // values are stored as they are.
                if (value != this._start)
                {
                    this._start = value;
                    this.OnPropertyChanged("StartingSection");
                }
            }
        }
        /// <summary>
        /// Gets or sets the number of sections to be locked.
        /// </summary>
        public int NumberOfSections
        {
            get { return _numOfSections; }
            set
            {
                if (value != this._numOfSections)
                {
                    this._numOfSections = value;
                    this.OnPropertyChanged("NumberOfSections");
                }
            }
        }


        /// <summary>
        /// Converts the <see cref="RFIDPermaLockMemorySection"/> value to its equivalent string representation.
        /// </summary>
        /// <returns>String that represents the <see cref="RFIDPermaLockMemorySection"/> value</returns>
        internal string Serialize()
        {
            // The order Apply, StartingSection, NumberOfSections matches the positions that
            // Deserialize reads.
            List<string> res = new List<string>();

            res.Add(this.Apply.ToString(CultureInfo.InvariantCulture));
            // The invariant culture keeps the digits free of locale-specific formatting.
            res.Add(this.StartingSection.ToString(CultureInfo.InvariantCulture));
            res.Add(this.NumberOfSections.ToString(CultureInfo.InvariantCulture));

            return string.Join(",", res.ToArray());
        }

        /// <summary>
        ///  Converts the strictly formatted string to its <see cref="RFIDPermaLockMemorySection"/> equivalent.
        /// </summary>
        /// <param name="s">A specially-formatted string that contains lock values.</param>
        internal void Deserialize(string s)
        {
            // Null, empty, or a field count other than three changes nothing. For example,
            // "True,2,4" sets Apply to true, StartingSection to 2 and NumberOfSections to 4.
            string[] values = null;
            try
            {
                if (!string.IsNullOrEmpty(s))
                {
                    values = s.Split(new char[] { ',' });

                    if (values.Length == 3)
                    {
                        this.Apply = bool.Parse(values[0]);
                        // int.Parse uses the current culture here, while Serialize writes with the
                        // invariant culture. Out-of-range or non-numeric text throws and is
                        // swallowed below.
                        this.StartingSection = int.Parse(values[1]);
                        this.NumberOfSections = int.Parse(values[2]);
                    }
                }
            }
            catch { }
        }

    }

}
