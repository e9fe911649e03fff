using System;
using System.Text;
using System.Collections.Generic;

namespace Neodynamic.SDK.Web
{
    /// <summary>
    /// A print file of type XLS to be sent to a client printer for printing.
    /// </summary>
    public class PrintFileXLS : PrintFile
    {
        /// <summary>
        /// Zero means "no bound" for both page limits. Nothing checks that PagesFrom is at most
        /// PagesTo.
        /// </summary>
        private int fPagesFrom, fPagesTo;
        private string fPassword = string.Empty;

        /// <summary>
        /// Creates a PrintFileXLS object with specified file path and name.
        /// </summary>
        /// <param name="filePath">Absolute path of the file to print.</param>
        /// <param name="fileName">Name including extension to give to the file when sent to client for printing.</param>
         public PrintFileXLS(string filePath, string fileName) : base (filePath, fileName)
        {
        }

        /// <summary>
        /// Creates a PrintFileXLS object with specified file path, name and number of copies.
        /// </summary>
        /// <param name="filePath">Absolute path of the file to print.</param>
        /// <param name="fileName">Name including extension to give to the file when sent to client for printing.</param>
        /// <param name="copies">Number of copies to print.</param>
        public PrintFileXLS(string filePath, string fileName, int copies) : base(filePath, fileName, copies)
        {
        }

        /// <summary>
        /// Creates a PrintFileXLS object with specified byte array content and file name.
        /// </summary>
        /// <param name="binaryContent">Byte array content of the file to print.</param>
        /// <param name="fileName">Name including extension to give to the file when sent to client for printing.</param>
         public PrintFileXLS(byte[] binaryContent, string fileName) : base(binaryContent, fileName)
        {
        }

        /// <summary>
        /// Creates a PrintFileXLS object with specified byte array content, file name and number of copies.
        /// </summary>
        /// <param name="binaryContent">Byte array content of the file to print.</param>
        /// <param name="fileName">Name including extension to give to the file when sent to client for printing.</param>
        /// <param name="copies">Number of copies to print.</param>
        public PrintFileXLS(byte[] binaryContent, string fileName, int copies) : base(binaryContent, fileName, copies)
        {
        }

        /// <summary>
        /// Gets or sets the page number to start printing from.
        /// If set to zero, it will print from the first page.
        /// The default value is 0 (zero).
        /// </summary>
        public int PagesFrom
        {
            get { return fPagesFrom; }
            set { fPagesFrom = (value > 0) ? value : 0; }
        }
                        
        /// <summary>
        /// Gets or sets the page number to stop printing to.
        /// If set to zero, it will print until the last page.
        /// The default value is 0 (zero).
        /// </summary>
        public int PagesTo
        {
            get { return fPagesTo; }
            set { fPagesTo = (value > 0) ? value : 0; }
        }

        /// <summary>
        /// Gets or sets the password to open the Excel document.
        /// If not specified, the file is assumed as not password protected.
        /// This property has effect for password protected Excel files only (.xlsx, .xlsm).
        /// </summary>
        public string Password
        {
            get { return fPassword; }
            set
            {
                // Null is stored as empty, so Password never returns null.
                if (string.IsNullOrEmpty(value))
                    fPassword = string.Empty;
                else
                    fPassword = value;
            }
        }

        /// <summary>
        /// Unlike the text file, the extra settings here are appended after the document bytes
        /// rather than placed before them.
        /// </summary>
        internal override byte[] PrepareContent()
        {
            FileAsByteArray = BuildXlsContent();
            FilePath = string.Empty;
            if (FileName.LastIndexOf('.') > 0)
                FileName = FileName.Substring(0, FileName.LastIndexOf('.'));
            FileName += ResourceStrings.aq(1027973188);
            return base.PrepareContent();
        }
        
        internal override byte[] GetContentBytes()
        {
            return BuildXlsContent();
        }
        
        /// <summary>
        /// Trailer layout is "from|to|password|length", appended after the content. The final
        /// number is the trailer's own length, letting a reader locate it by counting back from the
        /// end.
        /// </summary>
        internal byte[] BuildXlsContent()
        {
            StringBuilder additionalInfo = new StringBuilder();
            additionalInfo.Append(PagesFrom.ToString());
            additionalInfo.Append('|');
            additionalInfo.Append(PagesTo.ToString());
            additionalInfo.Append('|');
            // This flag is recomputed on every build, so it always reflects the current Password.
            FileIsPasswordProtected = !(string.IsNullOrEmpty(Password));
            if (FileIsPasswordProtected)
            {
                // With a public key present, the password bytes go through PasswordEncryptor.z
                // together with the key signature. Otherwise only its plain UTF-8 bytes are
                // Base64-encoded.
                if (!string.IsNullOrEmpty(EncryptMetadata.PublicKeyBase64))
                {
                    additionalInfo.Append(Convert.ToBase64String(PasswordEncryptor.z(EncryptMetadata.PublicKeyBase64,
                        EncryptMetadata.PublicKeySignatureBase64, Encoding.UTF8.GetBytes(Password))));
                }
                else
                {
                    additionalInfo.Append(Convert.ToBase64String(Encoding.UTF8.GetBytes(Password)));
                }
            }
            else
            {
                // 'N' marks "no password". Base64 output length is a multiple of 4, so it can
                // never be this single character.
                additionalInfo.Append('N');
            }
            
            // Example: "0|0|N" is 5 characters; adding '|' makes 6; adding the one digit of 6
            // gives 7, so the trailer "0|0|N|7" is 7 long. Every character is ASCII, so the
            // character count equals the UTF-8 byte count.
            int s = additionalInfo.ToString().Length;
            additionalInfo.Append('|');
            s = s + 1;
            s = s + s.ToString().Length;
            additionalInfo.Append(s.ToString());

            List<byte> bytes = new List<byte>();

            // With neither bytes nor a path, the payload is the trailer alone.
            if (FileAsByteArray != null && FileAsByteArray.Length > 0)
                bytes.AddRange(FileAsByteArray);
            else if (!string.IsNullOrEmpty(FilePath))
                bytes.AddRange(base.GetContentBytes());

            //add data of additional info
            bytes.AddRange(Encoding.UTF8.GetBytes(additionalInfo.ToString()));

            return bytes.ToArray();
        }
    }
}
