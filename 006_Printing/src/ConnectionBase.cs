/*
 * Base for printer connections: subclasses override Connect, Disconnect and Send, and this class
 * holds the text encoding they use plus two handler lists, one for errors and one for received
 * data. Subclasses report problems through OnError and incoming text through OnDataRead rather
 * than throwing. HasDataReadHandlers lets them skip setting up reading when no one listens. Both
 * lists are changed with a lock-free compare-and-swap, so adds and removes from different threads
 * do not lose each other.
 */
using System;
using System.Text;
using System.Threading;
using Neodynamic.SDK.Printing;

internal class ConnectionBase
{
  private ErrorEventHandler errorHandlers;
  private DataReadEventHandler dataReadHandlers;
  /// <summary>
  /// UTF-8 unless SetEncoding replaces it; subclasses read it through GetEncoding when encoding
  /// sends and decoding received bytes.
  /// </summary>
  private Encoding encoding = Encoding.UTF8;

  internal Encoding GetEncoding()
  {
    return this.encoding;
  }

  internal void SetEncoding(Encoding value)
  {
    this.encoding = value;
  }

  /// <summary>
  /// The default reports that no connection was made; subclasses return true on success.
  /// </summary>
  internal virtual bool Connect()
  {
    return false;
  }

  internal virtual void Disconnect()
  {
  }

  internal virtual void Send(string data)
  {
  }

  internal void AddErrorHandler(ErrorEventHandler handler)
  {
    ErrorEventHandler errorEventHandler = this.errorHandlers;
    ErrorEventHandler comparand;
    // Delegates are immutable, so the combined list is built from a snapshot and stored only if
    // the field still holds that snapshot; if another thread changed it meanwhile, CompareExchange
    // returns the newer list and the loop retries with it.
    do
    {
      comparand = errorEventHandler;
      ErrorEventHandler eventHandler = (ErrorEventHandler) Delegate.Combine((Delegate) comparand, (Delegate) handler);
      errorEventHandler = Interlocked.CompareExchange<ErrorEventHandler>(ref this.errorHandlers, eventHandler, comparand);
    }
    while ((object) errorEventHandler != (object) comparand);
  }

  internal void RemoveErrorHandler(ErrorEventHandler handler)
  {
    ErrorEventHandler errorEventHandler = this.errorHandlers;
    ErrorEventHandler comparand;
    do
    {
      comparand = errorEventHandler;
      ErrorEventHandler remainingHandlers = (ErrorEventHandler) Delegate.Remove((Delegate) comparand, (Delegate) handler);
      errorEventHandler = Interlocked.CompareExchange<ErrorEventHandler>(ref this.errorHandlers, remainingHandlers, comparand);
    }
    while ((object) errorEventHandler != (object) comparand);
  }

  protected virtual void OnError(BidiCommErrorEventArgs args)
  {
    // The field is copied to a local, so a concurrent removal that empties the list cannot null it
    // between the check and the call.
    ErrorEventHandler errorEventHandler = this.errorHandlers;
    if (errorEventHandler == null)
      return;
    errorEventHandler((object) this, args);
  }

  internal void AddDataReadHandler(DataReadEventHandler handler)
  {
    DataReadEventHandler dataReadEventHandler = this.dataReadHandlers;
    DataReadEventHandler comparand;
    do
    {
      comparand = dataReadEventHandler;
      DataReadEventHandler eventHandler = (DataReadEventHandler) Delegate.Combine((Delegate) comparand, (Delegate) handler);
      dataReadEventHandler = Interlocked.CompareExchange<DataReadEventHandler>(ref this.dataReadHandlers, eventHandler, comparand);
    }
    while ((object) dataReadEventHandler != (object) comparand);
  }

  internal void RemoveDataReadHandler(DataReadEventHandler handler)
  {
    DataReadEventHandler dataReadEventHandler = this.dataReadHandlers;
    DataReadEventHandler comparand;
    do
    {
      comparand = dataReadEventHandler;
      DataReadEventHandler remainingHandlers = (DataReadEventHandler) Delegate.Remove((Delegate) comparand, (Delegate) handler);
      dataReadEventHandler = Interlocked.CompareExchange<DataReadEventHandler>(ref this.dataReadHandlers, remainingHandlers, comparand);
    }
    while ((object) dataReadEventHandler != (object) comparand);
  }

  protected virtual void OnDataRead(BidiCommEventArgs args)
  {
    DataReadEventHandler dataReadEventHandler = this.dataReadHandlers;
    if (dataReadEventHandler == null)
      return;
    dataReadEventHandler((object) this, args);
  }

  protected bool HasDataReadHandlers()
  {
    return this.dataReadHandlers != null;
  }
}
