using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Security.Permissions;
using System.Security;
using System.Text.RegularExpressions;
using System.Text;

namespace Neodynamic.WebControls.BarcodeProfessional
{
    /// <summary>
    /// Represents a Barcode Professional control that displays the barcode image in a Web Form page.
    /// </summary>
    public partial class BarcodeProfessional : WebControl, IHttpHandler, ICloneable
    {
        /// <summary>
        /// Gets or sets the text alignment for Code property.
        /// </summary>
        [
        Description("Gets or sets the text alignment for Code property."),
        Category("Appearance"),
        TypeConverter(typeof(Alignment)),
        DefaultValue(typeof(Alignment), "BelowCenter")]
        public Alignment CodeAlignment
        {
            // ViewState returns null for a key that was never set, so the getter falls back to a
            // built-in default. That fallback must equal the DefaultValue attribute, or the
            // designer will persist a value nobody set. Every property below follows this pattern.
            get { return (ViewState["CodeAlignment"] == null) ? Alignment.BelowCenter : (Alignment)ViewState["CodeAlignment"]; }
            set 
            { 
                // The new value is saved before TextAlignment is touched, so any code run by that
                // setter already reads the new CodeAlignment.
                ViewState["CodeAlignment"] = value;
                //if code alignment changes and is equals to text alignment then synch them
                //Text Label (Additional Label)
                if (value.Equals(TextAlignment)) this.TextAlignment = GetOppositeAlignment(value);
            }
        }

        /// <summary>
        /// Gets or sets the height of the margin above the barcode bars. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [
        Description("Gets or sets the height of the margin above the barcode bars. The unit of measure must be specified to BarcodeUnit property."),
        Category("Layout"), DefaultValue(0.0)]
        public double TopMargin
        {
            // There is no range check here, unlike the module and bar sizes below, so zero and
            // negative margins are stored as given.
            get { return (ViewState["TopMargin"] == null)? 0.0 : (double)ViewState["TopMargin"]; }
            set { ViewState["TopMargin"] = value;}
        }

        /// <summary>
        /// Gets or sets the height of the margin below the barcode bars. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [
        Description("Gets or sets the height of the margin below the barcode bars. The unit of measure must be specified to BarcodeUnit property."),
        Category("Layout"), DefaultValue(0.0)]
        public double BottomMargin
        {
            get { return (ViewState["BottomMargin"] == null)? 0.0 : (double)ViewState["BottomMargin"]; }
            set { ViewState["BottomMargin"] = value;}
        }

        //
        //Code 16k
        //

        /// <summary>
        /// Gets or sets the mode to use for Code16k symbology. Modes supported are: Mode 0, 1, and 2.
        /// </summary>
        [
        Description("Gets or sets the mode to use for Code16k symbology. Modes supported are: Mode 0, 1, and 2."),
        Category("Symbology - Code 16k"), TypeConverter(typeof(Code16k)), DefaultValue(typeof(Code16k), "Mode0")]
        public Code16k Code16kMode
        {
            get { return (ViewState["Code16kMode"] == null) ? Code16k.Mode0 : (Code16k)ViewState["Code16kMode"]; }
            set { ViewState["Code16kMode"] = value; }
        }

        //
        //Code 39 and Code 93
        //

        /// <summary>
        /// Gets or sets whether the extended versions for Code 39 and/or Code 93 symbologies must be used.
        /// </summary>
        [
        Description("Gets or sets whether the extended versions for Code 39 and/or Code 93 symbologies must be used."),
        Category("Symbology - Code 39 And Code 93"), DefaultValue(true)]
        public bool Extended
        {
            // An unset value reads as true, so the extended variants are used until a page sets
            // this to false.
            get { return (ViewState["Extended"] == null)? true : (bool)ViewState["Extended"]; }
            set { ViewState["Extended"] = value; }
        }

        //
        //DataMatrix
        //

        /// <summary>
        /// Gets or sets the module size. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [
        Description("Gets or sets the module size. The unit of measure must be specified to BarcodeUnit property."),
        Category("Symbology - DataMatrix"), DefaultValue(0.0417)]
        public double DataMatrixModuleSize
        {
            get { return (ViewState["DataMatrixModuleSize"] == null) ? 0.0417 : (double)ViewState["DataMatrixModuleSize"]; }
            set
            {
                // Zero and negative sizes throw before ViewState is written, so a failed
                // assignment leaves the previous size in place.
                if (value <= 0) throw new ArgumentException("Must be > 0");
                ViewState["DataMatrixModuleSize"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the DataMatrix Format to use on that symbology.
        /// </summary>
        [
        Description("Gets or sets the DataMatrix Format to use on that symbology."),
        Category("Symbology - DataMatrix"), TypeConverter(typeof(DataMatrixFormat)), DefaultValue(typeof(DataMatrixFormat), "Auto")]
        public DataMatrixFormat DataMatrixFormat
        {
            get { return (ViewState["DataMatrixFormat"] == null) ? DataMatrixFormat.Auto : (DataMatrixFormat)ViewState["DataMatrixFormat"]; }
            set { ViewState["DataMatrixFormat"] = value; }
        }

        /// <summary>
        /// Gets or sets the DataMatrix Encoding to use on that symbology.
        /// </summary>
        [
        Description("Gets or sets the DataMatrix Encoding to use on that symbology."),
        Category("Symbology - DataMatrix"), TypeConverter(typeof(DataMatrixEncoding)), DefaultValue(typeof(DataMatrixEncoding), "Auto")]
        public DataMatrixEncoding DataMatrixEncoding
        {
            get { return (ViewState["DataMatrixEncoding"] == null) ? DataMatrixEncoding.Auto : (DataMatrixEncoding)ViewState["DataMatrixEncoding"]; }
            set { ViewState["DataMatrixEncoding"] = value; }
        }

        //
        // EAN and UPC
        //

        /// <summary>
        /// Gets or sets the supplement value for EAN and UPC symbologies.
        /// </summary>
        [
        Description("Gets or sets the supplement value for EAN and UPC symbologies."),
        Category("Symbology - EAN And UPC"), DefaultValue("0")]
        public string EanUpcSupplementCode
        {
            // An empty string is stored as-is and reads back as empty, not as "0"; only a missing
            // key yields "0".
            get { return (ViewState["EanUpcSupplementCode"] == null) ? "0" : (string)ViewState["EanUpcSupplementCode"]; }
            set
            {
                // An empty value skips ApplySupplement entirely and is kept unchanged.
                if (value.Length == 0)
                {
                    ViewState["EanUpcSupplementCode"] = value;
                    return;
                }

                if (Regex.IsMatch(value, @"[0-9]{1,5}"))
                {
                    // The stored value is whatever ApplySupplement returns, not the raw input, so
                    // reading the property back may not give the assigned string.
                    ViewState["EanUpcSupplementCode"] = ApplySupplement(value);
                    return;
                }
                throw new ArgumentException("EanUpcSupplementCode must have up to 5 digits.");
            }
        }

        /// <summary>
        /// Gets or sets the supplement type to use with EAN and UPC symbologies.
        /// </summary>
        [
        Description("Gets or sets the supplement type to use with EAN and UPC symbologies."),
        Category("Symbology - EAN And UPC"), TypeConverter(typeof(Supplement)), DefaultValue(typeof(Supplement), "None")]
        public Supplement EanUpcSupplement
        {
            get { return (ViewState["EanUpcSupplement"] == null) ? Supplement.None : (Supplement)ViewState["EanUpcSupplement"]; }
            set
            {
                // The type is stored first, so the code setter's call to ApplySupplement runs with
                // the new supplement type already in ViewState.
                ViewState["EanUpcSupplement"] = value;

                //set the supplement code value if not done yet
                object o = ViewState["EanUpcSupplementCode"];
                // Re-assigning the current code runs it through the EanUpcSupplementCode setter
                // again. An unset code is pushed through as "0", and an empty one stays empty.
                if (o == null) this.EanUpcSupplementCode = "0";
                else this.EanUpcSupplementCode = (string)o;
            }
        }

        /// <summary>
        /// Gets or sets the height of the margin above the EAN/UPC supplement bars. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [
        Description("Gets or sets the height of the margin above the EAN/UPC supplement bars. The unit of measure must be specified to BarcodeUnit property."),
        Category("Symbology - EAN And UPC"), DefaultValue(0.15)]
        public double EanUpcSupplementTopMargin
        {
            get { return (ViewState["EanUpcSupplementTopMargin"] == null)? 0.15 : (double)ViewState["EanUpcSupplementTopMargin"]; }
            set { ViewState["EanUpcSupplementTopMargin"] = value;}
        }

        /// <summary>
        /// Gets or sets the gap separation between the barcode and its supplement. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [
        Description("Gets or sets the gap separation between the barcode and its supplement. The unit of measure must be specified to BarcodeUnit property."),
        Category("Symbology - EAN And UPC"),
        DefaultValue(0.15)]
        public double EanUpcSupplementSeparation
        {
            get { return (ViewState["EanUpcSupplementSeparation"] == null) ? 0.15 : (double)ViewState["EanUpcSupplementSeparation"]; }
            set { ViewState["EanUpcSupplementSeparation"] = value; }
        }

        /// <summary>
        /// Gets or sets the number system to use for UPC-E symbology.
        /// </summary>
        [
        Description("Gets or sets the number system to use for UPC-E symbology."),
        Category("Symbology - EAN And UPC"), TypeConverter(typeof(UpcE)), DefaultValue(typeof(UpcE), "System0")]
        public UpcE UpcESystem
        {
            get { return (ViewState["UpcESystem"] == null) ? UpcE.System0 : (UpcE)ViewState["UpcESystem"]; }
            set { ViewState["UpcESystem"] = value; }
        }

        //
        //PDF417
        //
        
        /// <summary>
        /// Gets or sets the number of rows to use for PDF417 symbology.
        /// </summary>
        [
        Description("Gets or sets the number of rows to use for PDF417 symbology."),
        Category("Symbology - PDF417"), DefaultValue(0)]
        public int Pdf417Rows
        {
            get { return (ViewState["Pdf417Rows"] == null) ? 0 : (int)ViewState["Pdf417Rows"]; }
            set
            {
                // Zero is accepted alongside 3 to 90 and is also the default. For example, 2 or 91
                // throws and leaves the stored value unchanged.
                if (value == 0 || (value <= 90 && value >= 3)) ViewState["Pdf417Rows"] = value;
                else throw new ArgumentException("Rows must be between 3 and 90.");
            }
        }

        /// <summary>
        /// Gets or sets the number of columns to use for PDF417 symbology.
        /// </summary>
        [
        Description("Gets or sets the number of columns to use for PDF417 symbology."),
        Category("Symbology - PDF417"), DefaultValue(5)]
        public int Pdf417Columns
        {
            get { return (ViewState["Pdf417Columns"] == null) ? 5 : (int)ViewState["Pdf417Columns"]; }
            set
            {
                // The check admits 0 through 30 inclusive; -1 or 31 throws and the stored value
                // stays as it was.
                if (value <= 30 && value >= 0) this.ViewState["Pdf417Columns"] = value;
                else throw new ArgumentException("Columns must be between 1 and 30.");
            }
        }

        /// <summary>
        /// Gets or sets the Error Correction Level to apply for PDF417 symbology.
        /// </summary>
        [
        Description("Gets or sets the Error Correction Level to apply for PDF417 symbology."),
        Category("Symbology - PDF417"), TypeConverter(typeof(Pdf417ErrorCorrection)), DefaultValue(typeof(Pdf417ErrorCorrection), "Level2")]
        public Pdf417ErrorCorrection Pdf417ErrorCorrectionLevel
        {
            get { return (ViewState["Pdf417ErrorCorrectionLevel"] == null) ? Pdf417ErrorCorrection.Level2 : (Pdf417ErrorCorrection)ViewState["Pdf417ErrorCorrectionLevel"]; }
            set { ViewState["Pdf417ErrorCorrectionLevel"] = value; }
        }

        /// <summary>
        /// Gets or sets the Compaction Type to apply for PDF417 symbology.
        /// </summary>
        [
        Description("Gets or sets the Compaction Type to apply for PDF417 symbology."),
        Category("Symbology - PDF417"), TypeConverter(typeof(Pdf417CompactionType)), DefaultValue(typeof(Pdf417CompactionType), "Binary")]
        public Pdf417CompactionType Pdf417CompactionType
        {
            get { return (ViewState["Pdf417CompactionType"] == null) ? Pdf417CompactionType.Binary : (Pdf417CompactionType)ViewState["Pdf417CompactionType"]; }
            set { ViewState["Pdf417CompactionType"] = value; }
        }

        /// <summary>
        /// Gets or sets whether the right side of PDF417 barcode is truncated (removed).
        /// </summary>
        [
        Description("Gets or sets whether the right side of PDF417 barcode is truncated (removed)."),
        Category("Symbology - PDF417"), DefaultValue(false)]
        public bool Pdf417Truncated
        {
            get { return (ViewState["Pdf417Truncated"] == null) ? false : (bool)ViewState["Pdf417Truncated"]; }
            set { ViewState["Pdf417Truncated"] = value; }
        }

        /// <summary>
        /// Gets or sets the Encoding Name (Code Page) to be used for PDF417 Byte Compaction mode. Default it ISO-8859-1.
        /// </summary>
        [
        Description("Gets or sets the Encoding Name (Code Page) to be used for PDF417 Byte Compaction mode. Default it ISO-8859-1."),
        Category("Symbology - PDF417"), DefaultValue("ISO-8859-1")]
        public string Pdf417ByteEncodingName
        {
            // The value is read back with ToString rather than a cast, and it is the string as
            // assigned (a name or a number), not a resolved Encoding.
            get { return (ViewState["Pdf417ByteEncodingName"] == null) ? "ISO-8859-1" : ViewState["Pdf417ByteEncodingName"].ToString(); }
            set 
            {
                // Validation only: the Encoding objects are discarded and the original string is
                // what gets persisted. Anything that later uses this value has to resolve it the
                // same way, by name first and then by number.
                try
                {
                    Encoding t = Encoding.GetEncoding(value);
                }
                catch
                {
                    try
                    {
                        // A numeric string that is not a known encoding name, such as "28591",
                        // gets a second try as a code page number.
                        Encoding.GetEncoding(int.Parse(value));
                    }
                    catch
                    {
                        // Null, unknown names and non-numeric or unsupported code pages all end
                        // here as ArgumentException, and ViewState is not written.
                        throw new ArgumentException("Not a valid encoding name or code page.");

                    }
                }

                ViewState["Pdf417ByteEncodingName"] = value; 
            
            }
        }

        //
        //DataMatrix
        //

        /// <summary>
        /// Gets or sets whether tilde character should be processed when DataMatrix code is being generated.
        /// </summary>
        [
        Description("Gets or sets whether tilde character should be processed when DataMatrix code is being generated."),
        Category("Symbology - DataMatrix"), DefaultValue(false)]
        public bool DataMatrixProcessTilde
        {
            get { return (ViewState["DataMatrixProcessTilde"] == null) ? false : (bool)ViewState["DataMatrixProcessTilde"]; }
            set { ViewState["DataMatrixProcessTilde"] = value; }
        }

        //
        // ISBN (BookLand EAN)
        //

        /// <summary>
        /// Gets or sets the supplement value for ISBN symbology. It generally is the suggested price.
        /// </summary>
        [
        Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
        Description("Gets or sets the supplement value for ISBN symbology. It generally is the suggested price."),
        Category("Symbology - ISBN Bookland EAN"), DefaultValue("90000"),
        Obsolete("Do not use IsbnSupplementCode property. Use EanUpcSupplementCode property instead.")]
        public string IsbnSupplementCode
        {
            // This is an alias with no storage of its own. Reading or writing it goes through
            // EanUpcSupplementCode, so both properties share the same ViewState slot and the same
            // validation.
            get { return this.EanUpcSupplementCode; }
            set { this.EanUpcSupplementCode = value; }
        }

        //
        // Postal 4-State
        //

        /// <summary>
        /// Gets or sets the tracker bar's height. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [
        Description("Gets or sets the tracker bar's height. The unit of measure must be specified to BarcodeUnit property."),
        Category("Symbology - Postal 4-State"), DefaultValue(0.08)]
        public double Postal4StateTrackerBarHeight
        {
            // Zero and negative heights are rejected; on a throw the previous height is kept.
            get { return (ViewState["Postal4StateTrackerBarHeight"] == null) ? 0.08 : (double)ViewState["Postal4StateTrackerBarHeight"]; }
            set
            {
                if (value <= 0) throw new ArgumentException("Must be > 0");
                ViewState["Postal4StateTrackerBarHeight"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the tracker bar's width. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [
        Description("Gets or sets the tracker bar's width. The unit of measure must be specified to BarcodeUnit property."),
        Category("Symbology - Postal 4-State"), DefaultValue(0.0208)]
        public double Postal4StateTrackerBarWidth
        {
            // Zero and negative widths are rejected the same way as the tracker bar height.
            get { return (ViewState["Postal4StateTrackerBarWidth"] == null) ? 0.0208 : (double)ViewState["Postal4StateTrackerBarWidth"]; }
            set
            {
                if (value <= 0) throw new ArgumentException("Must be > 0");
                ViewState["Postal4StateTrackerBarWidth"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the gap spacing between bars. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [
        Description("Gets or sets the gap spacing between bars. The unit of measure must be specified to BarcodeUnit property."),
        Category("Symbology - Postal 4-State"), DefaultValue(0.0313)]
        public double Postal4StateBarsSpacing
        {
            get { return (ViewState["Postal4StateBarsSpacing"] == null) ? 0.0313 : (double)ViewState["Postal4StateBarsSpacing"]; }
            set { ViewState["Postal4StateBarsSpacing"] = value; }
        }

        /// <summary>
        /// Gets or sets whether start and stop characters must be added and drawn in the barcode image.
        /// </summary>
        [
        Description("Gets or sets whether start and stop characters must be added and drawn in the barcode image."),
        Category("Symbology - Postal 4-State"), DefaultValue(true)]
        public bool Postal4StateAddStartStopChar
        {
            get { return (ViewState["Postal4StateAddStartStopChar"] == null) ? true : (bool)ViewState["Postal4StateAddStartStopChar"]; }
            set { ViewState["Postal4StateAddStartStopChar"] = value; }
        }

        //
        // BearerBars
        //
        /// <summary>
        /// Gets or set the bearer bars' type that must be drawn with the barcode image. Bearer bar is only available for 2 of 5, Code 128 and UCC.EAN 128 barcodes.
        /// </summary>
        [
        Description("Gets or set the bearer bars' type that must be drawn with the barcode image. Bearer bar is only available for 2 of 5, Code 128 and UCC.EAN 128 barcodes."),
        Category("Appearance"), TypeConverter(typeof(BearerBarStyle)),
        DefaultValue(typeof(BearerBarStyle), "None")]
        public BearerBarStyle BearerBarStyle
        {
            get { return (ViewState["BearerBarStyle"] == null) ? BearerBarStyle.None : (BearerBarStyle)ViewState["BearerBarStyle"]; }
            set { ViewState["BearerBarStyle"] = value; }
        }

        /// <summary>
        /// Gets or sets the bearer bars' width. The unit of measure must be specified to BarcodeUnit property.
        /// </summary>
        [
        Description("Gets or sets the bearer bars' width. The unit of measure must be specified to BarcodeUnit property."),
        Category("Appearance"), DefaultValue(0.05)]
        public double BearerBarWidth
        {
            get { return (ViewState["BearerBarWidth"] == null)? 0.05 : (double)ViewState["BearerBarWidth"]; }
            set 
            { 
                // Zero and negative widths throw before storing, so BearerBarWidth always reads as
                // the default 0.05 or a value above zero.
                if (value <= 0) throw new ArgumentException("Must be > 0");
                ViewState["BearerBarWidth"] = value;
            }
        }

        /// <summary>
        /// Gets or sets whether light margin indicators must be displayed in the barcode image. Only available for EAN/UPC Symbologies.
        /// </summary>
        [
        Description("Gets or sets whether light margin indicators must be displayed in the barcode image. Only available for EAN/UPC Symbologies."),
        Category("Appearance"), DefaultValue(false)]
        public bool DisplayLightMarginIndicator
        {
            get { return (ViewState["DisplayLightMarginIndicator"] == null)? false : (bool)ViewState["DisplayLightMarginIndicator"]; }
            set { ViewState["DisplayLightMarginIndicator"] = value; }
        }

        /// <summary>
        /// Gets a value indicating whether the value to encode specified in the Code property is valid based on the Barcode Symbology specified in the Symbology property.
        /// </summary>
        [
        Description("Gets a value indicating whether the value to encode specified in the Code property is valid based on the Barcode Symbology specified in the Symbology property."),
        Browsable(false)]
        public bool IsCodeValid
        {
            get
            {
                // Nothing is cached in ViewState: each read runs CanEncode again, so the result
                // follows the current Code and Symbology, and repeated reads repeat the work.
                return CanEncode();
            }
        }

        //MaxiCode

        /// <summary>
        /// Gets or sets the MaxiCode mode.
        /// </summary>
        [
        Description("Gets or sets the MaxiCode mode."),
        Category("Symbology - MaxiCode"), TypeConverter(typeof(MaxiCodeModes)),
        DefaultValue(typeof(MaxiCodeModes), "Mode4")]
        public MaxiCodeModes MaxiCodeMode
        {
            get { return (ViewState["MaxiCodeMode"] == null) ? MaxiCodeModes.Mode4 : (MaxiCodeModes)ViewState["MaxiCodeMode"]; }
            set { ViewState["MaxiCodeMode"] = value; }
        }

    }
}
