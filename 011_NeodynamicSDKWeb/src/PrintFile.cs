/*
 * Represents a file to print, taken either from a server path read at serialization time or from
 * in-memory bytes, together with a file name and a copy count. Serialize writes a UTF-8 header of
 * "wcpPF:", the name with "PFC=n" inserted before its extension, and "|". The content bytes follow
 * the header. PrintFilePDF overrides both content methods to add its print options.
 */
using System;
using System.Text;
using System.IO;


namespace Neodynamic.SDK.Web
{
	public class PrintFile
	{
        /// <summary>
        /// Replaced from FilePath whenever FilePath is non-empty, so a path takes precedence over
        /// bytes passed in.
        /// </summary>
        internal byte[] BinaryContent;
        internal string FilePath = "";
        internal string FileName="";

        int _copies = 1;

		readonly string PREFIX = "wcpPF:";
		readonly string SEP = "|";
		

		/// <summary>
		/// The path is not checked here. Read errors appear only when Serialize or GetBinaryContent
		/// runs.
		/// </summary>
		public PrintFile(string filePath, string fileName)
		{
            FilePath = filePath;

			if (string.IsNullOrEmpty(fileName))
				throw new ArgumentNullException("You must specify a FileName including the extension.");

			FileName = fileName;

            EscapeInvalidFileNameChars();

		}

        public PrintFile(string filePath, string fileName, int copies)
            : this(filePath, fileName)
        {
            Copies = copies;
        }

        public PrintFile(byte[] binaryContent, string fileName)
        {
            BinaryContent = binaryContent;

            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("You must specify a FileName including the extension.");

            FileName = fileName;

            EscapeInvalidFileNameChars();
        }

        public PrintFile(byte[] binaryContent, string fileName, int copies)
            : this(binaryContent, fileName)
        {
            Copies = copies;
        }

        public int Copies
        {
            get { return _copies; }
            set { if (value <= 0) throw new ArgumentNullException("Copies", "Copies must be greater than or equal to 1."); _copies = value;}
        }


        private void EscapeInvalidFileNameChars()
        {
            // Backslashes are replaced with the literal text "BACKSLASHCHAR".
            if (FileName.Contains("\\"))
                FileName = FileName.Replace("\\", "BACKSLASHCHAR");
        }


        internal virtual byte[] Serialize()
        {
            byte[] buffer = null;

            string copies ="";
            if (Copies > 1)
            {
                copies = "PFC=" + Copies.ToString(); 
            }

            // "doc.txt" with 2 copies gives "wcpPF:docPFC=2.txt|". A name without '.' makes
            // LastIndexOf return -1, and Insert then throws ArgumentOutOfRangeException.
            byte[] mbuffer = Encoding.UTF8.GetBytes(PREFIX + FileName.Insert(FileName.LastIndexOf('.'), copies) + SEP);
            if (!string.IsNullOrEmpty(FilePath))
                BinaryContent = File.ReadAllBytes(FilePath);

            // With no content the method returns null instead of a header-only array.
            if (BinaryContent != null && BinaryContent.Length > 0)
            {
                int pdfSize = BinaryContent.Length;
                buffer = new byte[mbuffer.Length + pdfSize];

                Buffer.BlockCopy(mbuffer, 0, buffer, 0, mbuffer.Length);
                Buffer.BlockCopy(BinaryContent, 0, buffer, mbuffer.Length, pdfSize);
            }

            return buffer;
        }

        /// <summary>
        /// PrintFileGroupSerializer calls this to fill each zip entry.
        /// </summary>
        internal virtual byte[] GetBinaryContent()
        {
            if (!string.IsNullOrEmpty(FilePath))
                BinaryContent = File.ReadAllBytes(FilePath);

            return BinaryContent;
        }

    }
	
}
