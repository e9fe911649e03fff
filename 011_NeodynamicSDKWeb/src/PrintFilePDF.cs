/*
 * A PDF file with print options: grayscale, annotations, page range, reverse order and rotation.
 * GenBinaryContent writes these as one "g|a|pages|r|rotation" text line ending in a line feed,
 * followed by the PDF bytes. That combined block is the content in both paths: Serialize for a
 * single file and GetBinaryContent for a file group.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Neodynamic.SDK.Web
{
	public class PrintFilePDF : PrintFile
	{
		public PrintFilePDF(string filePath, string fileName)
            :base(filePath, fileName)
		{
			
		}

        public PrintFilePDF(string filePath, string fileName, int copies) : base(filePath, fileName, copies) { }
        public PrintFilePDF(byte[] binaryContent, string fileName) : base(binaryContent, fileName) { }
        public PrintFilePDF(byte[] binaryContent, string fileName, int copies) : base(binaryContent, fileName, copies) { }
        

        bool _printAsGrayscale;
		public bool PrintAsGrayscale
		{
			get{return _printAsGrayscale;}
			set{_printAsGrayscale = value;}
		}


		bool _printAnnotations;
		public bool PrintAnnotations
		{
			get{return _printAnnotations;}
			set{_printAnnotations = value;}
		}


		string _pagesRange = "";
		/// <summary>
		/// Pages range to be printed. set string.Empty or null to print all pages.
		/// </summary>
		public string PagesRange
		{
			get{return _pagesRange;}
			// The value is URL-unescaped first. It must be numbers joined by '-' or ',' with
			// optional spaces, and no range may go downward. "1-3, 5" is accepted, while "5-2" and
			// "1-2-3" are rejected.
			set 
            { 
                if(string.IsNullOrEmpty(value))
                    _pagesRange = "";
                else
                {
                    
                    string v = System.Uri.UnescapeDataString(value);
                    
                    // The lookahead rejects two dash-ended pieces in a row, so "1-2-3" fails and
                    // "1-2,4-5" passes.
                    Match ms = Regex.Match(v, @"^(?!([ \d]*-){2})\d+(?: *[-,] *\d+)*$");

                    if (ms.Success)
                    {
                        string[] pages = v.Replace(" ", "").Split(',');

                        for (int i = 0; i < pages.Length; i++)
                        {
                            // Checks each comma-separated range so that its start is not above its
                            // end. Equal ends such as "3-3" are allowed.
                            if (pages[i].IndexOf('-') > 0)
                            {
                                string[] pnr = pages[i].Split('-');
                                if (int.Parse(pnr[0]) > int.Parse(pnr[1]))
                                {
                                    throw new ArgumentException("The specified PageRange is not valid.");
                                }
                            }
                        }

                        // Stores the unescaped text with its spaces kept, not the space-stripped
                        // copy used for checking.
                        _pagesRange = v;
                    }
                    else
                        throw new ArgumentException("The specified PageRange is not valid.");
                }            
            } 
		}


		bool _printInReverseOrder;
		public bool PrintInReverseOrder
		{
			get{return _printInReverseOrder;}
			set{_printInReverseOrder = value;}
		}


		PrintRotation _printRotation;
		public PrintRotation PrintRotation
		{
			get{return _printRotation;}
			set{_printRotation = value;}
		}

        internal override byte[] Serialize()
        {
            // FilePath is cleared after the content is generated so that base.Serialize does not
            // re-read the file over the options-prefixed content.
            BinaryContent = GenBinaryContent();
            FilePath = "";

            // Replaces the extension with ".wpdf", so "a.pdf" becomes "a.wpdf". A name with no '.'
            // or only a leading one keeps its text and gets ".wpdf" appended.
            if (FileName.LastIndexOf('.') > 0)
                FileName = FileName.Substring(0, FileName.LastIndexOf('.'));
               
            FileName += ".wpdf";

            return base.Serialize();
        }

        internal override byte[] GetBinaryContent()
        {
            return GenBinaryContent();
        }


        internal byte[] GenBinaryContent()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(PrintAsGrayscale ? "1" : "0");
            sb.Append(Misc.SER_SEP);
            sb.Append(PrintAnnotations ? "1" : "0");
            sb.Append(Misc.SER_SEP);
            // An empty range is written as "A".
            sb.Append(string.IsNullOrEmpty(PagesRange) ? "A" : PagesRange);
            sb.Append(Misc.SER_SEP);
            sb.Append(PrintInReverseOrder ? "1" : "0");
            sb.Append(Misc.SER_SEP);
            // Rotation is written as its integer enum value.
            sb.Append((int)this.PrintRotation);

            List<byte> buffer = new List<byte>();
            buffer.AddRange(Encoding.UTF8.GetBytes(sb.ToString()));
            // A line feed separates the options line from the PDF bytes.
            buffer.Add(0x0A);

            // In-memory bytes take precedence here. The file at FilePath is read only when no
            // bytes are set.
            if (BinaryContent != null && BinaryContent.Length > 0)
                buffer.AddRange(BinaryContent);
            else if (!string.IsNullOrEmpty(FilePath))
                buffer.AddRange(base.GetBinaryContent());

            return buffer.ToArray();
	
        }


    }
	
	
}
