using System;
using System.Text;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Drawing.Text;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;


namespace Neodynamic.SDK.Barcode
{
    public partial class BarcodeProfessional : ISerializable, IXmlSerializable, IDisposable, ICloneable
    {
       
        #region POSTNET 

        /// <summary>
        /// Gets or sets height of the tall bars in a POSTNET barcode (in mm)
        /// </summary>            
            public double PostnetHeightTallBar
            {
                get { return engine.GetTallBarHeight(); }
                set 
                {
                    // Zero and negative heights are rejected. Because a comparison with NaN is
                    // false, a NaN value is rejected as well.
                    if (value > 0)
                        engine.SetTallBarHeight(value); 
                    else
                        throw(new ArgumentException(LocalizedText.GetString(-1709347179)));

                }
            }
            
       #endregion

       #region Postal 4State Customer Barcode
            
       /// <summary>
       /// Gets or sets the height of the tracker bars (in mm, applies for Symbologies.Postal4StateCustomerBarcode symbology).
       /// </summary>            
            public double Postal4StateTrackerBarHeight
            {
                
                get { return engine.GetPostalTallBarHeight(); }
                set 
                {
                    // Same rule as the other sizes: the value must be strictly greater than zero,
                    // so 0 and NaN throw.
                    if (value > 0)
                        engine.SetPostalTallBarHeight(value); 
                    else
                        throw(new ArgumentException(LocalizedText.GetString(-1709347179)));

                }
            }

       /// <summary>
       /// Gets or sets the width of the tracker bars (in mm, applies for Symbologies.Postal4StateCustomerBarcode symbology).
       /// </summary>            
            public double Postal4StateTrackerBarWidth
            {
                get { return engine.GetPostalShortBarHeight(); }
                set 
                {
                    // The width must be strictly positive; 0 and NaN throw.
                    if (value > 0)
                        engine.SetPostalShortBarHeight(value); 
                    else
                        throw(new ArgumentException(LocalizedText.GetString(-1709347179)));

                }
            }

       /// <summary>
       /// Gets or sets the spacing between the bars of the code (in mm, applies for Symbologies.Postal4StateCustomerBarcode symbology).
       /// </summary>            
            public double Postal4StateBarsSpacing
            {
                get { return engine.GetPostalBarWidth(); }
                set
                {
                    // The spacing must be strictly positive; a spacing of 0 throws rather than
                    // letting the bars touch.
                    if (value > 0)
                        engine.SetPostalBarWidth(value); 
                    else
                        throw(new ArgumentException(LocalizedText.GetString(-1709347179)));

                }
            }

       /// <summary>
       /// Specifies whether a value of 'TRUE' to always add Start/Stop charts to a Postal4StateCustomerBarcode barcode otherwise 'FALSE'. (applies for Symbologies.Postal4StateCustomerBarcode symbology)
       /// </summary>            
            public bool Postal4StateAddStartStopChar
            {
                get { return engine.GetShowCheckChar(); }
                set { engine.SetShowCheckChar(value); }
            }



       #endregion

       #region QR

       /// <summary>
       /// Gets or sets a string specifying the byte encoding name used to encode non-digit/alphanumeric characters in the input data stream. For ECI support set this property's value with an ECI encoding i.e. 'ECI000003' which implements UTF-8.
       /// </summary>            
            public string QRCodeByteEncodingName 
            {
                get { return engine.GetQRCodeEncodingName(); }
                // Passed to the engine as given; this setter does no validation, unlike
                // DataMatrixByteEncodingName.
                set { engine.SetQRCodeEncodingName(value); }
                
            }
        
       /// <summary>
       /// Gets or sets the encoding mode used to encode the input data in a QRCode bar code of the current instance.
       /// </summary>            
            public QRCodeEncoding QRCodeEncoding 
            {
                get { return engine.GetQRCodeEncoding(); }
                set { engine.SetQRCodeEncoding(value); }
            }

       /// <summary>
       /// Gets or sets the error correction level of a QRCode barcode of the current instance.
       /// </summary>            
            public QRCodeErrorCorrectionLevel QRCodeErrorCorrectionLevel 
            {
                get { return engine.GetQRCodeErrorCorrection(); }
                set { engine.SetQRCodeErrorCorrection(value); }
            }    

       /// <summary>
       /// Gets or sets the version number of QRCode barcode of the current instance.
       /// </summary>            
            public QRCodeVersion QRCodeVersion 
            {
                 get { return engine.GetQRCodeVersion(); }
                 set { engine.SetQRCodeVersion(value); }
            }
            
       /// <summary>
       /// Gets or sets the module size of a QRCode barcode.
       /// </summary>            
            public double QRCodeModuleSize 
            {
                 get { return engine.GetQRCodeModuleSize(); }
                 set 
                 {
                     // The module size must be strictly positive; 0 and NaN throw.
                     if (value > 0)
                        engine.SetQRCodeModuleSize(value);
                     else
                        throw(new ArgumentException(LocalizedText.GetString(-1709347179)));
                }
            }

       /// <summary>
       /// Gets or sets a value 'true' if tilde (~) characters found in input data are processed in QRCode barcode to manage ECIs, FNC1/GS1 applications, and macros, otherwise 'false'.
       /// </summary>            
            public bool QRCodeProcessTilde
            {
                get { return engine.GetProcessTilde(); }
                set { engine.SetProcessTilde(value); }
            }
            
       /// <summary>
       /// Gets or sets the width of the quiet zone in a barcode.
       /// </summary>            
            public double QuietZoneWidth {
                get { return engine.GetQuietZoneWidth(); }
                set {
                    // Unlike the size settings, a quiet zone of zero is allowed; only negative
                    // widths are rejected, and with a different message.
                    if (value >= 0)
                        engine.SetQuietZoneWidth(value);
                    else
                        throw(new ArgumentException(LocalizedText.GetString(-1709349974)));


                }
            }

            
       #endregion
            
       /// <summary>
       /// Gets or sets the rotation to apply to the barcode.
       /// </summary>            
            public Rotate Rotate {
                get { return engine.GetRotate(); }
                set {
                    // Nothing happens when the requested rotation equals the current one, so Width
                    // and Height are swapped only on a real change. The swap happens only when the
                    // barcode moves between a horizontal angle (None, Degree180) and a vertical
                    // one (Degree90, Degree270). For example, 50 wide by 20 high at None becomes
                    // 20 wide by 50 high at Degree90, while None to Degree180 keeps 50 by 20.
                    if (engine.GetRotate() != value) {

                        // Height must be captured before it is overwritten by Width on the next
                        // lines; without this copy both dimensions would end up equal to the old
                        // Width.
                        double thisHeight = this.Height;

                        //if changing from None or Degree180 to Degree90 or Degree270 or viceversa then swap Width and Height
                        //if changing angle between None and Degree180 do not swap; same if changing from Degree90 to Degree270
                        if (
                                ((value == Rotate.None || value == Rotate.Degree180) &&
                                (engine.GetRotate() == Rotate.Degree90 || engine.GetRotate() == Rotate.Degree270))
                         ) {

                            // The engine's angle is set before the dimensions are reassigned, so
                            // the new Width and Height are applied under the new rotation.
                            engine.SetRotate(value);
                            this.Height = this.Width;
                            this.Width = thisHeight;

                        } else if (
                                 ((engine.GetRotate() == Rotate.None || engine.GetRotate() == Rotate.Degree180) &&
                                    (value == Rotate.Degree90 || value == Rotate.Degree270))
                            ) {

                            engine.SetRotate(value);
                            this.Height = this.Width;
                            this.Width = thisHeight;

                        } else if (value == Rotate.None || value == Rotate.Degree180 || value == Rotate.Degree90 || value == Rotate.Degree270) {

                            // Turning within the same orientation (None and Degree180, or Degree90
                            // and Degree270) changes only the angle. A value outside the four
                            // listed is ignored without an exception, and the previous rotation
                            // stays.
                            engine.SetRotate(value);

                        }
                    }
                }
            }

       /// <summary>
       /// Gets or sets the number of segments per row in the PDF417 barcode.
       /// </summary>            
            public int SegmentsPerRow 
            {
                get { return engine.GetSegmentsPerRow(); }
                // Passed to the engine with no range check here.
                set { engine.SetSegmentsPerRow(value); }
            }

            /// <summary>
            /// Gets or sets symbology algorithm to encode the content being printed out.
            /// </summary>            
            public Symbology Symbology 
            {
                get { return engine.GetSymbology(); }
                set { engine.SetSymbology(value); }
            }
        
       /// <summary>
       /// Gets or sets the TELEPEN symbology encoding mode.
       /// </summary>            
            public TelepenEncoding TelepenEncoding 
            {
                get { return engine.GetTelepenEncoding(); }
                set { engine.SetTelepenEncoding(value); }
            }

       /// <summary>
       /// Specifies the human readable text to be printed below/above the barcode.
       /// </summary>            
            public string Text {
                get { return engine.GetText(); }
                set { engine.SetText(value); }
            }


       /// <summary>
       /// Specifies the Alignment to be used to print the human readable text appearing below/above the barcode.
       /// </summary>            
            public Alignment TextAlignment {
                get { return engine.GetTopAlignment(); }
                set { engine.SetTopAlignment(value); }
            }
       
       /// <summary>
       /// Gets or sets TIFF compression used to encode Barcode as TIFF stream.
       /// </summary>            
            public TiffCompression TiffCompression {
                // This setting is held in a field on this object rather than in the engine, unlike
                // the other properties here.
                get { return tiffCompressionMode; }
                set { tiffCompressionMode = value; }
            }

       /// <summary>
       /// Gets or sets top margin. This property shifts down the barcode image.
       /// </summary>            
            public double TopMargin
            {
                get { return engine.GetTopMargin(); }
                set { engine.SetTopMargin(value); }
            }
            
       /// <summary>
       /// Gets or sets a value indicating the UPC-E encoding to be used
       /// </summary>            
            public UpcE UpcESystem
            {
                get { return engine.GetUpcESystem(); }
                set { engine.SetUpcESystem(value); }
            }

       /// <summary>
       /// Gets or sets a value indicating whether human readable text can appear in the quiet zone of the barcode
       /// </summary>            
            public bool UseQuietZoneForText {
                get { return engine.GetUseQuietZoneForText(); }
                set { engine.SetUseQuietZoneForText(value); }
            }

       /// <summary>
       /// Specifies the User Service Bar Code pattern
       /// </summary>            
            public FIM UspsFimPattern
            {
                get { return engine.GetFim(); }
                set { engine.SetFim(value); }
            }

       /// <summary>
       /// Specifies the number of horizontal bars
       /// </summary>            
            public int UspsHorizontalBarsCount {
                get { return engine.GetHorizontalBarsCount(); }
                set {
                    // At least one bar is required; 0 and negative counts throw.
                    if (value > 0) {
                        engine.SetHorizontalBarsCount(value);
                    } else {
                        throw (new ArgumentException(LocalizedText.GetString(-1709350298)));
                    }
                }
            }
        
       /// <summary>
       /// Gets or sets the width of the Barcode image.
       /// </summary>            
            public double Width {
                get { return engine.GetWidth(); }
                set {
                    // The Rotate setter reassigns Width from the old Height, so a swap goes
                    // through this same check.
                    if (value > 0) {
                        engine.SetWidth(value);
                    } else {
                        throw (new ArgumentException(LocalizedText.GetString(-1709347179)));
                    }
                }
            }
            
       #region PDF417
       /// <summary>
       /// Gets or sets a string specifying the byte encoding name used to encode non-digit/alphanumeric characters in the input data stream. For ECI support set this property's value with an ECI encoding i.e. 'ECI000003' which implements UTF-8.
       /// </summary>            
            public string Pdf417ByteEncodingName 
            {
                get { return engine.GetPdf417EncodingName(); }
                set { engine.SetPdf417EncodingName(value); }
            }

       #endregion

       #region Aztec

       /// <summary>
       /// Gets or sets a string specifying the byte encoding name used to encode non-digit/alphanumeric characters in the input data stream. For ECI support set this property's value with an ECI encoding i.e. 'ECI000003' which implements UTF-8.
       /// </summary>            
            public string AztecCodeByteEncodingName 
            {
                get { return engine.GetAztecMessageId(); }
                set { engine.SetAztecMessageId(value); }
            }
            
       #endregion
            
       #region DataMatrix

       /// <summary>
       /// Gets or sets the number of symbols when generating structured append sequence.
       /// </summary>            
            public int DataMatrixSymbolCount {
                get { return engine.GetStructuredAppendCount(); }
                set {
                    // Count is limited to 1 through 16 inclusive; unlike the index, zero is not
                    // accepted here.
                    if (value >= 1 && value <= 16) {
                        engine.SetStructuredAppendCount(value);
                    } else {
                        throw (new ArgumentException(LocalizedText.GetString(-1709350366)));
                    }
                }
            }
       /// <summary>
       /// Gets or sets the index position of the barcode when generating structured append sequences. Valid values are from 1 to 16. Set to 0 to disable structured append sequences. 
       /// </summary>            
            public int DataMatrixSymbolIndex {
                get { return engine.GetStructuredAppendIndex(); }
                set {
                    // The bound against the symbol count is checked first, so an index past the
                    // count gets its own message even when it is within 1 to 16. With a count of
                    // 4, an index of 5 is rejected here, while 3 is accepted.
                    if (DataMatrixSymbolCount > 0 && value > DataMatrixSymbolCount) {
                        throw (new ArgumentException(LocalizedText.GetString(-1709350172)));
                    } else if (value < 0 || value > 16) {
                        // Zero passes this range check because it turns structured append off;
                        // negatives and values above 16 are rejected.
                        throw (new ArgumentException(LocalizedText.GetString(-1709350244)));
                    }

                    // The check above uses the current DataMatrixSymbolCount, so setting the count
                    // before the index avoids rejecting a valid index against an older, smaller
                    // count.
                    engine.SetStructuredAppendIndex(value);
                }
            }

       /// <summary>
       /// Gets or sets the file identifier when generating structured append DataMatrix barcodes.
       /// </summary>            
            public string DataMatrixFileId {
                get { return engine.GetStructuredAppendFileId(); }
                set {
                    string sVal = value;
                    // The file identifier is stored only when BarcodeRendererBase.IsNotEmpty
                    // accepts it; otherwise an ArgumentException is thrown and the previous
                    // identifier is kept.
                    if (BarcodeRendererBase.IsNotEmpty(sVal)) {
                        engine.SetStructuredAppendFileId(value);
                    } else {
                        throw (new ArgumentException(LocalizedText.GetString(-1709349567)));
                    }
                }
            }

       /// <summary>
       /// Gets or sets a string specifying the byte encoding name used to encode non-digit/alphanumeric characters in the input data stream. For ECI support set this property's value with an ECI encoding i.e. 'ECI000003' which implements UTF-8.
       /// </summary>            
            public string DataMatrixByteEncodingName {
                get { return engine.GetDataMatrixExtraData(); }
                set {
                    // The Encoding is looked up only to validate the string; the caller's string
                    // is what gets stored, not the Encoding object.
                    try //just to validate values
                    {
                        System.Text.Encoding x = System.Text.Encoding.GetEncoding(value);
                    } catch {
                        try {
                            // If the name lookup fails, the value is tried again as a numeric code
                            // page, so "65001" is accepted that way. A null value or text that is
                            // neither a known name nor an integer code page is rejected with an
                            // ArgumentException.
                            System.Text.Encoding.GetEncoding(int.Parse(value));
                        } catch {
                            throw (new ArgumentException(LocalizedText.GetString(-1709349447)));
                        }
                    }

                    // This is reached only after one of the two lookups has succeeded.
                    engine.SetDataMatrixExtraData(value);
                }
            }



            #endregion

            
            /// <summary>
            /// Gets a Boolean value indicating whether the last Barocde generated is valid or not
            /// </summary>            
            public bool IsCodeValid {
                // This returns whatever CheckEngineAvailable reports; there is no separate
                // validation step in this getter.
                get { return CheckEngineAvailable(); }
            }

       /// <summary>
       /// Gets or sets MICR (Magnetic Ink Character Recognition) character height in mm.
       /// </summary>            
            public double MICRCharHeight {
                get { return engine.GetMicrBarHeight(); }
                // Passed to the engine with no positivity check here, unlike the other sizes in
                // mm.
                set { engine.SetMicrBarHeight(value); }
            }

       /// <summary>
       /// Gets or sets a list of character widths separator by commas for variable length human readable fonts. I.e. '10.2,10.0,10.2,10.0,10.2',
       /// </summary>            
            public string MICRCharWidths {
                get { return engine.GetMicrBarWidths(); }
                // The comma-separated list is stored as a string; it is not parsed or checked
                // here.
                set { engine.SetMicrBarWidths(value); }
            }

       /// <summary>
       /// Gets or sets a list of character spacing separated by commas for fix length human readable fonts. I.e. '20.2,20.0,20.2,20.0,20.2'
       /// </summary>            
            public string MICRCharSpacing {
                get { return engine.GetMicrSpaceWidths(); }
                set { engine.SetMicrSpaceWidths(value); }
            }



       /// <summary>
       /// Gets or sets a value 'true' if tilde (~) characters found in input data are processed in AztecCodeProcessTilde barcode to manage ECIs, FNC1/GS1 applications, and macros, otherwise 'false'.
       /// </summary>            
            public bool AztecCodeProcessTilde
            {
                get { return engine.GetProcessTilde(); }
                set { engine.SetProcessTilde(value); }
            }





        /// <summary>
        /// Gets or sets the programmatic hint that we'd like Barcode Professional lib to use when rendering human readable text.
        /// </summary>            
            public System.Drawing.Text.TextRenderingHint TextRenderingHint {
                get { return engine.GetTextRenderingHint(); }
                set { engine.SetTextRenderingHint(value); }
            }
    }
}
