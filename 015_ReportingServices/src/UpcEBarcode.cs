/*
 * Encodes UPC-E symbols, optionally with a two-dimensional add-on above them. Initialize splits
 * the text on '|' into the main digits and the add-on data, validates both, calls the base
 * initializer and then BuildBars. BuildBars turns the input (6, 7, 8, 11 or 12 digits) into a full
 * 12-digit UPC-A string, derives the six encoded digits and the check digit, and then draws the
 * start guard, six digits and end guard. The parity of each digit is chosen by the check digit.
 * When FallbackLevel is above zero, a PDF417 or MicroPDF417 symbol is built from the add-on data,
 * and the UPC-E bars are shifted beneath it.
 */
using System;

using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using System.Globalization;

using Neodynamic.ReportingServices;

internal sealed class UpcEBarcode : UpcEanBarcode
{
    /// <summary>
    /// Indexed by the check digit; character i gives the parity (E even, O odd) of the i-th encoded
    /// digit. Each alternate entry is the exact E/O complement of the same index here.
    /// </summary>
    private string[] paritySequences;
    private string[] alternateParitySequences;
    /// <summary>
    /// Keyed by the digit as a char, each value holds four element widths that total 7 modules.
    /// Each odd entry is its even entry reversed, for example '0' is 1123 even and 3211 odd.
    /// </summary>
    private Hashtable evenPatterns;
    private Hashtable oddPatterns;
    /// <summary>
    /// The six digits actually drawn between the guards, filled by BuildBars.
    /// </summary>
    private string upcEDigits;
    private UpcE variant;
    static private string digitsPattern;
    /// <summary>
    /// 0 draws no add-on, 1 tries PDF417 and 2 uses MicroPDF417. It is reset to 0 when there is no
    /// add-on data and raised to 2 when PDF417 fails.
    /// </summary>
    internal short FallbackLevel;
    /// <summary>
    /// Text after the first '|' in the input, or empty.
    /// </summary>
    private string addOnData;

    static UpcEBarcode()
    {
        // Anchored one-or-more digits; used both in Initialize and in ExpandToUpcA.
        digitsPattern = "^\\d{1,}$";
    }

    public UpcEBarcode()
    {
        // The parity and pattern tables must exist before BuildBars runs, so they are built per
        // instance here.
        LoadPatterns();
    }

    public UpcE GetVariant()
    {
        return variant;
    }

    public void SetVariant(UpcE _variant)
    {
        variant = _variant;
    }

    internal override void Initialize()
    {
        if (GetText() == null || GetText().Length == 0)
            throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);

        // Only the first two parts are used; any text after a second '|' is dropped.
        string[] DataSplit = GetText().Split('|');
        base.SetText(DataSplit[0]);
        this.addOnData = DataSplit.Length > 1 ? DataSplit[1] : "";

        if (BarcodeEncoder.IsMatchPattern(GetText(), digitsPattern))
        {
            // A six- to eight-digit code is taken as compressed (ExpandToUpcA checks an eighth
            // digit), so it skips the check-digit test; otherwise only 11 or 12 digits are accepted.
            if ((GetText().Length < 6 || GetText().Length > 8))
            {
                if ((GetText().Length < 11 || GetText().Length > 12)) throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
            }

            // Eleven digits lack a check digit, which BuildBars computes later; twelve digits must
            // already carry a correct one.
            if (GetText().Length == 11)
                SetIsReversed(true);
            else if (GetText().Length == 12 && !IsValidCheckDigit(GetText()))
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
        }
        else throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

        // With ShowCheck the add-on is parsed as AI data, which is left to throw on bad input.
        // Otherwise it must pass the GS1 validity check or the composite error is thrown.
        if (addOnData.Length > 0)
        {
            if (ShowCheck)
                Gs1BarcodeEncoder.ParseAiData(addOnData);
            else
            {
                if (!Gs1BarcodeEncoder.IsValidGs1Data(addOnData)) throw new BarcodeException(BarcodeException.CODE_NOT_VALID_IN_CC);
            }
        }
        else FallbackLevel = 0;

        // The base initialization runs before BuildBars, which reads the module width, trailing
        // gap and label settings.
        base.Initialize();

        this.BuildBars();
    }

    public bool IsValidCheckDigit(string upcA)
    {
        // Recomputes the check digit from the first 11 digits and compares it with the 12th. Any
        // other length throws instead of returning false.
        if ((upcA.Length == 12))
        {
            char cc = char.Parse(UpcEanBarcode.ComputeCheckDigit(upcA.Substring(0, 11)).ToString(CultureInfo.InvariantCulture)); 
            return cc == upcA[11];
        }

        throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
    }

    protected void BuildBars()
    {
        BarcodeEncoder addOn;
        double startx, starty;
        int ai, i;
        string upca, temp;
        double after, margin;
        int cc;
        ElementLayout symbol;
        BoundingBox r;
        Point2D _h2i;

        // A thirteenth of a module is the small spacing correction that the digit loop adds or
        // removes after certain digits when AddCheck is set.
        margin = GetModuleWidth() / 13d;

        after = GetTrailingGap();

        temp = null;
        cc = 0;

        // temp always ends as a 12-digit UPC-A string whose last digit is the check digit cc.
        // Example: 11 digits get a computed digit appended.
        if (GetText().Length == 11)
        {
            cc = UpcEanBarcode.ComputeCheckDigit(GetText());
            temp = GetText() + cc.ToString(CultureInfo.InvariantCulture);
        }
        else
            if ((GetText().Length >= 6) && (GetText().Length <= 8))
        {
            //user can pass a 6,7 or 8 digit param
            temp = ExpandToUpcA(GetText());
            // A 6-digit input expands with number system 0. For any other variant, the leading
            // digit becomes 1 and the check digit is recomputed over the new first 11 digits.
            if (GetText().Length == 6 && variant != UpcE.System0)
                temp = "1" + temp.Substring(1, 10) + UpcEanBarcode.ComputeCheckDigit("1" + temp.Substring(1, 10)).ToString(CultureInfo.InvariantCulture);
            cc = Int32.Parse(temp[11] + "");
        }
        else
        {
            //user already passed a upc-a formated param (number system, 10 digits plus check digit)
            temp = GetText() + "";
            cc = Int32.Parse(temp[11] + "");
        }

        // Seven- and eight-digit inputs carry a leading number-system digit, and eight also carry
        // a trailing check digit, so the six middle digits are taken. Only 11- and 12-digit inputs
        // need compression, which throws if the code has no UPC-E form.
        if (GetText().Length == 6)
            this.upcEDigits = GetText();
        else if ((GetText().Length == 7) || (GetText().Length == 8))
            //user passed a 7 or 8 digit param, so we take the 6 digits after the 1st char
            this.upcEDigits = GetText().Substring(1, 6);
        else
            this.upcEDigits = CompressToUpcE(temp);

        // The human-readable text is the number system, the six digits and the check digit. For
        // example, "012345000058" gives "01234558".
        SetResult(temp[0] + this.upcEDigits + temp[11]);

        // The start guard is three narrow elements (bar, space, bar). With a label, it is drawn at
        // the alternate width, and the bar origin is recorded where the digits begin.
        if (GetShowLabel())
        {
            SetUseAltWidth(true);
            AddPattern("nnn", "bwb");
            SetUseAltWidth(false);
            GetOrCreateBars().SetOriginX(GetCursorX());
        }
        else
            AddPattern("nnn", "bwb");

        upca = "";

        // Parity comes from the check digit, not from a drawn character. With cc = 5 and the zero
        // variant, "EOOEEO" draws the first digit even, the next two odd, and so on.
        if (variant == 0)
            upca = paritySequences[cc];
        else
            upca = alternateParitySequences[cc];

        // Handle the main body of the barcode
        temp = "";

        for (i = 0; i < upcEDigits.Length; i++)
        {

            // When AddCheck is set, the gap after group-one and group-two digits is widened or
            // narrowed by the margin in opposite directions for even and odd parity. It is
            // restored to the original gap after each digit.
            if (upca[i] == 'E')
            {
                // Even
                if (UpcEanBarcode.IsGroupOneDigit(this.upcEDigits[i]) && AddCheck)
                    SetTrailingGap(after + margin);
                else if (UpcEanBarcode.IsGroupTwoDigit(this.upcEDigits[i]) && AddCheck)
                    SetTrailingGap(after - margin);
                temp = (String)(evenPatterns[this.upcEDigits[i]]);
            }
            else
            {
                // Odd
                if (UpcEanBarcode.IsGroupOneDigit(this.upcEDigits[i]) && AddCheck)
                    SetTrailingGap(after - margin);
                else if (UpcEanBarcode.IsGroupTwoDigit(this.upcEDigits[i]) && AddCheck)
                    SetTrailingGap(after + margin);
                temp = (String)(oddPatterns[this.upcEDigits[i]]);
            }

            // Each digit starts with a space, so its four widths are drawn space, bar, space, bar.
            AddPattern(temp, "wbwb");
            SetTrailingGap(after);
        }

        // Handle End Normal Characters
        if (GetShowLabel())
        {
            // The end guard is six narrow elements starting with a space; with a label, the margin
            // is marked where it begins.
            GetOrCreateBars().SetMargin(GetCursorX());
            SetUseAltWidth(true);
            AddPattern(
                "nnnnnn"
                ,
                "wbwbwb"
            );
            SetUseAltWidth(false);
        }
        else
        {
            AddPattern(
                "nnnnnn"
                ,
                "wbwbwb"
            );
        }

        // The quiet zone is recorded at the cursor right after the end guard, before any
        // supplement or add-on changes the layout.
        GetOrCreateBars().SetQuietZone(GetCursorX());

        if (Supplement != 0)
        {
            DrawSupplement(Text);
        }

        // The add-on is built with the same module width and wide ratio as the UPC-E bars, and its
        // cache entries are copied into this barcode's cache.
        if (FallbackLevel > 0)
        {
            addOn = null;

            if (FallbackLevel == 1)
            {
                try
                {
                    Pdf417Encoder pdf417 = new Pdf417Encoder();
                    pdf417.SecurityLevel = 2;
                    addOn = pdf417;
                    addOn.SetText(addOnData);
                    addOn.SetModuleWidth(GetModuleWidth());
                    addOn.SetWideRatio(GetWideRatio());
                    addOn.Initialize();

                    if (addOn.GetCache().Count > 0)
                    {
                        foreach (object key in addOn.GetCache().Keys)
                            GetCache().Add(key, addOn.GetCache()[key]);
                    }
                }
                catch
                {
                    // Any failure while building PDF417 falls through to the MicroPDF417 attempt
                    // below. That second attempt has no catch, so its errors propagate.
                    FallbackLevel = 2;
                }
            }

            if (FallbackLevel == 2)
            {
                BinaryMicroPdf417Encoder microPdf417 = new BinaryMicroPdf417Encoder();
                microPdf417.encodingMode = 2;
                addOn = microPdf417;
                addOn.SetText(addOnData);
                addOn.SetModuleWidth(GetModuleWidth());
                addOn.SetWideRatio(GetWideRatio());
                addOn.Initialize();

                if (addOn.GetCache().Count > 0)
                {
                    foreach (object key in addOn.GetCache().Keys)
                        GetCache().Add(key, addOn.GetCache()[key]);
                }
            }

            // The UPC-E elements are set aside, the add-on elements go in first, and six separator
            // boxes (one module wide, two tall) are added in three rows. The UPC-E bars are then
            // placed below them.
            if (addOn.GetOrCreateBars().GetElements().Count > 0)
            {
                //keep the UPC-E bars apart, they are moved below the add-on symbol
                symbol = new ElementLayout();
                symbol.GetElements().AddRange(GetOrCreateBars().GetElements());
                GetOrCreateBars().GetElements().Clear();

                _h2i = addOn.GetOrCreateBars().ComputeBounds();
                // The horizontal offset is the add-on bound's X minus this symbol's quiet zone and
                // one module. The rows start at the bound's Y.
                startx = _h2i.GetX() - GetOrCreateBars().GetQuietZone() - GetModuleWidth();
                starty = _h2i.GetY();

                GetOrCreateBars().GetElements().AddRange(addOn.GetOrCreateBars().GetElements());

                // The first and third rows sit at startx and two modules left of the bound's X.
                // The middle row is shifted one module further left and right, and each row moves
                // starty down by two modules.
                GetOrCreateBars().GetElements().Add(new BoundingBox(startx, starty, GetModuleWidth(), 2 * GetModuleWidth(), true));
                GetOrCreateBars().GetElements().Add(new BoundingBox(_h2i.GetX() - GetModuleWidth() * 2, starty, GetModuleWidth(), 2 * GetModuleWidth(), true));
                starty = starty + GetModuleWidth() * 2;

                GetOrCreateBars().GetElements().Add(new BoundingBox(startx - GetModuleWidth(), starty, GetModuleWidth(), 2 * GetModuleWidth(), true));
                GetOrCreateBars().GetElements().Add(new BoundingBox(_h2i.GetX() - GetModuleWidth(), starty, GetModuleWidth(), 2 * GetModuleWidth(), true));
                starty = starty + GetModuleWidth() * 2;

                GetOrCreateBars().GetElements().Add(new BoundingBox(startx, starty, GetModuleWidth(), 2 * GetModuleWidth(), true));
                GetOrCreateBars().GetElements().Add(new BoundingBox(_h2i.GetX() - GetModuleWidth() * 2, starty, GetModuleWidth(), 2 * GetModuleWidth(), true));
                starty = starty + GetModuleWidth() * 2;

                //move the UPC-E bars
                for (ai = 0; ai < symbol.GetElements().Count; ai++)
                {
                    // After the three rows, starty is six modules below the bound's Y, so every
                    // UPC-E element is shifted by startx and that starty.
                    r = symbol.GetElements()[ai];
                    r.X = r.X + startx;
                    r.Y = r.Y + starty;
                    symbol.GetElements()[ai] = r;
                }

                GetOrCreateBars().GetElements().AddRange(symbol.GetElements());

                //move horizontal positions by the add-on offset
                ElementLayout bars = GetOrCreateBars();
                bars.SetSpacing(bars.GetSpacing() + startx);
                bars.SetOriginY(bars.GetOriginY() + startx);
                bars.SetOriginX(bars.GetOriginX() + startx);
                bars.SetQuietZone(bars.GetQuietZone() + startx);
                bars.SetMargin(bars.GetMargin() + startx);
                bars.SetHeight(bars.GetHeight() + startx);
                bars.SetWidth(bars.GetWidth() + startx);
            }
        }

    }


    /// <summary>
    /// Called once from the constructor; see the field comments for how the tables are indexed.
    /// </summary>
    private void LoadPatterns()
    {
        paritySequences = new string[10] { 
		"EEEOOO",
		"EEOEOO",
		"EEOOEO",
		"EEOOOE",
		"EOEEOO",
		"EOOEEO",
		"EOOOEE",
		"EOEOEO",
		"EOEOOE",
		"EOOEOE" };

        alternateParitySequences = new string[10] { 
		"OOOEEE",
		"OOEOEE",
		"OOEEOE",
		"OOEEEO",
		"OEOOEE",
		"OEEOOE",
		"OEEEOO",
		"OEOEOE",
		"OEOEEO",
		"OEEOEO" };

        evenPatterns = new Hashtable();
        evenPatterns.Add('0', "1123");
        evenPatterns.Add('1', "1222");
        evenPatterns.Add('2', "2212");
        evenPatterns.Add('3', "1141");
        evenPatterns.Add('4', "2311");
        evenPatterns.Add('5', "1321");
        evenPatterns.Add('6', "4111");
        evenPatterns.Add('7', "2131");
        evenPatterns.Add('8', "3121");
        evenPatterns.Add('9', "2113");

        oddPatterns = new Hashtable();
        oddPatterns.Add('0', "3211");
        oddPatterns.Add('1', "2221");
        oddPatterns.Add('2', "2122");
        oddPatterns.Add('3', "1411");
        oddPatterns.Add('4', "1132");
        oddPatterns.Add('5', "1231");
        oddPatterns.Add('6', "1114");
        oddPatterns.Add('7', "1312");
        oddPatterns.Add('8', "1213");
        oddPatterns.Add('9', "3112");
    }

    /// <summary>
    /// Accepts 6 digits, or 7 or 8 digits led by '0'. Anything else, including null or non-digits,
    /// throws. The expanded number system is always 0.
    /// </summary>
    static internal string ExpandToUpcA(string sUPCA)
    {

        string temp = null;

        if (sUPCA != null)
        {
            if (Regex.IsMatch(sUPCA, digitsPattern))
            {
                if (sUPCA.Length == 6)
                    temp = sUPCA;
                else if (sUPCA.Length == 7)
                {
                    if (sUPCA[0] != '0') throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                    temp = sUPCA.Substring(1, 6);
                }
                else if (sUPCA.Length == 8)
                {
                    if (sUPCA[0] != '0') throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                    temp = sUPCA.Substring(1, 6);
                }
            }
        }

        if (temp == null) throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

        char one = temp[0];
        char two = temp[1];
        char three = temp[2];
        char four = temp[3];
        char five = temp[4];

        char six = temp[5];

        temp = "0";

        // The sixth digit selects where the zeros go. Example: "120340" has six '0' and becomes
        // "01200000034" before the check digit is appended.
        if (six == '0')
            temp = temp + one + two + "00000" + three + four + five;
        else if (six == '1')
            temp = temp + one + two + "10000" + three + four + five;
        else if (six == '2')
            temp = temp + one + two + "20000" + three + four + five;
        else if (six == '3')
            temp = temp + one + two + three + "00000" + four + five;
        else if (six == '4')
            temp = temp + one + two + three + four + "00000" + five;
        else if (six == '5')
            temp = temp + one + two + three + four + five + "00005";
        else if (six == '6')
            temp = temp + one + two + three + four + five + "00006";
        else if (six == '7')
            temp = temp + one + two + three + four + five + "00007";
        else if (six == '8')
            temp = temp + one + two + three + four + five + "00008";
        else
            temp = temp + one + two + three + four + five + "00009";

        string cc = UpcEanBarcode.ComputeCheckDigit(temp).ToString();

        // Only an 8-digit input carries its own check digit, which must match the one computed
        // from the expansion.
        if (sUPCA.Length == 8)
        {
            if (!cc[0].Equals(sUPCA[7])) throw new BarcodeException(11000, "Invalid UPC-E checksum.");
        }

        return  temp + cc;
    }

    /// <summary>
    /// Accepts exactly 12 digits starting with '0'; the check digit at index 11 is ignored. The
    /// rules are tried in order, and the first match wins.
    /// </summary>
    static internal string CompressToUpcE (string sUPCE)
    {
        if (sUPCE != null && (Regex.IsMatch(sUPCE, "^0\\d{11}$")))
        {
            // 0-1234-5000-0678-9
            char c1 = sUPCE[1];
            char c2 = sUPCE[2];
            char c3 = sUPCE[3];
            char c4 = sUPCE[4];
            char c5 = sUPCE[5];
            char c6 = sUPCE[6];
            char c7 = sUPCE[7];
            char c8 = sUPCE[8];
            char c9 = sUPCE[9];
            char c10 = sUPCE[10];

            // Example: "01234500005x" has c10 = '5', c6 to c9 zero and c5 = '5', so it gives
            // "123455". ExpandToUpcA turns that back into "01234500005".
            if (c10 == '5' || c10 == '6' || c10 == '7' || c10 == '8' || c10 == '9')
            {
                if ((c6 == '0' && c7 == '0' && c8 == '0' && c9 == '0' && c5 != '0'))
                    return new string(new char[] { c1, c2, c3, c4, c5, c10 });
            }

            // Four leading digits then five zeros: the last digit 4 marks this layout.
            if ((c5 == '0' && c6 == '0' && c7 == '0' && c8 == '0' && c9 == '0' && c4 != '0'))
                return new string(new char[] { c1, c2, c3, c4, c10, '4' });

            // A third digit of 0, 1 or 2 followed by four zeros keeps c8 to c10 and puts c3 last.
            if ((c3 == '0' || c3 == '1' || c3 == '2'))
            {
                if (c4 == '0' && c5 == '0' && c6 == '0' && c7 == '0')
                    return new string(new char[] { c1, c2, c8, c9, c10, c3 });
            }

            // A third digit of 3 or more followed by five zeros keeps c9 and c10, and the last
            // digit 3 marks the layout.
            if ((c3 == '3' || c3 == '4' || c3 == '5' || c3 == '6' || c3 == '7' || c3 == '8' || c3 == '9'))
            {
                if (c4 == '0' && c5 == '0' && c6 == '0' && c7 == '0' && c8 == '0')
                    return new string(new char[] { c1, c2, c3, c9, c10, '3' });
            }

            throw new BarcodeException(11000, "The specified UPC-A code cannot be converted to UPC-E.");
        }
        else
            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

    }


    [System.Runtime.CompilerServices.SpecialName]
    override public bool HasValidInput()
    {
        // Reports true only when an add-on fallback level is set, whatever the main digits
        // contain.
        return FallbackLevel > 0;
    }

}
