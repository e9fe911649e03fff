using System.Collections.Generic;
using System.ComponentModel;
using Neodynamic.SDK.Printing;

namespace Neodynamic.Windows.ThermalLabelEditor
{
    /// <summary>
    /// Provides Label Editor data about out of bounds items (if any) when validating duplex items action
    /// </summary>
    public class DuplexOutOfBoundsEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Setting Cancel lets a handler stop the validation action; the list itself is read-only
        /// to handlers.
        /// </summary>
        private readonly IReadOnlyList<DuplexOutOfBoundsItem> _items;

        //no default constructor
        public DuplexOutOfBoundsEventArgs(IReadOnlyList<DuplexOutOfBoundsItem> items) : base()
        {
            // The list is held by reference and may be empty or null exactly as the caller passed
            // it.
            _items = items;
        }

        /// <summary>
        /// Gets a reference of the list containing out of bounds items
        /// This property is read-only
        /// </summary>
        public IReadOnlyList<DuplexOutOfBoundsItem> Items
        {
            get { return _items; }
        }
    }

    /// <summary>
    /// Pairs an item with the side it sits on, since the same label can hold items on both front
    /// and back.
    /// </summary>
    public class DuplexOutOfBoundsItem
    {
        private readonly Item _item;
        private readonly DuplexSide _side;

        //no default constructor
        public DuplexOutOfBoundsItem(Item item, DuplexSide side)
        {
            // Neither value is validated; the item may be null.
            _item = item;
            _side = side;
        }

        /// <summary>
        /// Gets a reference of the out of bounds item
        /// </summary>
        public Item Item
        {
            get { return _item; }
        }

        /// <summary>
        /// Gets the side: Front or Back of the item that is currently out of bounds
        /// </summary>
        public DuplexSide Side
        {
            get { return _side; }
        }
    }
}
