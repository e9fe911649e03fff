/*
 * Event data that hands a settable string payload to event handlers.
 */
using System;

namespace Neodynamic.SDK.Printing
{
	public class BidiCommEventArgs : EventArgs
	{
        public string Data { get; set; }

    }
}
