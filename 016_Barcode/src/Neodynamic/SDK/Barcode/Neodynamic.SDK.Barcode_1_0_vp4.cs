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
				return this.engine.zj();
			}
			set
			{
				this.engine.zk(value);
			}
		}
		public bool Extended
		{
			get
			{
				return this.engine.zr();
			}
			set
			{
				this.engine.zs(value);
			}
		}
		public bool GuardBar
		{
			get
			{
				return this.engine.yr();
			}
			set
			{
				this.engine.ys(value);
			}
		}
		public double GuardBarHeight
		{
			get
			{
				return this.engine.yt();
			}
			set
			{
				this.engine.yu(value);
			}
		}
		public double Height
		{
			get
			{
				return this.engine.yl();
			}
			set
			{
				// Rejects zero, negatives and NaN, since NaN > 0.0 is false. The same check guards
				// every bar size below.
				if (!(value > 0.0))
				{
					throw new System.ArgumentException(LocalizedText.bqj(-1709347179));
				}
				this.engine.ym(value);
			}
		}
		public bool Monochrome
		{
			get
			{
				// Kept in this class, not in the engine, unlike the other settings here.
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
				return this.engine.wl();
			}
			set
			{
				this.engine.wm(value);
			}
		}
		public double PharmacodeBarsSpacing
		{
			get
			{
				return this.engine.acb();
			}
			set
			{
				if (!(value > 0.0))
				{
					throw new System.ArgumentException(LocalizedText.bqj(-1709347179));
				}
				this.engine.acc(value);
			}
		}
		public double PharmacodeThickBarWidth
		{
			get
			{
				return this.engine.abz();
			}
			set
			{
				if (!(value > 0.0))
				{
					throw new System.ArgumentException(LocalizedText.bqj(-1709347179));
				}
				this.engine.aca(value);
			}
		}
		public double PharmacodeThinBarWidth
		{
			get
			{
				return this.engine.abx();
			}
			set
			{
				if (!(value > 0.0))
				{
					throw new System.ArgumentException(LocalizedText.bqj(-1709347179));
				}
				this.engine.aby(value);
			}
		}
		/// <summary>
		/// Planet and Postnet short bars read and write the same engine value, so setting either
		/// one changes both.
		/// </summary>
		public double PlanetHeightShortBar
		{
			get
			{
				return this.engine.yp();
			}
			set
			{
				if (!(value > 0.0))
				{
					throw new System.ArgumentException(LocalizedText.bqj(-1709347179));
				}
				this.engine.yq(value);
			}
		}
		public double PlanetHeightTallBar
		{
			get
			{
				return this.engine.yn();
			}
			set
			{
				if (!(value > 0.0))
				{
					throw new System.ArgumentException(LocalizedText.bqj(-1709347179));
				}
				this.engine.yo(value);
			}
		}
		public double PostnetHeightShortBar
		{
			get
			{
				return this.engine.yp();
			}
			set
			{
				if (!(value > 0.0))
				{
					throw new System.ArgumentException(LocalizedText.bqj(-1709347179));
				}
				this.engine.yq(value);
			}
		}
		public Supplement EanUpcSupplement
		{
			get
			{
				return this.engine.aaf();
			}
			set
			{
				this.engine.aag(value);
			}
		}

		public string EanUpcSupplementCode
		{
			get
			{
				return this.engine.aal();
			}
			set
			{
				// The null test has to come first because Regex.IsMatch throws on a null input.
				// Matching codes are truncated before they reach the engine.
				if (value != null && System.Text.RegularExpressions.Regex.IsMatch(value, LocalizedText.bqj(-1709367399)))
				{
					this.engine.aam(BarcodeProfessional.TruncateSupplementText(value));
					return;
				}
				// Null or empty input is replaced by a fixed default, not cleared. Any other
				// non-matching text throws.
				if (string.IsNullOrEmpty(value))
				{
					this.engine.aam(BarcodeProfessional.TruncateSupplementText(LocalizedText.bqj(-1709364662)));
					return;
				}
				throw new System.ArgumentException(LocalizedText.bqj(-1709350552));
			}
		}
		public double EanUpcSupplementSeparation
		{
			get
			{
				return this.engine.aaj();
			}
			set
			{
				this.engine.aak(value);
			}
		}
		public double EanUpcSupplementTopMargin
		{
			get
			{
				return this.engine.aah();
			}
			set
			{
				this.engine.aai(value);
			}
		}
		public bool HibcFormatHumanReadableText
		{
			get
			{
				return this.engine.acv();
			}
			set
			{
				this.engine.acw(value);
			}
		}
		public string HumanReadableText
		{
			get
			{
				return this.engine.adm();
			}
			set
			{
				this.engine.adn(value);
			}
		}
		public Isbt128DataStructure Isbt128DataStructure
		{
			get
			{
				return this.engine.act();
			}
			set
			{
				this.engine.acu(value);
			}
		}
		public MaxiCodeModes MaxiCodeMode
		{
			get
			{
				return this.engine.adq();
			}
			set
			{
				this.engine.adr(value);
			}
		}
		public bool MaxiCodeProcessTilde
		{
			get
			{
				return this.engine.ads();
			}
			set
			{
				this.engine.adt(value);
			}
		}
		public bool MaxiCodeDrawPixelBasedSymbol
		{
			get
			{
				return this.engine.agi();
			}
			set
			{
				this.engine.agj(value);
			}
		}
		public int MaxiCodeSymbolIndex
		{
			get
			{
				return this.engine.adu();
			}
			set
			{
				this.engine.adv(value);
			}
		}
		public int MaxiCodeSymbolCount
		{
			get
			{
				return this.engine.adw();
			}
			set
			{
				this.engine.adx(value);
			}
		}
		public MicroPdf417Version MicroPdf417Version
		{
			get
			{
				return this.engine.acr();
			}
			set
			{
				this.engine.acs(value);
			}
		}
		public MicroQRCodeVersion MicroQRCodeVersion
		{
			get
			{
				return this.engine.ady();
			}
			set
			{
				this.engine.adz(value);
			}
		}
		public double Pdf417AspectRatio
		{
			get
			{
				return this.engine.acp();
			}
			set
			{
				// Both ends are inclusive, so 0.0 and 1.0 are accepted.
				if (value < 0.0 || value > 1.0)
				{
					throw new System.ArgumentException(LocalizedText.bqj(-1709350597));
				}
				this.engine.acq(value);
			}
		}
		public int Pdf417Columns
		{
			get
			{
				return this.engine.aar();
			}
			set
			{
				// Accepts 0 through 30 inclusive.
				if (value > 30 || value < 0)
				{
					throw new System.ArgumentException(LocalizedText.bqj(-1709350406));
				}
				this.engine.aas(value);
			}
		}
		public Pdf417CompactionType Pdf417CompactionType
		{
			get
			{
				return this.engine.aav();
			}
			set
			{
				this.engine.aaw(value);
			}
		}
		public Pdf417ErrorCorrection Pdf417ErrorCorrectionLevel
		{
			get
			{
				return this.engine.aat();
			}
			set
			{
				this.engine.aau(value);
			}
		}
		public string Pdf417FileId
		{
			get
			{
				return this.engine.acn();
			}
			set
			{
				// A null value throws ArgumentNullException from Regex.IsMatch before this check
				// runs.
				if (!System.Text.RegularExpressions.Regex.IsMatch(value, Pdf417Barcode.ValidationPattern))
				{
					throw new System.ArgumentException(LocalizedText.bqj(-1709350472));
				}
				this.engine.aco(value);
			}
		}
		public int Pdf417Rows
		{
			get
			{
				return this.engine.aap();
			}
			set
			{
				// Accepts 0 or 3 through 90. Values of 1, 2, negatives and anything above 90 are
				// rejected.
				if (value == 0 || (value <= 90 && value >= 3))
				{
					this.engine.aaq(value);
					return;
				}
				throw new System.ArgumentException(LocalizedText.bqj(-1709350901));
			}
		}
		public int Pdf417SegmentCount
		{
			get
			{
				return this.engine.acl();
			}
			set
			{
				// Only the upper bound is checked, and it sits one above the highest index that
				// Pdf417SegmentIndex allows.
				if (value > 99999)
				{
					throw new System.ArgumentException(LocalizedText.bqj(-1709350772));
				}
				this.engine.acm(value);
			}
		}
		public int Pdf417SegmentIndex
		{
			get
			{
				return this.engine.acj();
			}
			set
			{
				// The index is checked against the count that is set at this moment, so set the
				// count first. For example, with a count of 5 only indexes 0 through 4 pass.
				// Changing the count later does not recheck an index that is already stored.
				if (this.Pdf417SegmentCount > 0 && value >= this.Pdf417SegmentCount)
				{
					throw new System.ArgumentException(LocalizedText.bqj(-1709350094));
				}
				if (value < 0 || value > 99998)
				{
					throw new System.ArgumentException(LocalizedText.bqj(-1709349920));
				}
				this.engine.ack(value);
			}
		}
		public bool Pdf417Truncated
		{
			get
			{
				return this.engine.aax();
			}
			set
			{
				this.engine.aay(value);
			}
		}
	}
}
