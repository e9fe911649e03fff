/*
 * Accepts 16 or 17 digits. IsValid compares a 17th digit with CalcGs1Checksum over the first 16.
 * BuildModules completes a 16-digit value with CalcGs1ChecksumLeft, puts "402" in front, and
 * builds through the base. With ShowCheck on, the caption drops 'È' characters and puts the first
 * three digits in parentheses, giving "(402) " followed by the 17 digits.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Text.RegularExpressions;
using System.Xml.Schema;
using System.Reflection.Emit;
using System.Xml.Serialization;
using System.Web.UI;


internal sealed class ShipperIdBarcode : Gs1BarcodeEncoder
{
    private static string _regex_ean128 = @"(^\d{16}$)|(^\d{17}$)";

    public ShipperIdBarcode()
        : base()
    {
    }

    public override bool IsValid(String txt)
    {
        if (System.Text.RegularExpressions.Regex.IsMatch(txt, _regex_ean128))
        {
            //Don't check digit in this case
            if (txt.Length == 16) return GetIsReversed();

            return (CalcGs1Checksum(txt.Substring(0, 16)).ToString() == txt.Substring(16, 1));
        }
        else
            return false;
    }


    protected override void BuildModules()
    {
        int length = GetText().Length;
        if (length == 16)
        {
            // Only a 16-digit value gets a computed digit; a 17-digit value keeps its own.
            base.SetText(GetText() + CalcGs1ChecksumLeft(GetText()).ToString());
        }

        base.SetText("402" + GetText());
        base.BuildModules();


        if (GetShowCheck())
        {
            string txtToDraw = base.GetText().Replace('È'.ToString(), "");
            object[] drawTextArgs = new object[2];
            drawTextArgs[0] = "(" + txtToDraw.Substring(0, 3) + ")";
            drawTextArgs[1] = txtToDraw.Substring(3);

            HumanReadableText = String.Format("{0} {1}", drawTextArgs);
            SetResult(HumanReadableText);
        }
    }
}
