/*
 * Talks to a printer over a TCP socket at an IP address and port. IsReady validates the address
 * and port, connects within the timeout and opens a writer; if DataRead has subscribers it also
 * starts a background task that polls the socket. OnStatus sends encoded text through that writer,
 * and OnBeforePrint tears down the socket, writer, reader and listener so the next IsReady starts
 * fresh. The listener and the teardown share the socket, stream and token fields.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Neodynamic.SDK.Printing;

sealed class NetworkPrinterConnection : PrintJobBase
{
    public NetworkPrinterConnection()
    {

    }

    private System.Net.IPAddress _ip;
    private int _port = 9100;
    /// <summary>
    /// Milliseconds; used as the connect timeout and as the socket's send and receive timeouts.
    /// </summary>
    private int _socketTimeout = 1500;
    private TcpClient _tcpClient;
    private Stream _nstream;
    private StreamReader _sreader;
    private BinaryWriter _binaryWriter;
    private Task _taskListener;
    private CancellationTokenSource _tokenSource;
    private object _lockObj = new object();

    internal System.Net.IPAddress GetAddress()
    {
        return _ip;
    }

    internal void SetAddress(System.Net.IPAddress value)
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
        return _socketTimeout;
    }

    internal void SetTimeout(int value)
    {
        _socketTimeout = value;
    }

    internal static void Connect(TcpClient client, System.Net.IPAddress address, string host, int port, int connectTimeout)
    {
        // Connects by address when one is given and by host name otherwise.
        IAsyncResult result = address != null ? client.BeginConnect(address, port, null, null) : client.BeginConnect(host, port, null, null);
        // A timeout of zero or less skips the wait, so EndConnect blocks until the attempt ends;
        // on expiry the client is closed and a TimeoutException naming the target is thrown.
        if (connectTimeout > 0 && !result.AsyncWaitHandle.WaitOne(connectTimeout))
        {
            try
            {
                client.Close();
            }
            catch
            {
            }
            throw new TimeoutException(string.Format("Error connecting to {0}:{1} (connection timeout > {2})", address != null ? address.ToString() : host, port, connectTimeout));
        }

        client.EndConnect(result);
    }

    override internal void OnBeforePrint()
    {
        // Fields are copied to locals first so they can be nulled at the end while the originals
        // are still cancelled, waited on and disposed.
        var tkSource = _tokenSource;
        var taskListener = _taskListener;

        // Cancelling first lets the read loop stop at its next check; closing the reader, writer
        // and client then unblocks any read in progress.
        if (tkSource != null) tkSource.Cancel();

        try { if (_sreader != null) _sreader.Close(); } catch { }
        try { if (_binaryWriter != null) _binaryWriter.Close(); } catch { }
        try { if (_tcpClient != null) _tcpClient.Close(); } catch { }

        if (taskListener != null)
        {
            try
            {
                // Waits up to two seconds; a Task can be disposed only once completed, hence the
                // check that follows.
                taskListener.Wait(2000);
            }
            catch { }


            if (taskListener.IsCompleted)
                taskListener.Dispose();
        }

        if (tkSource != null) tkSource.Dispose();

        _taskListener = null;
        _tokenSource = null;

        _sreader = null;
        _binaryWriter = null;
        _nstream = null;
        _tcpClient = null;
    }

    override internal bool IsReady()
    {
        // IPAddress.None is rejected as well as null.
        if (GetAddress() == null || GetAddress() == System.Net.IPAddress.None)
        {
            OnError(new BidiCommErrorEventArgs()
            {
                Exception = new Exception("The network address of the UnixPrinter is null.")
            });
            return false;
        }


        if (GetPort() <= 0)
        {
            OnError(new BidiCommErrorEventArgs()
            {
                Exception = new Exception("The network port number of the UnixPrinter is not valid.")
            });
            return false;
        }

        try
        {
            _tcpClient = new TcpClient();
            _tcpClient.SendTimeout = GetTimeout();
            _tcpClient.ReceiveTimeout = GetTimeout();

            // A freshly created TcpClient is not connected, so this branch runs on every call.
            if (!_tcpClient.Connected)
            {
                Connect(_tcpClient, GetAddress(), null, GetPort(), GetTimeout());

                _nstream = _tcpClient.GetStream();
                // The stream's read timeout is 500 ms regardless of the configured timeout.
                _nstream.ReadTimeout = 500;

                _binaryWriter = new BinaryWriter(_nstream);
            }
        }
        catch (Exception ex)
        {
            // On failure the client is closed and the error goes to OnError instead of being
            // thrown.
            if (_tcpClient != null) _tcpClient.Close();

            OnError(new BidiCommErrorEventArgs()
            {
                Exception = new Exception(String.Format("{0} - Port {1} is closed. Unable to open a connection. Error thrown: {2}", GetAddress(), GetPort(), ex.Message))
            });

            return false;
        }

        // The listener starts only when DataRead has subscribers; otherwise nothing reads the
        // socket.
        if (HasDataReadSubscribers())
        {
            _sreader = new StreamReader(_nstream, GetEncoding());
            _tokenSource = new CancellationTokenSource();
            _taskListener = Task.Run(() =>
            {
                StartRead();
            }, _tokenSource.Token);
        }

        return true;
    }

    override internal void OnStatus(string data)
    {
        // Guards against a call before IsReady has created a client.
        if (_tcpClient == null)
        {
            OnError(new BidiCommErrorEventArgs()
            {
                Exception = new Exception("A device has not been found. Comm Port cannot be null.")
            });

            return;
        }

        try
        {
            _binaryWriter.Write(GetEncoding().GetBytes(data));
            // Flush pushes the bytes out at once; write errors are reported, not thrown.
            _binaryWriter.Flush();
        }
        catch (Exception ex)
        {
            OnError(new BidiCommErrorEventArgs()
            {
                Exception = new Exception("Error while writing: " + ex.Message)
            });
        }
    }

    private void StartRead()
    {
        try
        {
            // One decoder serves the whole loop so a character split across two reads is still
            // joined, for example a two-byte character whose first byte arrives alone is held
            // until the second comes.
            var decoder = GetEncoding().GetDecoder();
            // Polls every 10 ms until cancelled; once teardown nulls or disposes the shared
            // fields, the resulting exception ends the loop through the outer catch.
            while (!_tokenSource.Token.IsCancellationRequested)
            {
                object obj = _lockObj;
                bool lockWasTaken = false;

                try
                {
                    Monitor.Enter(obj, ref lockWasTaken);

                    var result = new System.Text.StringBuilder();

                    while (_tcpClient.Available > 0)
                    {
                        try
                        {
                            // The available bytes are read from the stream itself, so no decoded
                            // characters wait in a reader's buffer once Available drops to zero.
                            var bytes = new byte[_tcpClient.Available];
                            int read = _nstream.Read(bytes, 0, bytes.Length);
                            if (read <= 0)
                                break;
                            // GetMaxCharCount sizes the buffer for the most characters the bytes
                            // read can decode to.
                            var buf = new char[GetEncoding().GetMaxCharCount(read)];
                            result.Append(buf, 0, decoder.GetChars(bytes, 0, read, buf, 0));
                        }
                        catch (Exception ex)
                        {
                            OnError(new BidiCommErrorEventArgs()
                            {
                                Exception = new Exception("Error while reading: " + ex.Message)
                            });
                            break;
                        }
                    }

                    // Only non-empty batches raise DataRead.
                    if (result.Length > 0)
                        OnDataRead(new BidiCommEventArgs
                        {
                            Data = result.ToString()
                        });
                }
                finally
                {
                    if (lockWasTaken)
                        Monitor.Exit(obj);
                }

                Thread.Sleep(10);
            }
        }
        catch
        {
            //No need to report error at this stage
        }
    }
}
