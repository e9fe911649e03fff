using System;
using Neodynamic.SDK.Printing;

namespace Neodynamic.Windows.ThermalLabelEditor
{
    /// <summary>
    /// Provides Label Editor data about the Duplex item side changed action
    /// </summary>
    public class DuplexItemSideChangedEventArgs : EventArgs
    {
        /// <summary>
        /// All three fields are fixed at construction, so a handler cannot alter which item moved
        /// or its sides.
        /// </summary>
        private readonly Item _item;
        private readonly DuplexSide _fromSide;
        private readonly DuplexSide _toSide;

        //no default constructor
        public DuplexItemSideChangedEventArgs(Item item, DuplexSide fromSide, DuplexSide toSide) : base()
        {
            // The item is the live reference, so changes a handler makes to it affect the label
            // being designed.
            _item = item;
            // FromSide and ToSide are stored as given; nothing here checks that they differ.
            _fromSide = fromSide;
            _toSide = toSide;
        }

        /// <summary>
        /// Gets a reference of the item whose side was changed
        /// This property is read-only
        /// </summary>
        public Item Item
        {
            get { return _item; }
        }

        /// <summary>
        /// Gets the previous side: Front or Back of the item just changed to another side
        /// This property is read-only
        /// </summary>
        public DuplexSide FromSide
        {
            get { return _fromSide; }
        }

        /// <summary>
        /// Gets the new side: Front or Back of the item that just changed from another side
        /// This property is read-only
        /// </summary>
        public DuplexSide ToSide
        {
            get { return _toSide; }
        }
    }
}
