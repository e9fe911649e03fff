using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;


namespace Neodynamic.SDK.Web
{
	/// <summary>
	/// Represents a TXT file that will be printed via WebClientPrint App.
	/// </summary>
	public class PrintFileTXT: PrintFile
	{
		
		/// <summary>
		/// These defaults are what GenBinaryContent writes when a property is never set: Arial
		/// 10pt, black text, 0.5 inch margins, portrait and left alignment.
		/// </summary>
		private string _textContent = "";
		private TextAlignment _textAlignment;
		private string _fontName = "Arial";
		private double _fontSizeInPoints = 10;
		private bool _fontBold;
		private bool _fontItalic;
		private bool _fontUnderline;
		private bool _fontStrikeThrough;
		private string _textColor = "#000000";
		private double _marginLeft = 0.5;
		private double _marginRight = 0.5;
		private double _marginTop = 0.5;
		private double _marginBottom = 0.5;
		private PrintOrientation _printOrientation;

	

		/// <summary>
		/// Class constructor.
		/// </summary>
		/// <param name="filePath">The path (character string specifying the absolute location of the file, including the filename and extension) of the TXT file that will be printed via WebClientPrint App.</param>
		/// <param name="fileName">The name of the TXT file that will be printed via WebClientPrint App, including the extension.</param>
		/// <remarks>The file indicated in the filePath parameter will be saved to the end user's printer queue name specified in the ClientPrintJob's printerName property.</remarks>
		public PrintFileTXT(string filePath, string fileName): base (filePath, fileName){}

		/// <summary>
		/// Class constructor.
		/// </summary>
		/// <param name="filePath">The path (character string specifying the absolute location of the file, including the filename and extension) of the TXT file that will be printed via WebClientPrint App.</param>
		/// <param name="fileName">The name of the TXT file that will be printed via WebClientPrint App, including the extension.</param>
		/// <param name="copies">The number of copies to be printed. Default is 1 copy.</param>
		/// <remarks>The file indicated in the filePath parameter will be saved to the end user's printer queue name specified in the ClientPrintJob's printerName property.</remarks>
		public PrintFileTXT(string filePath, string fileName, int copies): base(filePath, fileName, copies){}


		/// <summary>
		/// Class constructor for file as binary array. This makes possible to print files that might not posible by using filePath (e.g. access tokens, virtual folders, etc..)
		/// </summary>
		/// <param name="binaryContent">The binary content of the TXT file.</param>
		/// <param name="fileName">The name of the file that will be printed via WebClientPrint App, including the extension.</param>
		/// <remarks>The file indicated in the binaryContent parameter will be saved to the end user's printer queue name specified in the ClientPrintJob's printerName property.</remarks>
		public PrintFileTXT(byte[] binaryContent, string fileName): base(binaryContent, fileName){}

		/// <summary>
		/// Class constructor for file as binary array. This makes possible to print files that might not posible by using filePath (e.g. access tokens, virtual folders, etc..)
		/// </summary>
		/// <param name="binaryContent">The binary content of the TXT file.</param>
		/// <param name="fileName">The name of the file that will be printed via WebClientPrint App, including the extension.</param>
		/// <param name="copies">The number of copies to be printed. Default is 1 copy.</param>
		/// <remarks>The file indicated in the binaryContent parameter will be saved to the end user's printer queue name specified in the ClientPrintJob's printerName property.</remarks>
		public PrintFileTXT(byte[] binaryContent, string fileName, int copies): base(binaryContent, fileName, copies){}


        ///<value>This property sets the content to print.</value>
		public string TextContent {
			set{
					_textContent = value;
			}
			get{
				return _textContent;
			}
		}

        ///<value>The alignment that the text has inside the smallest box completely surrounding the text</value>
        public TextAlignment TextAlignment {
            set {
                _textAlignment = value;
            }
            get {
                return _textAlignment;
            }
        }

        ///<value>This property sets the text font to use. Default font-family is Arial</value>
        public string FontName {
            set {
                _fontName = value;
            }
            get {
                return _fontName;
            }
        }

        ///<value>This property is a Boolean value that determines whether the text should be bold (true) or not (false). Default value is false.</value>
        public bool FontBold {
            set {
                _fontBold = value;
            }
            get {
                return _fontBold;
            }
        }

        ///<value>This property is a Boolean value that determines whether the text should be italic (true) or not (false). Default value is false.</value>
        public bool FontItalic {
            set {
                _fontItalic = value;
            }
            get {
                return _fontItalic;
            }
        }
        ///<value>This property is a Boolean value that determines whether the text should be underlined (true) or not (false). Default value is false.</value>
        public bool FontUnderline {
            set {
                _fontUnderline = value;
            }
            get {
                return _fontUnderline;
            }
        }
        ///<value>This property is a Boolean value that determines whether the text should be strikethrough (true) or not (false). Default value is false.</value>
        public bool FontStrikeThrough {
            set {
                _fontStrikeThrough = value;
            }
            get {
                return _fontStrikeThrough;
            }
        }

        ///<value>This property represents the font size in points (e.g. '10.0')</value>
        public double FontSizeInPoints {
            set {
                _fontSizeInPoints = value;
            }
            get {
                return _fontSizeInPoints;
            }
        }

        ///<value>This property sets the font (text) color using the specified hex color code (RGB color channels). For example: #000000 (black). Default (black)</value>
        public string TextColor {
			set{
				// Only "#rgb" or "#rrggbb" hex forms are accepted, for example "#f00" or
				// "#ff0000". Anything else throws and leaves the previous colour unchanged.
				if (Regex.IsMatch(value, "^#([A-Fa-f0-9]{6}|[A-Fa-f0-9]{3})$"))
			_textColor = value;
			else
				throw new System.ArgumentException("Color must be specified in Hex notation for RGB channels respectively e.g. #rgb or #rrggbb.");
			} get { return _textColor;}
		}
        ///<value>This property is a numeric value that determines the text left margin (inches)</value>
        public double MarginLeft {
            set {
                // Negative margins are clamped to 0; there is no upper limit. The other three
                // margin setters follow the same rule.
                _marginLeft = value < 0 ? 0 : value;
            }
            get {
                return _marginLeft;
            }
        }

        ///<value>This property is a numeric value that determines the text right margin (inches)</value>
        public double MarginRight {
            set {
                _marginRight = value < 0 ? 0 : value;
            }
            get {
                return _marginRight;
            }
        }

        ///<value>This property is a numeric value that determines the text top margin (inches)</value>
        public double MarginTop {
            set {
                _marginTop = value < 0 ? 0 : value;
            }
            get {
                return _marginTop;
            }
        }

        ///<value>This property is a numeric value that determines the text bottom margin (inches)</value>
        public double MarginBottom {
            set {
                _marginBottom = value < 0 ? 0 : value;
            }
            get {
                return _marginBottom;
            }
        }

        ///<value>This property sets the text printing orientation.</value>
        public PrintOrientation PrintOrientation {
            set {
                _printOrientation = value;
            }
            get {
                return _printOrientation;
            }
        }

        

		/// <summary>
		/// Serialize changes this instance. BinaryContent becomes the generated payload, FilePath
		/// is cleared, and FileName gets the .wtxt extension. Later reads of these properties
		/// return the changed values.
		/// </summary>
		internal override byte[] Serialize()
		{
			// GenBinaryContent reads BinaryContent, FilePath and TextContent, so it must run
			// before FilePath is cleared. Otherwise file-path content would not be picked up.
			this.BinaryContent = GenBinaryContent();
			this.FilePath = "";
			
			// The name is cut only when the last dot is past the first character. For example,
			// "report.txt" becomes "report.wtxt", "notes" becomes "notes.wtxt", and ".txt" becomes
			// ".txt.wtxt".
			int pos = this.FileName.LastIndexOf('.');
			if (pos > 0)
				this.FileName = this.FileName.Substring(0, pos);
			this.FileName += ".wtxt";
			return base.Serialize();
		}

		internal override byte[] GetBinaryContent()
		{
			return GenBinaryContent();
		}

		/// <summary>
		/// The payload is one header line of pipe-separated settings, then a line feed, then the
		/// text bytes. The field order is orientation, alignment, font, size, bold, italic,
		/// underline, strikethrough, colour, left, top, right, bottom. Note that top comes before
		/// right. With defaults the header reads "0|0|Arial|10|0|0|0|0|#000000|0.5|0.5|0.5|0.5".
		/// </summary>
		internal byte[] GenBinaryContent()
		{
			StringBuilder sbr = new StringBuilder();
			// Enums are written as their integer values. For TextAlignment these are Left 0,
			// Center 1, Right 2 and Justify 3, so the numbers must stay stable.
			sbr.Append((int)this.PrintOrientation);
			sbr.Append('|');
			sbr.Append((int)this.TextAlignment);
			sbr.Append('|');
			// A font name containing '|' or a line feed would shift every later header field.
			sbr.Append(this.FontName);
			sbr.Append('|');
			// Size and margins are written with the invariant culture, so the decimal separator
			// is always a dot.
			sbr.Append(this.FontSizeInPoints.ToString(CultureInfo.InvariantCulture));
			sbr.Append('|');
			sbr.Append(this.FontBold ? "1" : "0");
			sbr.Append('|');
			sbr.Append(this.FontItalic ? "1" : "0");
			sbr.Append('|');
			sbr.Append(this.FontUnderline ? "1" : "0");
			sbr.Append('|');
			sbr.Append(this.FontStrikeThrough ? "1" : "0");
			sbr.Append('|');
			sbr.Append(this.TextColor);
			sbr.Append('|');
            sbr.Append(this.MarginLeft.ToString(CultureInfo.InvariantCulture));
            sbr.Append('|');
            sbr.Append(this.MarginTop.ToString(CultureInfo.InvariantCulture));
            sbr.Append('|');
			sbr.Append(this.MarginRight.ToString(CultureInfo.InvariantCulture));
			sbr.Append('|');
			sbr.Append(this.MarginBottom.ToString(CultureInfo.InvariantCulture));
			

			byte[] srvData = Encoding.UTF8.GetBytes(sbr.ToString());
			
			List<byte> data = new List<byte>();
			data.AddRange(srvData);
			// This line feed is the only marker between the settings header and the content.
			data.Add(0x0A); //add line feed
			
			// Only one content source is used, in this order: BinaryContent, then the file at
			// FilePath, then TextContent. If all are empty, the payload is just the header and
			// line feed.
			if ((this.BinaryContent != null) && (this.BinaryContent.Length > 0))
			{
				data.AddRange(this.BinaryContent);
			}
			else if (!String.IsNullOrEmpty(this.FilePath))
			{
				//read from FilePath
				data.AddRange(base.GetBinaryContent());
			}
			else if (!String.IsNullOrEmpty(this.TextContent))
			{
				//set TextContent as the File Content
				data.AddRange(Encoding.UTF8.GetBytes(this.TextContent));
			}
			
			return (data.ToArray());
			
		}

        



    }
}
