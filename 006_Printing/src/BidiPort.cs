/*
 * Talks to a printer through a device handle opened on the printer name, and uses HID report sizes
 * to decide whether the link is usable. Connect opens a write handle and reads the output and
 * input report lengths through GetPrinterAttributes. When data-read handlers exist and the device
 * reports input, it also opens a read handle and starts ThreadReadReceiverPipe on a background
 * task. Send encodes text and passes it to PrinterWriter with the write handle and port number.
 * Disconnect stops the reader by cancelling it and aborting its pending read before it closes the
 * handles, and failures are reported through OnError rather than thrown.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using System.Threading;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using Neodynamic.SDK.Printing;

internal sealed class BidiPort : ConnectionBase
{
    private string printerName;
    /// <summary>
    /// Returned as the port number by GetPortNumber and passed to PrinterWriter on every Send.
    /// </summary>
    private byte transmitterPipeIndex;
    private SafeFileHandle transmitterPipe;
    private SafeFileHandle receiverPipe;
    /// <summary>
    /// Report sizes in bytes, filled by GetPrinterAttributes and reset to 0 on Disconnect; Connect
    /// treats a value of 1 or less as no usable report.
    /// </summary>
    private int outputReportLength;
    private int inputReportLength;
    /// <summary>
    /// The background reader task and its cancellation source exist only while a receiver is open
    /// after Connect.
    /// </summary>
    private Task threadHandle;
    private CancellationTokenSource threadCancelTokenSource;
    /// <summary>
    /// Milliseconds, default 1500, held for GetTimeout and SetTimeout.
    /// </summary>
    private int readTimeout = 1500;

    /// <summary>
    /// Taken by the reader task around each OnDataRead call.
    /// </summary>
    private object sendMessageLock = new object();

    public BidiPort()
    {        
    }

    internal string GetPrinterName()
    {
        return this.printerName;
    }

    internal void SetPrinterName(string value)
    {
        this.printerName = value;
    }

    internal byte GetPortNumber()
    {
        return this.transmitterPipeIndex;
    }

    internal void SetPortNumber(byte value)
    {
        this.transmitterPipeIndex = value;
    }

    internal int GetTimeout()
    {
        return this.readTimeout;
    }

    internal void SetTimeout(int value)
    {
        this.readTimeout = value;
    }
    

    internal override void Disconnect()
    {
        // Cancellation is requested first, so the reader loop stops when its blocking ReadFile
        // returns instead of starting another read.
        if (this.threadCancelTokenSource != null)
        {
            this.threadCancelTokenSource.Cancel();
        }

        if (this.receiverPipe != null)
        {
            try
            {
                if (!this.receiverPipe.IsInvalid && !this.receiverPipe.IsClosed)
                {
                    // CancelIoEx aborts a ReadFile that is blocked on the receiver, so the wait
                    // below need not run its full two seconds; errors here are ignored because the
                    // handle is closed next either way.
                    FileNativeMethods.CancelIoEx(this.receiverPipe, IntPtr.Zero);
                }
            }
            catch (Exception) { }

            this.receiverPipe.Close();
            this.receiverPipe = null;
        }

        if (this.threadHandle != null)
        {
            // Waits up to two seconds for the reader to exit, and any exception from the task is
            // swallowed.
            try  {  this.threadHandle.Wait(2 * 1000); }
            catch (Exception) {}

            // Dispose throws on a task still running after the wait, so that one is left undisposed.
            if (this.threadHandle.IsCompleted)
                this.threadHandle.Dispose();
            this.threadHandle = null;
        }

        if (this.threadCancelTokenSource != null)
        {
            this.threadCancelTokenSource.Dispose();
            this.threadCancelTokenSource = null;
        }

        // The transmitter is closed last, after the reader has been stopped.
        if (this.transmitterPipe != null)
        {
            this.transmitterPipe.Close();
            this.transmitterPipe = null;
        }    

        // Zeroed so that a later Connect must read the report sizes again.
        this.outputReportLength = 0;
        this.inputReportLength = 0;
    }

    internal override bool Connect()
    {            
        if (string.IsNullOrWhiteSpace(this.GetPrinterName()))
        {
            this.OnError(new BidiCommErrorEventArgs { Exception = new Exception(Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString("BidiCommunicator_PrinterName_IsEmpty")) });
            return false;
        }            

        //Open transmitter pipe. 1st test if it exists
        try
        {
            // An existing valid transmitter handle is reused, so calling Connect again does not
            // open a second one.
            if (this.transmitterPipe == null || this.transmitterPipe.IsInvalid)
            {
                if (this.transmitterPipe != null)
                    this.transmitterPipe.Dispose();
                this.transmitterPipe = PrintUtils.CreateFile(
                this.GetPrinterName(),
                0x40000000u, // GENERIC_WRITE
                3u, // FILE_SHARE_READ | FILE_SHARE_WRITE
                IntPtr.Zero,
                3u, // OPEN_EXISTING
                0u,
                IntPtr.Zero);
            }
        }
        catch (Exception ex)
        {
            // After an exception, the check below also raises its own error, so the caller sees
            // two OnError events before false is returned.
            this.transmitterPipe = null;
            this.OnError(new BidiCommErrorEventArgs { Exception = new Exception(string.Format(Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString("BidiCommunicator__Could_Not_Open_Transmitter"), this.GetPrinterName(), ex.Message)) });
        }

        if (this.transmitterPipe == null || this.transmitterPipe.IsInvalid)
        {
            this.OnError(new BidiCommErrorEventArgs { Exception = new Exception(string.Format(Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString("BidiCommunicator_Transmitter__DoesNot_Exist"), this.GetPrinterName())) });
            return false;
        }

        // Fills the report lengths from the device's HID capabilities; if the query fails they
        // keep their previous values, which are 0 after construction or Disconnect.
        GetPrinterAttributes();
     
        if (this.outputReportLength <= 1)
        {
            this.OnError(new BidiCommErrorEventArgs { Exception = new Exception(string.Format(Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString("BidiCommunicator_Transmitter__DoesNot_Exist"), this.GetPrinterName())) });
            return false;
        }          

        //the receiver is only opened when someone listens for incoming data and the device can send reports
        if (this.HasDataReadHandlers() && this.inputReportLength > 1)
        {
            try
            {
                if (this.receiverPipe == null)
                {
                    this.receiverPipe = PrintUtils.CreateFile(
                    this.GetPrinterName(),
                    0x80000000u, // GENERIC_READ
                    3u, // FILE_SHARE_READ | FILE_SHARE_WRITE
                    IntPtr.Zero,
                    3u, // OPEN_EXISTING
                    0u,
                    IntPtr.Zero);
                }
            }
            catch (Exception ex)
            {
                this.receiverPipe = null;
                this.OnError(new BidiCommErrorEventArgs { Exception = new Exception(string.Format(Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString("BidiCommunicator__Could_Not_Open_Transmitter"), this.GetPrinterName(), ex.Message)) });
            }

            if (this.receiverPipe == null || this.receiverPipe.IsInvalid)
            {
                this.OnError(new BidiCommErrorEventArgs { Exception = new Exception(string.Format(Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString("BidiCommunicator_Receiver_DoesNot_Exist"), this.GetPrinterName())) });
                return false;
            }

            // A new token source is made for each connection, and the reader loop checks this same
            // field, so it must be set before Task.Run.
            this.threadCancelTokenSource = new CancellationTokenSource();

            this.threadHandle = Task.Run(() => ThreadReadReceiverPipe(), this.threadCancelTokenSource.Token);
        }

        return true;
    }

    private void GetPrinterAttributes()
    {
        IntPtr preparsedData = IntPtr.Zero;
        try
        {
            // Preparsed data is requested on the write handle, and HidP_GetCaps then reads the
            // report byte lengths from it.
            if (PrintUtils.HidD_GetPreparsedData(this.transmitterPipe, out preparsedData) && (preparsedData != IntPtr.Zero))
            {
                PrintUtils.HidpCaps caps;
                PrintUtils.HidP_GetCaps(preparsedData, out caps);
                this.outputReportLength = caps.OutputReportByteLength;
                this.inputReportLength = caps.InputReportByteLength;
            }
        }
        finally
        {
            // The preparsed data is freed whenever it was obtained, even if HidP_GetCaps throws.
            if (preparsedData != IntPtr.Zero)
                PrintUtils.HidD_FreePreparsedData(preparsedData);
        }           
    }

  
    private void ThreadReadReceiverPipe()
    {
        uint dwBytesRead;          
        bool rc;

        try
        {
            // The buffer holds one input report, so each ReadFile returns at most one report.
            byte[] lpBuffer = new byte[this.inputReportLength];

            while (!this.threadCancelTokenSource.Token.IsCancellationRequested)
            {
                dwBytesRead = 0;

                try
                {
                    // This synchronous read blocks until a report arrives or Disconnect aborts it;
                    // an exception ends the loop without an error event.
                    rc = FileNativeMethods.ReadFile(this.receiverPipe, lpBuffer, (uint)lpBuffer.Length, ref dwBytesRead, IntPtr.Zero);
                }
                catch
                {
                    break;
                }

                // A read that returns after cancellation is dropped, so no data is raised during
                // Disconnect.
                if (this.threadCancelTokenSource.Token.IsCancellationRequested)
                    break;

                // A failed read, including one aborted by CancelIoEx before cancellation is seen,
                // raises an error with the Win32 code and stops the reader.
                if (!rc)
                {
                    this.OnError(new BidiCommErrorEventArgs { Exception = new Exception(string.Format(Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString("BidiCommunicator_Receiver_ReadError"), Marshal.GetLastWin32Error())) });
                    break;
                }

                if (dwBytesRead > 0)
                {
                    lock (sendMessageLock)
                    {
                        // The first byte is skipped when more than one byte arrived: for
                        // dwBytesRead 5, bytes 1 to 4 are decoded; for 1, that single byte is
                        // decoded.
                        uint startPos = (dwBytesRead > 1) ? dwBytesRead - 1 : dwBytesRead;
                        int skipChar = (dwBytesRead > 1) ? 1 : 0;
                        this.OnDataRead(new BidiCommEventArgs() { Data = this.GetEncoding().GetString(lpBuffer, skipChar, (int)startPos) });
                    }
                }
            }
        }
        catch
        {
        }
    }
   

    internal override void Send(string message)
    {            
        byte[] lpBuffer = null;
            // Without a valid transmitter an error is raised and nothing is sent, so Connect must
            // have succeeded first.
            if (this.transmitterPipe == null || this.transmitterPipe.IsInvalid)
            {
                this.OnError(new BidiCommErrorEventArgs { Exception = new Exception(Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString("BidiCommunicator_Transmitter_Not_Connected")) });
                return;
            }

            try
            {
                // The connection's encoding turns the text into bytes, and write failures go to
                // OnError rather than to the caller.
                lpBuffer = this.GetEncoding().GetBytes(message);
                PrinterWriter.WriteTransmitterPipe(this.transmitterPipe, this.GetPrinterName(), this.GetPortNumber(), lpBuffer);
            }
            catch (Exception ex)
            {
                this.OnError(new BidiCommErrorEventArgs() { Exception = new Exception(String.Format(Neodynamic.SDK.Printing.ThermalLabel.I18N.GetResourceString("BidiCommunicator_Transmitter_WriteError"), ex.Message)) });
            }
    }

}
