/*
 * Event data that carries one string in Data for handlers of this event; it is stored and returned
 * unchanged, with no validation.
 */
using System;

namespace Neodynamic.SDK.Printing
{
    public class BidiCommEventArgs : EventArgs
    {
        private string data;

        public string Data
        {
            get { return data; }
            set { data = value; }
        }
    }
}
