using System;
using System.Text;
using System.Collections.Generic;

namespace Neodynamic.SDK.Web
{
    /// <summary>
    /// A print file of type TEXT to be sent to a client printer for printing.
    /// </summary>
    public class PrintFileTXT : PrintFile
    {
        /// <summary>
        /// These fields rely on zero-initialization for their defaults: Left alignment, Portrait
        /// orientation and no font styles.
        /// </summary>
        private TextAlignment fTextAlignment;
        private bool fFontBold, fFontItalic, fFontUnderline, fFontStrikeThrough;
        private PrintOrientation fPrintOrientation;

        /// <summary>
        /// Text is read only when neither FileAsByteArray nor FilePath supplies content.
        /// </summary>
        private string fTextContent = string.Empty;
        private string fFontName = ResourceStrings.aq(1027973212); 
        /// <summary>
        /// Margins are in inches. These initial values bypass the setters' clamp to zero.
        /// </summary>
        private double fFontSizeInPoints = 10, fMarginLeft = 0.5, fMarginRight = 0.5, fMarginTop = 0.5, fMarginBottom = 0.5;
        /// <summary>
        /// This initial color bypasses the pattern check in the TextColor setter.
        /// </summary>
        private string fTextColor = ResourceStrings.aq(1027973224);

        /// <summary>
        /// Creates a PrintFileTXT object with specified file path and name.
        /// </summary>
        /// <param name="filePath">Absolute path of the file to print.</param>
        /// <param name="fileName">Name including extension to give to the file when sent to client for printing.</param>
         public PrintFileTXT(string filePath, string fileName) : base (filePath, fileName)
        {
        }

        /// <summary>
        /// Creates a PrintFileTXT object with specified file path, name and number of copies.
        /// </summary>
        /// <param name="filePath">Absolute path of the file to print.</param>
        /// <param name="fileName">Name including extension to give to the file when sent to client for printing.</param>
        /// <param name="copies">Number of copies to print.</param>
        public PrintFileTXT(string filePath, string fileName, int copies) : base(filePath, fileName, copies)
        {
        }

        /// <summary>
        /// Creates a PrintFileTXT object with specified byte array content and file name.
        /// </summary>
        /// <param name="binaryContent">Byte array content of the file to print.</param>
        /// <param name="fileName">Name including extension to give to the file when sent to client for printing.</param>
         public PrintFileTXT(byte[] binaryContent, string fileName) : base(binaryContent, fileName)
        {
        }

        /// <summary>
        /// Creates a PrintFileTXT object with specified byte array content, file name and number of copies.
        /// </summary>
        /// <param name="binaryContent">Byte array content of the file to print.</param>
        /// <param name="fileName">Name including extension to give to the file when sent to client for printing.</param>
        /// <param name="copies">Number of copies to print.</param>
        public PrintFileTXT(byte[] binaryContent, string fileName, int copies) : base(binaryContent, fileName, copies)
        {
        }

        /// <summary>
        /// Gets or sets the plain text to be printed.
        /// This property is going to be used only if FilePath or BinaryContent properties are not specified.
        /// </summary>
        public string TextContent
        {
            get { return fTextContent; }
            set { fTextContent = value; }
        }

        /// <summary>
        /// Gets or sets text alignment.
        /// Possible values are: Left, Right, Center, Justify, None.
        /// The default value is Left.
        /// </summary>
        public TextAlignment TextAlignment
        {
            get { return fTextAlignment; }
            set { fTextAlignment = value; }
        }
                
        /// <summary>
        /// Gets or sets the text font family name.
        /// </summary>
        public string FontName
        {
            get { return fFontName; }
            set { fFontName = value;}
        }

        /// <summary>
        /// Gets or sets a value that indicates if the text will be bold.
        /// The default value is false.
        /// </summary>
        public bool FontBold
        {
            get { return fFontBold; }
            set { fFontBold = value; }
        }
        
        /// <summary>
        /// Gets or sets a value that indicates if the text will be italic.
        /// The default value is false.
        /// </summary>
        public bool FontItalic
        {
            get { return fFontItalic; }
            set { fFontItalic = value; }
        }

        /// <summary>
        /// Gets or sets a value that indicates if the text will be underlined.
        /// The default value is false.
        /// </summary>
        public bool FontUnderline
        {
            get { return fFontUnderline; }
            set { fFontUnderline = value; }
        }
        
        /// <summary>
        /// Gets or sets a value that indicates if the text will be striked through.
        /// The default value is false.
        /// </summary>
        public bool FontStrikeThrough
        {
            get { return fFontStrikeThrough; }
            set { fFontStrikeThrough = value; }
        }

        /// <summary>
        /// Gets or sets the text font size in points.
        /// The default value is 10.
        /// </summary>
        public double FontSizeInPoints
        {
            get { return fFontSizeInPoints; }
            set { fFontSizeInPoints = value; }
        }

        /// <summary>
        /// Gets or sets the text font color. Expected values are in RRGGBB or AARRGGBB hex format.
        /// </summary>
        public string TextColor
        {
            get { return fTextColor; }
            set
            {
                // Regex.IsMatch throws ArgumentNullException for a null value, before the
                // ArgumentException branch is reached.
                if (System.Text.RegularExpressions.Regex.IsMatch(value, ResourceStrings.aq(1027973242)))
                    fTextColor = value;
                else
                    throw new ArgumentException(ResourceStrings.aq(1027973283));
            }
        }

        /// <summary>
        /// Gets or sets the printing orientation.
        /// The default value is Portrait.
        /// </summary>
        public PrintOrientation PrintOrientation
        {
            get { return fPrintOrientation; }
            set { fPrintOrientation = value; }
        }

        /// <summary>
        /// Gets or sets the text left margin in inches.
        /// The default value is 0.5
        /// </summary>
        public double MarginLeft
        {
            get { return fMarginLeft; }
            // Negative values are clamped to 0. There is no upper bound, so a margin wider than
            // the page is stored as given.
            set { fMarginLeft = (value < 0 ? 0 : value); } 
        }

        /// <summary>
        /// Gets or sets the text right margin in inches.
        /// The default value is 0.5
        /// </summary>
        public double MarginRight
        {
            get { return fMarginRight; }
            set { fMarginRight = (value < 0 ? 0 : value); }
        }

        /// <summary>
        /// Gets or sets the text top margin in inches.
        /// The default value is 0.5
        /// </summary>
        public double MarginTop
        {
            get { return fMarginTop; }
            set { fMarginTop = (value < 0 ? 0 : value); }
        }
        
        /// <summary>
        /// Gets or sets the text bottom margin in inches.
        /// The default value is 0.5
        /// </summary>
        public double MarginBottom
        {
            get { return fMarginBottom; }
            set { fMarginBottom = (value < 0 ? 0 : value); }
        }
        
        /// <summary>
        /// Replaces the file with a generated header-plus-body payload and gives it a new
        /// extension.
        /// </summary>
        internal override byte[] PrepareContent()
        {
            // Content is built while FilePath is still set, because the body may still have to be
            // read through that path.
            FileAsByteArray = BuildTxtContent();
            FilePath = string.Empty;
            // Strips the extension only when a dot follows the first character: "report.txt"
            // becomes "report" before the new suffix, while ".txt" is kept whole.
            if (FileName.LastIndexOf('.') > 0)
                FileName = FileName.Substring(0, FileName.LastIndexOf('.'));
            FileName += ResourceStrings.aq(1027973176);
            return base.PrepareContent();
        }
        
        /// <summary>
        /// Returns the same payload as PrepareContent but leaves FilePath and FileName untouched.
        /// </summary>
        internal override byte[] GetContentBytes()
        {
            return BuildTxtContent();
        }
        
        /// <summary>
        /// Produces one line of 14 '|'-separated fields, then LF, then the body. Fields carry no
        /// escaping, so FontName and TextColor must not contain '|' or a line break.
        /// </summary>
        internal byte[] BuildTxtContent()
        {
            StringBuilder txtSettings = new StringBuilder();
            //print orientation
            txtSettings.Append((int)PrintOrientation);
            txtSettings.Append('|');
            //text alignment
            txtSettings.Append((int)TextAlignment);
            txtSettings.Append('|');
            //font name
            txtSettings.Append(FontName);
            txtSettings.Append('|');
            //font size
            txtSettings.Append(FontSizeInPoints.ToString(System.Globalization.CultureInfo.InvariantCulture));
            txtSettings.Append('|');
            //font bold
            txtSettings.Append(FontBold ? ResourceStrings.aq(1027973138) : ResourceStrings.aq(1027973130));
            txtSettings.Append('|');
            //font italic
            txtSettings.Append(FontItalic ? ResourceStrings.aq(1027973138) : ResourceStrings.aq(1027973130));
            txtSettings.Append('|');
            //font underline
            txtSettings.Append(FontUnderline ? ResourceStrings.aq(1027973138) : ResourceStrings.aq(1027973130));
            txtSettings.Append('|');
            //font StrikeThrough
            txtSettings.Append(FontStrikeThrough ? ResourceStrings.aq(1027973138) : ResourceStrings.aq(1027973130));
            txtSettings.Append('|');
            //Color
            txtSettings.Append(TextColor);
            txtSettings.Append('|');
            //Margin-Left
            txtSettings.Append(MarginLeft.ToString(System.Globalization.CultureInfo.InvariantCulture));
            txtSettings.Append('|');
            //Margin-Top
            txtSettings.Append(MarginTop.ToString(System.Globalization.CultureInfo.InvariantCulture));
            txtSettings.Append('|');
            //Margin-Right
            txtSettings.Append(MarginRight.ToString(System.Globalization.CultureInfo.InvariantCulture));
            txtSettings.Append('|');
            //Margin-Bottom
            txtSettings.Append(MarginBottom.ToString(System.Globalization.CultureInfo.InvariantCulture));
            

            // Encoding.UTF8.GetBytes emits no byte-order mark, so the header starts at the first
            // byte.
            List<byte> bytes = new List<byte>();
            //add data of txt settings
            bytes.AddRange(Encoding.UTF8.GetBytes(txtSettings.ToString()));
            // Byte 10 (LF) ends the header, so nothing before it may contain a newline.
            bytes.Add(10);

            // Precedence is byte array, then file path, then TextContent. TextContent is ignored
            // when either of the others is set. With no source at all, the payload is the header
            // and LF only.
            if (FileAsByteArray != null && FileAsByteArray.Length > 0)
                bytes.AddRange(FileAsByteArray);
            else if (!string.IsNullOrEmpty(FilePath))
                bytes.AddRange(base.GetContentBytes());
            else if (!string.IsNullOrEmpty(TextContent))
                bytes.AddRange(Encoding.UTF8.GetBytes(TextContent));

            return bytes.ToArray();
        }
    }
}
