/*
 * Defines a base for printer communication channels: subclasses override Open, Close and Send, and
 * report problems by raising error and data events rather than by throwing. Handlers are kept in
 * two private delegate fields. The Add and Remove methods update these fields without locks, and
 * OnError and OnDataRead read each field once before invoking it. A text encoding, UTF-8 unless
 * changed, sets how subclasses turn outgoing strings into bytes. The two EventArgs classes carry
 * each event's payload: an exception, or a received string.
 */
using System;
using System.Text;
using Neodynamic.SDK.Printing;

internal class CommunicatorBase
{
    #region "Properties"
    /// <summary>
    /// Subclasses encode outgoing text with this; SerialPortConnection.Send calls GetBytes on it
    /// before writing.
    /// </summary>
    private Encoding inputEncoding = Encoding.UTF8;
    internal Encoding GetEncoding()
    {
        return inputEncoding;
    }

    internal void SetEncoding(Encoding value)
    {
        inputEncoding = value;
    }
    #endregion

    #region "Methods"
    /// <summary>
    /// The base versions do nothing, and Open returns false, so a channel with no override reports
    /// that it never opened.
    /// </summary>
    internal virtual bool Open() { return false; }

    internal virtual void Close() { }

    internal virtual void Send(string data) { }

#region "Events"
    private ErrorEventHandler DispatchError;
    /// <summary>
    /// Lock-free add: take a snapshot of the field, build the combined list, and store it only if
    /// the field still equals the snapshot. If another thread changed it meanwhile, CompareExchange
    /// returns the newer list and the loop retries on that.
    /// </summary>
    internal void AddErrorHandler(ErrorEventHandler value)
    {
        var handler = this.DispatchError;
        ErrorEventHandler combinedHandlers;
        do
        {
            combinedHandlers = handler;
            ErrorEventHandler newHandler = (ErrorEventHandler)Delegate.Combine(combinedHandlers, value);
            handler = System.Threading.Interlocked.CompareExchange(ref DispatchError, newHandler, combinedHandlers);
        }
        while (handler != combinedHandlers);
    }

    /// <summary>
    /// Same retry loop as AddErrorHandler; removing a handler that is not registered leaves the
    /// list unchanged.
    /// </summary>
    internal void RemoveErrorHandler(ErrorEventHandler value)
    {
        var handler = DispatchError;
        ErrorEventHandler combinedHandlers;
        do
        {
            combinedHandlers = handler;
            ErrorEventHandler newHandler = (ErrorEventHandler)Delegate.Remove(combinedHandlers, value);
            handler = System.Threading.Interlocked.CompareExchange(ref DispatchError, newHandler, combinedHandlers);
        }
        while (handler != combinedHandlers);
    }

    protected virtual void OnError(BidiCommErrorEventArgs e)
    {
        // Copying to a local first means a concurrent removal cannot null the field between the
        // check and the call.
        ErrorEventHandler handler = this.DispatchError;

        if (handler is null) return;

        handler(this, e);
    }

    private DataReadEventHandler DispatchData;
    internal void AddDataHandler(DataReadEventHandler value)
    {
        var handler = this.DispatchData;
        DataReadEventHandler combinedHandlers;
        do
        {
            combinedHandlers = handler;
            DataReadEventHandler newHandler = (DataReadEventHandler)Delegate.Combine(combinedHandlers, value);
            handler = System.Threading.Interlocked.CompareExchange(ref this.DispatchData, newHandler, combinedHandlers);
        }
        while (handler != combinedHandlers);
    }

    internal void RemoveDataHandler(DataReadEventHandler value)
    {
        var handler = DispatchData;
        DataReadEventHandler combinedHandlers;
        do
        {
            combinedHandlers = handler;
            DataReadEventHandler newHandler = (DataReadEventHandler)Delegate.Remove(combinedHandlers, value);
            handler = System.Threading.Interlocked.CompareExchange(ref this.DispatchData, newHandler, combinedHandlers);
        }
        while (handler != combinedHandlers);
    }

    protected virtual void OnDataRead(BidiCommEventArgs e)
    {
        var handler = this.DispatchData;

        if (handler is null) return;

        handler(this, e);
    }

    /// <summary>
    /// Lets a subclass skip listening for incoming data when nobody has subscribed. It reflects
    /// only the moment of the call.
    /// </summary>
    protected bool HasDataHandler() => this.DispatchData != null;

    #endregion

    #endregion

}

namespace Neodynamic.SDK.Printing
{
    public class BidiCommErrorEventArgs : System.EventArgs
    {
        private System.Exception _Exception;
        public System.Exception Exception
        {
            get
            {
                return this._Exception;
            }
            set
            {
                this._Exception = value;
            }
        }
    }

    public class BidiCommEventArgs : System.EventArgs
    {
        private string _Data;
        public string Data
        {
            get
            {
                return this._Data;
            }
            set
            {
                this._Data = value;
            }
        }
    }
}
