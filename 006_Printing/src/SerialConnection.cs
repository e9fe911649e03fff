/*
 * Sends printer data over a serial port and, when data-read handlers exist, raises received text
 * as events. Connect rebuilds the port from the stored settings each time, maps each setting enum
 * onto the System.IO.Ports enum by member name, and hooks the port events; Disconnect unhooks them
 * and disposes the port. Send encodes the string and writes it in chunks while the device holds
 * DSR, waiting up to the timeout whenever it drops. Data-read handlers must be added before
 * Connect. Errors go to OnError, and Connect returns false instead of throwing.
 */
using System;
using System.Diagnostics;
using System.IO.Ports;
using System.Text;
using System.Threading;
using Neodynamic.SDK.Printing;

internal sealed class SerialConnection : ConnectionBase
{
  /// <summary>
  /// Null whenever not connected; Send checks it before writing.
  /// </summary>
  private SerialPort port;
  private Neodynamic.SDK.Printing.SerialPortParity parity;
  private string portName = StringResources.GetString(1567750300);
  private int baudRate = 9600;
  private Neodynamic.SDK.Printing.SerialPortStopBits stopBits = Neodynamic.SDK.Printing.SerialPortStopBits.One;
  private int dataBits = 8;
  private Neodynamic.SDK.Printing.SerialPortHandshake handshake = Neodynamic.SDK.Printing.SerialPortHandshake.XOnXOff;
  /// <summary>
  /// How long, in milliseconds, Send waits for DSR to return between chunks before giving up on the
  /// rest of the data.
  /// </summary>
  private int timeoutMs = 5000;

  internal string GetPortName()
  {
    return this.portName;
  }

  internal void SetPortName(string value)
  {
    this.portName = value;
  }

  internal int GetBaudRate()
  {
    return this.baudRate;
  }

  internal void SetBaudRate(int value)
  {
    this.baudRate = value;
  }

  internal Neodynamic.SDK.Printing.SerialPortParity GetParity()
  {
    return this.parity;
  }

  internal void SetParity(Neodynamic.SDK.Printing.SerialPortParity value)
  {
    this.parity = value;
  }

  internal Neodynamic.SDK.Printing.SerialPortStopBits GetStopBits()
  {
    return this.stopBits;
  }

  internal void SetStopBits(Neodynamic.SDK.Printing.SerialPortStopBits value)
  {
    this.stopBits = value;
  }

  internal int GetDataBits()
  {
    return this.dataBits;
  }

  internal void SetDataBits(int value)
  {
    this.dataBits = value;
  }

  internal Neodynamic.SDK.Printing.SerialPortHandshake GetHandshake()
  {
    return this.handshake;
  }

  internal void SetHandshake(Neodynamic.SDK.Printing.SerialPortHandshake value)
  {
    this.handshake = value;
  }

  internal int GetTimeoutMs()
  {
    return this.timeoutMs;
  }

  internal void SetTimeoutMs(int value)
  {
    this.timeoutMs = value;
  }

  internal override void Disconnect()
  {
    SerialPort serialPort = this.port;
    // The field is cleared before closing, so later Send calls see no port even if Close fails.
    this.port = null;
    if (serialPort == null)
      return;
    serialPort.ErrorReceived -= new SerialErrorReceivedEventHandler(this.OnSerialErrorReceived);
    serialPort.DataReceived -= new SerialDataReceivedEventHandler(this.OnSerialDataReceived);
    // Close errors are swallowed so Dispose still runs on a port that is already broken.
    try
    {
      if (serialPort.IsOpen)
        serialPort.Close();
    }
    catch
    {
    }
    serialPort.Dispose();
  }

  internal override bool Connect()
  {
    // Any earlier port is released first, so calling Connect twice does not leave two ports open.
    this.Disconnect();
    if (string.IsNullOrWhiteSpace(this.GetPortName()))
    {
      this.OnError(new BidiCommErrorEventArgs()
      {
        Exception = new Exception(ThermalLabel.I18N.GetResourceString(StringResources.GetString(1567750289)))
      });
      return false;
    }
    try
    {
      // Enum.Parse by name requires each settings enum member to share its name with the matching
      // System.IO.Ports member; otherwise Parse throws and the catch below reports it.
      this.port = new SerialPort(this.GetPortName(), this.GetBaudRate(), (Parity) Enum.Parse(typeof (Parity), this.GetParity().ToString()), this.GetDataBits(), (StopBits) Enum.Parse(typeof (StopBits), this.GetStopBits().ToString()));
      this.port.Handshake = (Handshake) Enum.Parse(typeof (Handshake), this.GetHandshake().ToString());
      this.port.RtsEnable = true;
      this.port.DtrEnable = true;
      this.port.ErrorReceived += new SerialErrorReceivedEventHandler(this.OnSerialErrorReceived);
      // The data-received event is hooked only if handlers exist at this moment; handlers added
      // later get nothing until the next Connect.
      if (this.HasDataReadHandlers())
        this.port.DataReceived += new SerialDataReceivedEventHandler(this.OnSerialDataReceived);
      this.port.WriteBufferSize = 65536;
      this.port.Open();
    }
    catch (Exception ex)
    {
      // Releases a port that was created but failed to open, for example when the port name does
      // not exist.
      this.Disconnect();
      this.OnError(new BidiCommErrorEventArgs()
      {
        Exception = new Exception(string.Format(ThermalLabel.I18N.GetResourceString(StringResources.GetString(1567750320)), this.GetPortName(), ex.Message))
      });
      return false;
    }
    return true;
  }

  /// <summary>
  /// Runs on a port thread, not on the caller's; read errors and empty reads are dropped without
  /// raising any event.
  /// </summary>
  private void OnSerialDataReceived(object sender, SerialDataReceivedEventArgs args)
  {
    SerialPort serialPort = sender as SerialPort;
    if (serialPort == null || !serialPort.IsOpen)
      return;
    string str;
    try
    {
      str = serialPort.ReadExisting();
    }
    catch (Exception)
    {
      return;
    }
    if (str.Length <= 0)
      return;
    this.OnDataRead(new BidiCommEventArgs()
    {
      Data = str
    });
  }

  private void OnSerialErrorReceived(object sender, SerialErrorReceivedEventArgs args)
  {
    this.OnError(new BidiCommErrorEventArgs()
    {
      Exception = new Exception(args.EventType.ToString())
    });
  }

  internal override void Send(string data)
  {
    if (this.port == null)
    {
      this.OnError(new BidiCommErrorEventArgs()
      {
        Exception = new Exception(ThermalLabel.I18N.GetResourceString(StringResources.GetString(1567748758)))
      });
    }
    else if (!this.port.IsOpen)
    {
      this.OnError(new BidiCommErrorEventArgs()
      {
        Exception = new Exception(string.Format(ThermalLabel.I18N.GetResourceString(StringResources.GetString(1567748663)), this.GetPortName()))
      });
    }
    else
    {
      int startIndex = 0;
      int chunkSize = 2048;
      // The whole string is encoded up front, and chunkSize shrinks only for the last piece, e.g.
      // 5000 bytes go out as 2048, 2048 and 904.
      byte[] bytes = this.GetEncoding().GetBytes(data);
      Stopwatch stopwatch = Stopwatch.StartNew();
      try
      {
        while (startIndex < bytes.Length)
        {
          if (this.port.IsOpen)
          {
            // DSR held by the device is taken as ready to receive; while it is low the loop polls
            // every 10 ms.
            if (this.port.DsrHolding)
            {
              if (bytes.Length - startIndex < chunkSize)
                chunkSize = bytes.Length - startIndex;
              this.port.Write(bytes, startIndex, chunkSize);
              startIndex += chunkSize;
              // The timeout counts from the last successful write, so a long job fails only when a
              // single pause exceeds it.
              stopwatch.Restart();
            }
            else
            {
              if (stopwatch.ElapsedMilliseconds > this.GetTimeoutMs())
              {
                this.OnError(new BidiCommErrorEventArgs()
                {
                  Exception = new Exception(string.Format(ThermalLabel.I18N.GetResourceString(StringResources.GetString(1567748791)), string.Format(StringResources.GetString(1567751023), this.GetTimeoutMs())))
                });
                break;
              }
              Thread.Sleep(10);
            }
          }
          else
          {
            this.OnError(new BidiCommErrorEventArgs()
            {
              Exception = new Exception(ThermalLabel.I18N.GetResourceString(StringResources.GetString(1567750950)))
            });
            // Pushing the index past the end stops the loop once the port has closed mid-send.
            startIndex = bytes.Length + 1;
          }
        }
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
}
