/*
 * Sends text to a device opened by path through Win32 file handles and, when data-read handlers
 * are subscribed, reads the device's replies on a background task. Connect opens a write handle
 * and, for two-way use, a separate read handle wrapped in a StreamReader; a read loop raises
 * OnDataRead for each chunk it receives. Send wraps the write handle in a FileStream and
 * StreamWriter the first time it runs. Disconnect stops the loop, closes readers, writers and
 * handles, and nulls every field so Connect can start over. Failures are mostly reported through
 * OnError with a false or early return instead of being thrown.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32.SafeHandles;
using Neodynamic.SDK.Printing;

internal sealed class BidiFileChannel : ConnectionBase
{
    /// <summary>
    /// Path given to CreateFile for both handles; it must be set through SetDevicePath before
    /// Connect.
    /// </summary>
    private string _devicePath;
    /// <summary>
    /// Write handle, kept and reused by later Connect calls while it is non-null and valid; Send
    /// requires it.
    /// </summary>
    private SafeFileHandle _hPortWriteFile;
    /// <summary>
    /// Read handle, opened only for two-way use; Disconnect also cancels pending reads through it.
    /// </summary>
    private SafeFileHandle _hPortReadFile;
    private FileStream _portWriteStream;
    private FileStream _portReadStream;
    /// <summary>
    /// Despite its name, this reader wraps the read stream and is the one the background loop reads
    /// from.
    /// </summary>
    private StreamReader _portWriteStreamReader;
    private StreamWriter _portWriteStreamWriter;
    private Task _outputDataReceivedTask;
    private CancellationTokenSource _outputDataReceivedCancellationTokenSrc;
    /// <summary>
    /// Serializes OnDataRead calls so handlers see one chunk at a time.
    /// </summary>
    private object _outputDataReceivedTaskLock;

    public BidiFileChannel()
    {
        _outputDataReceivedCancellationTokenSrc = null;
        _outputDataReceivedTask = null;
        _outputDataReceivedTaskLock = new Object();
    }

    internal string GetDevicePath()
    {
        return _devicePath;
    }

    internal void SetDevicePath(string devicePath)
    {
        _devicePath = devicePath;
    }

    /// <summary>
    /// Tears down in a fixed order: cancel the loop, abort its blocked read, wait for it, then
    /// close streams and handles. Closing the handles before the loop has stopped could make its
    /// pending Read fail while cancellation is not yet visible to it.
    /// </summary>
    internal override void Disconnect()
    {
        // Locals keep the task and token source reachable after the fields are cleared further
        // down.
        var outputDataReceivedCancellationTokenSrc = _outputDataReceivedCancellationTokenSrc;
        var outputDataReceivedTask = _outputDataReceivedTask;
        if (outputDataReceivedCancellationTokenSrc != null)
        {
            // Cancel before aborting I/O, so that when the blocked Read returns or throws, the
            // loop sees the request and exits without reporting an error.
            outputDataReceivedCancellationTokenSrc.Cancel();
        }

        // The handle uses non-overlapped I/O, so Read can block with no data; CancelIoEx with a
        // null overlapped pointer cancels every pending operation on the handle, letting the loop
        // wake up.
        if (_hPortReadFile != null && !_hPortReadFile.IsInvalid && !_hPortReadFile.IsClosed)
            try { FileNativeMethods.CancelIoEx(_hPortReadFile, IntPtr.Zero); } catch { }

        if (outputDataReceivedTask != null)
        {
            // Waits at most 2000 ms; any exception the task ends with is ignored here.
            try { outputDataReceivedTask.Wait(2000); }
            catch { }

            // Task.Dispose throws on a task that has not finished, so an unfinished task is simply
            // dropped.
            if (outputDataReceivedTask.IsCompleted)
                outputDataReceivedTask.Dispose();
        }

        if (outputDataReceivedCancellationTokenSrc != null)
            outputDataReceivedCancellationTokenSrc.Dispose();

        _outputDataReceivedTask = null;
        _outputDataReceivedCancellationTokenSrc = null;

        // Closing the StreamReader also closes the read FileStream under it.
        try { if (_portWriteStreamReader != null) _portWriteStreamReader.Close(); }
        catch { }

        try { if (_portWriteStreamWriter != null) _portWriteStreamWriter.Close(); }
        catch { }

        // Handles are disposed only after the streams built on them have been closed.
        try { if (_hPortReadFile != null) _hPortReadFile.Dispose(); }
        catch { }

        try { if (_hPortWriteFile != null) _hPortWriteFile.Dispose(); }
        catch { }

        // With every field null, the next Connect and Send rebuild handles, streams, reader and
        // writer from scratch.
        _portWriteStreamReader = null;
        _portWriteStreamWriter = null;
        _portReadStream = null;
        _portWriteStream = null;
        _hPortReadFile = null;
        _hPortWriteFile = null;
    }

    /// <summary>
    /// Returns false when the path is blank, the write handle cannot be opened, or two-way setup
    /// fails, and true otherwise. Calling it again while connected reuses the existing handles.
    /// </summary>
    internal override bool Connect()
    {
        if (string.IsNullOrWhiteSpace(GetDevicePath()))
        {
            OnError(new BidiCommErrorEventArgs() { Exception = new Exception(ThermalLabel.I18N.GetResourceString(StringResources.GetString(1567748705))) });
            return false;
        }

        //Open the COM for writing
        try
        {
            // The flags are GENERIC_WRITE sharing read and write, OPEN_EXISTING, and non-overlapped
            // I/O. An existing valid handle is reused across calls.
            if (_hPortWriteFile == null || _hPortWriteFile.IsInvalid) _hPortWriteFile = FileNativeMethods.CreateFile(GetDevicePath(), 1073741824U, 3U, IntPtr.Zero, 3U, 134217856U /*not OVERLAPPED*/ , IntPtr.Zero);
        }
        catch (Exception ex)
        {
            _hPortWriteFile = null;
            OnError(new BidiCommErrorEventArgs() { Exception = new Exception(string.Format(ThermalLabel.I18N.GetResourceString(StringResources.GetString(1567748609)), GetDevicePath(), ex.Message)) });
        }


        // CreateFile reports failure with an invalid handle rather than an exception, so both null
        // and invalid are checked.
        if (_hPortWriteFile == null || _hPortWriteFile.IsInvalid)
        {
            OnError(new BidiCommErrorEventArgs() { Exception = new Exception(string.Format(ThermalLabel.I18N.GetResourceString(StringResources.GetString(1567748663)), GetDevicePath())) });
            return false;
        }

       
        //if BIDI then open COM for reading
        bool isBidi = HasDataReadHandlers();
        // The read side is set up only when someone listens for data; if it fails, Connect returns
        // false while the write handle opened above stays open.
        if (isBidi)
        {
            try
            {
                if (_hPortReadFile == null)
                    _hPortReadFile = FileNativeMethods.CreateFile(GetDevicePath(), 2147483648U, 3U, IntPtr.Zero, 3U, 134217856U /*not OVERLAPPED*/ , IntPtr.Zero);
            }
            catch (Exception ex)
            {
                //failed, so there's no bidi
                _hPortReadFile = null;
                OnError(new BidiCommErrorEventArgs() { Exception = new Exception(string.Format(ThermalLabel.I18N.GetResourceString(StringResources.GetString(1567748609)), GetDevicePath(), ex.Message)) });
            }

            if (_hPortReadFile == null || _hPortReadFile.IsInvalid)
            {
                OnError(new BidiCommErrorEventArgs() { Exception = new Exception(string.Format(ThermalLabel.I18N.GetResourceString(StringResources.GetString(1567748821)), GetDevicePath())) });
                return false;
            }

            try
            {
                // A one-byte buffer with synchronous access, so data reaches the reader as soon as
                // the device delivers it.
                _portReadStream = new FileStream(_hPortReadFile, FileAccess.Read, 1, false);
                _portWriteStreamReader = new StreamReader(_portReadStream, this.GetEncoding());
            }
            catch (Exception ex)
            {
                OnError(new BidiCommErrorEventArgs() { Exception = new Exception(string.Format(ThermalLabel.I18N.GetResourceString(StringResources.GetString(1567748609)), GetDevicePath(), ex.Message)) });
                return false;
            }

            // Each Connect creates a new token source; it is stored in the field only after the
            // task has started.
            CancellationTokenSource outputDataReceivedTaskCancellationTokenSrc = new CancellationTokenSource();
            CancellationToken outputDataReceivedTaskCancellationToken = outputDataReceivedTaskCancellationTokenSrc.Token;
            // The loop captures this reader in a local, so clearing the field in Disconnect does
            // not affect a running loop.
            StreamReader portReader = _portWriteStreamReader;
            _outputDataReceivedTask = Task.Run(() =>
            {
                int buffersize = 0;
                char[] buffer = new char[1024];
                try
                {
                    while (!outputDataReceivedTaskCancellationToken.IsCancellationRequested)
                    {
                        int numread = portReader.Read(buffer, 0, buffer.Length);
                        // Checked again after Read returns, because Disconnect cancels first and
                        // then interrupts the read.
                        if (outputDataReceivedTaskCancellationToken.IsCancellationRequested)
                            break;

                        buffersize = numread;

                        // A zero-length read sleeps 20 ms so the loop does not spin. A read of 5
                        // characters becomes a 5-character string passed to OnDataRead.
                        if (buffersize > 0)
                        {
                            lock (_outputDataReceivedTaskLock)
                            {
                                string data = new string(buffer, 0, buffersize);
                                OnDataRead(new BidiCommEventArgs() { Data = data });
                            }
                        }
                        else
                            Thread.Sleep(20);
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions after cancellation come from the teardown itself and are not
                    // reported.
                    if (!outputDataReceivedTaskCancellationToken.IsCancellationRequested)
                        OnError(new BidiCommErrorEventArgs() { Exception = new Exception(String.Format(ThermalLabel.I18N.GetResourceString(StringResources.GetString(1567748849)), ex.Message)) });
                }

            }, outputDataReceivedTaskCancellationToken);

            _outputDataReceivedCancellationTokenSrc = outputDataReceivedTaskCancellationTokenSrc;
        }


        return true;
    }

    /// <summary>
    /// Writes data with the channel encoding and flushes at once; it needs a prior successful
    /// Connect.
    /// </summary>
    internal override void Send(string data)
    {
        if(_hPortWriteFile == null)
        {
            OnError(new BidiCommErrorEventArgs() { Exception = new Exception(ThermalLabel.I18N.GetResourceString(StringResources.GetString(1567748758))) });
            return;
        }

        if (_hPortWriteFile.IsInvalid)
        {
            OnError(new BidiCommErrorEventArgs() { Exception = new Exception(string.Format(ThermalLabel.I18N.GetResourceString(StringResources.GetString(1567748663)), GetDevicePath())) });
            return;
        }


        try
        {
            // The stream and writer are created on the first Send and reused after that.
            if(_portWriteStream == null)
            {
                _portWriteStream = new FileStream(_hPortWriteFile, FileAccess.Write);
            }

            if(_portWriteStreamWriter == null)
            {
                // A stream that can no longer write is replaced before the writer is built on it.
                if (!_portWriteStream.CanWrite)
                {
                    _portWriteStream = new FileStream(_hPortWriteFile, FileAccess.Write);
                }
                _portWriteStreamWriter = new StreamWriter(_portWriteStream, this.GetEncoding());
            }
            _portWriteStreamWriter.Write(data);
            // Flushing on every call pushes the text to the device immediately instead of leaving
            // it in the writer's buffer.
            _portWriteStreamWriter.Flush();
        }
        catch (Exception ex)
        {
            OnError(new BidiCommErrorEventArgs() { Exception = new Exception(string.Format(ThermalLabel.I18N.GetResourceString(StringResources.GetString(1567748791)), ex.Message)) });
        }
    }

}
