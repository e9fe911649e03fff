/*
 * Event data for a selection item property change, carrying one read-only flag, IsLiveUpdate, set
 * once in the constructor.
 */
using System;


namespace Neodynamic.Windows.ThermalLabelEditor {

    public class SelectionItemPropertyChangedEventArgs : EventArgs {
        private bool _isLiveUpdate;

        public SelectionItemPropertyChangedEventArgs(bool isLiveUpdate) {
            _isLiveUpdate = isLiveUpdate;
        }

        public bool IsLiveUpdate {
            get { return _isLiveUpdate; }
        }
    }
}
