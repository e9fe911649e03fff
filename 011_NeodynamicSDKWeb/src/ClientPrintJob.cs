/*
 * Holds one print job: its payload and the printer to send it to. The payload is raw text commands
 * with their code page, binary commands, one file or a group of files. GetContent passes the whole
 * object to ClientPrintJobSerializer, which uses the first non-empty payload in the order binary,
 * text, file, file group. A job with none of these serializes to a single zero byte.
 */
using System;
using System.Collections.Generic;


namespace Neodynamic.SDK.Web
{
	public class ClientPrintJob
	{ 
		
        /// <summary>
        /// Code page that Encoding.GetEncoding uses to turn PrinterCommands into bytes. It defaults
        /// to 850 and is ignored for binary and file payloads.
        /// </summary>
        public int EncodingCodePage
        {
            get { return _encodingCodePage; }
            set { _encodingCodePage = value; }
        }

        public string PrinterCommands
		{
			get{return _printerCommands;}
			set{_printerCommands = value;}
		}

        public byte[] BinaryPrinterCommands
        {
            get { return _binaryPrinterCommands; }
            set { _binaryPrinterCommands = value; }
        }


		public PrintFile PrintFile
		{
			get{return _printFile;}
			set{_printFile = value;}

		}

		/// <summary>
		/// This has no setter, so callers add files to the returned list. The serializers read it
		/// only when there are no commands and PrintFile is null.
		/// </summary>
		public List<PrintFile> PrintFileGroup
		{
			get{return _printFileGroup;}
		}


		public bool FormatHexValues
		{
			get{return _formatHexValues;}
			set{_formatHexValues = value;}
		}

		public ClientPrinter ClientPrinter
		{
			get{return _clientPrinter;}
			set{_clientPrinter = value;}
		}

        public byte[] GetContent()
        {
            return ClientPrintJobSerializer.Serialize(this);
        }

        



        int _encodingCodePage = 850;
        string _printerCommands = "";
        byte[] _binaryPrinterCommands;
        List<PrintFile> _printFileGroup = new List<PrintFile>();
		PrintFile _printFile;
		bool _formatHexValues;
		ClientPrinter _clientPrinter;

        int _printerCommandsCopies = 1;

        public int PrinterCommandsCopies
        {
            get { return _printerCommandsCopies; }
            // Values below 1 are rejected. A value above 1 makes the serializers put "PCC=n|"
            // before the commands, so 3 gives "PCC=3|". File payloads ignore it.
            set { if (value <= 0) throw new ArgumentNullException("PrinterCommandsCopies", "Copies must be greater than or equal to 1."); _printerCommandsCopies = value; }
        }

                  
    }





}
