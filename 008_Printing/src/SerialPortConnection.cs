/*
 * Sends printer data over a serial port and relays port errors and incoming data through the
 * events of CommunicatorBase. Settings are stored through the getters and setters and take effect
 * only on the next Open. Open discards any previous port, builds a SerialPort from the settings
 * and opens it. Send then writes the encoded text in chunks, pausing while the device drops DSR.
 * Close unhooks and disposes the port. Failures are reported as error events rather than thrown,
 * and Open also returns false on failure.
 */
using System;
using System.IO.Ports;
using System.Net.Sockets;
using System.Threading;

internal sealed class SerialPortConnection : CommunicatorBase
{
    /// <summary>
    /// Null whenever the channel is closed or Open failed; Send tests this to tell a never-opened
    /// port from a closed one.
    /// </summary>
    private System.IO.Ports.SerialPort _SerialPort;
    #region "Properties"

    private string _portName = "COM1";
    internal string GetPortName()
    {
        return this._portName;
    }

    internal void SetPortName(string value)
    {
        this._portName = value;
    }

    private int _baudRate = 9600;
    internal int GetBaudRate()
    {
        return this._baudRate;
    }

    internal void SetBaudRate(int value)
    {
        this._baudRate = value;
    }

    private Neodynamic.SDK.Printing.SerialPortParity _parity = Neodynamic.SDK.Printing.SerialPortParity.None;
    internal Neodynamic.SDK.Printing.SerialPortParity GetParity()
    {
        return this._parity;
    }

    internal void SetParity(Neodynamic.SDK.Printing.SerialPortParity value)
    {
        this._parity = value;
    }

    private int _dataBits = 8;
    internal int GetDataBits()
    {
        return this._dataBits;
    }

    internal void SetDataBits(int value)
    {
        this._dataBits = value;
    }

    private Neodynamic.SDK.Printing.SerialPortStopBits stopBits = Neodynamic.SDK.Printing.SerialPortStopBits.One;
    internal Neodynamic.SDK.Printing.SerialPortStopBits GetStopBits()
    {
        return this.stopBits;
    }

    internal void SetStopBits(Neodynamic.SDK.Printing.SerialPortStopBits value)
    {
        this.stopBits = value;
    }

    private Neodynamic.SDK.Printing.SerialPortHandshake _handshake = Neodynamic.SDK.Printing.SerialPortHandshake.XOnXOff;
    internal Neodynamic.SDK.Printing.SerialPortHandshake GetHandshake()
    {
        return _handshake;
    }

    internal void SetHandshake(Neodynamic.SDK.Printing.SerialPortHandshake value)
    {
        _handshake = value;
    }

    /// <summary>
    /// The longest time, in milliseconds, that Send waits for DSR to return before giving up.
    /// </summary>
    private int _timeoutDSR = 5000;
    internal int GetTimeoutMs()
    {
        return this._timeoutDSR;
    }

    internal void SetTimeoutMs(int value)
    {
        this._timeoutDSR = value;
    }
    #endregion

    #region "Methods"
    internal override bool Open()
    {
        // Closing first means each Open starts from a fresh SerialPort and never leaves an earlier
        // one open.
        Close();

        if (string.IsNullOrWhiteSpace(this.GetPortName()))
        {
            this.OnError(new Neodynamic.SDK.Printing.BidiCommErrorEventArgs()
            {
                Exception = new System.Exception(Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString("kExceptionSerialPortNotSpecified"))
            });
            return false;
        }

        try
        {
            // The SDK enums are mapped to System.IO.Ports enums by member name. A name with no
            // match makes Enum.Parse throw, and the catch below reports that as an open failure.
            this._SerialPort = new System.IO.Ports.SerialPort(this.GetPortName(), this.GetBaudRate(),
                            (System.IO.Ports.Parity)Enum.Parse(typeof(System.IO.Ports.Parity), this.GetParity().ToString()), 
                            this.GetDataBits(), (System.IO.Ports.StopBits)System.Enum.Parse(typeof(System.IO.Ports.StopBits), this.GetStopBits().ToString()));

            this._SerialPort.Handshake = (System.IO.Ports.Handshake)System.Enum.Parse(typeof(System.IO.Ports.Handshake), this.GetHandshake().ToString());
                
            this._SerialPort.RtsEnable = true;
            this._SerialPort.DtrEnable = true;

            this._SerialPort.ErrorReceived += OnErrorReceived;
            
            // The data event is hooked only if a handler is already registered. A data handler
            // added after Open receives nothing until the port is reopened.
            if (this.HasDataHandler())
            {
                this._SerialPort.DataReceived += OnDataReceived;
            }

            this._SerialPort.WriteBufferSize = 64 * 1024;
                    
            //Open Port  
            this._SerialPort.Open();
        }
        catch (System.Exception ex)
        {
            // Releases a port that was constructed but failed to open, leaving _SerialPort null
            // for Send.
            this.Close();
            this.OnError(new Neodynamic.SDK.Printing.BidiCommErrorEventArgs()
            {
                Exception = new System.Exception(string.Format(Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString("kExceptionSerialPortOpen"), this.GetPortName(), ex.Message))
            });
            return false;
        }

        return true;
    }

    internal override void Close()
    {
        // The field is cleared before teardown, so Send sees a closed channel at once and a
        // repeated Close returns at the null check.
        var serialPort = this._SerialPort;
        this._SerialPort = null;

        if (serialPort is null) return;

        serialPort.ErrorReceived -= OnErrorReceived;
        serialPort.DataReceived -= OnDataReceived;

        // Errors while closing are ignored so that Dispose still runs.
        try
        {
            if (serialPort.IsOpen)
                serialPort.Close();
        }
        catch { /* Empty on purpose */ }

        serialPort.Dispose();
    }

    private void OnDataReceived(object sender, SerialDataReceivedEventArgs args)
    {
        // Runs on the port's event thread. By then the port may already be closed, and in that
        // case nothing is read.
        var serialPort = sender as SerialPort;
        if (serialPort is null || serialPort.IsOpen == false) return;

        string data;

        try
        {
            // ReadExisting returns whatever is buffered, decoded with the SerialPort's own
            // encoding. Read failures are dropped, and empty reads are not forwarded.
            data = serialPort.ReadExisting();
        }
        catch (System.Exception)
        {
            return;
        };

        if (data.Length > 0)
            this.OnDataRead(new Neodynamic.SDK.Printing.BidiCommEventArgs()
            {
                Data = data
            });
    }

    private void OnErrorReceived(object sender, SerialErrorReceivedEventArgs e)
    {
        // The SerialError member name, such as Frame or RXOver, becomes the exception message.
        SerialError serialError = e.EventType;
        this.OnError(new Neodynamic.SDK.Printing.BidiCommErrorEventArgs()
        {
            Exception = new System.Exception(serialError.ToString())
        });
    }

    internal override void Send(string data)
    {
        if (this._SerialPort is null)
        {
            this.OnError(new Neodynamic.SDK.Printing.BidiCommErrorEventArgs()
            {
                Exception = new System.Exception(Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString("kExceptionSerialPortNotOpen"))
            });
            return;
        }
        else if (this._SerialPort.IsOpen == false)
        {
            this.OnError(new Neodynamic.SDK.Printing.BidiCommErrorEventArgs()
            {
                Exception = new System.Exception(string.Format(Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString("KExceptionSerialPortClosed"), this.GetPortName()))
            });
            return;
        }

        // Bytes go out in chunks of at most 2048, each written only while the device holds DSR.
        // For 5000 bytes the loop writes 2048, 2048, then 904 after chunkSize shrinks for the
        // tail.
        int offset = 0;
        int chunkSize = 2048;
        byte[] bytes = this.GetEncoding().GetBytes(data);
        // Restarted after each chunk, so the DSR timeout limits each stall separately, not the
        // whole transfer.
        System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            while (offset < bytes.Length)
            {
                if (this._SerialPort.IsOpen)
                {
                    if (this._SerialPort.DsrHolding)
                    {
                        if (bytes.Length - offset < chunkSize)
                            chunkSize = bytes.Length - offset;

                        this._SerialPort.Write(bytes, offset, chunkSize);
                        offset += chunkSize;
                        stopwatch.Restart();
                    }
                    else
                    {
                        // With the default 5000 ms and polling every 10 ms, a DSR line that stays
                        // low ends the send with an error after just over 5 seconds. Bytes already
                        // written stay sent.
                        if (stopwatch.ElapsedMilliseconds > this.GetTimeoutMs())
                        {
                            this.OnError(new Neodynamic.SDK.Printing.BidiCommErrorEventArgs()
                            {
                                Exception = new System.Exception(string.Format(Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString("kExceptionSerialPortDSR"), string.Format("{0}ms", this.GetTimeoutMs())))
                            });
                            return;
                        }
                        else
                            System.Threading.Thread.Sleep(10);
                    }
                }
                else
                {
                    this.OnError(new Neodynamic.SDK.Printing.BidiCommErrorEventArgs()
                    {
                        Exception = new System.Exception(Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString("kExceptionSerialPortClosedSending"))
                    });

                    // Moving offset past the end stops the loop after one report.
                    offset = bytes.Length + 1;
                }
            }
        }
        catch (System.Exception ex)
        {
            // Exceptions from Write or the port checks are reported, and the remaining bytes are
            // not sent.
            this.OnError(new Neodynamic.SDK.Printing.BidiCommErrorEventArgs()
            {
                Exception = new System.Exception(string.Format(Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString("kExceptionSerialPortWriting"), ex.Message))
            });
        }
    }
    #endregion
}
