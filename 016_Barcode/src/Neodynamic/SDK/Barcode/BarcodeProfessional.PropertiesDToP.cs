/*
 * Barcode settings from DisplayStartStopChar through Pdf417Truncated, exposed as properties that
 * forward to the engine object's matching Get and Set methods, so the engine holds the state and
 * these accessors mostly only check values before writing. Monochrome is the exception: it keeps
 * its value in the compressionBilevel field of this class and never reaches the engine. Every
 * rejected value throws ArgumentException with a localized message before the engine call, so a
 * failed set leaves the stored value unchanged. Some properties share one engine value, so setting
 * one changes what another returns.
 */
using System;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;
using System.Xml.XPath;

namespace Neodynamic.SDK.Barcode
{
	public partial class BarcodeProfessional : ISerializable, IXmlSerializable, IDisposable, ICloneable
	{
		public bool DisplayStartStopChar
		{
			get
			{
				return this.engine.GetDisplayStartStopChar();
			}
			set
			{
				this.engine.SetDisplayStartStopChar(value);
			}
		}
		public bool Extended
		{
			get
			{
				return this.engine.GetCode39FullAsciiMode();
			}
			set
			{
				this.engine.SetCode39FullAsciiMode(value);
			}
		}
		public bool GuardBar
		{
			get
			{
				return this.engine.GetExtendedGuardBars();
			}
			set
			{
				this.engine.SetExtendedGuardBars(value);
			}
		}
		public double GuardBarHeight
		{
			get
			{
				return this.engine.GetGuardBarHeight();
			}
			set
			{
				this.engine.SetGuardBarHeight(value);
			}
		}
		public double Height
		{
			get
			{
				return this.engine.GetHeight();
			}
			set
			{
				// Written as a negated comparison so that zero, negatives and NaN all fail the
				// check; for example 0.5 passes, while 0 and -1 throw.
				if (!(value > 0.0))
				{
					throw new System.ArgumentException(LocalizedText.bqj(-1709347179));
				}
				this.engine.SetHeight(value);
			}
		}
		public bool Monochrome
		{
			get
			{
				// Held locally rather than in the engine, so it is the only setting in this group
				// that the engine's own accessors do not see.
				return this.compressionBilevel;
			}
			set
			{
				this.compressionBilevel = value;
			}
		}
		public MsiChecksum MsiChecksum
		{
			get
			{
				return this.engine.GetMsiChecksum();
			}
			set
			{
				this.engine.SetMsiChecksum(value);
			}
		}
		public double PharmacodeBarsSpacing
		{
			get
			{
				return this.engine.GetPharmacodeGapWidth();
			}
			set
			{
				// Same negated check as Height: any value that is not strictly positive, NaN
				// included, is rejected.
				if (!(value > 0.0))
				{
					throw new System.ArgumentException(LocalizedText.bqj(-1709347179));
				}
				this.engine.SetPharmacodeGapWidth(value);
			}
		}
		public double PharmacodeThickBarWidth
		{
			get
			{
				return this.engine.GetPharmacodeWideBarWidth();
			}
			set
			{
				if (!(value > 0.0))
				{
					throw new System.ArgumentException(LocalizedText.bqj(-1709347179));
				}
				this.engine.SetPharmacodeWideBarWidth(value);
			}
		}
		public double PharmacodeThinBarWidth
		{
			get
			{
				return this.engine.GetPharmacodeNarrowBarWidth();
			}
			set
			{
				if (!(value > 0.0))
				{
					throw new System.ArgumentException(LocalizedText.bqj(-1709347179));
				}
				this.engine.SetPharmacodeNarrowBarWidth(value);
			}
		}
		public double PlanetHeightShortBar
		{
			get
			{
				// Shares the engine's short bar height with PostnetHeightShortBar, so setting
				// either one changes both getters.
				return this.engine.GetShortBarHeight();
			}
			set
			{
				if (!(value > 0.0))
				{
					throw new System.ArgumentException(LocalizedText.bqj(-1709347179));
				}
				this.engine.SetShortBarHeight(value);
			}
		}
		public double PlanetHeightTallBar
		{
			get
			{
				return this.engine.GetTallBarHeight();
			}
			set
			{
				if (!(value > 0.0))
				{
					throw new System.ArgumentException(LocalizedText.bqj(-1709347179));
				}
				this.engine.SetTallBarHeight(value);
			}
		}
		public double PostnetHeightShortBar
		{
			get
			{
				return this.engine.GetShortBarHeight();
			}
			set
			{
				if (!(value > 0.0))
				{
					throw new System.ArgumentException(LocalizedText.bqj(-1709347179));
				}
				this.engine.SetShortBarHeight(value);
			}
		}
		public Supplement EanUpcSupplement
		{
			get
			{
				return this.engine.GetSupplement();
			}
			set
			{
				this.engine.SetSupplement(value);
			}
		}

		public string EanUpcSupplementCode
		{
			get
			{
				return this.engine.GetSupplementCode();
			}
			set
			{
				// Null is tested first so that Regex.IsMatch is never called with null; a value
				// the pattern accepts is passed through TruncateSupplementText before it is
				// stored.
				if (value != null && System.Text.RegularExpressions.Regex.IsMatch(value, LocalizedText.bqj(-1709367399)))
				{
					this.engine.SetSupplementCode(this.TruncateSupplementText(value));
					return;
				}
				// Null, and an empty string the pattern does not accept, fall back to a fixed
				// localized default, which is also truncated before storing; any other
				// non-matching text throws.
				if (string.IsNullOrEmpty(value))
				{
					this.engine.SetSupplementCode(this.TruncateSupplementText(LocalizedText.bqj(-1709364662)));
					return;
				}
				throw new System.ArgumentException(LocalizedText.bqj(-1709350552));
			}
		}
		public double EanUpcSupplementSeparation
		{
			get
			{
				return this.engine.GetSupplementSeparation();
			}
			set
			{
				this.engine.SetSupplementSeparation(value);
			}
		}
		public double EanUpcSupplementTopMargin
		{
			get
			{
				return this.engine.GetSupplementTopMargin();
			}
			set
			{
				this.engine.SetSupplementTopMargin(value);
			}
		}
		public bool HibcFormatHumanReadableText
		{
			get
			{
				return this.engine.GetHibcHumanReadable();
			}
			set
			{
				this.engine.SetHibcHumanReadable(value);
			}
		}
		public string HumanReadableText
		{
			get
			{
				return this.engine.GetNoticeText();
			}
			set
			{
				this.engine.SetNoticeText(value);
			}
		}
		public Isbt128DataStructure Isbt128DataStructure
		{
			get
			{
				return this.engine.GetIsbt128DataStructure();
			}
			set
			{
				this.engine.SetIsbt128DataStructure(value);
			}
		}
		public MaxiCodeModes MaxiCodeMode
		{
			get
			{
				return this.engine.GetMaxiCodeMode();
			}
			set
			{
				this.engine.SetMaxiCodeMode(value);
			}
		}
		public bool MaxiCodeProcessTilde
		{
			get
			{
				return this.engine.GetProcessTilde();
			}
			set
			{
				this.engine.SetProcessTilde(value);
			}
		}
		public bool MaxiCodeDrawPixelBasedSymbol
		{
			get
			{
				// Reads the engine's structured-append flag, whatever the property name suggests.
				return this.engine.GetMaxiCodeStructuredAppend();
			}
			set
			{
				this.engine.SetMaxiCodeStructuredAppend(value);
			}
		}
		public int MaxiCodeSymbolIndex
		{
			get
			{
				return this.engine.GetMaxiCodeSymbolIndex();
			}
			set
			{
				this.engine.SetMaxiCodeSymbolIndex(value);
			}
		}
		public int MaxiCodeSymbolCount
		{
			get
			{
				return this.engine.GetMaxiCodeSymbolCount();
			}
			set
			{
				this.engine.SetMaxiCodeSymbolCount(value);
			}
		}
		public MicroPdf417Version MicroPdf417Version
		{
			get
			{
				return this.engine.GetMicroPdf417Version();
			}
			set
			{
				this.engine.SetMicroPdf417Version(value);
			}
		}
		public MicroQRCodeVersion MicroQRCodeVersion
		{
			get
			{
				return this.engine.GetMicroQRCodeVersion();
			}
			set
			{
				this.engine.SetMicroQRCodeVersion(value);
			}
		}
		public double Pdf417AspectRatio
		{
			get
			{
				// Stored through the engine's error-correction ratio accessors; the setter accepts
				// the closed range 0 to 1, both ends included.
				return this.engine.GetPdf417ErrorCorrectionRatio();
			}
			set
			{
				if (value < 0.0 || value > 1.0)
				{
					throw new System.ArgumentException(LocalizedText.bqj(-1709350597));
				}
				this.engine.SetPdf417ErrorCorrectionRatio(value);
			}
		}
		public int Pdf417Columns
		{
			get
			{
				return this.engine.GetPdf417Columns();
			}
			set
			{
				// Accepted range is 0 to 30 inclusive; for example 31 and -1 throw.
				if (value > 30 || value < 0)
				{
					throw new System.ArgumentException(LocalizedText.bqj(-1709350406));
				}
				this.engine.SetPdf417Columns(value);
			}
		}
		public Pdf417CompactionType Pdf417CompactionType
		{
			get
			{
				return this.engine.GetPdf417CompactionType();
			}
			set
			{
				this.engine.SetPdf417CompactionType(value);
			}
		}
		public Pdf417ErrorCorrection Pdf417ErrorCorrectionLevel
		{
			get
			{
				return this.engine.GetPdf417ErrorCorrection();
			}
			set
			{
				this.engine.SetPdf417ErrorCorrection(value);
			}
		}
		public string Pdf417FileId
		{
			get
			{
				return this.engine.GetPdf417SegmentData();
			}
			set
			{
				// The value goes straight to Regex.IsMatch with no null check, so null raises that
				// method's ArgumentNullException instead of the localized ArgumentException.
				if (!System.Text.RegularExpressions.Regex.IsMatch(value, Pdf417Barcode.ValidationPattern))
				{
					throw new System.ArgumentException(LocalizedText.bqj(-1709350472));
				}
				this.engine.SetPdf417SegmentData(value);
			}
		}
		public int Pdf417Rows
		{
			get
			{
				return this.engine.GetPdf417Rows();
			}
			set
			{
				// Accepts 0, or any count from 3 to 90 inclusive; for example 2 and 91 throw while
				// 0 and 3 are stored.
				if (value == 0 || (value <= 90 && value >= 3))
				{
					this.engine.SetPdf417Rows(value);
					return;
				}
				throw new System.ArgumentException(LocalizedText.bqj(-1709350901));
			}
		}
		public int Pdf417SegmentCount
		{
			get
			{
				// Backed by the engine's file id accessors, not its segment accessors.
				return this.engine.GetPdf417FileId();
			}
			set
			{
				// Only the upper bound is checked here, so any value up to 99999 is passed to the
				// engine.
				if (value > 99999)
				{
					throw new System.ArgumentException(LocalizedText.bqj(-1709350772));
				}
				this.engine.SetPdf417FileId(value);
			}
		}
		public int Pdf417SegmentIndex
		{
			get
			{
				return this.engine.GetPdf417SegmentIndex();
			}
			set
			{
				// Checked against the current Pdf417SegmentCount, so set the count before the
				// index: with a count of 5, an index of 5 throws and 4 is stored. When the count
				// is 0 or less this check is skipped.
				if (this.Pdf417SegmentCount > 0 && value >= this.Pdf417SegmentCount)
				{
					throw new System.ArgumentException(LocalizedText.bqj(-1709350094));
				}
				// Independent of the count, the index must lie between 0 and 99998 inclusive. An
				// index already stored is not checked again if the count is later lowered.
				if (value < 0 || value > 99998)
				{
					throw new System.ArgumentException(LocalizedText.bqj(-1709349920));
				}
				this.engine.SetPdf417SegmentIndex(value);
			}
		}
		public bool Pdf417Truncated
		{
			get
			{
				// Maps to the engine's simple-layout flag.
				return this.engine.GetPdf417SimpleLayout();
			}
			set
			{
				this.engine.SetPdf417SimpleLayout(value);
			}
		}
	}
}
