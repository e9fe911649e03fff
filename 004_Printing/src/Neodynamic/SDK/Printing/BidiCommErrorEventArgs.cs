/*
 * Event data that carries one Exception for handlers of an error event; the property stores and
 * returns it unchanged.
 */
using System;

namespace Neodynamic.SDK.Printing
{
    public class BidiCommErrorEventArgs : EventArgs
    {
        private Exception error;

        public Exception Exception
        {
            get { return error; }
            set { error = value; }
        }
    }
}
