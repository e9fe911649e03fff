using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml.Schema;
using System;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System.IO;
using System.Text.RegularExpressions;
using System.Data;

namespace Neodynamic.WinControls.BarcodeProfessional
{
	public partial class BarcodeProfessional : Control, ISerializable, IXmlSerializable,ICloneable{

    #region "Common properties"

    /// <summary>
    /// Gets or sets whether the value to encode must be displayed in the barcode image.
    /// </summary>
    /// <value>A value indicating whether the value to encode must be displayed in the barcode image</value>
    /// <remarks>Default value is true</remarks>
    [Description("Gets or sets whether the value to encode must be displayed in the barcode image.")]
    [Category("Appearance"), DefaultValue(true)]
    public bool DisplayCode{
      get{
        return this.settings.ShowText();
      }
      set{
        // Only a real change updates the setting and redraws. Assigning the current value keeps
        // the cached picture and causes no repaint. Every setter in this part follows the same
        // pattern.
        if (this.settings.ShowText() != value){
          this.settings.SetShowText(value);
          // outputValid must be cleared before Refresh. Refresh repaints at once, and that paint
          // has to see the picture marked out of date so it builds a new one instead of reusing
          // the old output.
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets whether start and stop characters must be displayed in the barcode image.
    /// </summary>
    /// <value>A value indicating whether the start and stop characters must be displayed in the barcode image</value>
    [Description("Gets or sets whether start and stop characters must be displayed in the barcode image.")]
    [Category("Appearance"), DefaultValue(true)]
    public bool DisplayStartStopChar{
      get{
        return this.settings.DisplayStartStop();
      }
      set{
        if (this.settings.DisplayStartStop() != value){
          this.settings.SetDisplayStartStop(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets whether light margin indicators must be displayed in the barcode image.  Valid only for EAN/UPC symbologies.
    /// </summary>
    /// <value>A value indicating whether the light margin indicators must be displayed in the barcode image</value>
    [Description("Gets or sets whether light margin indicators must be displayed in the barcode image. Only available for EAN/UPC Symbologies.")]
    [Category("Appearance"), DefaultValue(false)]
    public bool DisplayLightMarginIndicator{
      get{
        return this.settings.ShowLightMarginIndicator();
      }
      set{
        if (this.settings.ShowLightMarginIndicator() != value){
          this.settings.SetShowLightMarginIndicator(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets whether the barcode image must be converted to monochrome a.k.a. Black and White 1 bit per pixel format.
    /// </summary>
    /// <value>A value indicating indicating whether to convert the barcode image to monochrome format</value>
    [Description("Gets or sets a value indicating whether the barcode image must be converted to monochrome a.k.a. Black and White 1 bit per pixel format.")]
    [Category("Appearance"), DefaultValue(false)]
    public bool Monochrome{
      get{
        return this.monochrome;
      }
      set{
        if (this.monochrome != value){
          // Unlike the other settings here, this flag lives in a field of the control rather than
          // in settings, so it is not part of whatever settings carries.
          this.monochrome=value;
          this.outputValid=false;
          Refresh();
        }
      }
    }


    /// <summary>
    /// Gets or sets the Human Readable Text to be displayed instead of the value to encode specified in the Code property.
    /// </summary>
    /// <value>A string containing the Human Readable Text</value>
    /// <remarks>Default value is empty</remarks>
    [Description("Gets or sets the Human Readable Text to be displayed instead of the value to encode specified in the Code property.")]
    [Category("Appearance"), DefaultValue("")]
    [Bindable(true)]
    public string HumanReadableText{
      get{
        return this.settings.TrailingText();
      }
      set{
        // The comparison is an ordinal string comparison. null and the empty default differ, so
        // switching between them counts as a change and redraws.
        if (this.settings.TrailingText() != value){
          this.settings.SetTrailingText(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    #endregion

    #region "EAN and UPC properties"

    /// <summary>
    /// Gets or sets whether guard bars must be drawn.
    /// </summary>
    /// <value>A value indicating whether to draw guard bars</value>
    [Description("Gets or sets whether guard bars must be drawn.")]
    [Category("Symbology - EAN And UPC"), DefaultValue(true)]
    public bool GuardBar{
      get{
        return this.settings.EanHumanReadable();
      }
      set{
        if (this.settings.EanHumanReadable() != value){
          this.settings.SetEanHumanReadable(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the guard bars' height. The unit of measure must be specified to BarcodeUnit property.
    /// </summary>
    /// <value>A double value indicating the guard bars' height</value>
    [Description("Gets or sets the guard bars' height. The unit of measure must be specified to BarcodeUnit property.")]
    [Category("Symbology - EAN And UPC"), DefaultValue(0.5)]
    public double GuardBarHeight{
      get{
        // The guard bar height is stored and read through the ChecksumMargin accessors. Anything
        // else that reads that setting sees this same value.
        return this.settings.ChecksumMargin();
      }
      set{
        // Doubles are compared exactly, so any difference, however small, triggers a redraw.
        if (this.settings.ChecksumMargin() != value){
          this.settings.SetChecksumMargin(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the supplement type to use with EAN and UPC symbologies.
    /// </summary>
    /// <value>A member of Supplement enumeration</value>
    [Category("Symbology - EAN And UPC")]
    [Description("Gets or sets the supplement type to use with EAN and UPC symbologies.")]
    [TypeConverter(typeof(Supplement))]
    [DefaultValue(Supplement.None)]
    public Supplement EanUpcSupplement{
      get{
        return this.settings.SupplementType();
      }
      set{
        if (this.settings.SupplementType() != value){
          this.settings.SetSupplementType(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the supplement value for EAN and UPC symbologies.
    /// </summary>
    /// <value>A string</value>
    [Category("Symbology - EAN And UPC")]
    [Description("Gets or sets the supplement value for EAN and UPC symbologies.")]
    [DefaultValue("0")]
    public string EanUpcSupplementCode{
      get{
        return this.settings.EanSupplementText();
      }
      set{
        // The pattern comes from the resource table and is tested before the change check. A null
        // value makes Regex.IsMatch throw ArgumentNullException, so the ArgumentException below is
        // never reached for null.
        if (!System.Text.RegularExpressions.Regex.IsMatch(value, ResourceStrings.GetString(-1988572902)))
          throw new ArgumentException( ResourceStrings.GetString(-1988577293) );

        // The raw value is compared with the stored text, but what gets stored is the result of
        // GetSupplementData(value). The getter returns that stored form, not necessarily the
        // string that was assigned.
        if (this.settings.EanSupplementText() != value){
          this.settings.SetEanSupplementText(GetSupplementData(value));

          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the gap separation between the barcode and its supplement. The unit of measure must be specified to BarcodeUnit property.
    /// </summary>
    /// <value>A double value indicating the separation</value>
    [Category("Symbology - EAN And UPC")]
    [Description("Gets or sets the gap separation between the barcode and its supplement. The unit of measure must be specified to BarcodeUnit property.")]
    [DefaultValue(0.15)]
    public double EanUpcSupplementSeparation{
      get{
        // The gap is stored and read through the EanQuietZoneLeft accessors.
        return this.settings.EanQuietZoneLeft();
      }
      set{
        if (this.settings.EanQuietZoneLeft() != value){
          this.settings.SetEanQuietZoneLeft(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the height of the margin above the EAN/UPC supplement bars. The unit of measure must be specified to BarcodeUnit property.
    /// </summary>
    /// <value>A double value indicating the height of the margin above the EAN/UPC supplement bars</value>
    [Category("Symbology - EAN And UPC")]
    [Description("Gets or sets the height of the margin above the EAN/UPC supplement bars. The unit of measure must be specified to BarcodeUnit property.")]
    [DefaultValue(0.15)]
    public double EanUpcSupplementTopMargin{
      get{
        return this.settings.EanQuietZoneLeft();
      }
      set{
        if (this.settings.EanQuietZoneLeft() != value){
          this.settings.SetEanQuietZoneLeft(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    #endregion

    #region "Code 39 and Code 93 properties"

    /// <summary>
    /// Gets or sets whether the extended versions for Code 39 and/or Code 93 symbologies must be used.
    /// </summary>
    /// <value>A value indicating whether the extended versions for Code 39 and/or Code 93 symbologies must be used</value>
    [Category("Symbology - Code 39 And Code 93")]
    [Description("Gets or sets whether the extended versions for Code 39 and/or Code 93 symbologies must be used.")]
    [DefaultValue(true)]
    public bool Extended{
      get{
        // Extended is stored and read through the ShowChecksumDigit accessors, so both names refer
        // to one flag.
        return this.settings.ShowChecksumDigit();
      }
      set{
        if (this.settings.ShowChecksumDigit() != value){
          this.settings.SetShowChecksumDigit(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    #endregion

    #region "MSI Properties"

    /// <summary>
    /// Gets or sets the checksum mode to be used on MSI symbology.
    /// </summary>
    /// <value>A member of the MsiChecksum</value>
    [Category("Symbology - MSI")]
    [Description("Gets or sets the checksum mode to be used on MSI symbology.")]
    [TypeConverter(typeof(MsiChecksum))]
    [DefaultValue(MsiChecksum.OneMod10)]
    public MsiChecksum MsiChecksum{
      get{
        return this.settings.MsiChecksumType();
      }
      set{
        if (this.settings.MsiChecksumType() != value){
          this.settings.SetMsiChecksumType(value);
 
          this.outputValid=false;
          Refresh();
        }
      }
    }

    #endregion

    #region "Pharmacode Properties"
    /// <summary>
    /// Gets or sets the width of Pharmacode thin bars. The unit of measure must be specified to BarcodeUnit property.
    /// </summary>
    /// <value>A double value indicating the width of Pharmacode thin bars</value>
    [Category("Symbology - Pharmacode")]
    [Description("Gets or sets the width of Pharmacode Thin Bars. The unit of measure must be specified to BarcodeUnit property.")]
    [DefaultValue(0.0208)]
    public double PharmacodeThinBarWidth{
      get{
        return this.settings.PharmacodeNarrowBarWidth();
      }
      set{
        // Zero is rejected as well as negatives, so the width must be strictly positive. For
        // example, 0.0 throws and the default 0.0208 passes.
        if (value <= 0.0)
          throw new ArgumentException(ResourceStrings.GetString(-1988577258));

        if (this.settings.PharmacodeNarrowBarWidth() != value){
          this.settings.SetPharmacodeNarrowBarWidth(value);

          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the width of Pharmacode thick bars. The unit of measure must be specified to BarcodeUnit property.
    /// </summary>
    /// <value>A double value indicating the width of Pharmacode thick bars</value>
    [Category("Symbology - Pharmacode")]
    [Description("Gets or sets the width of Pharmacode Thick Bars. The unit of measure must be specified to BarcodeUnit property.")]
    [DefaultValue(0.0625)]
    public double PharmacodeThickBarWidth{
      get{
        return this.settings.PharmacodeWideBarWidth();
      }
      set{
        // The same strictly positive rule as the thin bar width: 0.0 throws.
        if (value <= 0.0)
          throw new ArgumentException(ResourceStrings.GetString(-1988577258));

        if (this.settings.PharmacodeWideBarWidth() != value){
          this.settings.SetPharmacodeWideBarWidth(value);

          this.outputValid=false;
          Refresh();
        }
      }
    }

     /// <summary>
    /// Gets or sets the gap between Pharmacode bars. The unit of measure must be specified to BarcodeUnit property.
    /// </summary>
    /// <value>A double value indicating the gap between Pharmacode bars</value>
    [Category("Symbology - Pharmacode")]
    [Description("Gets or sets the gap between Pharmacode bars. The unit of measure must be specified to BarcodeUnit property.")]
    [DefaultValue(0.0417)]
    public double PharmacodeBarsSpacing{
      get{
        return this.settings.PharmacodeMediumBarWidth();
      }
      set{
        if (this.settings.PharmacodeMediumBarWidth() != value){
          this.settings.SetPharmacodeMediumBarWidth(value);
 
          this.outputValid=false;
          Refresh();
        }
      }
    }

    #endregion

    #region "Postnet Properties"
      
    /// <summary>
    /// Gets or sets the tall bars' height of Postnet symbology. The unit of measure must be specified to BarcodeUnit property.
    /// </summary>
    /// <value>A double value indicating the tall bars' height of Postnet symbology</value> 
    [Category("Symbology - Postnet")]
    [Description("Gets or sets the tall bars' height of Postnet symbology. The unit of measure must be specified to BarcodeUnit property.")]
    [DefaultValue(0.135)]
    public double PostnetHeightTallBar{
      get{
        return this.settings.PostalTallBarHeight();
      }
      set{
        // Zero is rejected, so a height must be strictly positive. The check runs before the
        // change test, so even the current value is validated.
        if (value <= 0.0)
          throw new ArgumentException(ResourceStrings.GetString(-1988577258));

        // Postnet and Planet keep their tall bar height in the same setting, so setting
        // PostnetHeightTallBar to 0.2 also makes PlanetHeightTallBar read 0.2.
        if (this.settings.PostalTallBarHeight() != value){
          this.settings.SetPostalTallBarHeight(value);

          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the short bars' height of Postnet symbology. The unit of measure must be specified to BarcodeUnit property.
    /// </summary>
    /// <value>A double value indicating the short bars' height of Postnet symbology</value> 
    [Category("Symbology - Postnet")]
    [Description("Gets or sets the short bars' height of Postnet symbology. The unit of measure must be specified to BarcodeUnit property.")]
    [DefaultValue(0.06)]
    public double PostnetHeightShortBar{
      get{
        return this.settings.PostalShortBarHeight();
      }
      set{
        if (value <= 0.0)
          throw new ArgumentException(ResourceStrings.GetString(-1988577258));

        // This short bar height is shared with PlanetHeightShortBar. Changing one changes the
        // other.
        if (this.settings.PostalShortBarHeight() != value){
          this.settings.SetPostalShortBarHeight(value);

          this.outputValid=false;
          Refresh();
        }
      }
    }
    #endregion

    #region "Planet Properties"
      
    /// <summary>
    /// Gets or sets the tall bars' height of Planet symbology. The unit of measure must be specified to BarcodeUnit property.
    /// </summary>
    /// <value>A double value indicating the tall bars' height of Planet symbology</value>
    [Category("Symbology - Planet")]
    [Description("Gets or sets the tall bars' height of Planet symbology. The unit of measure must be specified to BarcodeUnit property.")]
    [DefaultValue(0.135)]
    public double PlanetHeightTallBar{
      get{
        return this.settings.PostalTallBarHeight();
      }
      set{
        if (value <= 0.0)
          throw new ArgumentException(ResourceStrings.GetString(-1988577258));

        // The same stored value as PostnetHeightTallBar. Assigning it here also redraws a Postnet
        // barcode with the new height.
        if (this.settings.PostalTallBarHeight() != value){
          this.settings.SetPostalTallBarHeight(value);

          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the short bars' height of Planet symbology. The unit of measure must be specified to BarcodeUnit property.
    /// </summary>
    /// <value>A double value indicating the short bars' height of Planet symbology</value>
    [Category("Symbology - Planet")]
    [Description("Gets or sets the short bars' height of Planet symbology. The unit of measure must be specified to BarcodeUnit property.")]
    [DefaultValue(0.06)]
    public double PlanetHeightShortBar{
      get{
        return this.settings.PostalShortBarHeight();
      }
      set{
        if (value <= 0.0)
          throw new ArgumentException(ResourceStrings.GetString(-1988577258));

        // The same stored value as PostnetHeightShortBar.
        if (this.settings.PostalShortBarHeight() != value){
          this.settings.SetPostalShortBarHeight(value);

          this.outputValid=false;
          Refresh();
        }
      }
    }
    #endregion

    #region "ISBT 128 Properties"

    /// <summary>
    /// Gets or sets the ISBT 128 Data Structure to be generated.
    /// </summary>
    /// <value>A member of the Isbt128DataStructure enumeration</value>
    [Category("Symbology - ISBT 128")]
    [Description("Gets or sets the ISBT 128 Data Structure to be generated.")]
    [TypeConverter(typeof(Isbt128DataStructure))]
    [DefaultValue(Isbt128DataStructure.DS001)]
    public Isbt128DataStructure Isbt128DataStructure{
      get{
        return this.settings.Isbt128Structure();
      }
      set{
        if (this.settings.Isbt128Structure() != value){
          this.settings.SetIsbt128Structure(value);
          
          this.outputValid=false;
          Refresh();
        }
      }
    }
    #endregion
    
    #region "HIBC Properties"

    /// <summary>
    /// Gets or sets whether the Human Readable Text is formatted as specified by HIBC Standards i.e. Zeros are displayed as Slashed-Zeros and the Space character is displayed as an Underscore.
    /// </summary>
    /// <value>A value indicating indicating whether the Human Readable Text is formatted as specified by HIBC Standards</value>
    [Category("Symbology - HIBC")]
    [Description("Gets or sets whether the Human Readable Text is formatted as specified by HIBC Standards i.e. Zeros are displayed as Slashed-Zeros and the Space character is displayed as an Underscore.")]
    [DefaultValue(true)]
    public bool HibcFormatHumanReadableText{
      get{
        return this.settings.HibcFormatText();
      }
      set{
        if (this.settings.HibcFormatText() != value){
          this.settings.SetHibcFormatText(value);
          
          this.outputValid=false;
          Refresh();
        }
      }
    }

    #endregion

    #region "Postal 4-State"

    /// <summary>
    /// Gets or sets the tracker bar's height. The unit of measure must be specified to BarcodeUnit property.
    /// </summary>
    /// <value>A double value indicating the tracker bar's height</value>
    [Category("Symbology - Postal 4-State")]
    [Description("Gets or sets the tracker bar's height. The unit of measure must be specified to BarcodeUnit property.")]
    [DefaultValue(0.08)]
    public double Postal4StateTrackerBarHeight{
      get{
        return this.settings.PostalLargeBarHeight();
      }
      set{
        // The tracker bar height must be strictly positive: 0.0 throws.
        if (value <= 0.0)
          throw new ArgumentException(ResourceStrings.GetString(-1988577258));

        if (this.settings.PostalLargeBarHeight() != value){
          this.settings.SetPostalLargeBarHeight(value);

          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the tracker bar's width. The unit of measure must be specified to BarcodeUnit property.
    /// </summary>
    /// <value>A double value indicating the tracker bar's width</value>
    [Category("Symbology - Postal 4-State")]
    [Description("Gets or sets the tracker bar's width. The unit of measure must be specified to BarcodeUnit property.")]
    [DefaultValue(0.0208)]
    public double Postal4StateTrackerBarWidth{
      get{
        return this.settings.PostalSpacerWidth();
      }
      set{
        // The tracker bar width must be strictly positive: 0.0 throws.
        if (value <= 0.0)
          throw new ArgumentException(ResourceStrings.GetString(-1988577258));

        if (this.settings.PostalSpacerWidth() != value){
          this.settings.SetPostalSpacerWidth(value);

          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the gap spacing between bars. The unit of measure must be specified to BarcodeUnit property.
    /// </summary>
    /// <value>A double value indicating the gap spacing between bars</value>
    [Category("Symbology - Postal 4-State")]
    [Description("Gets or sets the gap spacing between bars. The unit of measure must be specified to BarcodeUnit property.")]
    [DefaultValue(0.0313)]
    public double Postal4StateBarsSpacing{
      get{
        return this.settings.PostalCharSpacing();
      }
      set{
        if (this.settings.PostalCharSpacing() != value){
          this.settings.SetPostalCharSpacing(value);

          this.outputValid=false;
          Refresh();
        }
      }
    }

    #endregion

    #region "PDF417 properties"

    /// <summary>
    /// Gets or sets the number of rows to use for PDF417 symbology.
    /// </summary>
    /// <value>An int containing the rows number</value>
    /// <remarks>Default value is 0</remarks>
    [Description("Gets or sets the number of rows to use for PDF417 symbology.")]
    [Category("Symbology - PDF417"), DefaultValue(0)]
    public int Pdf417Rows{
      get{
        return this.settings.Pdf417Rows();
      }
      set{
        if (this.settings.Pdf417Rows() != value){
          // The range check sits inside the change test, so assigning the current value never
          // throws. 0 is allowed as a value of its own. Any other row count must be 3 to 90: 2 and
          // 91 throw, while 3 and 90 pass.
          if (value != 0 && (value >90 || value <3))
            throw new System.ArgumentException(ResourceStrings.GetString(-1988577370));
          
          this.settings.SetPdf417Rows(value);

          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the number of columns to use for PDF417 symbology.
    /// </summary>
    /// <value>An int containing the columns number</value>
    /// <remarks>Default value is 0</remarks>
    [Description("Gets or sets the number of columns to use for PDF417 symbology.")]
    [Category("Symbology - PDF417"), DefaultValue(0)]
    public int Pdf417Columns{
      get{
        return this.settings.Pdf417Columns();
      }
      set{
        if (this.settings.Pdf417Columns() != value){
          // Like the rows check, this runs only on a real change. Columns must be 0 to 30
          // inclusive, so -1 and 31 throw.
          if (value > 30 || value < 0)
            throw new System.ArgumentException(ResourceStrings.GetString(-1988577497));

          this.settings.SetPdf417Columns(value);

          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the Error Correction Level to apply for PDF417 symbology.
    /// </summary>
    /// <value>A member of Pdf417ErrorCorrection</value>
    [Description("Gets or sets the Error Correction Level to apply for PDF417 symbology.")]
    [Category("Symbology - PDF417")]
    [TypeConverter(typeof(Pdf417ErrorCorrection))]
    [DefaultValue(Pdf417ErrorCorrection.Level2)]
    public Pdf417ErrorCorrection Pdf417ErrorCorrectionLevel{
      get{
        return this.settings.Pdf417ErrorCorrection();
      }
      set{
        if (this.settings.Pdf417ErrorCorrection() != value){
          this.settings.SetPdf417ErrorCorrection(value);

          this.outputValid=false;
          Refresh();
        }
      }
    }

		/// <summary>
    /// Gets or sets the Compaction Type to apply for PDF417 symbology.
    /// </summary>
    /// <value>A member of Pdf417CompactionType</value>
    [Description("Gets or sets the Compaction Type to apply for PDF417 symbology.")]
    [Category("Symbology - PDF417")]
    [TypeConverter(typeof(Pdf417CompactionType))]
    [DefaultValue(Pdf417CompactionType.Auto)]
		public Pdf417CompactionType Pdf417CompactionType{
			get{
        return this.settings.Pdf417Compaction();
			}
			set{
        if (this.settings.Pdf417Compaction() != value){
          this.settings.SetPdf417Compaction(value);

          this.outputValid=false;
          Refresh();
        }
			}

		}
    
    /// <summary>
    /// Gets or sets whether the right side of PDF417 barcode is truncated (removed)
    /// </summary>
    /// <value>A value indicating indicating whether the right side of PDF417 barcode is truncated</value>
    [Description("Gets or sets whether the right side of PDF417 barcode is truncated (removed).")]
    [Category("Symbology - PDF417"), DefaultValue(false)]
    public bool Pdf417Truncated{
      get{
        return this.settings.Pdf417Truncated();
      }
      set{
        if (this.settings.Pdf417Truncated() != value){
          this.settings.SetPdf417Truncated(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the Segment Index for a Macro PDF417 symbol. Its value must be 0 (zero) up to 99998 and must be less than the value in Pdf417SegmentCount property.
    /// </summary>
    /// <value>An int value indicating the Segment Index</value>
    /// <remarks>Default value is 0</remarks>
    [Category("Symbology - PDF417")]
    [Description("Gets or sets the Segment Index for a Macro PDF417 symbol. Its value must be 0 (zero) up to 99998 and must be less than the value in Pdf417SegmentCount property.")]
    [DefaultValue(0)]
    public int Pdf417SegmentIndex{
      get{
        return this.settings.MacroSegmentIndex();
      }
      set{
        // Both checks run before the change test, so an out-of-range value throws even when it
        // equals the stored index. The index is checked against the count only while the count is
        // above 0. With a count of 5, indexes 0 to 4 pass and 5 throws. With a count of 0, only
        // the range 0 to 99998 applies.
        if (this.settings.MacroSegmentCount() > 0 && value >= this.settings.MacroSegmentCount())
          throw new System.ArgumentException(ResourceStrings.GetString(-1988577567)); 

        if (value < 0 || value > 99998)
          throw new System.ArgumentException(ResourceStrings.GetString(-1988577613)); 

        if (this.settings.MacroSegmentIndex() != value){
          this.settings.SetMacroSegmentIndex(value);

          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the number of Macro PDF417 symbols. Its value must be less than or equal to 99999.
    /// </summary>
    /// <value>An int value indicating the number of Macro PDF417 symbols</value>
    /// <remarks>Default value is 0</remarks>
    [Category("Symbology - PDF417")]
    [Description("Gets or sets the number of Macro PDF417 symbols. Its value must be less than or equal to 99999.")]
    [DefaultValue(0)]
    public int Pdf417SegmentCount{
      get{
        return this.settings.MacroSegmentCount();
      }
      set{
        // A count of 0, the default, switches off the index-against-count check in
        // Pdf417SegmentIndex. This setter does not recheck an index already stored, so when both
        // are assigned, set the count first so that the index setter sees it.
        if (value > 99999)
          throw new System.ArgumentException(ResourceStrings.GetString(-1988577671)); 
        
        if (this.settings.MacroSegmentCount() != value){
          this.settings.SetMacroSegmentCount(value);

          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the File ID of the Macro PDF417 symbol. Its value must be a sequence of codewords (Each codeword value must be a number between 000 and 899) and must be the same for all data segments.
    /// </summary>
    /// <value>A string indicating the File ID of the Macro PDF417 symbol</value>
    [Category("Symbology - PDF417")]
    [Description("Gets or sets the File ID of the Macro PDF417 symbol. Its value must be a sequence of codewords (Each codeword value must be a number between 000 and 899) and must be the same for all data segments.")]
    [DefaultValue("000")]
    public string Pdf417FileId{
      get{
        return this.settings.MacroText();
      }
      set{

        // The File ID is validated before the change test against
        // Pdf417Encoder2.InputValidationPattern. A null value raises ArgumentNullException from
        // Regex.IsMatch rather than the ArgumentException below.
        if (!System.Text.RegularExpressions.Regex.IsMatch(value, Pdf417Encoder2.InputValidationPattern))
          throw new ArgumentException( ResourceStrings.GetString(-1988577853) );

        if (this.settings.MacroText() != value){
          this.settings.SetMacroText(value);

          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the ratio of the height to the overall width of the PDF417 symbol. Its value must be 0 (zero) up to 1 (one).
    /// </summary>
    /// <value>A double value indicating the height to the overall width of the PDF417 symbol</value>
    /// <remarks>Default value is 0</remarks>
    [Category("Symbology - PDF417")]
    [Description("Gets or sets the ratio of the height to the overall width of the PDF417 symbol. Its value must be 0 (zero) up to 1 (one).")]
    [DefaultValue(0)]
    public double Pdf417AspectRatio{
      get{
        return this.settings.Pdf417AspectRatio();
      }
      set{

        // Both ends are inclusive: 0 and 1 are accepted, while -0.1 and 1.01 throw.
        if (value < 0 || value >1)
          throw new System.ArgumentException(ResourceStrings.GetString(-1988577930)); 

        if (this.settings.Pdf417AspectRatio() != value){
          this.settings.SetPdf417AspectRatio(value);

          this.outputValid=false;
          Refresh();
        }
      }
    }

    #endregion

    #region "MicroPDF417 properties"

    /// <summary>
    /// Gets or sets the MicroPDF417 version (a predefined combinations of numbers of columns and rows) to be generated.
    /// </summary>
    /// <value>A member of MicroPdf417Version</value>
    [Description("Gets or sets the MicroPDF417 version (a predefined combinations of numbers of columns and rows) to be generated.")]
    [Category("Symbology - PDF417")]
    [TypeConverter(typeof(MicroPdf417Version))]
    [DefaultValue(MicroPdf417Version.Auto)]
    public MicroPdf417Version MicroPdf417Version{
      get{
        return this.settings.MicroPdf417SymbolVersion();
      }
      set{
        if (this.settings.MicroPdf417SymbolVersion() != value){
          this.settings.SetMicroPdf417SymbolVersion(value);
        	
          this.outputValid=false;
          Refresh();
        }
      }
    }
    #endregion

    #region "QR Code & Micro QR Code properties"

    /// <summary>
    /// Gets or sets the Micro QR Code Version to use on that symbology.
    /// </summary>
    /// <value>A member of the MicroQRCodeVersion</value>
    [Category("Symbology - QR Code")]
    [Description("Gets or sets the Micro QR Code Version to use on that symbology.")]
    [TypeConverter(typeof(MicroQRCodeVersion))]
    [DefaultValue(MicroQRCodeVersion.Auto)]
    public MicroQRCodeVersion MicroQRCodeVersion{
      get{
        return this.settings.MicroQRCodeSymbolVersion();
      }
      set{
        if (this.settings.MicroQRCodeSymbolVersion() != value){
          this.settings.SetMicroQRCodeSymbolVersion(value);
          this.outputValid=false;
          Refresh();
        }
      }
    }

    #endregion
    
    #region "MaxiCode properties"

    /// <summary>
    /// Gets or sets the MaxiCode mode.
    /// </summary>
    /// <value>A member of the MaxiCodeModes</value>
    /// <remarks>Default value is MaxiCodeModes.Mode4</remarks>
    [Category("Symbology - MaxiCode")]
    [Description("Gets or sets the MaxiCode mode.")]
    [TypeConverter(typeof(MaxiCodeModes))]
    [DefaultValue(MaxiCodeModes.Mode4)]
    public MaxiCodeModes MaxiCodeMode{
      get{
        return this.settings.MaxiCodeMode();
      }
      set{
        if (this.settings.MaxiCodeMode() != value){
          this.settings.SetMaxiCodeMode(value);
        	
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets whether tilde character should be processed when MaxiCode code is being generated.
    /// </summary>
    /// <value>A value indicating indicating whether tilde character should be processed when MaxiCode code is being generated</value>
    /// <remarks>Default value is false</remarks>
    [Category("Symbology - MaxiCode")]
    [Description("Gets or sets whether tilde character should be processed when MaxiCode code is being generated.")]
    [DefaultValue(false)]
    public bool MaxiCodeProcessTilde{
      get{
        return this.settings.MaxiCodeProcessTilde(); 
      }
      set{
        if (this.settings.MaxiCodeProcessTilde() != value){
          this.settings.SetMaxiCodeProcessTilde(value);
        
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the Symbol Index for a Structured Appended MaxiCode. Its value must be 1 up to 8 and must be less than the value in MaxiCodeSymbolCount property.
    /// </summary>
    /// <value>An int value indicating the Symbol Index for a Structured Appended MaxiCode</value>
    /// <remarks>Default value is 1</remarks>
    [Category("Symbology - MaxiCode")]
    [Description("Gets or sets the Symbol Index for a Structured Appended MaxiCode. Its value must be 1 up to 8 and must be less than the value in MaxiCodeSymbolCount property.")]
    [DefaultValue(1)]
    public int MaxiCodeSymbolIndex{
         
      get{
        return this.settings.MaxiCodeColumns();
      }
      set{
        if (this.settings.MaxiCodeColumns() != value){
          this.settings.SetMaxiCodeColumns(value);
        
          this.outputValid=false;
          Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the number of MaxiCode symbols in a Structured Appended format. Its value must be less than or equal to 8.
    /// </summary>
    /// <value>An int value indicating the Structured Appended MaxiCode symbols number</value>
    /// <remarks>Default value is 1</remarks>
    [Category("Symbology - MaxiCode")]
    [Description("Gets or sets the number of MaxiCode symbols in a Structured Appended format. Its value must be less than or equal to 8.")]
    [DefaultValue(1)]
    public int MaxiCodeSymbolCount{
      get{
        return this.settings.MaxiCodeRows();    
      }
      set{
        if (this.settings.MaxiCodeRows() != value){
          this.settings.SetMaxiCodeRows(value);
        
          this.outputValid=false;
          Refresh();
        }
      }
    }

    #endregion
	}//end BarcodeProfessional class
}//end Namespace
