/*
 * Rescales the control's size settings by a factor. ApplyUnitConversion reads each length property
 * (module sizes, bar widths and heights, margins, padding sides, spacings, border width and
 * radius) and writes back what BarcodeHelpers.RoundToGrid returns for that value, the current
 * BarcodeUnit and the factor. It keeps no state of its own; every change goes through the property
 * setters, and only one of the two postal bar-height pairs is handled, chosen by Symbology.
 */
namespace Neodynamic.WinControls.BarcodeProfessional
{
	using Neodynamic.WinControls.BarcodeProfessional;
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.Serialization;
	using System.Security.Permissions;
	using System.Windows.Forms;
	using System.Xml.Serialization;

	public partial class BarcodeProfessional : Control, ISerializable, ICloneable, IXmlSerializable
	{
		/// <summary>
		/// BarcodeUnit is read again for each property rather than once, so every value is rounded
		/// against whatever unit is current while this method runs.
		/// </summary>
		private void ApplyUnitConversion(double factor)
		{
			this.AztecCodeModuleSize = BarcodeHelpers.RoundToGrid(this.AztecCodeModuleSize, this.BarcodeUnit, factor);
			// The padding sides are set in place on the object BarcodePadding returns rather than
			// by assigning a new padding; this compiles only because that object is a reference
			// type.
			this.BarcodePadding.Bottom = BarcodeHelpers.RoundToGrid(this.BarcodePadding.Bottom, this.BarcodeUnit, factor);
			this.BarcodePadding.Left = BarcodeHelpers.RoundToGrid(this.BarcodePadding.Left, this.BarcodeUnit, factor);
			this.BarcodePadding.Right = BarcodeHelpers.RoundToGrid(this.BarcodePadding.Right, this.BarcodeUnit, factor);
			this.BarcodePadding.Top = BarcodeHelpers.RoundToGrid(this.BarcodePadding.Top, this.BarcodeUnit, factor);
			this.BarHeight = BarcodeHelpers.RoundToGrid(this.BarHeight, this.BarcodeUnit, factor);
			this.BarWidth = BarcodeHelpers.RoundToGrid(this.BarWidth, this.BarcodeUnit, factor);
			this.BearerBarWidth = BarcodeHelpers.RoundToGrid(this.BearerBarWidth, this.BarcodeUnit, factor);
			this.BorderWidth = BarcodeHelpers.RoundToGrid(this.BorderWidth, this.BarcodeUnit, factor);
			this.BottomMargin = BarcodeHelpers.RoundToGrid(this.BottomMargin, this.BarcodeUnit, factor);
			this.DataMatrixModuleSize = BarcodeHelpers.RoundToGrid(this.DataMatrixModuleSize, this.BarcodeUnit, factor);
			this.EanUpcSupplementSeparation = BarcodeHelpers.RoundToGrid(this.EanUpcSupplementSeparation, this.BarcodeUnit, factor);
			this.EanUpcSupplementTopMargin = BarcodeHelpers.RoundToGrid(this.EanUpcSupplementTopMargin, this.BarcodeUnit, factor);
			this.GuardBarHeight = BarcodeHelpers.RoundToGrid(this.GuardBarHeight, this.BarcodeUnit, factor);
			this.PharmacodeBarsSpacing = BarcodeHelpers.RoundToGrid(this.PharmacodeBarsSpacing, this.BarcodeUnit, factor);
			this.PharmacodeThickBarWidth = BarcodeHelpers.RoundToGrid(this.PharmacodeThickBarWidth, this.BarcodeUnit, factor);
			this.PharmacodeThinBarWidth = BarcodeHelpers.RoundToGrid(this.PharmacodeThinBarWidth, this.BarcodeUnit, factor);
			// Only Planet converts its Planet heights; every other symbology, not just Postnet,
			// converts the Postnet pair instead. The pair not chosen keeps its old value, so after
			// a conversion with Symbology set to Postnet, switching to Planet leaves the Planet
			// heights unconverted.
			if (this.Symbology == Symbology.Planet)
			{
				this.PlanetHeightShortBar = BarcodeHelpers.RoundToGrid(this.PlanetHeightShortBar, this.BarcodeUnit, factor);
				this.PlanetHeightTallBar = BarcodeHelpers.RoundToGrid(this.PlanetHeightTallBar, this.BarcodeUnit, factor);
			}
			else
			{
				this.PostnetHeightShortBar = BarcodeHelpers.RoundToGrid(this.PostnetHeightShortBar, this.BarcodeUnit, factor);
				this.PostnetHeightTallBar = BarcodeHelpers.RoundToGrid(this.PostnetHeightTallBar, this.BarcodeUnit, factor);
			}
			// From here on each property is converted whatever the symbology.
			this.Postal4StateBarsSpacing = BarcodeHelpers.RoundToGrid(this.Postal4StateBarsSpacing, this.BarcodeUnit, factor);
			this.Postal4StateTrackerBarHeight = BarcodeHelpers.RoundToGrid(this.Postal4StateTrackerBarHeight, this.BarcodeUnit, factor);
			this.Postal4StateTrackerBarWidth = BarcodeHelpers.RoundToGrid(this.Postal4StateTrackerBarWidth, this.BarcodeUnit, factor);
			this.QRCodeModuleSize = BarcodeHelpers.RoundToGrid(this.QRCodeModuleSize, this.BarcodeUnit, factor);
			this.QuietZoneWidth = BarcodeHelpers.RoundToGrid(this.QuietZoneWidth, this.BarcodeUnit, factor);
			this.TopMargin = BarcodeHelpers.RoundToGrid(this.TopMargin, this.BarcodeUnit, factor);
			this.MICRCharHeight = BarcodeHelpers.RoundToGrid(this.MICRCharHeight, this.BarcodeUnit, factor);
			this.HanXinCodeModuleSize = BarcodeHelpers.RoundToGrid(this.HanXinCodeModuleSize, this.BarcodeUnit, factor);
			this.DotCodeModuleSize = BarcodeHelpers.RoundToGrid(this.DotCodeModuleSize, this.BarcodeUnit, factor);
			this.BorderRadius = BarcodeHelpers.RoundToGrid(this.BorderRadius, this.BarcodeUnit, factor);
			this.JABCodeModuleSize = BarcodeHelpers.RoundToGrid(this.JABCodeModuleSize, this.BarcodeUnit, factor);
			this.UltracodeModuleSize = BarcodeHelpers.RoundToGrid(this.UltracodeModuleSize, this.BarcodeUnit, factor);
			this.Tlc39MicroPdf417BarWidth = BarcodeHelpers.RoundToGrid(this.Tlc39MicroPdf417BarWidth, this.BarcodeUnit, factor);
			this.Tlc39MicroPdf417RowBarHeight = BarcodeHelpers.RoundToGrid(this.Tlc39MicroPdf417RowBarHeight, this.BarcodeUnit, factor);
		}
	}
}
