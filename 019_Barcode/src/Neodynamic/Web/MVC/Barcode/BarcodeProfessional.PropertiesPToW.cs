using System;
using System.Text;
using System.Drawing.Drawing2D;
using Neodynamic.Web.MVC.Barcode;

namespace Neodynamic.Web.MVC.Barcode
{
    /// <summary>
    /// <p>Barcode Professional is a flexible Barcode generator. It allows you to quickly and easily add barcodes into any ASP.NET MVC applications.</p>
    /// <p>It supports various Barcode Symbologies including 1D and 2D Symbologies such as: UPC-A, UPC-E, EAN-13, EAN-8, UCC128, SCC14, SSCC18, CODE39, STANDARD 2 OF 5, INDUSTRIAL 2 OF 5, INTERLEAVED 2 OF 5, CODE128, PDF416, MAXICODE, RSS 14, RSS 14 Truncated, RSS 14 Stacked, RSS 14 Stacked Omni, RSS Limited, RSS Expanded, RSS Expanded Stacked, POSTNET, PLANET, Intelligent Mail, BC412 (Royal Mail / InfoMail), LOGMARS, ISBN, ISSN, CODE128, Telepen, Telepen Numeric, AUSTRALIAN POST CUSTOMER, AUSTRALIAN POST REPLY PAID, AUSTRALIAN POST ROUTING, AUSTRALIAN POST REDIRECTION, ITF 14, EAN 128 FNC1, GS1 128, GS1 Synd J CODE39, LOPP HIBC (Health Industry Bar Code), Data Matrix HIBC (Health Industry Bar Code), MISC HIBC (Health Industry Bar Code), SWISSQR, AZTEC, MSI PLESSEY, USPS, DATA MATRIX and QR CODE.</p>
    /// </summary>
    /// <exception cref="System.ArgumentException">The exception that is thrown when arguments are not valid or null.</exception>
    public partial class BarcodeProfessional : IDisposable, ICloneable
    {
        /// <summary>
        /// Gets or sets the Width of the tracker bars for Postal4State Symbology.
        /// </summary>
        public double Postal4StateTrackerBarWidth
        {
            get { return engine.GetPostalFontHeight(); }
            set
            {
                // The value must be strictly positive. Zero, negative values and NaN all fail the
                // comparison and throw.
                if (value > 0)
                    engine.SetPostalFontHeight(value);
                else
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821065212));
            }
        }

        /// <summary>
        /// Gets or sets the spacing subtracted from the tracker bars for Postal4State Symbology.
        /// </summary>
        public double Postal4StateBarsSpacing
        {
            get { return engine.GetPostalBarHeight(); }
            set
            {
                // The value must be strictly positive. Zero, negative values and NaN throw.
                if (value > 0)
                    engine.SetPostalBarHeight(value);
                else
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821065212));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating if it adds start and stop characters to the barcode data for Postal4State Symbology.
        /// </summary>
        public bool Postal4StateAddStartStopChar
        {
            get
            {
                return engine.GetShowEanCheck();
            }
            set
            {
                engine.SetShowEanCheck(value);
            }
        }

        /// <summary>
        /// Gets or sets the name of the encoding used for the QR Code Byte encoding mode.
        /// </summary>
        public string QRCodeByteEncodingName
        {
            get
            {
                return engine.GetQrCharset();
            }
            set
            {

                // The value is passed through as given, without the name or code-page check used
                // by DataMatrixByteEncodingName.
                engine.SetQrCharset(value);
            }
        }

        /// <summary>
        /// Gets or sets the QR Code Encoding.
        /// </summary>
        public QRCodeEncoding QRCodeEncoding
        {
            get
            {
                return engine.GetQrEncoding();
            }
            set
            {
                engine.SetQrEncoding(value);
            }
        }

        /// <summary>
        /// Gets or sets the error correction level.
        /// </summary>
        public QRCodeErrorCorrectionLevel QRCodeErrorCorrectionLevel
        {
            get
            {
                return engine.GetQrErrorCorrection();
            }
            set
            {
                engine.SetQrErrorCorrection(value);
            }
        }

        /// <summary>
        /// Gets or sets the barcode version.
        /// </summary>	
        public QRCodeVersion QRCodeVersion
        {
            get
            {
                return engine.GetQrVersion();
            }
            set
            {
                engine.SetQrVersion(value);
            }
        }

        /// <summary>
        /// Gets or sets the module size. (more for 2D Symbologies)										
        /// </summary>
        public double QRCodeModuleSize
        {
            get
            {
                return engine.GetQuietZoneTop();
            }
            set
            {
                // The module size must be strictly positive. Zero, negative values and NaN throw.
                if (value > 0)
                    engine.SetQuietZoneTop(value);
                else
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821065212));
            }
        }

        /// <summary>
        /// Gets or sets if the encoders should process the ~ tilde character as an escape for data compaction mode
        /// </summary>
        public bool QRCodeProcessTilde
        {
            get
            {
                return engine.GetUseTrueTypeFont();
            }
            set
            {
                engine.SetUseTrueTypeFont(value);
            }
        }

        /// <summary>
        /// Gets or sets the width of the quiet zone.
        /// </summary>
        public double QuietZoneWidth
        {
            get
            {
                return engine.GetMagnification();
            }
            set
            {
                // Zero is allowed here, unlike the size setters, which require a value above zero.
                // NaN fails the comparison and is rejected.
                if (value >= 0)
                    engine.SetMagnification(value);
                else
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821065449));
            }
        }

        /// <summary>
        /// Gets or sets the rotation angle of the barcode.
        /// </summary>
        public Rotate Rotate
        {
            get
            {
                return engine.GetRotation();
            }
            set
            {
                // Setting the current rotation again does nothing, so Width and Height are swapped
                // at most once per real change. A value other than the four handled angles falls
                // through both branches and leaves rotation and size unchanged.
                if (value != engine.GetRotation())
                {
                    // Height is captured before Height is overwritten by the swap below; without
                    // it the old value would be lost and both sides would end up equal.
                    double oldHeight = this.Height;
                    if ((value == Rotate.None) || (value == Rotate.Degree180))
                    {
                        // Only a change between the horizontal pair (None, Degree180) and the
                        // vertical pair (Degree90, Degree270) swaps the sides. For example, Width
                        // 200 and Height 80 going from Degree90 to None become Width 80 and Height
                        // 200. None to Degree180 keeps both.
                        if ((engine.GetRotation() == Rotate.Degree90) || (engine.GetRotation() == Rotate.Degree270))
                        {
                            engine.SetRotation(value);
                            this.Height = this.Width;
                            this.Width = oldHeight;
                        }
                        else
                            engine.SetRotation(value);
                    }
                    else if ((value == Rotate.Degree90) || (value == Rotate.Degree270))
                    {
                        // The same swap applies in the other direction. For example, Width 200 and
                        // Height 80 going from None to Degree270 become Width 80 and Height 200.
                        if ((engine.GetRotation() == Rotate.None) || (engine.GetRotation() == Rotate.Degree180))
                        {
                            engine.SetRotation(value);
                            this.Height = this.Width;
                            this.Width = oldHeight;
                        }
                        else
                            engine.SetRotation(value);
                    }

                }

            }
        }

        /// <summary>
        /// Gets or sets the maximum number of data characters encoded in each row for PDF417 Symbology.										
        /// </summary>
        public int SegmentsPerRow
        {
            get
            {
                return engine.GetMaxiCodeMode();
            }
            set
            {
                // Any int is passed through. No range is enforced by this setter.
                engine.SetMaxiCodeMode(value);
            }
        }

        /// <summary>
        /// Gets or sets the barcode symbology.
        /// </summary>		
        public Symbology Symbology
        {
            get
            {
                return engine.GetSymbology();
            }
            set
            {
                engine.SetSymbology(value);
            }
        }

        /// <summary>
        /// Gets or sets the encoding used for encoding data into Telepen and Telepen Numeric Symbologies.
        /// </summary>
        public TelepenEncoding TelepenEncoding
        {
            get
            {
                return engine.GetTelepenEncoding();
            }
            set
            {
                engine.SetTelepenEncoding(value);
            }
        }
        /// <summary>
        /// Gets or sets the text to encode in barcode.
        /// </summary>
        public string Text
        {
            get { return engine.GetCaption(); }
            set
            {
                // The text is handed to the engine without any check here. Any validation against
                // the symbology happens later.
                engine.SetCaption(value);
            }
        }

        /// <summary>
        /// Gets or sets the human-readable text alignment.
        /// </summary>
        public Alignment TextAlignment
        {
            get { return engine.GetTopAlignment(); }
            set { engine.SetTopAlignment(value); }
        }
        /// <summary>
        /// Defines the Compression Format to use for TIFF images.
        /// </summary>
        public TiffCompression TiffCompression
        {
            get
            {
                return _tiffCompression;
            }
            set
            {
                // The value is kept on this component and is not passed to the engine by this
                // setter.
                _tiffCompression = value;
            }

        }

        /// <summary>
        /// Gets or sets the top margin from where the barcode top border starts.
        /// </summary>
        public double TopMargin
        {
            get
            {
                return engine.GetBorderWidth();
            }
            set
            {
                engine.SetBorderWidth(value);
            }
        }

        /// <summary>
        /// Gets or sets the UPC-E system.
        /// </summary>
        public UpcE UpcESystem
        {
            get
            {
                return engine.GetUpcEOptions();
            }
            set
            {
                engine.SetUpcEOptions(value);
            }

        }

        /// <summary>
        /// Gets or sets a value indicating if the quiet zone is taken into account when placing the human-readable text.
        /// </summary>
        public bool UseQuietZoneForText
        {
            get
            {
                return engine.GetIsSegmented();
            }
            set
            {
                engine.SetIsSegmented(value);
            }
        }

        /// <summary>
        /// Sets or retrieves the FIM pattern used in the barcode.
        /// </summary>
        public FIM UspsFimPattern
        {
            get
            {
                return engine.GetFimType();
            }
            set
            {
                engine.SetFimType(value);
            }
        }

        /// <summary>
        /// Sets or retrieves the number of horizontal bars desired in the 4-state barcode. This field cannot be 0 or negative.
        /// </summary>
        public int UspsHorizontalBarsCount
        {
            get
            {
                return engine.GetHanXinMode();
            }
            set
            {
                // The count must be at least 1. Zero and negative values throw.
                if (value > 0)
                    engine.SetHanXinMode(value);
                else
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821065261));
            }
        }

        /// <summary>
        /// Gets or sets the width of the barcode.
        /// </summary>
        public double Width
        {
            get { return engine.GetRightMargin(); }
            set
            {
                // The width must be strictly positive. The Rotate setter writes Height back into
                // this property, so the same rule applies to that swapped value.
                if (value > 0)
                    engine.SetRightMargin(value);
                else
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821065212));
            }
        }

        /// <summary>
        /// Gets or sets the Byte Encoding name used for Pdf417 2D barcode.
        /// </summary>
        public string Pdf417ByteEncodingName
        {
            get
            {
                return engine.GetAztecText2();
            }
            set
            {
                // The value is passed through without validation.
                engine.SetAztecText2(value);
            }
        }

        /// <summary>
        /// Defines Aztec Code Byte Encoding name
        /// </summary>
        public string AztecCodeByteEncodingName
        {
            get
            {
                return engine.GetAztecText();
            }
            set
            {
                // The value is passed through without validation.
                engine.SetAztecText(value);
            }
        }

        /// <summary>
        /// Gets or sets the number of linked symbols corresponding to a single message.
        /// </summary>
        public int DataMatrixSymbolCount
        {
            get
            {
                return engine.GetDotCodeCols();
            }
            set
            {
                // Both ends of the 1 to 16 range throw with the same message. For example, 0 and
                // 17 are rejected and 16 is accepted. Changing the count does not recheck an index
                // that was already stored.
                if (value >= 1)
                {
                    if (value <= 16)
                        this.engine.SetDotCodeCols(value);
                    else
                        throw new ArgumentException(EmbeddedResourceStrings.GetString(821065313));
                }
                else
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821065313));
            }
        }

        /// <summary>
        /// Gets or sets the index corresponding to the symbol within the structured append message.
        /// </summary>
        public int DataMatrixSymbolIndex
        {
            get
            {
                return engine.GetDotCodeRows();
            }
            set
            {
                // The index is checked against the current count only when the index is set, and
                // only when the count is above zero. Set DataMatrixSymbolCount first. With a count
                // of 3, an index of 3 is accepted and an index of 4 is rejected, even though both
                // are within 0 to 16.
                if (DataMatrixSymbolCount > 0 && value > DataMatrixSymbolCount)
                {
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821064111));
                }

                // Zero is accepted here, while DataMatrixSymbolCount requires at least 1.
                if (value >= 0 && value <= 16)
                    this.engine.SetDotCodeRows(value);
                else
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821063943));
            }
        }

        /// <summary>
        /// Gets or sets the optional id field corresponding to a page number.
        /// </summary>
        public string DataMatrixFileId
        {
            get
            {
                return engine.GetHibcText();
            }
            set
            {
                string v = value;
                // The value is checked by ChecksumBase.IsValidFileId before it is stored. A rejected value
                // leaves the previous id in place.
                if (!ChecksumBase.IsValidFileId(v))
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821064000));

                this.engine.SetHibcText(v);
            }
        }

        /// <summary>
        /// Gets or sets the Height of the MICR (Magnetic Ink Character Recognition) characters.
        /// </summary>
        public double MICRCharHeight
        {
            get
            {
                return engine.GetBarcodeScale();
            }
            set
            {

                // Any double, including zero or a negative value, is passed through. No range
                // check is made here.
                this.engine.SetBarcodeScale(value);

            }
        }

        /// <summary>
        /// Widths of the MICR (Magnetic Ink Character Recognition) characters (This is not the same as barcode widths!).
        /// </summary>
        public string MICRCharWidths
        {
            get
            {
                return engine.GetMicrAmounts();
            }
            set
            {
                // The string is passed through unparsed. Its format is not checked by this setter.
                this.engine.SetMicrAmounts(value);
            }
        }

        /// <summary>
        /// Sets or gets the Spacing between symbols of MICR (Magnetic Ink Character Recognition).
        /// </summary>
        public string MICRCharSpacing
        {
            get { return engine.GetMicrWidths(); }
            set
            {
                // The string is passed through unparsed. Its format is not checked by this setter.
                this.engine.SetMicrWidths(value);
            }
        }

        /// <summary>
        /// Gets or sets if the encoders should process the ~ tilde character as an escape for data compaction mode
        /// </summary>
        public bool AztecCodeProcessTilde
        {
            get
            {
                return engine.GetUseAntiAlias();
            }
            set
            {
                engine.SetUseAntiAlias(value);
            }
        }

        /// <summary>
        /// Gets or sets the Byte Encoding name used for DataMatrix 2D barcode.
        /// </summary>
        public string DataMatrixByteEncodingName
        {
            get
            {
                return engine.GetFormatLabel();
            }
            set
            {
                // The value is first tried as an encoding name, such as "utf-8". If that fails, it
                // is tried as a numeric code page, such as "65001". The Encoding objects are only
                // used as a check and are discarded.
                try
                {
                    //try by name first...
                    System.Text.Encoding.GetEncoding(value);
                }
                catch
                {
                    // A null or non-numeric value makes int.Parse throw here. The catch-all turns
                    // that, and any other failure, into the ArgumentException below.
                    try
                    {//try by code page
                        System.Text.Encoding.GetEncoding(int.Parse(value));
                    }
                    catch
                    {
                        throw new ArgumentException(EmbeddedResourceStrings.GetString(821063896));
                    }
                }

                // The string is stored exactly as given, not the name of the resolved encoding, so
                // "65001" stays "65001".
                this.engine.SetFormatLabel(value);
            }
        }

        /// <summary>
        /// Verify whether current Barcode Parameters are valid or not.					
        /// </summary>
        public bool IsCodeValid
        {
            get
            {
                // This is evaluated on every read. Nothing is cached here, so the result reflects
                // the current settings.
                return CheckEngineAvailable();
            }
        }

        /// <summary>
        /// Specifies the TextRenderingHint for rendering the Barcode Human-Readable text.
        /// </summary>
        public System.Drawing.Text.TextRenderingHint TextRenderingHint
        {
            get { return engine.GetTextRenderingHint(); }
            set { engine.SetTextRenderingHint(value); }
        }

        /// <summary>
        /// Gets or sets whether Automatic Bearer Bars for 12/8 digits is enabled for EAN and UPC Symbologies.
        /// </summary>
        public bool EanUpcAutoBWAfor1278DigitsEnabled
        {
            get
            {
                return engine.GetEmbedFont();
            }
            set
            {
                engine.SetEmbedFont(value);
            }
        }

        /// <summary>
        /// Defines the magnification factor to apply to EAN and UPC Symbologies.
        /// </summary>
        public float EanUpcMagnificationFactor
        {
            get { return _eanUpcMagnificationFactor; }
            set
            {
                // Zero is accepted; only negative values are rejected.
                if (value < 0)
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821063694));

                // The field is stored only after the range check, so ApplyEanUpcMagnification is
                // never called for a rejected value.
                _eanUpcMagnificationFactor = value;
                this.ApplyEanUpcMagnification();

            }
        }
    }

}
