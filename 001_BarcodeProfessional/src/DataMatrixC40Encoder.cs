using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Neodynamic.WinControls.BarcodeProfessional;

#region Data Matrix C40 Barcode Encoder
/// <summary>
/// Validates C40 input and picks a symbol size from the data length before delegating to the base
/// Data Matrix builder.
/// </summary>
internal sealed class DataMatrixC40Encoder : DataMatrixBarcode {
    private static string PATTERN_VALID_DATA = ResourceStrings.GetString(-1988583276);

    // Format picked by BuildElements from the data length; null until a format has been picked here.
    private object autoSelectedFormat;

    /// <summary>
    /// Checks for malformed or unexpected input data
    /// </summary>
    internal override void ResetShapes() {
        if(GetContent() == null || GetContent().Length == 0) {
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        }

        // Input must match the valid-data pattern, start with 'J' and hold 45 to 90 characters;
        // anything else is rejected before any shapes are built.
        if(BarcodeBase.IsMatchPattern(GetContent(), PATTERN_VALID_DATA)) {
            if(GetContent()[0] != 'J') {
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
            }

            if(GetContent().Length < 45 || GetContent().Length > 90) {
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
            }
        } else {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }

        // A fresh layer is created on every call so bars from a previous content value never carry
        // over.
        Shapes = new BarLayer();
        BuildElements();
    }

    // ENCODES A STRING OF DATA TO ITS DATA MATRIX BARCODE FORM!
    protected override void BuildElements() {
        SetEncodingMode(DataMatrixEncoding.C40);

        // Step 3rd: try to encode data with the best suited Data Matrix Barcode Format
        bool formatWasAutoSelected = object.Equals(GetSymbolFormat(), autoSelectedFormat);
        if(formatWasAutoSelected || GetSymbolFormat() != DataMatrixFormat.C24X24) {
            if(formatWasAutoSelected || (GetSymbolFormat() != DataMatrixFormat.C32X32 && GetSymbolFormat() != DataMatrixFormat.C16X48)) {
                SetSymbolFormat(DataMatrixFormat.C24X24);

                // Lengths 45 to 51 stay at 24x24, 52 to 70 use 16x48, and 71 to 90 use 32x32.
                if(GetContent().Length > 51 && GetContent().Length <= 70) {
                    SetSymbolFormat(DataMatrixFormat.C16X48);
                } else if(GetContent().Length > 70) {
                    SetSymbolFormat(DataMatrixFormat.C32X32);
                }

                autoSelectedFormat = GetSymbolFormat();
            }
        }

        base.BuildElements();
    }
}
#endregion
