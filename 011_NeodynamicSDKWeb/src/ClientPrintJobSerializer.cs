using System;
using System.Collections.Generic;
using System.Text;

namespace Neodynamic.SDK.Web
{
	class ClientPrintJobSerializer
	{
        static byte[] CPJ_HEADER = new byte[] {0x63, 0x70, 0x6A, 0x02 };

        /// <summary>
        /// Layout: header, int32 content length, int32 length of content plus printer, content,
        /// printer bytes, license.
        /// </summary>
        internal static byte[] Serialize(ClientPrintJob cpj)
		{
            List<byte> buffer = new List<byte>();

			//we register this provider here to be able to use any of the
			//Code Pages that IANA support [otherwise ArgumentException is thrown]
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

            List<byte> bufferMeta = new List<byte>();

			if (cpj.BinaryPrinterCommands != null && cpj.BinaryPrinterCommands.Length > 0)
            {
                if (cpj.PrinterCommandsCopies > 1)
                {
                    string copiesCmd = "PCC=" + cpj.PrinterCommandsCopies.ToString() + "|";
                    buffer.AddRange(Encoding.ASCII.GetBytes(copiesCmd));
                }

                buffer.AddRange(cpj.BinaryPrinterCommands);
            }
            else if (!string.IsNullOrEmpty(cpj.PrinterCommands))
	        {
                if (cpj.PrinterCommandsCopies > 1)
                {
                    string copiesCmd = "PCC=" + cpj.PrinterCommandsCopies.ToString() + "|";
                    buffer.AddRange(Encoding.ASCII.GetBytes(copiesCmd));
                }

                if(cpj.FormatHexValues)
			        buffer.AddRange(Misc.FormatHexValues(cpj.PrinterCommands, Encoding.GetEncoding(cpj.EncodingCodePage)));
		        else
                    buffer.AddRange(Encoding.GetEncoding(cpj.EncodingCodePage).GetBytes(cpj.PrinterCommands));
            }
			else if (cpj.PrintFile != null)
				buffer.AddRange(cpj.PrintFile.Serialize());
			else if (cpj.PrintFileGroup.Count > 0)
				buffer.AddRange(PrintFileGroupSerializer.Serialize(cpj.PrintFileGroup));
			else
				return new byte[1]; //just return empty array with zero

            // Both lengths are taken before the license is appended, so neither includes it.
            bufferMeta.AddRange(BitConverter.GetBytes(buffer.Count));

            ClientPrinter cp = cpj.ClientPrinter;
            if (cp == null)
                cp = new UserSelectedPrinter();

            //store info about client printer after the content
            buffer.AddRange(ClientPrinterSerializer.Serialize(cp));
            bufferMeta.AddRange(BitConverter.GetBytes(buffer.Count));

            //add licensing
            buffer.AddRange(Licensing.GetLicenseInfo());

            //copy the meta up to the buffer
            buffer.InsertRange(0, bufferMeta);


            //add CPJ header
            buffer.InsertRange(0, CPJ_HEADER);
           

            return buffer.ToArray();
           
                        
		}

	}
}
