using System.Collections.Generic;
using System.ComponentModel;
using Neodynamic.SDK.Printing;

namespace Neodynamic.Windows.ThermalLabelEditor
{
    /// <summary>
    /// Provides Label Editor data about the Duplex design being disabled action
    /// </summary>
    public class BeforeDuplexDesignDisabledEventArgs : CancelEventArgs
    {
        /// <summary>
        /// The list is kept as passed, not copied; handlers see the same items the editor is about
        /// to remove from the back side.
        /// </summary>
        private readonly IReadOnlyList<Item> _backSideItems;

        //no default constructor
        public BeforeDuplexDesignDisabledEventArgs(IReadOnlyList<Item> backSideItems) : base()
        {
            // No null check is made, so BackSideItems returns whatever the caller supplied,
            // including null.
            _backSideItems = backSideItems;
        }

        /// <summary>
        /// Gets a reference to the list of back side items (items belonging to the back content side) that are going to be removed
        /// This property is read-only
        /// </summary>
        public IReadOnlyList<Item> BackSideItems
        {
            get { return _backSideItems; }
        }
    }
}
