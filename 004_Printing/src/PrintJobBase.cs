/*
 * Holds shared state for a print job: a text encoding that starts as UTF-8, two subscriber lists
 * for error and data-read callbacks, and overridable hooks. Subscribers are added and removed
 * without locks. The raise methods invoke whatever list is current, so callbacks run on whichever
 * thread raises them.
 */
using System;
using System.Text;
using Neodynamic.SDK.Printing;

internal class PrintJobBase
{
    internal Encoding GetEncoding()
    {
        return this.encoding;
    }

    internal void SetEncoding(Encoding encoding)
    {
        this.encoding = encoding;
    }

    /// <summary>
    /// Returns false unless a subclass overrides it.
    /// </summary>
    internal virtual bool IsReady()
    {
        return false;
    }

    /// <summary>
    /// These hooks and OnStatus do nothing on the base type, so calling them has no effect unless a
    /// subclass overrides them.
    /// </summary>
    internal virtual void OnBeforePrint()
    {
    }

    internal virtual void OnStatus(string status)
    {
    }

    /// <summary>
    /// Adds without a lock: it builds a combined delegate from a snapshot and publishes it only if
    /// the field still holds that snapshot. If another thread changed the field meanwhile,
    /// CompareExchange returns the newer value and the loop retries on it, so no concurrent
    /// subscription is lost.
    /// </summary>
    internal void AddErrorHandler(Neodynamic.SDK.Printing.ErrorEventHandler handler)
    {
        Neodynamic.SDK.Printing.ErrorEventHandler errorEventHandler = this.errorHandler;
        Neodynamic.SDK.Printing.ErrorEventHandler errorEventHandler2;
        do
        {
            errorEventHandler2 = errorEventHandler;
            Neodynamic.SDK.Printing.ErrorEventHandler value = (Neodynamic.SDK.Printing.ErrorEventHandler)Delegate.Combine(errorEventHandler2, handler);
            errorEventHandler = System.Threading.Interlocked.CompareExchange<Neodynamic.SDK.Printing.ErrorEventHandler>(ref this.errorHandler, value, errorEventHandler2);
        }
        while ((object)errorEventHandler != (object)errorEventHandler2);
    }

    /// <summary>
    /// Uses the same retry loop as the add path. Removing a handler that was never added leaves the
    /// list unchanged, and removing the last one sets the field to null.
    /// </summary>
    internal void RemoveErrorHandler(Neodynamic.SDK.Printing.ErrorEventHandler handler)
    {
        Neodynamic.SDK.Printing.ErrorEventHandler errorEventHandler = this.errorHandler;
        Neodynamic.SDK.Printing.ErrorEventHandler errorEventHandler2;
        do
        {
            errorEventHandler2 = errorEventHandler;
            Neodynamic.SDK.Printing.ErrorEventHandler value = (Neodynamic.SDK.Printing.ErrorEventHandler)Delegate.Remove(errorEventHandler2, handler);
            errorEventHandler = System.Threading.Interlocked.CompareExchange<Neodynamic.SDK.Printing.ErrorEventHandler>(ref this.errorHandler, value, errorEventHandler2);
        }
        while ((object)errorEventHandler != (object)errorEventHandler2);
    }

    protected virtual void OnError(Neodynamic.SDK.Printing.BidiCommErrorEventArgs args)
    {
        // Copying the field to a local means a concurrent removal between the null check and the
        // call cannot turn the invocation into a null dereference.
        Neodynamic.SDK.Printing.ErrorEventHandler handler = this.errorHandler;
        if (handler == null)
        {
            return;
        }
        handler(this, args);
    }

    internal void AddDataReadHandler(Neodynamic.SDK.Printing.DataReadEventHandler handler)
    {
        Neodynamic.SDK.Printing.DataReadEventHandler dataReadEventHandler = this.dataReadHandler;
        Neodynamic.SDK.Printing.DataReadEventHandler dataReadEventHandler2;
        do
        {
            dataReadEventHandler2 = dataReadEventHandler;
            Neodynamic.SDK.Printing.DataReadEventHandler value = (Neodynamic.SDK.Printing.DataReadEventHandler)Delegate.Combine(dataReadEventHandler2, handler);
            dataReadEventHandler = System.Threading.Interlocked.CompareExchange<Neodynamic.SDK.Printing.DataReadEventHandler>(ref this.dataReadHandler, value, dataReadEventHandler2);
        }
        while ((object)dataReadEventHandler != (object)dataReadEventHandler2);
    }

    internal void RemoveDataReadHandler(Neodynamic.SDK.Printing.DataReadEventHandler handler)
    {
        Neodynamic.SDK.Printing.DataReadEventHandler dataReadEventHandler = this.dataReadHandler;
        Neodynamic.SDK.Printing.DataReadEventHandler dataReadEventHandler2;
        do
        {
            dataReadEventHandler2 = dataReadEventHandler;
            Neodynamic.SDK.Printing.DataReadEventHandler value = (Neodynamic.SDK.Printing.DataReadEventHandler)Delegate.Remove(dataReadEventHandler2, handler);
            dataReadEventHandler = System.Threading.Interlocked.CompareExchange<Neodynamic.SDK.Printing.DataReadEventHandler>(ref this.dataReadHandler, value, dataReadEventHandler2);
        }
        while ((object)dataReadEventHandler != (object)dataReadEventHandler2);
    }

    protected virtual void OnDataRead(Neodynamic.SDK.Printing.BidiCommEventArgs args)
    {
        Neodynamic.SDK.Printing.DataReadEventHandler handler = this.dataReadHandler;
        if (handler == null)
        {
            return;
        }
        handler(this, args);
    }

    protected bool HasDataReadSubscribers()
    {
        // A true result can go stale at once, since handlers may be removed concurrently.
        return this.dataReadHandler != null;
    }

    /// <summary>
    /// GetEncoding returns this value until SetEncoding replaces it, and SetEncoding does not
    /// reject null.
    /// </summary>
    private System.Text.Encoding encoding = System.Text.Encoding.UTF8;

    private Neodynamic.SDK.Printing.ErrorEventHandler errorHandler;

    private Neodynamic.SDK.Printing.DataReadEventHandler dataReadHandler;
}
