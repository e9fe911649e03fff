/*
 * Groups the CMYK colours of one barcode drawing: bars, foreground, text, background and border,
 * plus a transparent-background flag that starts true. The dark parts default to 1.0 on all four
 * channels and the background to 0.0 on all four. Properties store values as given; EpsCmykColor
 * is a struct, so a colour read from here is a copy and must be assigned back after a channel is
 * changed.
 */
namespace Neodynamic.WinControls.BarcodeProfessional
{
	using System.Diagnostics;

	public class EpsCmykBarcodeColors
	{
		/// <summary>
		/// FromCmyk routes each 1.0 through the setters, where Clamp keeps it.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private EpsCmykColor barColor = EpsCmykColor.FromCmyk(1.0, 1.0, 1.0, 1.0);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private EpsCmykColor foreColor = EpsCmykColor.FromCmyk(1.0, 1.0, 1.0, 1.0);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private EpsCmykColor textForeColor = EpsCmykColor.FromCmyk(1.0, 1.0, 1.0, 1.0);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private EpsCmykColor backColor = EpsCmykColor.FromCmyk(0.0, 0.0, 0.0, 0.0);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private EpsCmykColor borderColor = EpsCmykColor.FromCmyk(1.0, 1.0, 1.0, 1.0);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool transparentBackground = true;

		public EpsCmykColor BarColor
		{
			get
			{
				return this.barColor;
			}
			set
			{
				this.barColor = value;
			}
		}

		public EpsCmykColor ForeColor
		{
			get
			{
				return this.foreColor;
			}
			set
			{
				this.foreColor = value;
			}
		}

		public EpsCmykColor TextForeColor
		{
			get
			{
				return this.textForeColor;
			}
			set
			{
				this.textForeColor = value;
			}
		}

		public EpsCmykColor BackColor
		{
			get
			{
				return this.backColor;
			}
			set
			{
				this.backColor = value;
			}
		}

		public EpsCmykColor BorderColor
		{
			get
			{
				return this.borderColor;
			}
			set
			{
				this.borderColor = value;
			}
		}

		public bool TransparentBackground
		{
			get
			{
				return this.transparentBackground;
			}
			set
			{
				this.transparentBackground = value;
			}
		}
	}
}
