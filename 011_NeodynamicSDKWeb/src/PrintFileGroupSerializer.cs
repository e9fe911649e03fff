/*
 * Packs a list of print files into the ASCII prefix "wcpPFG:" followed by a zip archive built in
 * memory with one entry per file. Entry names carry "PFC=n" before the extension when copies
 * exceed 1. PrintFilePDF and PrintFileTXT entries get ".wpdf" and ".wtxt" extensions.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.IO;
using System.Text;


namespace Neodynamic.SDK.Web
{
	class PrintFileGroupSerializer
	{
        readonly static string PREFIX = "wcpPFG:";

		internal static byte[] Serialize(List<PrintFile> printFileGroup)
		{
            
            string copies = "";
            string fileName = "";

			List<byte> buffer = new List<byte>();
			
			buffer.AddRange(Encoding.ASCII.GetBytes(PREFIX));

			byte[] zipBuf;

			using (MemoryStream ms = new MemoryStream())
			{
				using (ZipArchive za = new ZipArchive(ms, ZipArchiveMode.Create))
				{

					foreach (PrintFile pf in printFileGroup)
					{
                        copies = "";
                        if (pf.Copies > 1)
                        {
                            copies = "PFC=" + pf.Copies.ToString();
                        }

                        if (pf is PrintFilePDF)
                        {
                            // "report.pdf" with 3 copies becomes "reportPFC=3.wpdf". A name
                            // without '.' throws, because Substring is given a length of -1.
                            fileName =  pf.FileName.Substring(0, pf.FileName.LastIndexOf('.')) + copies + ".wpdf";
                        }
                        else if (pf is PrintFileTXT)
                        {
                            fileName = pf.FileName.Substring(0, pf.FileName.LastIndexOf('.')) + copies + ".wtxt";
                        }
                        else
                        {
                            fileName = pf.FileName.Insert(pf.FileName.LastIndexOf('.'), copies);
                        }

						var ze = za.CreateEntry(fileName);
						using (Stream zes = ze.Open())
						{
							// For PDFs this includes the options line from PrintFilePDF. Null
							// content makes the Write call throw.
							byte[] bc = pf.GetBinaryContent();
							zes.Write(bc, 0, bc.Length);
						}
					}

				}

				// Read only after the ZipArchive is disposed, because disposal writes the
				// archive's central directory into the stream.
				zipBuf = ms.ToArray();
			}

			buffer.AddRange(zipBuf);
			
			return buffer.ToArray();
		}

	}
}
