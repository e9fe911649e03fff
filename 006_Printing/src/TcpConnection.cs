/*
 * Sends printer data over TCP to an IP address and port and, when data-read handlers exist, runs a
 * background task that polls the socket and raises received text as events. Connect checks the
 * address and port, opens the socket within the timeout and wraps its stream in the binary writer
 * that Send uses. Disconnect cancels the read task, closes reader, writer and client, waits
 * briefly for the task and clears the connection fields so Connect can run again. Errors go to
 * OnError, and Connect returns false instead of throwing.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Neodynamic.SDK.Printing;

internal sealed class TcpConnection : ConnectionBase
{
  private IPAddress ipAddress;
  private int port = 9100;
  private int timeoutMs = 1500;
  private TcpClient client;
  private System.IO.Stream stream;
  private System.IO.StreamReader reader;
  private System.IO.BinaryWriter writer;
  private Task readTask;
  private CancellationTokenSource cancellation;
  /// <summary>
  /// Lock taken by the read loop around each drain of the socket.
  /// </summary>
  private object syncRoot = new object();

  internal IPAddress GetIpAddress()
  {
    return this.ipAddress;
  }

  internal void SetIpAddress(IPAddress value)
  {
    this.ipAddress = value;
  }

  internal int GetPort()
  {
    return this.port;
  }

  internal void SetPort(int value)
  {
    this.port = value;
  }

  internal int GetTimeoutMs()
  {
    return this.timeoutMs;
  }

  internal void SetTimeoutMs(int value)
  {
    this.timeoutMs = value;
  }

  /// <summary>
  /// Uses the address when one is given, otherwise the host name; a timeout of zero or less lets
  /// EndConnect wait without limit. On expiry the client is closed and the TimeoutException names
  /// the address or host, the port and the timeout.
  /// </summary>
  internal static void ConnectWithTimeout(TcpClient tcpClient, IPAddress address, string host, int portNumber, int timeout)
  {
    IAsyncResult asyncResult = address == null ? tcpClient.BeginConnect(host, portNumber, null, null) : tcpClient.BeginConnect(address, portNumber, null, null);
    if (timeout > 0 && !asyncResult.AsyncWaitHandle.WaitOne(timeout))
    {
      try
      {
        tcpClient.Close();
      }
      catch
      {
      }
      throw new TimeoutException(string.Format(StringResources.GetString(1567751113), address != null ? address.ToString() : host, portNumber, timeout));
    }
    tcpClient.EndConnect(asyncResult);
  }

  internal override void Disconnect()
  {
    CancellationTokenSource cancellationTokenSource = this.cancellation;
    Task task = this.readTask;
    // Cancelling first lets the read loop see the token and not report errors caused by closing
    // the stream beneath it.
    if (cancellationTokenSource != null)
      cancellationTokenSource.Cancel();
    try
    {
      if (this.reader != null)
        this.reader.Close();
    }
    catch
    {
    }
    try
    {
      if (this.writer != null)
        this.writer.Close();
    }
    catch
    {
    }
    try
    {
      if (this.client != null)
        this.client.Close();
    }
    catch
    {
    }
    if (task != null)
    {
      try
      {
        // Waits at most 2 seconds; a task still running is not disposed, because disposing an
        // unfinished task throws.
        task.Wait(2000);
      }
      catch
      {
      }
      if (task.IsCompleted)
        task.Dispose();
    }
    if (cancellationTokenSource != null)
      cancellationTokenSource.Dispose();
    this.readTask = null;
    this.cancellation = null;
    this.reader = null;
    this.writer = null;
    this.stream = null;
    this.client = null;
  }

  internal override bool Connect()
  {
    // Both null and IPAddress.None count as an unset address.
    if (this.GetIpAddress() == null || this.GetIpAddress() == IPAddress.None)
    {
      this.OnError(new BidiCommErrorEventArgs()
      {
        Exception = new Exception(ThermalLabel.I18N.GetResourceString(StringResources.GetString(1567751161)))
      });
      return false;
    }
    if (this.GetPort() <= 0)
    {
      this.OnError(new BidiCommErrorEventArgs()
      {
        Exception = new Exception(ThermalLabel.I18N.GetResourceString(StringResources.GetString(1567751161)))
      });
      return false;
    }
    try
    {
      this.client = new TcpClient();
      this.client.SendTimeout = this.GetTimeoutMs();
      this.client.ReceiveTimeout = this.GetTimeoutMs();
      if (!this.client.Connected)
      {
        TcpClient tcpClient = this.client;
        IPAddress address = this.GetIpAddress();
        int portNumber = this.GetPort();
        int timeout = this.GetTimeoutMs();
        TcpConnection.ConnectWithTimeout(tcpClient, address, null, portNumber, timeout);
        this.stream = this.client.GetStream();
        // Stream reads use a fixed 500 ms timeout rather than the configured one.
        this.stream.ReadTimeout = 500;
        this.writer = new System.IO.BinaryWriter(this.stream);
      }
    }
    catch (Exception ex)
    {
      if (this.client != null)
        this.client.Close();
      this.OnError(new BidiCommErrorEventArgs()
      {
        Exception = new Exception(string.Format(ThermalLabel.I18N.GetResourceString(StringResources.GetString(1567748609)), string.Format(StringResources.GetString(1567751068), this.GetIpAddress(), this.GetPort()), ex.Message))
      });
      return false;
    }
    // The read task starts only if data-read handlers were added before Connect.
    if (this.HasDataReadHandlers())
    {
      this.reader = new System.IO.StreamReader(this.stream, this.GetEncoding());
      this.cancellation = new CancellationTokenSource();
      this.readTask = Task.Run(new Action(this.ReadLoop), this.cancellation.Token);
    }
    return true;
  }

  internal override void Send(string data)
  {
    if (this.client == null)
    {
      this.OnError(new BidiCommErrorEventArgs()
      {
        Exception = new Exception(ThermalLabel.I18N.GetResourceString(StringResources.GetString(1567748758)))
      });
    }
    else
    {
      try
      {
        this.writer.Write(this.GetEncoding().GetBytes(data));
        this.writer.Flush();
      }
      catch (Exception ex)
      {
        this.OnError(new BidiCommErrorEventArgs()
        {
          Exception = new Exception(string.Format(ThermalLabel.I18N.GetResourceString(StringResources.GetString(1567748791)), ex.Message))
        });
      }
    }
  }

  private void ReadLoop()
  {
    try
    {
      // The token is read once, so the loop keeps checking the same source after Disconnect nulls
      // the field.
      CancellationToken token = this.cancellation.Token;
      // One decoder is kept across reads, so a multi-byte character split between two reads is
      // decoded once its remaining bytes arrive.
      System.Text.Decoder decoder = this.GetEncoding().GetDecoder();
      while (!token.IsCancellationRequested)
      {
        lock (this.syncRoot)
        {
          System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
          // Drains only bytes already buffered, e.g. 300 available bytes go into a 300-byte array,
          // so Read need not wait for more.
          while (this.client != null && this.client.Available > 0)
          {
            try
            {
              byte[] bytes = new byte[this.client.Available];
              int read = this.stream.Read(bytes, 0, bytes.Length);
              if (read <= 0)
                break;
              char[] buffer = new char[this.GetEncoding().GetMaxCharCount(read)];
              int count = decoder.GetChars(bytes, 0, read, buffer, 0);
              if (count > 0)
                stringBuilder.Append(buffer, 0, count);
            }
            catch (Exception ex)
            {
              if (!token.IsCancellationRequested)
                this.OnError(new BidiCommErrorEventArgs()
                {
                  Exception = new Exception(string.Format(ThermalLabel.I18N.GetResourceString(StringResources.GetString(1567748849)), ex.Message))
                });
              break;
            }
          }
          // Everything drained in one pass goes out as a single event, raised while the lock is
          // held.
          if (stringBuilder.Length > 0)
            this.OnDataRead(new BidiCommEventArgs()
            {
              Data = stringBuilder.ToString()
            });
        }
        // Polls every 10 ms; an exception outside the inner try, such as from Available on a
        // closed client, ends the task without a report.
        Thread.Sleep(10);
      }
    }
    catch
    {
    }
  }
}
