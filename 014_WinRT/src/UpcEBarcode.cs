/*
 * Encodes a numeric value as a six-digit compressed barcode drawn into the inherited bar layout,
 * optionally adding a second symbol built from extra data. Build splits the input at '|', checks
 * the numeric part, decides whether the extra data can be used, and runs the base build and then
 * DrawBarcode. DrawBarcode builds a full digit text with a check digit and picks a parity string
 * by check digit and number system. It then appends one seven-module pattern per digit from two
 * complementary tables that Init fills. When ExtensionType is 1 or 2, DrawBarcode builds a
 * supplementary encoder, places its bars first, adds six small marker bars and moves the main bars
 * below them.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Windows.UI;
using Neodynamic.WinRT;

/// <summary>
/// Defines UPCE Barcode settings.
/// </summary>
internal sealed class UpcEBarcode : Ean13Encoder
{
    /// <summary>
    /// Parity strings indexed by check digit (0-9), used when mType is System0; each character
    /// picks the table for one of the six encoded digits.
    /// </summary>
    private string[] mArrP;
    /// <summary>
    /// Same ten parity strings as mArrP with every 'P' and 'E' swapped, used for any number system
    /// other than System0.
    /// </summary>
    private string[] mArrI;
    /// <summary>
    /// Seven-module patterns used for digits whose parity character is 'E'.
    /// </summary>
    private Dictionary<char, string> mDictionaryE0;
    /// <summary>
    /// Seven-module patterns for the other parity; each string is the bitwise complement of the
    /// matching mDictionaryE0 entry.
    /// </summary>
    private Dictionary<char, string> mDictionaryE1;
    /// <summary>
    /// The digits that DrawBarcode actually encodes, one pattern per character, rebuilt on every
    /// draw.
    /// </summary>
    private string mEan;
    /// <summary>
    /// Number system; it chooses between mArrP and mArrI in DrawBarcode.
    /// </summary>
    private UpcE mType;
    /// <summary>
    /// Text after the first '|' in the value, set by Build and encoded as the supplementary symbol.
    /// </summary>
    private string mExtraData = string.Empty;
    /// <summary>
    /// Shared pattern that both Build and ExpandSixDigitCode match the value against.
    /// </summary>
    private static string mNumericOnlyPattern = "";

    /// <summary>
    /// Initializes a new instance of the <see cref="UpcEBarcode" /> class.
    /// </summary>
    public UpcEBarcode()
        : base()
    {
        Init();
        mType = UpcE.System0;
    }

    /// <summary>
    /// Selects the supplementary symbol: DrawBarcode tries a sequence encoder for 1, falls back to
    /// 2 on failure, and uses a MicroPDF417 encoder for 2. Build resets it to 0 when there is no
    /// extra data or the extra data fails the Code 128 charset check.
    /// </summary>
    internal short ExtensionType
    {
        get;
        set;
    }


    /// <summary>
    /// Gets the type.
    /// </summary>
    /// <returns>The type.</returns>
    public UpcE Caption()
    {
        return mType;
    }

    /// <summary>
    /// Sets the type.
    /// </summary>
    /// <param name="value">The type.</param>
    public void SetNumberSystem(UpcE value)
    {
        // Takes effect on the next DrawBarcode, where it selects the parity table.
        mType = value;
    }


    /// <summary>
    /// This method performs the validation of the barcode's value.
    /// If data is valid, it proceeds to build the bars pattern.
    /// </summary>
    /// <exception cref="ArgumentException">Thrown when Value to encode is either null, empty, or does not match the encoding rules.</exception>
    internal override void Build()
    {
        if (Content() == null || Content().Length == 0)
        {
            throw new ArgumentException("Invalid value. Value must not be null or empty");
        }

        // "123456|ABC" becomes the value "123456" with extra data "ABC"; characters after a second
        // '|' are dropped.
        string[] valueHelper = Content().Split('|');
        base.Content(valueHelper[0]);
        mExtraData = valueHelper.Length > 1 ? valueHelper[1] : string.Empty;

        // Only 6, 11 or 12 characters pass. An 11-digit value sets Inverted, and a 12-digit value
        // must end with the check digit of its first 11 digits.
        if (BarcodeBase.IsMatch(Content(), mNumericOnlyPattern))
        {

            if (Content().Length != 6)
            {
                if (Content().Length < 11 || Content().Length > 12)
                {
                    throw new ArgumentException("Invalid value length");
                }
            }


            if (Content().Length == 11)
            {
                Inverted(true);
            }
            else if (Content().Length != 6 && !Caption(Content()))
            {
                throw new ArgumentException("Invalid value.");
            }

        }
        else
        {
            throw new ArgumentException("Invalid value.");
        }


        // A non-empty extra data that passes the charset check leaves ExtensionType as the caller
        // set it.
        if (mExtraData.Length > 0)
        {
            if (!Code128Barcode.CheckCharset(mExtraData))
            {
                ExtensionType = 0;
            }
        }
        else
        {
            ExtensionType = 0;
        }

        // The base build runs before drawing, so DrawBarcode sees the trimmed value and the state
        // the base class prepares.
        base.Build();
        this.DrawBarcode();
    }


    /// <summary>
    /// Compares the last digit with the check digit that CalculateCheckDigit computes from the
    /// first 11 digits. Any length other than 12 throws instead of returning false.
    /// </summary>
    public bool Caption(string code)
    {
        if (code.Length == 12)
        {
            int cdv = CalculateCheckDigit(code.Substring(0, 11));
            // Only the first character of the computed digit's text is compared with the twelfth
            // character of the code.
            string cdv1 = cdv.ToString().Substring(0, cdv.ToString().Length);

            return (cdv1[0] == code[11]);
        }

        throw new ArgumentException("Cannot Validate Checksum, invalid value length.");
    }


    /// <summary>
    /// Builds the bars pattern for this barcode.
    /// </summary>
    protected void DrawBarcode()
    {
        double currPos = 0.0;
        // Vertical shift for raised or lowered digits; with a narrow width of 2.6 it is 0.2.
        double allmoduleB = NarrowWidth() / 13.0;
        double startPos = Margin();
        string tmpTxt = null;
        int cd = 0;

        //process data
        currPos = startPos;
        // An 11-digit value gets its check digit appended. A 12-digit value already carries it at
        // index 11, which becomes cd.
        if (Content().Length == 11)
        {
            cd = CalculateCheckDigit(Content());
            tmpTxt = Content() + cd.ToString();
        }
        else
        {
            if (Content().Length == 6)
            {
                tmpTxt = ExpandSixDigitCode(Content());
                char chdigit = tmpTxt[11];
                cd = Int32.Parse(chdigit.ToString());
            }
            else
            {
                tmpTxt = Content();
                char chdigit = tmpTxt[11];
                cd = Int32.Parse(chdigit.ToString());
            }

        }
        mEan = String.Empty;

        string pr = tmpTxt.Substring(3, 3);
        if (pr == "100" || pr == "200" || pr == "300")
        {
            mEan = tmpTxt.Substring(1, 2) + tmpTxt.Substring(8, 3) + tmpTxt[3];
        }

        if (pr == "000" || pr == "010" || pr == "020" || pr == "030" || pr == "040" || pr == "050" || pr == "060")
        {
            mEan = tmpTxt.Substring(1, 3) + tmpTxt.Substring(9, 2) + "0000";
        }

        pr = tmpTxt.Substring(4, 2);
        if (pr == "10" || pr == "20" || pr == "30" || pr == "40" || pr == "50" || pr == "60" || pr == "70" || pr == "80" || pr == "90")
        {
            mEan = tmpTxt.Substring(1, 4) + tmpTxt[10] + "00000";
        }

        char ch = tmpTxt[5];

        pr = ch.ToString();
        if (pr != "")
        {
            mEan = tmpTxt.Substring(1, 5) + tmpTxt[10];
        }

        ((BarcodeBase)this).Caption(tmpTxt[0] + mEan + tmpTxt[11]);

        // When centered, the opening pattern uses tall bars, and the cursor after it is recorded
        // as MaxX.
        if (Centered())
        {
            UseTallBars(true);
            AppendPattern("", "");
            UseTallBars(false);
            GetBars().MaxX(Cursor());
        }
        else
        {
            AppendPattern("", "");
        }

        //process

        string patches = String.Empty;
        // The check digit picks one of ten parity strings. For example, cd 3 under System0 gives
        // "PPEEEP": digits 3, 4 and 5 use mDictionaryE0 and the rest use mDictionaryE1.
        if (mType == UpcE.System0)
        {
            patches = this.mArrP[cd];
        }
        else
        {
            patches = this.mArrI[cd];
        }
        string code = String.Empty;
        for (int i = 0; i < mEan.Length; i++)
        {
            // Margin is moved up or down by allmoduleB only while one digit pattern is appended.
            // The direction depends on the parity and on AppendControl or IsLowered for that
            // digit.
            if (patches[i] == 'E')
            {
                if (Ean13Encoder.AppendControl(mEan[i]))
                {
                    this.Margin(currPos + allmoduleB);
                }
                else if (Ean13Encoder.IsLowered(this.mEan[i]))
                {
                    this.Margin(currPos - allmoduleB);
                }

                code = mDictionaryE0[mEan[i]];

            }
            else
            {
                if (Ean13Encoder.AppendControl(this.mEan[i]))
                {
                    this.Margin(currPos - allmoduleB);
                }
                else if (Ean13Encoder.IsLowered(mEan[i]))
                {
                    this.Margin(currPos + allmoduleB);
                }

                code = mDictionaryE1[this.mEan[i]];
            }
            this.AppendPattern(code, "");
            // Restores the base margin so that the next digit starts from the same height.
            this.Margin(currPos);
        }

        // The cursor before the closing pattern is stored as CenterY, and the closing pattern uses
        // tall bars as the opening one does.
        if (Centered())
        {
            GetBars().CenterY(Cursor());
            UseTallBars(true);
            AppendPattern("", "");
            UseTallBars(false);
        }
        else
        {
            AppendPattern("", "");
        }

        GetBars().Offset(Cursor());

        // Digit text is encoded only when the base caption setting is non-zero.
        if (base.Caption() != 0)
        {
            EncodeDigits(SupplementText());
        }

        if (ExtensionType > 0)
        {
            BarcodeBase tmpSettings = null;

            if (ExtensionType == 1)
            {
                // Any exception from the sequence encoder switches to the MicroPDF417 path below
                // instead of failing the draw.
                try
                {
                    tmpSettings = new SequenceGenerator();
                    (tmpSettings as SequenceGenerator).CurrentStage = 2;
                    tmpSettings.Content(mExtraData);
                    tmpSettings.NarrowWidth(this.NarrowWidth());
                    tmpSettings.WideRatio(this.WideRatio());
                    tmpSettings.Build();
                }
                catch
                {
                    ExtensionType = 2;
                }
            }

            if (ExtensionType == 2)
            {
                tmpSettings = new MicroPdf417Encoder();
                (tmpSettings as MicroPdf417Encoder).Columns = 2;
                tmpSettings.Content(mExtraData);
                tmpSettings.NarrowWidth(this.NarrowWidth());
                tmpSettings.WideRatio(this.WideRatio());
                tmpSettings.Build();
            }

            // The merge runs only when the supplementary encoder produced bars; otherwise the main
            // symbol stays as drawn.
            if (tmpSettings.GetBars().GetBars().Count > 0)
            {
                // The main bars are copied aside and cleared so that the supplementary bars come
                // first in the list and the main bars can be re-added after shifting.
                List<ElementBounds> oldPatternMods = new List<ElementBounds>();
                oldPatternMods.AddRange(GetBars().GetBars());
                GetBars().GetBars().Clear();

                BarcodeBounds supplementR = tmpSettings.GetBars().GetBounds();

                // Horizontal shift for the main symbol: with a supplement width of 40, an Offset
                // of 30 and a narrow width of 1, mainOffset is 9.
                double mainOffset = supplementR.Width() - GetBars().Offset() - this.NarrowWidth();

                double offset = supplementR.Height();

                GetBars().GetBars().AddRange(tmpSettings.GetBars().GetBars());
                // Six marker elements in three rows, each row 2 × NarrowWidth tall, start at the
                // supplement's height. Each row has one element near mainOffset and one near the
                // supplement's right edge.
                GetBars().GetBars().Add(new ElementBounds(
                    mainOffset,
                    offset,
                    this.NarrowWidth(),
                    2 * this.NarrowWidth(),
                    true));

                GetBars().GetBars().Add(new ElementBounds(
                    supplementR.Width() - this.NarrowWidth() * 2,
                    offset,
                    this.NarrowWidth(),
                    2 * this.NarrowWidth(),
                    true));

                offset += 2 * NarrowWidth();

                GetBars().GetBars().Add(new ElementBounds(
                    mainOffset - this.NarrowWidth(),
                    offset,
                    this.NarrowWidth(),
                    2 * this.NarrowWidth(),
                    true));

                GetBars().GetBars().Add(new ElementBounds(
                    supplementR.Width() - this.NarrowWidth(),
                    offset,
                    this.NarrowWidth(),
                    2 * this.NarrowWidth(),
                    true));

                offset += 2 * NarrowWidth();

                GetBars().GetBars().Add(new ElementBounds(
                    mainOffset,
                    offset,
                    this.NarrowWidth(),
                    2 * this.NarrowWidth(),
                    true));

                GetBars().GetBars().Add(new ElementBounds(
                    supplementR.Width() - this.NarrowWidth() * 2,
                    offset,
                    this.NarrowWidth(),
                    2 * this.NarrowWidth(),
                    true));

                offset += 2 * NarrowWidth();


                // Each main bar moves right by mainOffset and down past the supplement and the
                // three marker rows. With a supplement height of h and a narrow width of 1, tops
                // grow by h + 6.
                for (int i = 0; i < oldPatternMods.Count; i++)
                {
                    ElementBounds tmpP = oldPatternMods[i];
                    tmpP.Left(tmpP.Left() + mainOffset);
                    tmpP.Top(tmpP.Top() + offset);
                    oldPatternMods[i] = tmpP;
                }


                GetBars().GetBars().AddRange(oldPatternMods);

                // The layout's recorded extents are all shifted by mainOffset to match the moved
                // bars.
                BarLayout layout = GetBars();
                layout.CenterX(layout.CenterX() + mainOffset);
                layout.MaxY(layout.MaxY() + mainOffset);
                layout.MaxX(layout.MaxX() + mainOffset);
                layout.Offset(layout.Offset() + mainOffset);
                layout.CenterY(layout.CenterY() + mainOffset);
                layout.MinY(layout.MinY() + mainOffset);
                layout.MinX(layout.MinX() + mainOffset);


            }
        }

    }




    private void Init()
    {
        // Tables are indexed by check digit, so each needs exactly ten entries.
        this.mArrP = new string[10] { 
            "PPPEEE", "PPEPEE", "PPEEPE", "PPEEEP", "PEPPEE", 
            "PEEPPE", "PEEEPP", "PEPEPE", "PEPEEP", "PEEPEP" };

        this.mArrI = new string[10] { 
            "EEEPPP", "EEPEPP", "EEPPEP", "EEPPPE", "EPEEPP", 
            "EPPEEP", "EPPPEE", "EPEPEP", "EPEPPE", "EPPEPE" };


        // Each key is a digit character. A digit not present here would throw KeyNotFoundException
        // in DrawBarcode.
        mDictionaryE0 = new Dictionary<char, string>();
        mDictionaryE0.Add('0', "0001101");
        mDictionaryE0.Add('1', "0011001");
        mDictionaryE0.Add('2', "0010011");
        mDictionaryE0.Add('3', "0111101");
        mDictionaryE0.Add('4', "0100011");
        mDictionaryE0.Add('5', "0110001");
        mDictionaryE0.Add('6', "0101111");
        mDictionaryE0.Add('7', "0111011");
        mDictionaryE0.Add('8', "0110111");
        mDictionaryE0.Add('9', "0001011");

        mDictionaryE1 = new Dictionary<char, string>();
        mDictionaryE1.Add('0', "1110010");
        mDictionaryE1.Add('1', "1100110");
        mDictionaryE1.Add('2', "1101100");
        mDictionaryE1.Add('3', "1000010");
        mDictionaryE1.Add('4', "1011100");
        mDictionaryE1.Add('5', "1001110");
        mDictionaryE1.Add('6', "1010000");
        mDictionaryE1.Add('7', "1000100");
        mDictionaryE1.Add('8', "1001000");
        mDictionaryE1.Add('9', "1110100");
    }


    /// <summary>
    /// Expands six digits into a longer digit string, inserting zeros according to the last digit,
    /// and appends a check digit. When the input has more than six characters, digits 1-6 are used.
    /// </summary>
    internal static string ExpandSixDigitCode(string str)
    {
        string value = null;

        if (str != null)
        {
            if (Regex.IsMatch(str, mNumericOnlyPattern))
            {

                if (str.Length == 6)
                {
                    value = str;
                }
                else if (str.Length > 6)
                {
                    value = str.Substring(1, 6); //middle part
                }
            }
        }

        // Null input, input that does not match, or input shorter than six digits falls back to
        // six zeros.
        if (value == null)
        {
            value = "".PadLeft(6, '0');
        }


        string ret = "";
        // The last digit picks the layout. For example, "123450" gives "12" + "0" + "0000" + "345"
        // = "1200000345", followed by its check digit.
        if (value[5] == '0' || value[5] == '1' || value[5] == '2')
        {
            ret = "" + (value.Substring(0, 2)) + (value[5]) + ("0000") + (value.Substring(2, 3));
            ret += (CalculateCheckDigit(ret)).ToString();
        }
        else if (value[5] == '3')
        {
            // A last digit of 3: "123453" gives "123" + "00000" + "45".
            ret = ret + value.Substring(0, 3) + ("00000") + value.Substring(3, 2);
            ret += (CalculateCheckDigit(ret)).ToString();
        }
        else if (value[5] == '4')
        {
            ret = "" + (value.Substring(0, 4)) + ("00000") + (value[4]);
            ret += (CalculateCheckDigit(ret)).ToString();
        }
        else
        {
            ret = "" + (value.Substring(0, 5)) + ("0000") + (value[5]);
            ret += (CalculateCheckDigit(ret)).ToString();
        }

        return ret;
    }


    /// <summary>
    /// Reports a checksum only when a supplementary symbol is selected, not when the main check
    /// digit exists.
    /// </summary>
    public override bool HasChecksum()
    {
        return ExtensionType > 0;
    }

}
