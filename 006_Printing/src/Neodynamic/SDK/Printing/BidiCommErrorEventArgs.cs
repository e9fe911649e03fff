/*
 * Event data that hands a settable exception to event handlers.
 */
using System;

namespace Neodynamic.SDK.Printing
{
	public class BidiCommErrorEventArgs : EventArgs
	{
        public Exception Exception { get; set; }
	}
}
