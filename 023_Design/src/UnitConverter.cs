/*
 * Converts lengths among the inch, mil, centimeter and millimeter values of BarcodeUnit.
 * ToBaseUnit reduces any of them to inches. ConvertUnit maps each source and target pair through
 * its own fixed factor and can round the result. Both are static and keep no state between calls.
 */
using System;

internal sealed class UnitConverter
{
    public UnitConverter()
    {
    }
    /// <summary>
    /// Returns inches: mils are divided by 1000, centimeters by 2.54 and millimeters by 25.4, so
    /// 50.8 mm gives 2. Any other unit leaves the result at 0.
    /// </summary>
    internal static double ToBaseUnit(Neodynamic.WinControls.BarcodeProfessional.BarcodeUnit unit, double value)
    {
        double result = 0;
        switch (unit)
        {
            case Neodynamic.WinControls.BarcodeProfessional.BarcodeUnit.Inch:
                {
                    result = value * 1d;
                    break;
                }

            case Neodynamic.WinControls.BarcodeProfessional.BarcodeUnit.Mils:
                {
                    result = (value / 1000d);
                    break;
                }

            case Neodynamic.WinControls.BarcodeProfessional.BarcodeUnit.Centimeter:
                {
                    result = (value / 2.54d);
                    break;
                }

            case Neodynamic.WinControls.BarcodeProfessional.BarcodeUnit.Millimeter:
                {
                    result = (value / 25.4d);
                    break;
                }
        }
        return result;
    }

    /// <summary>
    /// Passing -1 as decimals makes the overload below return the result unrounded.
    /// </summary>
    internal static double ConvertUnit(Neodynamic.WinControls.BarcodeProfessional.BarcodeUnit unit, double value, Neodynamic.WinControls.BarcodeProfessional.BarcodeUnit targetUnit)
    {
        return ConvertUnit(unit, value, targetUnit, -1);
    }

    /// <summary>
    /// The outer switch picks the source unit and the inner switch the target; a pair that is not
    /// listed returns 0, and a same-unit pair returns the value unchanged. For example, 2 inches to
    /// millimeters is 2 * 25.4 = 50.8, and 250 mils to millimeters is 250 * 0.0254 = 6.35.
    /// </summary>
    internal static double ConvertUnit(Neodynamic.WinControls.BarcodeProfessional.BarcodeUnit unit, double value, Neodynamic.WinControls.BarcodeProfessional.BarcodeUnit targetUnit, int decimals)
    {
        double result = 0;
        switch (unit)
        {
            case Neodynamic.WinControls.BarcodeProfessional.BarcodeUnit.Inch:
                {
                    switch (targetUnit)
                    {
                        case Neodynamic.WinControls.BarcodeProfessional.BarcodeUnit.Inch:
                            {
                                result = value;
                                break;
                            }

                        case Neodynamic.WinControls.BarcodeProfessional.BarcodeUnit.Mils:
                            {
                                result = (value * 1000d);
                                break;
                            }

                        case Neodynamic.WinControls.BarcodeProfessional.BarcodeUnit.Centimeter:
                            {
                                result = (value * 2.54d);
                                break;
                            }

                        case Neodynamic.WinControls.BarcodeProfessional.BarcodeUnit.Millimeter:
                            {
                                result = (value * 25.4d);
                                break;
                            }
                    }
                    break;
                }

            case Neodynamic.WinControls.BarcodeProfessional.BarcodeUnit.Mils:
                {
                    switch (targetUnit)
                    {
                        case Neodynamic.WinControls.BarcodeProfessional.BarcodeUnit.Inch:
                            {
                                // Multiplies by 0.001, the inverse of the 1000 mils per inch used
                                // in ToBaseUnit.
                                result = (value * 0.001d);
                                break;
                            }

                        case Neodynamic.WinControls.BarcodeProfessional.BarcodeUnit.Mils:
                            {
                                result = value;
                                break;
                            }

                        case Neodynamic.WinControls.BarcodeProfessional.BarcodeUnit.Centimeter:
                            {
                                // One mil is 0.001 inch, and 0.001 * 2.54 gives 0.00254
                                // centimeters per mil.
                                result = (value * 0.00254d);
                                break;
                            }

                        case Neodynamic.WinControls.BarcodeProfessional.BarcodeUnit.Millimeter:
                            {
                                result = (value * 0.0254d);
                                break;
                            }
                    }
                    break;
                }

            case Neodynamic.WinControls.BarcodeProfessional.BarcodeUnit.Centimeter:
                {
                    switch (targetUnit)
                    {
                        case Neodynamic.WinControls.BarcodeProfessional.BarcodeUnit.Inch:
                            {
                                // Conversions from centimeters and millimeters to inches and mils
                                // use cut-off reciprocals of 2.54 and 25.4, so round trips are not
                                // exact: 2.54 cm gives 0.99999999898 inches rather than 1.
                                result = (value * 0.393700787d);
                                break;
                            }

                        case Neodynamic.WinControls.BarcodeProfessional.BarcodeUnit.Mils:
                            {
                                result = (value * 393.700787d);
                                break;
                            }

                        case Neodynamic.WinControls.BarcodeProfessional.BarcodeUnit.Centimeter:
                            {
                                result = value;
                                break;
                            }

                        case Neodynamic.WinControls.BarcodeProfessional.BarcodeUnit.Millimeter:
                            {
                                // Between the two metric units only the power of ten changes: 3 cm
                                // becomes 30 mm, and 30 mm becomes 3 cm again.
                                result = (value * 10d);
                                break;
                            }
                    }
                    break;
                }

            case Neodynamic.WinControls.BarcodeProfessional.BarcodeUnit.Millimeter:
                {
                    switch (targetUnit)
                    {
                        case Neodynamic.WinControls.BarcodeProfessional.BarcodeUnit.Inch:
                            {
                                result = (value * 0.0393700787d);
                                break;
                            }

                        case Neodynamic.WinControls.BarcodeProfessional.BarcodeUnit.Mils:
                            {
                                // 39.3700787 is 1000 / 25.4 cut to seven decimals, so 1 mm is
                                // about 39.37 mils.
                                result = (value * 39.3700787d);
                                break;
                            }

                        case Neodynamic.WinControls.BarcodeProfessional.BarcodeUnit.Centimeter:
                            {
                                result = (value * 0.1d);
                                break;
                            }

                        case Neodynamic.WinControls.BarcodeProfessional.BarcodeUnit.Millimeter:
                            {
                                result = value;
                                break;
                            }
                    }
                    break;
                }
        }
        // A decimals value of 0 or more rounds with Math.Round, which by default sends exact
        // midpoints to the even digit. For example, 5 cm gives 1.968503935 inches, which becomes
        // 1.97 with decimals 2.
        if (decimals > -1)
        {
            return System.Math.Round(result, decimals);
        }
        else
        {
            return result;
        }
    }
}
