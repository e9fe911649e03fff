/*
 * Encodes a code made only of digits as a bar sequence. ResetShapes checks the content, resets the
 * base shapes, then calls EncodeData. EncodeData looks up each digit's bar pattern in digitTable
 * and passes it to AddPostnetBars, between two identical framing patterns. When GetInverted() is
 * true, a modulo 10 check digit is encoded before the closing pattern and stored with SetTag.
 * InitializeDigitTable must run before encoding, because EncodeData reads digitTable.
 */
using System;
using System.Collections;
using System.Text;
using System.Globalization;
using Neodynamic.WinControls.BarcodeProfessional;

/// <summary>
/// Represents a digit-only symbology barcode with a modulo 10 check digit
/// </summary>
internal class CheckDigitBarcode : BarcodeBase
{
    /// <summary>
    /// Keyed by the boxed chars '0' to '9'; looking up any other char through the Hashtable indexer
    /// yields null.
    /// </summary>
    internal Hashtable digitTable;

    private static string validChars = ResourceStrings.GetString(-1988572902);

    public override string GetContent()
    {
        return base.GetContent().Replace(ResourceStrings.GetString(-1988565981), string.Empty);
    }

    public override void SetContent(string value)
    {
        base.SetContent(value);
    }

    internal override void ResetShapes()
    {
        // Validation comes first, so an empty code or one that fails the validChars pattern throws
        // before any shapes are reset or bars added.
        if ((this.GetContent() == null) || (this.GetContent().Length == 0))
        {
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
        }

        if (!BarcodeBase.IsMatchPattern(this.GetContent(), validChars))
        {
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }

        base.ResetShapes();
        this.EncodeData();
    }

    /// <summary>
    /// Returns the modulo 10 check digit of the code.
    /// </summary>
    public int ComputeCheckDigit()
    {
        if (this.GetContent() != null && this.GetContent().Length > 0)
        {
            int totalValues = 0;

            for (int i = 0; i < this.GetContent().Length; i++)
            {
                totalValues = totalValues + Int32.Parse(this.GetContent()[i].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            }

            // The digit sum modulo 10 becomes the amount needed to reach the next multiple of 10.
            // For "123" the sum 6 gives 10 - 6 = 4, and for "1234" the sum 10 gives 0, so the
            // result is always 0 to 9.
            int checkSumValue = totalValues % 10;

            if (checkSumValue != 0)
                checkSumValue = 10 - checkSumValue;

            return checkSumValue;
        }

        throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
    }

    protected virtual void EncodeData()
    {
        this.AddPostnetBars(ResourceStrings.GetString(-1988564128));

        for (int i = 0; i < this.GetContent().Length; i++)
        {
            string bars = (string)digitTable[this.GetContent()[i]];
            this.AddPostnetBars(bars);
        }

        if (this.GetInverted())
        {
            try
            {
                // The check digit is a single digit, so its string parses to one char that keys
                // digitTable; any exception in this block is rethrown as CHECKSUM_GEN_FAILED.
                char checkChar = char.Parse(this.ComputeCheckDigit().ToString(CultureInfo.InvariantCulture));
                string checkBars = (string)digitTable[checkChar];
                this.AddPostnetBars(checkBars);
                this.SetTag(checkChar);
            }
            catch
            {
                throw new BarcodeException(BarcodeException.CHECKSUM_GEN_FAILED);
            }
        }

        this.AddPostnetBars(ResourceStrings.GetString(-1988564128));

        if (this.GetShowGuards())
        {
            // The check digit joins the label only when it was encoded (inverted) and
            // GetShowChecksum() is set.
            if (this.GetInverted() && this.GetShowChecksum())
            {
                this.SetLabel(this.GetContent() + this.GetTag().ToString());
                return;
            }
            this.SetLabel(this.GetContent());
        }
    }

    internal virtual void InitializeDigitTable()
    {
        digitTable = new Hashtable();
        digitTable.Add('0', ResourceStrings.GetString(-1988577110));
        digitTable.Add('1', ResourceStrings.GetString(-1988577098));
        digitTable.Add('2', ResourceStrings.GetString(-1988577214));
        digitTable.Add('3', ResourceStrings.GetString(-1988577202));
        digitTable.Add('4', ResourceStrings.GetString(-1988577190));
        digitTable.Add('5', ResourceStrings.GetString(-1988577178));
        digitTable.Add('6', ResourceStrings.GetString(-1988574889));
        digitTable.Add('7', ResourceStrings.GetString(-1988577166));
        digitTable.Add('8', ResourceStrings.GetString(-1988577154));
        digitTable.Add('9', ResourceStrings.GetString(-1988577270));
    }
}
