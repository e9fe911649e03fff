using System;
using System.Web.UI.WebControls;
using Neodynamic.WebControls.BarcodeProfessional;

namespace Neodynamic.WebControls.Design
{
    /// <summary>
    /// Length conversion between the control's units, as BarcodeBuilderUI uses it when the unit
    /// drop-down changes. Adapted from the designer's UnitConverter in 023_Design (same factors:
    /// 1 inch = 2.54 cm = 25.4 mm = 1000 mils); the part itself does not hold this class.
    /// </summary>
    internal static class BarcodeUnitConvertor
    {
        /// <summary>Inches per unit.</summary>
        static double InchesPer(BarcodeUnit unit)
        {
            switch (unit)
            {
                case BarcodeUnit.Inch: return 1d;
                case BarcodeUnit.Centimeter: return 1d / 2.54d;
                case BarcodeUnit.Millimeter: return 1d / 25.4d;
                case BarcodeUnit.Mils: return 0.001d;
                default: throw new ArgumentOutOfRangeException("unit");
            }
        }

        /// <summary>Converts value from prevUnit to newUnit, unrounded.</summary>
        internal static double ConvertTo(BarcodeUnit prevUnit, double value, BarcodeUnit newUnit)
        {
            return ConvertTo(prevUnit, value, newUnit, -1);
        }

        /// <summary>Converts value from prevUnit to newUnit, rounded to decimals places (-1: unrounded).</summary>
        internal static double ConvertTo(BarcodeUnit prevUnit, double value, BarcodeUnit newUnit, int decimals)
        {
            double result = prevUnit == newUnit ? value : value * InchesPer(prevUnit) / InchesPer(newUnit);
            return decimals > -1 ? Math.Round(result, decimals) : result;
        }

        /// <summary>
        /// The System.Web unit type a length in newUnit is written with. Unit has no mils, so
        /// Mils gives Point (a length in points, 1/72 inch).
        /// </summary>
        internal static UnitType ConvertTo(BarcodeUnit newUnit)
        {
            switch (newUnit)
            {
                case BarcodeUnit.Centimeter: return UnitType.Cm;
                case BarcodeUnit.Millimeter: return UnitType.Mm;
                case BarcodeUnit.Mils: return UnitType.Point;
                default: return UnitType.Inch;
            }
        }

        /// <summary>
        /// Converts a System.Web length (its own unit type) to a number in the unit type
        /// ConvertTo(newUnit) gives. Pixels count at 96 per inch. An empty unit gives 0.
        /// </summary>
        internal static double ConvertTo(Unit value, BarcodeUnit newUnit)
        {
            if (value.IsEmpty) return 0d;
            double inches;
            switch (value.Type)
            {
                case UnitType.Inch: inches = value.Value; break;
                case UnitType.Cm: inches = value.Value / 2.54d; break;
                case UnitType.Mm: inches = value.Value / 25.4d; break;
                case UnitType.Point: inches = value.Value / 72d; break;
                case UnitType.Pica: inches = value.Value / 6d; break;
                case UnitType.Pixel: inches = value.Value / 96d; break;
                default: throw new ArgumentException("A relative unit (" + value.Type + ") has no length.", "value");
            }
            switch (ConvertTo(newUnit))
            {
                case UnitType.Cm: return inches * 2.54d;
                case UnitType.Mm: return inches * 25.4d;
                case UnitType.Point: return inches * 72d;
                default: return inches;
            }
        }
    }
}
