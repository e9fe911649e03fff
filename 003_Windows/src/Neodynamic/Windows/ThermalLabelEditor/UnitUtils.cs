/*
 * Converts lengths between label measurement units (inch, mil, centimetre, millimetre, point,
 * pica, twip and dot) and between font units, and turns either kind into screen pixels at a fixed
 * 96 per inch or into printer dots at a given printhead density. The public Convert overloads
 * round the results of ConvertUnit and ConvertFontUnit. Most font-unit pairs in ConvertFontUnit
 * call back into the public UnitType overload with 15 digits, treating a font pixel as a 96 dpi
 * dot. Every pixel helper ends in InchesToPixels, so the 96-per-inch factor from PixelSizeInInches
 * drives all of them. The class holds no state, so calls need no particular order.
 */
using System;
using System.Linq;
using Neodynamic.SDK.Printing;

namespace Neodynamic.Windows.ThermalLabelEditor
{
    /// <summary>
    /// This class provides utility functions to convert values between different units
    /// </summary>
    public class UnitUtils
    {
        /// <summary>
        /// Converts a value from units to units
        /// </summary>
        /// <param name="fromUnit">Unit to convert from.</param>
        /// <param name="value">Value to convert.</param>
        /// <param name="toUnit">Unit to convert to.</param>
        /// <param name="numOfFractionalDigits">Number of fractional digits in returning value.</param>
        /// <returns>Converted value.</returns>
        public static double Convert(UnitType fromUnit, double value, UnitType toUnit, int numOfFractionalDigits)
        {
            // Dot is always resolved at 96 dpi here, so a Dot is the same as a screen pixel; for
            // example Convert(Inch, 1.5, Dot, 2) gives 1.5 * 96 = 144, and Convert(Mm, 10, Inch,
            // 3) gives 0.393700787 rounded to 0.394.
            return Math.Round(ConvertUnit(fromUnit, value, toUnit, 96D), numOfFractionalDigits);
        }

        /// <summary>
        /// Converts a value from font units to font units
        /// </summary>
        /// <param name="fromUnit">Font unit to convert from.</param>
        /// <param name="value">Value to convert.</param>
        /// <param name="toUnit">Font unit to convert to.</param>
        /// <param name="numOfFractionalDigits">Number of fractional digits in returning value.</param>
        /// <returns>Converted value.</returns>
        public static double Convert(FontUnit fromUnit, double value, FontUnit toUnit, int numOfFractionalDigits)
        {
            // Returns the unrounded ConvertFontUnit result rounded again to the requested digits;
            // for example Convert(Point, 12, Twip, 0) gives 12 * 20 = 240.
            return Math.Round(ConvertFontUnit(fromUnit, value, toUnit), numOfFractionalDigits);
        }

        #region Private components
        /// <summary>
        /// Size of one pixel in inches at the fixed 96 pixels per inch used throughout this class.
        /// </summary>
        internal static double PixelSizeInInches()
        {
            return (1D / 96D);
        }
        /// <summary>
        /// Dividing by 1/96 is the same as multiplying by 96, so 0.5 inch gives 48 pixels; every
        /// other *ToPixels helper first reduces its input to inches and ends here.
        /// </summary>
        internal static double InchesToPixels(double val)
        {
            return (val / PixelSizeInInches());
        }
        /// <summary>
        /// 0.0393700787 is inches per millimetre (1 / 25.4), so 25.4 mm becomes 1 inch and then 96
        /// pixels.
        /// </summary>
        internal static double MillimetersToPixels(double val)
        {
            return InchesToPixels(val * 0.0393700787);
        }
        /// <summary>
        /// 0.393700787 is inches per centimetre (1 / 2.54); 2.54 cm gives 96 pixels.
        /// </summary>
        internal static double CentimetersToPixels(double val)
        {
            return InchesToPixels(val * 0.393700787);
        }
        /// <summary>
        /// 72 points make an inch, so 12 points become 1/6 inch and then 16 pixels.
        /// </summary>
        internal static double PointsToPixels(double val)
        {
            return InchesToPixels(val / 72D);
        }
        /// <summary>
        /// Multiplies by 0.001, treating the input as thousandths of an inch; this is the helper
        /// the pixel switches use for UnitType.Mil, so 1000 gives 96 pixels.
        /// </summary>
        internal static double MicrometersToPixels(double val)
        {
            return InchesToPixels(val * 0.001);
        }
        /// <summary>
        /// A pica is 12 points and a point is 1/72 inch, so the factor is 1/6 inch per pica; 6
        /// picas give 96 pixels.
        /// </summary>
        internal static double PicasToPixels(double val)
        {
            return InchesToPixels(val * 12.0 / 72.0);
        }
        /// <summary>
        /// 1440 twips make an inch, so at 96 pixels per inch one pixel is 15 twips; 1440 twips give
        /// 96 pixels.
        /// </summary>
        internal static double TwipsToPixels(double val)
        {
            return InchesToPixels(val / 1440D);
        }
        
        /// <summary>
        /// Maps a value in the given unit to 96-per-inch pixels by sending it to the matching
        /// helper; the value starts as the input so Dot, and any unit without a case, is returned
        /// unchanged as already being pixels.
        /// </summary>
        internal static double ToPixels(UnitType toUnit, double value)
        {
            double val = value;
            switch (toUnit)
            {
                case UnitType.Inch:
                    val = InchesToPixels(value);
                    break;
                case UnitType.Mm:
                    val = MillimetersToPixels(value);
                    break;
                case UnitType.Cm:
                    val = CentimetersToPixels(value);
                    break;
                case UnitType.Point:
                    val = PointsToPixels(value);
                    break;
                case UnitType.Pica:
                    val = PicasToPixels(value);
                    break;
                case UnitType.Mil:
                    val = MicrometersToPixels(value);
                    break;
                case UnitType.Twip:
                    val = TwipsToPixels(value);
                    break;
                case UnitType.Dot:
                    break;
            }
            return val;
        }

        /// <summary>
        /// Turns pixels back into the target unit by first scaling them to inches (pixels / 96) and
        /// then converting from inches at 96 dpi, so 96 pixels to Mm gives 25.4 and 96 pixels to
        /// Dot gives 96 again.
        /// </summary>
        internal static double PixelsToUnit(double value, UnitType toUnit)
        {
            return ConvertUnit(UnitType.Inch, value * PixelSizeInInches(), toUnit, 96D);
        }

        /// <summary>
        /// Full table of unit-to-unit factors keyed first by source and then by target unit; dpi is
        /// used only when either side is Dot, to relate dots to inches. For the eight unit values
        /// listed, each ordered pair has a case, and same-unit pairs return the value as is.
        /// </summary>
        internal static double ConvertUnit(UnitType fromUnit, double value, UnitType toUnit, double dpi)
        {
            // Starts at 0, so a unit pair with no matching case yields 0 rather than the input.
            double val = 0;

            switch (fromUnit)
            {
                case UnitType.Inch:
                    switch (toUnit)
                    {
                        case UnitType.Inch:
                            val = value;
                            break;
                        case UnitType.Mil:
                            val = value * 1000.0;
                            break;
                        case UnitType.Cm:
                            val = value * 2.54;
                            break;
                        case UnitType.Mm:
                            val = value * 25.4;
                            break;
                        case UnitType.Dot:
                            // Dots per inch is the dpi argument itself; public Convert passes 96,
                            // ScaleToUnit-style callers can pass a printhead density instead.
                            val = value * dpi;
                            break;
                        case UnitType.Point:
                            val = value * 72.0;
                            break;
                        case UnitType.Pica:
                            val = value * 6.0;
                            break;
                        case UnitType.Twip:
                            val = value * 1440.0;
                            break;
                    }
                    break;
                case UnitType.Mil:
                    switch (toUnit)
                    {
                        case UnitType.Inch:
                            val = value * 0.001;
                            break;
                        case UnitType.Mil:
                            val = value;
                            break;
                        case UnitType.Cm:
                            val = value * 0.00254;
                            break;
                        case UnitType.Mm:
                            val = value * 0.0254;
                            break;
                        case UnitType.Dot:
                            // A mil is a thousandth of an inch, so dots per mil are dpi / 1000; at
                            // 203 dpi, 1000 mils give 203 dots.
                            val = value * (dpi / 1000.0);
                            break;
                        case UnitType.Point:
                            val = value * 0.072;
                            break;
                        case UnitType.Pica:
                            val = value * 0.006;
                            break;
                        case UnitType.Twip:
                            val = value * 1.44;
                            break;
                    }
                    break;
                case UnitType.Cm:
                    switch (toUnit)
                    {
                        case UnitType.Inch:
                            val = value * 0.393700787;
                            break;
                        case UnitType.Mil:
                            val = value * 393.700787;
                            break;
                        case UnitType.Cm:
                            val = value;
                            break;
                        case UnitType.Mm:
                            val = value * 10.0;
                            break;
                        case UnitType.Dot:
                            // Centimetres go through inches first, so 2.54 cm at 300 dpi gives
                            // about 300 dots.
                            val = value * 0.393700787 * dpi;
                            break;
                        case UnitType.Point:
                            val = value * 28.3464567;
                            break;
                        case UnitType.Pica:
                            val = value * 2.36220472;
                            break;
                        case UnitType.Twip:
                            // Twips per centimetre are inches per centimetre times 1440, about
                            // 566.93.
                            val = value * 0.393700787 * 1440.0;
                            break;
                    }
                    break;
                case UnitType.Mm:
                    switch (toUnit)
                    {
                        case UnitType.Inch:
                            val = value * 0.0393700787;
                            break;
                        case UnitType.Mil:
                            val = value * 39.3700787;
                            break;
                        case UnitType.Cm:
                            val = value * 0.1;
                            break;
                        case UnitType.Mm:
                            val = value;
                            break;
                        case UnitType.Dot:
                            val = value * 0.0393700787 * dpi;
                            break;
                        case UnitType.Point:
                            val = value * 2.83464567;
                            break;
                        case UnitType.Pica:
                            val = value * 0.236220472;
                            break;
                        case UnitType.Twip:
                            val = value * 0.0393700787 * 1440.0;
                            break;
                    }
                    break;
                case UnitType.Dot:
                    switch (toUnit)
                    {
                        case UnitType.Inch:
                            // Dots convert by dividing by dpi to reach inches and then scaling
                            // from inches, so dpi must be non-zero for any Dot source conversion
                            // to give a finite value.
                            val = value / dpi;
                            break;
                        case UnitType.Mil:
                            val = value / dpi * 1000.0;
                            break;
                        case UnitType.Cm:
                            val = value / dpi * 2.54;
                            break;
                        case UnitType.Mm:
                            val = value / dpi * 25.4;
                            break;
                        case UnitType.Dot:
                            val = value;
                            break;
                        case UnitType.Point:
                            val = value / dpi * 72.0;
                            break;
                        case UnitType.Pica:
                            val = value / dpi * 6.0;
                            break;
                        case UnitType.Twip:
                            val = value / dpi * 1440.0;
                            break;
                    }
                    break;
                case UnitType.Point:
                    switch (toUnit)
                    {
                        case UnitType.Inch:
                            val = value / 72.0;
                            break;
                        case UnitType.Mil:
                            val = value / 72.0 * 1000.0;
                            break;
                        case UnitType.Cm:
                            val = value / 72.0 * 2.54;
                            break;
                        case UnitType.Mm:
                            val = value / 72.0 * 25.4;
                            break;
                        case UnitType.Dot:
                            val = value / 72.0 * dpi;
                            break;
                        case UnitType.Point:
                            val = value;
                            break;
                        case UnitType.Pica:
                            val = value / 72.0 * 6.0;
                            break;
                        case UnitType.Twip:
                            val = value / 72.0 * 1440.0;
                            break;
                    }
                    break;
                case UnitType.Pica:
                    switch (toUnit)
                    {
                        case UnitType.Inch:
                            val = value / 6.0;
                            break;
                        case UnitType.Mil:
                            val = value / 6.0 * 1000.0;
                            break;
                        case UnitType.Cm:
                            val = value / 6.0 * 2.54;
                            break;
                        case UnitType.Mm:
                            val = value / 6.0 * 25.4;
                            break;
                        case UnitType.Dot:
                            val = value / 6.0 * dpi;
                            break;
                        case UnitType.Point:
                            val = value / 6.0 * 72.0;
                            break;
                        case UnitType.Pica:
                            val = value;
                            break;
                        case UnitType.Twip:
                            val = value / 6.0 * 1440.0;
                            break;
                    }
                    break;
                case UnitType.Twip:
                    switch (toUnit)
                    {
                        case UnitType.Inch:
                            val = value / 1440.0;
                            break;
                        case UnitType.Twip:
                            val = value;
                            break;
                        case UnitType.Cm:
                            val = value / 1440.0 * 2.54;
                            break;
                        case UnitType.Mm:
                            val = value / 1440.0 * 25.4;
                            break;
                        case UnitType.Dot:
                            // Twips per dot are 1440 / dpi; at 96 dpi one twip is 1/15 dot, so
                            // 1440 twips give 96 dots.
                            val = value * (dpi / 1440.0);
                            break;
                        case UnitType.Point:
                            val = value / 1440.0 * 72.0;
                            break;
                        case UnitType.Pica:
                            val = value / 1440.0 * 6.0;
                            break;
                        case UnitType.Mil:
                            val = value / 1440.0 * 1000.0;
                            break;
                    }
                    break;
            }


            // The result is not rounded here; rounding is left to the public Convert overload.
            return val;
        }

        /// <summary>
        /// Same mapping as ToPixels for the units it lists; Dot and any unit without a case keep
        /// the input value unchanged.
        /// </summary>
        internal static double ValueToPixels(double value, UnitType unit)
        {
            double val = value;
            switch (unit)
            {
                case UnitType.Inch:
                    val = InchesToPixels(value);
                    break;
                case UnitType.Mm:
                    val = MillimetersToPixels(value);
                    break;
                case UnitType.Cm:
                    val = CentimetersToPixels(value);
                    break;
                case UnitType.Point:
                    val = PointsToPixels(value);
                    break;
                case UnitType.Pica:
                    val = PicasToPixels(value);
                    break;
                case UnitType.Mil:
                    val = MicrometersToPixels(value);
                    break;
                case UnitType.Dot:
                    break;
            }
            return val;
        }

        /// <summary>
        /// Converts between font units using inches as the common measure; Inch, Mm, Pixel and
        /// Point pairs reuse the public UnitType Convert with Pixel mapped to Dot at 96 dpi, while
        /// any pair involving Twip is computed directly from 1440 twips per inch and 20 twips per
        /// point. All results are rounded to 15 fractional digits.
        /// </summary>
        internal static double ConvertFontUnit(FontUnit fromFontUnit, double value, FontUnit toFontUnit)
        {
            // Starts as the input so converting a font unit to itself, or any pair without a case,
            // returns the value unchanged.
            double val = value;

            switch (fromFontUnit)
            {
                case FontUnit.Inch:
                    switch (toFontUnit)
                    {
                        case FontUnit.Mm:
                            val = Convert(UnitType.Inch, value, UnitType.Mm, 15);
                            break;
                        case FontUnit.Pixel:
                            // A font pixel is treated as a 96 dpi dot, so 1 inch gives 96 pixels.
                            val = Convert(UnitType.Inch, value, UnitType.Dot, 15);
                            break;
                        case FontUnit.Point:
                            val = Convert(UnitType.Inch, value, UnitType.Point, 15);
                            break;
                        case FontUnit.Twip:
                            // 1440 twips per inch; 0.25 inch gives 360 twips.
                            val = Math.Round(value * 1440, 15);
                            break;
                    }
                    break;
                case FontUnit.Mm:
                    switch (toFontUnit)
                    {
                        case FontUnit.Inch:
                            val = Convert(UnitType.Mm, value, UnitType.Inch, 15);
                            break;
                        case FontUnit.Pixel:
                            val = Convert(UnitType.Mm, value, UnitType.Dot, 15);
                            break;
                        case FontUnit.Point:
                            val = Convert(UnitType.Mm, value, UnitType.Point, 15);
                            break;
                        case FontUnit.Twip:
                            // Millimetres reach inches by dividing by 25.4 before scaling to
                            // twips, so 25.4 mm give 1440 twips.
                            val = Math.Round(value / 25.4 * 1440, 15);
                            break;
                    }
                    break;
                case FontUnit.Pixel:
                    switch (toFontUnit)
                    {
                        case FontUnit.Inch:
                            val = Convert(UnitType.Dot, value, UnitType.Inch, 15);
                            break;
                        case FontUnit.Mm:
                            val = Convert(UnitType.Dot, value, UnitType.Mm, 15);
                            break;
                        case FontUnit.Point:
                            val = Convert(UnitType.Dot, value, UnitType.Point, 15);
                            break;
                        case FontUnit.Twip:
                            // At 96 pixels per inch one pixel is 15 twips; 16 pixels give 240
                            // twips.
                            val = Math.Round(value / 96 * 1440, 15);
                            break;
                    }
                    break;
                case FontUnit.Point:
                    switch (toFontUnit)
                    {
                        case FontUnit.Inch:
                            val = Convert(UnitType.Point, value, UnitType.Inch, 15);
                            break;
                        case FontUnit.Mm:
                            val = Convert(UnitType.Point, value, UnitType.Mm, 15);
                            break;
                        case FontUnit.Pixel:
                            val = Convert(UnitType.Point, value, UnitType.Dot, 15);
                            break;
                        case FontUnit.Twip:
                            // 20 twips make a point, matching 1440 twips per inch divided by 72
                            // points per inch; 12 points give 240 twips.
                            val = Math.Round(value * 20, 15);
                            break;
                    }
                    break;
                case FontUnit.Twip:
                    switch (toFontUnit)
                    {
                        case FontUnit.Inch:
                            // Twip sources are divided by 1440 to reach inches before scaling to
                            // the target, and by 20 for points, so 240 twips give 12 points or 16
                            // pixels.
                            val = Math.Round(value / 1440, 15);
                            break;
                        case FontUnit.Mm:
                            val = Math.Round(value / 1440 * 25.4, 15);
                            break;
                        case FontUnit.Pixel:
                            val = Math.Round(value / 1440 * 96, 15);
                            break;
                        case FontUnit.Point:
                            val = Math.Round(value / 20, 15);
                            break;
                    }
                    break;
            }


            return val;
        }

        /// <summary>
        /// Maps a font size in the given font unit to 96-per-inch pixels through the same helpers
        /// used for label units; Pixel needs no scaling. For example 12 points become 12 / 72 inch
        /// and then 16 pixels.
        /// </summary>
        internal static double FontUnitToPixels(FontUnit fromFontUnit, double value)
        {
            // Starts at 0, so a font unit with no case gives 0 pixels.
            double val = 0;

            switch (fromFontUnit)
            {
                case FontUnit.Inch:
                    val = InchesToPixels(value);
                    break;
                case FontUnit.Mm:
                    val = MillimetersToPixels(value);
                    break;
                case FontUnit.Pixel:
                    val = value;
                    break;
                case FontUnit.Point:
                    val = PointsToPixels(value);
                    break;
                case FontUnit.Twip:
                    val = TwipsToPixels(value);
                    break;
            }

            return val;
        }

        /// <summary>
        /// Turns a length in the given unit into a whole number of printer dots at printheadDensity
        /// dots per inch, by scaling to inches and multiplying by the density. Dot, and any unit
        /// without a case, keeps the value as already in dots before rounding.
        /// </summary>
        internal static int ScaleToUnit(double val, UnitType fromUnit, double printheadDensity)
        {
            double dots= val;

            switch(fromUnit)
            {
                case UnitType.Inch:
                    // Inches map straight to dots; 2 inches at 203 dpi give 406 dots.
                    dots = val * printheadDensity;
                    break;
                case UnitType.Mm:
                    // Millimetres are scaled to inches with 1 / 25.4 before applying the density,
                    // so 25.4 mm at 203 dpi give about 203.0 dots, which rounds to 203.
                    dots = val * printheadDensity * 0.0393700787;
                    break;
                case UnitType.Cm:
                    dots = val * printheadDensity * 0.393700787;
                    break;
                case UnitType.Point:
                    dots = val * printheadDensity * (1.0 / 72.0);
                    break;
                case UnitType.Pica:
                    dots = val * printheadDensity * (1.0 / 6.0);
                    break;
                case UnitType.Mil:
                    dots = val * printheadDensity * 0.001;
                    break;
                case UnitType.Dot:
                    break;
            }

            // Math.Round with 0 digits uses its default midpoint rule, which rounds halves to the
            // nearest even number (2.5 gives 2, 3.5 gives 4), before the cast to int.
            return (int)Math.Round(dots, 0);
        }
        #endregion
    }
}
