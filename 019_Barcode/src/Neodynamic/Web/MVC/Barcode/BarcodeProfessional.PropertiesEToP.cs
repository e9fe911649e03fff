using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Text.RegularExpressions;

namespace Neodynamic.Web.MVC.Barcode
{
	public partial class BarcodeProfessional : IDisposable, ICloneable
	{

		/// <summary>
		/// Specifies the supplement data for UPC/EAN barcodes
		/// </summary>
		public string EanUpcSupplementCode
		{
			// This returns the processed supplement text held by the engine, which can differ from
			// the string that was assigned.
			get
			{
				return engine.GetSizeDefault();
			}
			set
			{
				// Null skips the pattern test through short-circuit evaluation and falls to the
				// empty branch. A non-empty value must match the pattern, and either way it is
				// passed through GetSupplementText before storing.
				if (value != null && System.Text.RegularExpressions.Regex.IsMatch(value, EmbeddedResourceStrings.GetString(821048158)))
				{
					engine.SetSizeDefault(GetSupplementText(value));
				}
				else if (String.IsNullOrEmpty(value))
				{
					// Null and empty both store the supplement text built from the fixed lookup
					// string, so the getter never returns what was assigned here.
					engine.SetSizeDefault(GetSupplementText(EmbeddedResourceStrings.GetString(821036732)));
				}
				else
				{
					// Any non-empty text that fails the pattern is rejected, and the stored
					// supplement stays unchanged.
					throw new ArgumentException(EmbeddedResourceStrings.GetString(821065003));
				}
			}
		}

		/// <summary>
		/// Sets the separation between the EAN or UPC barcode and the supplemental barcode.
		/// </summary>
		public double EanUpcSupplementSeparation
		{
			get
			{
				return engine.GetQuietZoneSide();
			}
			set
			{
				// Any double is passed on unchecked, including zero and negative values.
				engine.SetQuietZoneSide(value);
			}
		}

		/// <summary>
		/// Sets the offset between the top of the EAN or UPC barcode and the bottom of the supplemental barcode.
		/// </summary>
		public double EanUpcSupplementTopMargin
		{
			get
			{
				return engine.GetQuietZoneBottom();
			}
			set
			{
				// Any double is passed on unchecked, including zero and negative values.
				engine.SetQuietZoneBottom(value);
			}
		}

		/// <summary>
		/// Specifies whether the Code 128, Code 11, Code 39, Code 93 or MSI Plessy barcodes are encoded using all 128 different ASCII characters or following the barcode specifications.
		/// </summary>
		public bool Extended
		{
			get
			{
				return engine.GetUseExtendedMode();
			}
			set
			{
				engine.SetUseExtendedMode(value);
			}
		}

		/// <summary>
		/// Specifies whether or not to show the guard bars for EAN-8/EAN-13/UPC-A/UPC-E barcodes.
		/// </summary>
		public bool GuardBar
		{
			get
			{
				return engine.GetCenterText();
			}
			set
			{
				engine.SetCenterText(value);
			}
		}

		/// <summary>
		/// Sets the height of the guard bar for EAN-8/EAN-13/UPC-A/UPC-E barcodes
		/// </summary>
		public double GuardBarHeight
		{
			get
			{
				return engine.GetTextGap();
			}
			set
			{
				// Any double is passed on unchecked, unlike Height, which rejects values that are
				// not positive.
				engine.SetTextGap(value);
			}
		}

		/// <summary>
		/// Gets or sets the height of the barcode.
		/// </summary>
		public double Height
		{
			get
			{
				return engine.GetTopMargin();
			}
			set
			{
				// Only strictly positive heights are stored. Zero or a negative value throws and
				// leaves the previous height in place.
				if (value > 0)
				{
					engine.SetTopMargin(value);
				}
				else
				{
					throw new ArgumentException(EmbeddedResourceStrings.GetString(821065212));
				}
			}
		}

		/// <summary>
		/// Specifies if the HIBCPAS-38 human readable text includes parenthesis i.e. (A12345) or just the text A12345.
		/// </summary>
		public bool HibcFormatHumanReadableText
		{
			get
			{
				return engine.GetShowHumanText();
			}
			set
			{
				engine.SetShowHumanText(value);
			}
		}

		/// <summary>
		/// Gets or sets the human readable text aligned with the barcode.
		/// </summary>
		public string HumanReadableText
		{
			get
			{
				return engine.GetTagLabel();
			}
			set
			{
				// The text goes to the engine as given, and null is not handled here.
				engine.SetTagLabel(value);
			}
		}

		/// <summary>
		///  Sets the main function used by ISBT128 (Container data structure) or Structured Append (QR Codes and PDF417-Truncated)
		/// </summary>
		public Isbt128DataStructure Isbt128DataStructure
		{
			get
			{
				return engine.GetIsbt128Structure();
			}
			set
			{
				engine.SetIsbt128Structure(value);
			}
		}

		/// <summary>
		/// Sets the mode that MaxiCode will encode its data
		/// </summary>
		public MaxiCodeModes MaxiCodeMode
		{
			get
			{
				return engine.GetMaxiCodeModes();
			}
			set
			{
				engine.SetMaxiCodeModes(value);
			}
		}

		/// <summary>
		/// Sets whether or not to process the tilde character (~).
		/// </summary>
		public bool MaxiCodeProcessTilde
		{
			get
			{
				return engine.GetMaxiCodeSecure();
			}
			set
			{
				engine.SetMaxiCodeSecure(value);
			}
		}

		/// <summary>
		/// Sets the symbol structure index of the barcode. This permits linking multiple MaxiCode barcodes together as a unit.
		/// </summary>
		public int MaxiCodeSymbolIndex
		{
			get
			{
				return engine.GetMaxiCodeRows();
			}
			set
			{
				// The index is passed on without checking it against MaxiCodeSymbolCount, so the
				// order of assignment does not matter here.
				engine.SetMaxiCodeRows(value);
			}
		}

		/// <summary>
		/// Sets the maximum number of MaxiCode barcodes linked together as a unit.
		/// </summary>
		public int MaxiCodeSymbolCount
		{
			get
			{
				return engine.GetMaxiCodeCols();
			}
			set
			{
				// The count is stored without a range check.
				engine.SetMaxiCodeCols(value);
			}
		}

		/// <summary>
		/// Gets or sets the micro pdf417 version
		/// </summary>
		public MicroPdf417Version MicroPdf417Version
		{
			get
			{
				return engine.GetMicroPdfVersion();
			}
			set
			{
				engine.SetMicroPdfVersion(value);
			}
		}

		/// <summary>
		/// Gets or sets the Micro QR Code mode this format will use
		/// </summary>
		public MicroQRCodeVersion MicroQRCodeVersion
		{
			get
			{
				return engine.GetMicroQrVersion();
			}
			set
			{
				engine.SetMicroQrVersion(value);
			}
		}

		/// <summary>
		/// Specifies whether bars are filled with other colors or patterns when the Color property is specified
		/// </summary>
		public bool Monochrome
		{
			get
			{
				// Monochrome is kept in a field of this class rather than in the engine, so it is
				// not forwarded by this property.
				return _monochrome;
			}
			set
			{
				_monochrome = value;
			}
		}

		/// <summary>
		/// Gets or sets the MSI checksum calculation and whether or not the checksum character is included within the HumanReadableText if visible.
		/// </summary>
		public MsiChecksum MsiChecksum
		{
			get
			{
				return engine.GetMsiChecksum();
			}
			set
			{
				engine.SetMsiChecksum(value);
			}
		}

        /// <summary>
        /// Gets or sets the PDF417 aspect ratio
        /// </summary>
        public double Pdf417AspectRatio
        {
            get
            {
                return engine.GetMicroPdfWidth();
            }
            set
            {
                // The test is written as a negated out-of-range check, so 0.0 and 1.0 themselves
                // are accepted.
                if (!(value < 0.0 || value > 1.0))
                {
                    engine.SetMicroPdfWidth(value);
                }
                else
                {
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821065062));
                }

            }
        }


        /// <summary>
        /// Specifies the number of series of codewords to be encoded on any given row of the symbol
        /// </summary>
        public int Pdf417Columns
        {
            get
            {
                return engine.GetPdfColumns();
            }
            set
            {
                // Both ends are inclusive, so 0 and 30 are accepted while 31 or -1 throw.
                if (value <= 30 && value >= 0)
                {
                    engine.SetPdfColumns(value);
                }
                else
                {
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821064857));
                }
            }
        }

        /// <summary>
        /// Gets or sets the compaction method that will be used to encode data.
        /// </summary>
        public Pdf417CompactionType Pdf417CompactionType
        {
            get
            {
                return engine.GetPdfCompaction();
            }
            set
            {
                engine.SetPdfCompaction(value);
            }
        }

        /// <summary>
        /// Gets or sets the error correction ratio 
        /// </summary>
        public Pdf417ErrorCorrection Pdf417ErrorCorrectionLevel
        {
            get
            {
                return engine.GetPdfErrorCorrection();
            }
            set
            {
                engine.SetPdfErrorCorrection(value);
            }

        }

        /// <summary>
        /// Gets/sets the file ID
        /// </summary>
        public string Pdf417FileId
        {
            get
            {
                return engine.GetAztecHeaderLabel();
            }
            set
            {
                // A null value makes Regex.IsMatch throw ArgumentNullException before the
                // ArgumentException below is reached.
                if (Regex.IsMatch(value, Pdf417Encoder.MacroFileIdPattern))
                {
                    engine.SetAztecHeaderLabel(value);
                }
                else
                {
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821064923));
                }
            }
        }

        /// <summary>
        /// Gets/sets the number of rows in the symbol.
        /// </summary>
        public int Pdf417Rows
        {
            get
            {
                return engine.GetPdfRows();
            }
            set
            {
                // Zero is accepted on its own, apart from the 3 to 90 range. Values 1 and 2,
                // negatives and anything above 90 throw.
                if (value == 0 || (value <= 90 && value >= 3))
                {
                    engine.SetPdfRows(value);
                }
                else
                {
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821065622));
                }
            }
        }


        /// <summary>
        /// Sets the maximum number of segments the entire symbol will be split up into. 
        /// </summary>
        public int Pdf417SegmentCount
        {
            get
            {
                return engine.GetMicroPdfRows();
            }
            set
            {

                // The upper limit of 99999 pairs with the index ceiling of 99998, so an index can
                // stay below the largest count.
                if (value <= 99999)
                {
                    engine.SetMicroPdfRows(value);
                }
                else
                {
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821065495));
                }

            }
        }

        /// <summary>
        /// Sets the index of the segments where the current barcode is the index-th segment of the Pdf417SegmentCount segments. 
        /// </summary>
        public int Pdf417SegmentIndex
        {
            get
            {
                return engine.GetMicroPdfColumns();
            }
            set
            {
                // The index is checked against the current Pdf417SegmentCount, so set the count
                // first. With a count of 5, indexes 0 to 4 are accepted and 5 throws. With a count
                // of 0 only the 0 to 99998 range applies. A later change to the count does not
                // recheck an index already stored.
                if (Pdf417SegmentCount > 0 && value >= Pdf417SegmentCount)
                {
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821065553));

                }
                else if (value >= 0 && value <= 99998)
                {
                    engine.SetMicroPdfColumns(value);
                }
                else
                {
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821065379));
                }
            }
        }

        /// <summary>
        /// Sets whether or not to produce a truncated barcode.
        /// </summary>
        public bool Pdf417Truncated
        {
            get
            {
                return engine.GetPdfSegmented();
            }
            set
            {
                engine.SetPdfSegmented(value);
            }
        }


        /// <summary>
        /// Gets or sets the separation of the pharmacode bars
        /// </summary>
        public double PharmacodeBarsSpacing
        {
            get
            {
                return engine.GetPharmacodeMiddle();
            }
            set
            {
                // Spacing must be strictly positive, and zero throws. Several setters share this
                // message id, so the message does not tell which property failed.
                if (value > 0)
                {
                    engine.SetPharmacodeMiddle(value);
                }
                else
                {
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821065212));
                }
            }
        }

        /// <summary>
        /// Sets the thick bar width of the pharmacode. 
        /// </summary>
        public double PharmacodeThickBarWidth
        {
            get
            {
                return engine.GetPharmacodeTop();
            }
            set
            {
                // Thick bar width must be strictly positive. This check does not compare it with
                // the thin bar width.
                if (value > 0)
                {
                    engine.SetPharmacodeTop(value);
                }
                else
                {
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821065212));
                }
            }
        }

        /// <summary>
        /// Sets the thin bar width of the pharmacode. 
        /// </summary>
        public double PharmacodeThinBarWidth
        {
            get
            {
                return engine.GetPharmacodeBottom();
            }
            set
            {
                // Thin bar width must be strictly positive. This check does not compare it with
                // the thick bar width.
                if (value > 0)
                {
                    engine.SetPharmacodeBottom(value);
                }
                else
                {
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821065212));
                }
            }
        }

        /// <summary>
        /// Sets the height of the short bar for the Planet barcode.
        /// </summary>
        public double PlanetHeightShortBar
        {
            get
            {
                return engine.GetBarSpacing();
            }
            set
            {
                if (value > 0.0)
                {
                    engine.SetBarSpacing(value);
                }
                else
                {
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821065212));
                }
            }
        }

        /// <summary>
        /// Sets the height of the tall bar for the Planet barcode.
        /// </summary>
        public double PlanetHeightTallBar
        {
            // This shares its stored value with PostnetHeightTallBar.
            get
            {
                return engine.GetBottomMargin();
            }
            set
            {
                if (value > 0.0)
                {
                    engine.SetBottomMargin(value);
                }
                else
                {
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821065212));
                }
            }
        }

        /// <summary>
        /// Sets the height of the short bar for the Postnet barcode.
        /// </summary>
        public double PostnetHeightShortBar
        {
            // This shares its stored value with PlanetHeightShortBar.
            get
            {
                // Postnet and Planet short bars read and write the same engine value, so setting
                // either one changes what both getters return.
                return engine.GetBarSpacing();
            }
            set
            {
                if (value > 0.0)
                {
                    engine.SetBarSpacing(value);
                }
                else
                {
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821065212));
                }
            }
        }

        /// <summary>
        /// Sets the height of the tall bar for the Postnet barcode.
        /// </summary>
        public double PostnetHeightTallBar
        {
            get
            {
                // Postnet and Planet tall bars share one engine value, so the last one assigned
                // applies to both.
                return engine.GetBottomMargin();
            }
            set
            {
                if (value > 0.0)
                {
                    engine.SetBottomMargin(value);
                }
                else
                {
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821065212));
                }
            }
        }

        /// <summary>
        /// Gets or sets the height of the bars for USPS Intelligent Mail Barcode subset known as USPS 4-State Customer Barcode (PostBar) or RM4SCC.
        /// </summary>
        public double Postal4StateTrackerBarHeight
        {
            get
            {
                return engine.GetPostalFontSize();
            }
            set
            {
                // Bar height must be strictly positive, and zero or a negative value throws.
                if (value > 0.0)
                {
                    engine.SetPostalFontSize(value);
                }
                else
                {
                    throw new ArgumentException(EmbeddedResourceStrings.GetString(821065212));
                }
            }

        }
    }
}
