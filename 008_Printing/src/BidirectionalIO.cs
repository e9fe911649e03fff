/*
 * Three printer channels share one pattern from the same base class. Open acquires a write
 * endpoint, and when a data handler is attached it also starts a background task that reads
 * incoming data and raises OnDataRead. Send encodes a string with the channel encoding and writes
 * it, and Close tears everything down. DirectPortChannel works through raw Win32 handles and a
 * pipe writer, FileStreamChannel wraps separate read and write handles in .NET streams, and
 * TcpBidiChannel connects a TcpClient with a bounded timeout. Each reader task is tied to a
 * CancellationTokenSource that Close cancels before unblocking the reader and waiting up to 2000
 * ms for it.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Neodynamic.SDK.Printing;
using Microsoft.Win32.SafeHandles;

#region Direct port comm channel handler
internal sealed partial class DirectPortChannel : CommunicatorBase
{
    /// <summary>
    /// Win32 values passed to CreateFile. FILE_SHARE_READ_WRITE is read sharing and write sharing
    /// combined (1 | 2), so the separate read handle and write handle on one path can be open at
    /// the same time.
    /// </summary>
    const uint GENERIC_READ = 0x80000000;
    const uint GENERIC_WRITE = 0x40000000;
    const uint FILE_SHARE_READ_WRITE = 3;
    const uint OPEN_EXISTING = 3;

    string portName;
    /// <summary>
    /// Marker byte handed to the pipe writer with every Send. It is stored and returned as is.
    /// </summary>
    byte bidiReadCmd;
    SafeFileHandle writeEndHandle;
    SafeFileHandle readEndHandle;
    /// <summary>
    /// These sizes are read after QueryBufferSizes in Open and reset to zero by Close.
    /// imageRowsSize must exceed 1 for Open to succeed. An imageColsSize above 1 enables reading
    /// and sets the read buffer length.
    /// </summary>
    int imageRowsSize;
    int imageColsSize;
    /// <summary>
    /// The background reader and its cancellation source stay null unless Open started reading.
    /// </summary>
    Task bidiReadingTask;
    CancellationTokenSource bidiCts;
    int Timeout = 1500;
    /// <summary>
    /// Held while the read loop raises OnDataRead, so handler calls made from the reader are
    /// serialized.
    /// </summary>
    readonly object _syncLock = new object();

    public DirectPortChannel() : base()
    {
    }

    internal string GetPath()
    {
        return portName;
    }

    internal void SetPath(string value)
    {
        portName = value;
    }

    internal byte GetMarker()
    {
        return bidiReadCmd;
    }

    internal void SetMarker(byte value)
    {
        bidiReadCmd = value;
    }

    internal int GetTimeout()
    {
        return Timeout;
    }

    internal void SetTimeout(int value)
    {
        Timeout = value;
    }

    /// <summary>
    /// Tears the channel down in a fixed order: cancel the token, abort the blocked read, close the
    /// read handle, wait for the task, then release the token source and the write handle.
    /// </summary>
    internal override void Close()
    {
        // The token is cancelled before the read is aborted. ReadLoop checks the token right after
        // ReadFile returns, so the aborted read exits quietly instead of raising OnError.
        if (bidiCts != null)
            bidiCts.Cancel();

        if (readEndHandle != null)
        {
            try
            {
                // A synchronous ReadFile on this handle blocks the reader thread. CancelIoEx with
                // a null overlapped pointer cancels all pending I/O on the handle, so the call
                // returns and the loop can see the cancellation.
                if (!readEndHandle.IsInvalid && !readEndHandle.IsClosed)
                    FileNativeMethods.CancelIoEx(readEndHandle, IntPtr.Zero);
            }
            catch { }
            readEndHandle.Close();
            readEndHandle = null;
        }

        if (bidiReadingTask != null)
        {
            try
            {
                // Waits at most 2000 ms. A task still running after that is not disposed, because
                // Dispose on an unfinished task throws.
                bidiReadingTask.Wait(2000);
            }
            catch { }
            if (bidiReadingTask.IsCompleted)
                bidiReadingTask.Dispose();
            bidiReadingTask = null;
        }

        if (bidiCts != null)
        {
            bidiCts.Dispose();
            bidiCts = null;
        }

        // The write handle is closed only after the reader has stopped or the wait has run out.
        if (writeEndHandle != null)
        {
            writeEndHandle.Close();
            writeEndHandle = null;
        }

        // The sizes are reset so values from this session cannot satisfy the checks in the next
        // Open.
        imageRowsSize = 0;
        imageColsSize = 0;
    }


    /// <summary>
    /// The order is: validate the path, open or reuse the write handle, check the buffer sizes,
    /// then open a read handle and start ReadLoop on a pool thread. The last step runs only when a
    /// data handler is attached and imageColsSize exceeds 1.
    /// </summary>
    internal override bool Open()
    {
        if (string.IsNullOrWhiteSpace(GetPath()))
        {
            OnError(new BidiCommErrorEventArgs { Exception = new Exception(ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499702539))) });
            return false;
        }

        try
        {
            // A valid write handle from an earlier Open is reused rather than opened again.
            if (writeEndHandle == null || writeEndHandle.IsInvalid)
                writeEndHandle = PrintUtils.CreateFile(GetPath(), GENERIC_WRITE, FILE_SHARE_READ_WRITE, IntPtr.Zero, OPEN_EXISTING, 0, IntPtr.Zero);
        }
        catch (Exception ex)
        {
            writeEndHandle = null;
            OnError(new BidiCommErrorEventArgs { Exception = new Exception(string.Format(ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499702635)), GetPath(), ex.Message)) });
        }

        // This check is reached after both a thrown failure and an invalid handle returned without
        // throwing. A thrown CreateFile failure therefore raises two OnError events: the detailed
        // one above and this general one.
        if (writeEndHandle == null || writeEndHandle.IsInvalid)
        {
            OnError(new BidiCommErrorEventArgs { Exception = new Exception(string.Format(ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499702709)), GetPath())) });
            return false;
        }

        // The two size checks below depend on the values of imageRowsSize and imageColsSize after
        // this call.
        QueryBufferSizes();

        // A rows size of 0 or 1 fails Open with the same error as an unusable write handle. The
        // write handle stays open until Close.
        if (imageRowsSize <= 1)
        {
            OnError(new BidiCommErrorEventArgs { Exception = new Exception(string.Format(ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499702709)), GetPath())) });
            return false;
        }

        // Without a data handler, or with a cols size of 0 or 1, Open succeeds as write-only, and
        // no read handle or task is created.
        if (HasDataHandler() && imageColsSize > 1)
        {
            try
            {
                if (readEndHandle == null)
                    readEndHandle = PrintUtils.CreateFile(GetPath(), GENERIC_READ, FILE_SHARE_READ_WRITE, IntPtr.Zero, OPEN_EXISTING, 0, IntPtr.Zero);
            }
            catch (Exception ex)
            {
                readEndHandle = null;
                OnError(new BidiCommErrorEventArgs { Exception = new Exception(string.Format(ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499702635)), GetPath(), ex.Message)) });
            }

            if (readEndHandle == null || readEndHandle.IsInvalid)
            {
                OnError(new BidiCommErrorEventArgs { Exception = new Exception(string.Format(ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499702679)), GetPath())) });
                return false;
            }

            bidiCts = new CancellationTokenSource();

            // Passing the token lets Task.Run skip starting DoReading if Close cancels before the
            // task is scheduled.
            bidiReadingTask = Task.Run(new Action(DoReading), bidiCts.Token);
        }

        return true;
    }

    /// <summary>
    /// Runs on the reader task until cancellation or a failed read. Each pass blocks in ReadFile
    /// for up to imageColsSize bytes. A ReadFile that returns false raises OnError with the Win32
    /// error code and stops the loop. An exception ends the loop silently.
    /// </summary>
    void ReadLoop()
    {
        try
        {
            byte[] inputBuffer = new byte[imageColsSize];
            uint bytesRead;
            bool wasReadSuccess;

            while (!bidiCts.Token.IsCancellationRequested)
            {
                bytesRead = 0;

                try
                {
                    wasReadSuccess = FileNativeMethods.ReadFile(readEndHandle, inputBuffer, (uint)inputBuffer.Length, ref bytesRead, IntPtr.Zero);
                }
                catch
                {
                    break;
                }

                if (bidiCts.Token.IsCancellationRequested)
                    break;

                if (!wasReadSuccess)
                {
                    OnError(new BidiCommErrorEventArgs { Exception = new Exception(string.Format(ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499702779)), Marshal.GetLastWin32Error())) });
                    break;
                }

                if (bytesRead > 0)
                {
                    lock (_syncLock)
                    {
                        // When more than one byte arrives, the first byte is skipped and the rest
                        // are decoded. A single byte is decoded as is. For example, 5 bytes give
                        // offset 1 and size 4, while 1 byte gives offset 0 and size 1.
                        int size = (int)(bytesRead > 1 ? bytesRead - 1 : bytesRead);
                        int offset = bytesRead > 1 ? 1 : 0;
                        OnDataRead(new BidiCommEventArgs { Data = GetEncoding().GetString(inputBuffer, offset, size) });
                    }
                }
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Requires a valid write handle from Open. The whole string is encoded with the channel
    /// encoding, and the bytes, the path and the marker byte are passed to
    /// PrinterWriter.WriteTransmitterPipe in one call. An encoding or write failure raises OnError
    /// and returns without retrying.
    /// </summary>
    internal override void Send(string data)
    {
        byte[] rawData;

        if (writeEndHandle == null || writeEndHandle.IsInvalid)
        {
            OnError(new BidiCommErrorEventArgs { Exception = new Exception(ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499702742))) });
            return;
        }

        try
        {
            rawData = GetEncoding().GetBytes(data);

            PrinterWriter.WriteTransmitterPipe(writeEndHandle, GetPath(), GetMarker(), rawData);
        }
        catch (Exception ex)
        {
            OnError(new BidiCommErrorEventArgs { Exception = new Exception(string.Format(ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499702325)), ex.Message)) });
            return;
        }
    }

    void DoReading()
    {
        ReadLoop();
    }
}
#endregion


#region File stream comm channel handler
/// <summary>
/// Talks to a device path through two CreateFile handles, one for writing and one for reading. Each
/// handle is wrapped in a FileStream, with a text writer or reader using the channel encoding on
/// top.
/// </summary>
internal sealed class FileStreamChannel : CommunicatorBase
{
    const uint GENERIC_READ = 0x80000000;
    const uint GENERIC_WRITE = 0x40000000;
    const uint FILE_SHARE_READ = 1;
    const uint FILE_SHARE_WRITE = 2;
    const uint OPEN_EXISTING = 3;
    /// <summary>
    /// Combines the sequential-scan flag with the normal file attribute. It is passed as the flags
    /// argument of both CreateFile calls.
    /// </summary>
    const uint FILE_FLAG_SEQUENTIAL_SCAN_NORMAL = 0x08000080;

    string _portName;
    SafeFileHandle _comPortHandler;
    SafeFileHandle _comPortReadHandler;
    /// <summary>
    /// Send builds the write stream and writer lazily, and Open builds the read stream and reader.
    /// </summary>
    FileStream _comPortFileStream;
    FileStream _comPortReadFileStream;
    StreamReader _comStreamReader;
    StreamWriter _comStreamWriter;
    Task _comReader;
    CancellationTokenSource _comReaderCts;
    readonly object _syncLock = new object();

    public FileStreamChannel() : base()
    {
    }

    internal string GetPath()
    {
        return _portName;
    }

    internal void SetPath(string value)
    {
        _portName = value;
    }


    /// <summary>
    /// Copies the token source and task into locals before cancelling. It then aborts the pending
    /// read with CancelIoEx, waits up to 2000 ms for the task and disposes the task only if it
    /// finished. Every field ends null, so the next Open and Send rebuild everything.
    /// </summary>
    internal override void Close()
    {
        var cts = _comReaderCts;
        var task = _comReader;

        if (cts != null)
            cts.Cancel();

        if (_comPortReadHandler != null && !_comPortReadHandler.IsInvalid && !_comPortReadHandler.IsClosed)
        {
            try
            {
                FileNativeMethods.CancelIoEx(_comPortReadHandler, IntPtr.Zero);
            }
            catch { }
        }

        if (task != null)
        {
            try
            {
                task.Wait(2000);
            }
            catch { }

            if (task.IsCompleted)
                task.Dispose();
        }

        if (cts != null)
            cts.Dispose();

        _comReader = null;
        _comReaderCts = null;

        try
        {
            // Readers, writers and handles are each closed in their own try block, so one failure
            // does not leave the rest open. Closing a reader or writer also closes the FileStream
            // beneath it.
            if (_comStreamReader != null)
                _comStreamReader.Close();
        }
        catch { }

        try
        {
            if (_comStreamWriter != null)
                _comStreamWriter.Close();
        }
        catch { }

        try
        {
            if (_comPortReadHandler != null)
                _comPortReadHandler.Dispose();
        }
        catch { }

        try
        {
            if (_comPortHandler != null)
                _comPortHandler.Dispose();
        }
        catch { }

        _comStreamReader = null;
        _comStreamWriter = null;
        _comPortReadFileStream = null;
        _comPortFileStream = null;
        _comPortReadHandler = null;
        _comPortHandler = null;
    }


    /// <summary>
    /// Requires Open to have set a valid write handle. The FileStream and StreamWriter are created
    /// on the first call and reused afterwards. If the stored stream can no longer write, a new one
    /// is wrapped around the same handle before the writer is built.
    /// </summary>
    internal override void Send(string data)
    {
        if (_comPortHandler == null)
        {
            OnError(new BidiCommErrorEventArgs { Exception = new Exception(ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499702742))) });
            return;
        }

        if (_comPortHandler.IsInvalid)
        {
            OnError(new BidiCommErrorEventArgs { Exception = new Exception(string.Format(ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499702709)), GetPath())) });
            return;
        }

        try
        {
            if (_comPortFileStream == null)
                _comPortFileStream = new FileStream(_comPortHandler, FileAccess.Write);

            if (_comStreamWriter == null)
            {
                if (!_comPortFileStream.CanWrite)
                    _comPortFileStream = new FileStream(_comPortHandler, FileAccess.Write);

                _comStreamWriter = new StreamWriter(_comPortFileStream, GetEncoding());
            }

            // Flushing after each write pushes the text through StreamWriter's buffer and the
            // FileStream to the handle, so nothing waits for Close.
            _comStreamWriter.Write(data);
            _comStreamWriter.Flush();
        }
        catch (Exception ex)
        {
            OnError(new BidiCommErrorEventArgs { Exception = new Exception(string.Format(ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499702325)), ex.Message)) });
        }
    }


    /// <summary>
    /// Opens or reuses the write handle. Only when a data handler is attached does it open a read
    /// handle, wrap it in a FileStream and a StreamReader, and start the reader task. Any failure
    /// raises OnError and returns false. A failure after the write handle is open leaves that
    /// handle for Close to release.
    /// </summary>
    internal override bool Open()
    {
        if (string.IsNullOrWhiteSpace(GetPath()))
        {
            OnError(new BidiCommErrorEventArgs { Exception = new Exception(ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499702539))) });
            return false;
        }

        try
        {
            if (_comPortHandler == null || _comPortHandler.IsInvalid)
                _comPortHandler = FileNativeMethods.CreateFile(GetPath(), GENERIC_WRITE, FILE_SHARE_READ | FILE_SHARE_WRITE, IntPtr.Zero, OPEN_EXISTING, FILE_FLAG_SEQUENTIAL_SCAN_NORMAL, IntPtr.Zero);
        }
        catch (Exception ex)
        {
            _comPortHandler = null;
            OnError(new BidiCommErrorEventArgs { Exception = new Exception(string.Format(ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499702635)), GetPath(), ex.Message)) });
        }

        if (_comPortHandler == null || _comPortHandler.IsInvalid)
        {
            OnError(new BidiCommErrorEventArgs { Exception = new Exception(string.Format(ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499702709)), GetPath())) });
            return false;
        }

        //if bidi is enable -> set up rdr and create a thread for reading incoming data
        if (HasDataHandler())
        {
            try
            {
                // Read access, sharing read and write access like the write handle so both can be
                // open at once.
                if (_comPortReadHandler == null)
                    _comPortReadHandler = FileNativeMethods.CreateFile(GetPath(), GENERIC_READ, FILE_SHARE_READ | FILE_SHARE_WRITE, IntPtr.Zero, OPEN_EXISTING, FILE_FLAG_SEQUENTIAL_SCAN_NORMAL, IntPtr.Zero);
            }
            catch (Exception ex)
            {
                _comPortReadHandler = null;
                OnError(new BidiCommErrorEventArgs { Exception = new Exception(string.Format(ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499702635)), GetPath(), ex.Message)) });
            }

            if (_comPortReadHandler == null || _comPortReadHandler.IsInvalid)
            {
                OnError(new BidiCommErrorEventArgs { Exception = new Exception(string.Format(ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499702679)), GetPath())) });
                return false;
            }

            try
            {
                // A buffer size of 1 turns off FileStream's own buffering. isAsync false matches a
                // handle opened without the overlapped flag.
                _comPortReadFileStream = new FileStream(_comPortReadHandler, FileAccess.Read, 1, false);
                _comStreamReader = new StreamReader(_comPortReadFileStream, GetEncoding());
            }
            catch (Exception ex)
            {
                OnError(new BidiCommErrorEventArgs { Exception = new Exception(string.Format(ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499702635)), GetPath(), ex.Message)) });
                return false;
            }

            _comReaderCts = new CancellationTokenSource();

            // The token and reader are copied into locals, so the task keeps using them after
            // Close sets the fields to null.
            var myCtsToken = _comReaderCts.Token;
            var myReader = _comStreamReader;

            _comReader = Task.Run(new Action(
                delegate
                {
                    int bytesRead;
                    object myLock;
                    bool lockTaken;
                    var buffer = new Char[1024];

                    try
                    {

                        while (!myCtsToken.IsCancellationRequested)
                        {
                            // Blocks until the reader returns up to 1024 chars. A return of 0
                            // falls through to a 20 ms sleep before the next try.
                            bytesRead = myReader.Read(buffer, 0, buffer.Length);

                            if (myCtsToken.IsCancellationRequested)
                                break;

                            if (bytesRead > 0)
                            {
                                myLock = _syncLock;
                                lockTaken = false;

                                try
                                {
                                    // Monitor.Enter with lockTaken is the expanded form of a lock
                                    // statement. The finally block releases the lock only if it
                                    // was acquired.
                                    System.Threading.Monitor.Enter(myLock, ref lockTaken);

                                    OnDataRead(new BidiCommEventArgs { Data = new string(buffer, 0, bytesRead) });
                                }
                                finally
                                {
                                    if (lockTaken)
                                        System.Threading.Monitor.Exit(myLock);
                                }


                                continue;
                            }

                            System.Threading.Thread.Sleep(20);

                        } //while
                    }
                    catch (Exception ex)
                    {
                        // An exception after cancellation is the expected result of Close aborting
                        // the read, so it is not reported.
                        if (!myCtsToken.IsCancellationRequested)
                            OnError(new BidiCommErrorEventArgs { Exception = new Exception(string.Format(ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499702779)), ex.Message)) });
                    }
                }
            ), myCtsToken);

        }

        return true;
    }

}
#endregion

#region Ethernet/Network comm channel handler
/// <summary>
/// Talks to a network printer over TCP on port 9100 by default. One TcpClient stream carries writes
/// through a BinaryWriter and reads through a polling task.
/// </summary>
internal sealed class TcpBidiChannel : CommunicatorBase
{
    IPAddress _ip;
    TcpClient _comPortTCP;
    Stream _comStram;
    StreamReader _comStreamReader;
    BinaryWriter _comStreamWriter;
    Task _comReader;
    CancellationTokenSource _comReaderCts;
    int _port = 9100;
    /// <summary>
    /// Used as the connect, send and receive timeout in milliseconds; the default is 1500.
    /// </summary>
    int _timeout = 1500;
    readonly object _syncLock = new object();

    public TcpBidiChannel() : base()
    {
    }

    internal IPAddress GetAddress()
    {
        return _ip;
    }

    internal void SetAddress(IPAddress value)
    {
        _ip = value;
    }

    internal int GetPort()
    {
        return _port;
    }

    internal void SetPort(int value)
    {
        _port = value;
    }

    internal int GetTimeout()
    {
        return _timeout;
    }

    internal void SetTimeout(int value)
    {
        _timeout = value;
    }

    /// <summary>
    /// Starts an asynchronous connect by IP, or by host name when ip is null, then waits on its
    /// handle. If a positive timeout elapses first, the client is closed and a TimeoutException
    /// naming the endpoint is thrown. Otherwise EndConnect completes the connect and rethrows any
    /// socket error. A value of 1500 waits at most 1.5 s, and 0 or less waits as long as the
    /// connect takes.
    /// </summary>
    internal static void ConnectWithTimeout(TcpClient s, IPAddress ip, string server, int port, int connectTimeOut) //timeoutMSec
    {
        IAsyncResult ar = (ip != null) ? s.BeginConnect(ip, port, null, null) : s.BeginConnect(server, port, null, null);

        if (connectTimeOut > 0 && !ar.AsyncWaitHandle.WaitOne(connectTimeOut))
        {
            try
            {
                s.Close();
            }
            catch { }

            throw new System.TimeoutException(string.Format(StringResources.LookupString(-1499704995), ip != null ? ip.ToString() : server, port, connectTimeOut));
        }
        s.EndConnect(ar);
    }

    /// <summary>
    /// Validates the address and port, then creates a new TcpClient whose send, receive and connect
    /// timeouts all come from GetTimeout. Connect errors, including the timeout, close the client
    /// and raise OnError naming the address and port. The reader task starts only when a data
    /// handler is attached.
    /// </summary>
    internal override bool Open()
    {
        if (GetAddress() == null || GetAddress() == IPAddress.None)
        {
            OnError(new BidiCommErrorEventArgs { Exception = new Exception(ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499705075))) });
            return false;
        }

        if (GetPort() <= 0)
        {
            OnError(new BidiCommErrorEventArgs { Exception = new Exception(ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499705075))) });
            return false;
        }

        try
        {
            _comPortTCP = new TcpClient();
            _comPortTCP.SendTimeout = GetTimeout(); //Timeout
            _comPortTCP.ReceiveTimeout = GetTimeout(); //Timeout

            // A freshly created client is never connected, so this block always runs.
            if (!_comPortTCP.Connected)
            {
                ConnectWithTimeout(_comPortTCP, GetAddress(), null, GetPort(), GetTimeout());

                _comStram = _comPortTCP.GetStream();

                // Sets a 500 ms read timeout on the stream's socket, replacing the value set
                // through ReceiveTimeout above.
                _comStram.ReadTimeout = 500;

                _comStreamWriter = new BinaryWriter(_comStram);
            }

        }
        catch (Exception ex)
        {
            if (_comPortTCP != null)
                _comPortTCP.Close();

            OnError(new BidiCommErrorEventArgs { Exception = new Exception(String.Format(ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499702635)), String.Format(StringResources.LookupString(-1499705072), GetAddress(), GetPort()), ex.Message)) });
            return false;
        }


        if (HasDataHandler())
        {
            _comStreamReader = new StreamReader(_comStram, GetEncoding());

            _comReaderCts = new CancellationTokenSource();

            _comReader = Task.Run(new Action(ReadIncomingData), _comReaderCts.Token);
        }

        return true;
    }

    void ReadIncomingData()
    {
        try
        {
            // The decoder persists across reads, so a multi-byte character split between arrivals
            // is completed later. For example, with UTF-8, if two of a character's three bytes
            // arrive first, GetChars yields nothing for them and emits the character when the
            // third byte arrives.
            var ctsToken = _comReaderCts.Token;
            var decoder = GetEncoding().GetDecoder();

            while (!ctsToken.IsCancellationRequested)
            {
                // Each poll holds _syncLock while it drains every available byte. It raises at
                // most one OnDataRead carrying all the text decoded in that pass, then sleeps 10
                // ms before the next poll.
                lock (_syncLock)
                {
                    var sb = new StringBuilder();

                    while (_comPortTCP != null && _comPortTCP.Available > 0)
                    {
                        try
                        {
                            // The available bytes are read from the stream itself, so no decoded
                            // chars wait in a reader's buffer once Available drops to zero.
                            var bytes = new byte[_comPortTCP.Available];
                            var nBytes = _comStram.Read(bytes, 0, bytes.Length);
                            if (nBytes <= 0)
                                break;
                            // GetMaxCharCount gives an upper bound on the character count. Only
                            // the count that GetChars returns is appended.
                            var buffer = new char[GetEncoding().GetMaxCharCount(nBytes)];
                            sb.Append(buffer, 0, decoder.GetChars(bytes, 0, nBytes, buffer, 0));
                        }
                        catch (Exception ex)
                        {
                            if (!ctsToken.IsCancellationRequested)
                                OnError(new BidiCommErrorEventArgs { Exception = new Exception(string.Format(ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499702779)), ex.Message)) });

                            // A failed read ends the drain for this pass only. The outer loop
                            // keeps polling until cancelled.
                            break;
                        }
                    }//while

                    if (sb.Length > 0)
                        OnDataRead(new BidiCommEventArgs { Data = sb.ToString() });
                }

                System.Threading.Thread.Sleep(10);
            }
        }
        catch { }
    }

    /// <summary>
    /// Cancels the token, then closes the reader, the writer and the client, which ends the
    /// connection before waiting up to 2000 ms for the poll task. All fields end null, so Open must
    /// run again before Send.
    /// </summary>
    internal override void Close()
    {
        var cts = _comReaderCts;
        var task = _comReader;

        if (cts != null)
            cts.Cancel();

        try
        {
            if (_comStreamReader != null)
                _comStreamReader.Close();
        }
        catch { }

        try
        {
            if (_comStreamWriter != null)
                _comStreamWriter.Close();
        }
        catch { }

        try
        {
            if (_comPortTCP != null)
                _comPortTCP.Close();
        }
        catch { }

        if (task != null)
        {
            try
            {
                task.Wait(2000);
            }
            catch { }

            if (task.IsCompleted)
                task.Dispose();
        }

        if (cts != null)
            cts.Dispose();

        _comReader = null;
        _comReaderCts = null;

        _comStreamReader = null;
        _comStreamWriter = null;
        _comStram = null;
        _comPortTCP = null;
    }


    /// <summary>
    /// Needs a client from Open. The string is encoded and written as raw bytes, because
    /// BinaryWriter.Write(byte[]) adds no length prefix, and the writer is then flushed to the
    /// network stream.
    /// </summary>
    internal override void Send(string data)
    {
        if (_comPortTCP == null)
        {
            OnError(new BidiCommErrorEventArgs { Exception = new Exception(ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499702742))) });
            return;
        }

        try
        {
            _comStreamWriter.Write(GetEncoding().GetBytes(data));
            _comStreamWriter.Flush();
        }
        catch (Exception ex)
        {
            OnError(new BidiCommErrorEventArgs { Exception = new Exception(string.Format(ThermalLabel.I18N.GetResourceString(StringResources.LookupString(-1499702325)), ex.Message)) });
        }
    }
}

#endregion
