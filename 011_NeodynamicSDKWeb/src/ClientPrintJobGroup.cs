/*
 * Packs several print jobs into one byte array. Each job becomes a block made of a 4-byte payload
 * length, the payload and the serialized target printer. A running end offset for each block goes
 * into a metadata table, and license info follows the last block. The count, the offsets and a
 * fixed five-byte header are then inserted in front. The result is header, count, offsets, blocks,
 * license. An empty group serializes to null.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Neodynamic.SDK.Web
{
	public class ClientPrintJobGroup
	{
        /// <summary>
        /// No null check is made here. A null job fails later when Serialize reads its properties.
        /// </summary>
        public void Add(ClientPrintJob clientPrintJob)
        {
            _clientPrintJobGroup.Add(clientPrintJob);
        }

        public byte[] GetContent()
		{
            return ClientPrintJobGroupSerializer.Serialize(this);
		}

        /// <summary>
        /// Internal so that ClientPrintJobGroupSerializer can read the list directly.
        /// </summary>
        internal List<ClientPrintJob> _clientPrintJobGroup = new List<ClientPrintJob>();

	}


	class ClientPrintJobGroupSerializer
	{
        static byte[] CPJG_HEADER = new byte[] { 0x63, 0x70, 0x6A, 0x67, 0x02 };

        internal static byte[] Serialize(ClientPrintJobGroup cpjg)
		{
            if (cpjg._clientPrintJobGroup.Count > 0)
            {
                List<byte> buffer = new List<byte>();

                //we register this provider here to be able to use any of the
                //Code Pages that IANA support [otherwise ArgumentException is thrown]
                Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

                List<byte> bufferMeta = new List<byte>();

                //add how many client print jobs are in the group
                bufferMeta.AddRange(BitConverter.GetBytes(cpjg._clientPrintJobGroup.Count));

                ClientPrintJob cpj = null;
                int offset = 0;

                for (int i = 0; i < cpjg._clientPrintJobGroup.Count; i++)
                {
                    cpj = cpjg._clientPrintJobGroup[i];
                    
                    List<byte> clientPrintJobBuffer = new List<byte>();
                    
                    // Payload precedence matches ClientPrintJobSerializer. Unlike the single-job
                    // path, an empty job here throws instead of yielding a zero byte.
                    if (cpj.BinaryPrinterCommands != null && cpj.BinaryPrinterCommands.Length > 0)
                    {
                        if (cpj.PrinterCommandsCopies > 1)
                        {
                            string copiesCmd = "PCC=" + cpj.PrinterCommandsCopies.ToString() + "|";
                            clientPrintJobBuffer.AddRange(Encoding.ASCII.GetBytes(copiesCmd));
                        }

                        clientPrintJobBuffer.AddRange(cpj.BinaryPrinterCommands);
                    }
                    else if (!string.IsNullOrEmpty(cpj.PrinterCommands))
	                {                                               
                        if (cpj.PrinterCommandsCopies > 1)
                        {
                            string copiesCmd = "PCC=" + cpj.PrinterCommandsCopies.ToString() + "|";
                            clientPrintJobBuffer.AddRange(Encoding.ASCII.GetBytes(copiesCmd));
                        }

                        if (cpj.FormatHexValues)
			                clientPrintJobBuffer.AddRange(Misc.FormatHexValues(cpj.PrinterCommands, Encoding.GetEncoding(cpj.EncodingCodePage)));
		                else
                            clientPrintJobBuffer.AddRange(Encoding.GetEncoding(cpj.EncodingCodePage).GetBytes(cpj.PrinterCommands));
                    }
                    else if (cpj.PrintFile != null)
                        clientPrintJobBuffer.AddRange(cpj.PrintFile.Serialize());
	                else if (cpj.PrintFileGroup.Count > 0)
		                clientPrintJobBuffer.AddRange(PrintFileGroupSerializer.Serialize(cpj.PrintFileGroup));
	                else
		                throw new Exception("Empty ClientPrintJob object.");

                    // The length is inserted before the printer bytes are appended, so it covers
                    // only the payload and any "PCC=" prefix.
                    clientPrintJobBuffer.InsertRange(0, BitConverter.GetBytes(clientPrintJobBuffer.Count));

                    ClientPrinter cp = cpj.ClientPrinter;
                    // A job with no printer gets UserSelectedPrinter, which serializes to the
                    // single id byte 5.
                    if (cp == null)
                        cp = new UserSelectedPrinter();

                    clientPrintJobBuffer.AddRange(ClientPrinterSerializer.Serialize(cp));

                    // Offsets are cumulative block ends measured from the first block. Blocks of
                    // 20 and 30 bytes give offsets 20 and 50.
                    offset += clientPrintJobBuffer.Count;

                    bufferMeta.AddRange(BitConverter.GetBytes(offset));

                    buffer.AddRange(clientPrintJobBuffer);

                }

                //add licensing
                buffer.AddRange(Licensing.GetLicenseInfo());
                
                //copy the meta up to the buffer
                buffer.InsertRange(0, bufferMeta);

                //add CPJG header
                buffer.InsertRange(0, CPJG_HEADER);

                return buffer.ToArray();

            }
            else
                return null;
		}


	}

}
