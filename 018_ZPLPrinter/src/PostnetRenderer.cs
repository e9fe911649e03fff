/// <summary>
/// Encodes a numeric code as six zero-suppressed digits and draws it as bar patterns on the base
/// class canvas, optionally together with a supplemental symbol. Validate splits the input at '|'
/// into main data and supplemental data, accepts main data of length 6, 11 or 12, checks the check
/// digit, then calls base.Validate and Render. Render builds the twelve-digit form and its six
/// compressed digits using ComputeCheckDigit, ExpandCode or CompressCode. The check digit picks a
/// parity string from one of two tables, chosen by the mode field, and each compressed digit is
/// drawn from the even or odd table between two guard patterns. When fallbackLevel is above zero,
/// Render builds a supplement with another encoder and lays it out together with divider bars and
/// the shifted main bars; the constructor runs InitTables so the tables exist before any Render.
/// </summary>
internal sealed class PostnetRenderer : BarcodeBase
{
    public PostnetRenderer()
    {
        InitTables();
        // Setting mode to the default value makes Render read primaryParityPatterns until SetMode
        // supplies any other value.
        mode = default(BarcodeFormat);
    }

    /// <summary>
    /// The shared digit-format pattern is applied to the main data in Validate and to the input in
    /// ExpandCode. Its exact content comes from the string table.
    /// </summary>
    private static string digitsPattern = StringTable.buo(-1373936205);

    //arrays used for Parity process
    private string[] primaryParityPatterns;
    /// <summary>
    /// The two parity tables each hold ten strings indexed by a check digit 0–9. Character i of the
    /// chosen string decides whether compressed digit i is drawn from evenPatterns ('E') or from
    /// oddPatterns (any other character).
    /// </summary>
    private string[] secondaryParityPatterns;
    /// <summary>
    /// Both hashtables are keyed by char values '0'–'9'. The lookup in Render therefore uses
    /// compressedData[i] directly, and a string key such as "0" would return null.
    /// </summary>
    private System.Collections.Hashtable evenPatterns;
    private System.Collections.Hashtable oddPatterns;

    /// <summary>
    /// Holds the six digits actually drawn as bars. Render sets it before the bar loop and before
    /// building the human-readable text.
    /// </summary>
    private string compressedData;

    /// <summary>
    /// Only the default value selects primaryParityPatterns. Every other BarcodeFormat value
    /// selects secondaryParityPatterns.
    /// </summary>
    private BarcodeFormat mode;

    public BarcodeFormat GetMode()
    {
        return mode;
    }
    
    public void SetMode(BarcodeFormat value)
    {
        mode = value;
    }
    
    //used for Supplemental barcode
    private string supplementalData = string.Empty;
    /// <summary>
    /// Controls the supplemental symbol built in Render from supplementalData. A value of 0 means
    /// none is built, 1 tries FullPageLayout and falls back to BlockEncoder, and 2 goes straight to
    /// BlockEncoder. Validate resets it to 0 when no data follows '|', and IsSupported reports
    /// whether it is above zero.
    /// </summary>
    internal short fallbackLevel;

    /// <summary>
    /// Rejects empty input, separates the supplement, checks the main digits, and finally draws
    /// everything through base.Validate and Render. Any failure stops the process with a
    /// BarcodeException before drawing.
    /// </summary>
    internal override void Validate()
    {
        if (GetCode() == null ||
            GetCode().Length == 0)
        {
            throw new BarcodeException(10000);
        }

        //+[addons code] ------
        string[] tempCode = GetCode().Split(new char[] { '|' });
        // Only the first two '|' segments are used. For "123456|12|9", the main part is "123456",
        // the supplement is "12", and "9" is dropped.
        base.SetValue(tempCode[0]);
        supplementalData = tempCode.Length > 1 ? tempCode[1] : string.Empty;
        //-[addons code] ------

        //validate EAN data
        if (BarcodeBase3.MatchesPattern(GetCode(), digitsPattern))
        {
            // Accepted lengths are 6, 11 or 12. A six-digit code skips both the range test and the
            // checksum test.
            if (GetCode().Length != 6) //6 is EXT (auto-verif digit)
                if (GetCode().Length < 11 ||
                    GetCode().Length > 12)//if not: 11 or 12
                {
                    throw new BarcodeException(11000);//Error: Bad EAN data!
                }

            // An 11-digit code has no check digit to verify here. Render later computes one and
            // appends it.
            if (GetCode().Length == 11)
            {
                //auto assign chk digit when 11 digits 
                SetShowBorder(true);
            }
            else
            {
                // Only length 12 reaches HasValidCheckDigit, which compares the twelfth digit
                // against the one computed from the first eleven.
                if (GetCode().Length != 6)
                    if (!HasValidCheckDigit(GetCode()))//verify checksum data
                    {
                        throw new BarcodeException(11000);//invalid checksum data!.
                    }
            }
        }
        else
        {
            throw new BarcodeException(11000);//Error: Bad EAN data!
        }

        //verify addons
        if (supplementalData.Length > 0)
        {
            // In matrix mode the supplement goes through Code128Encoder.ValidateSegments.
            // Otherwise a failed charset test raises error 11001 instead of 11000.
            if (GetUseMatrixMode())
            {
                Code128Encoder.ValidateSegments(supplementalData);
            }
            else if (!Code128Encoder.IsValidCharset(supplementalData))
            {
                throw new BarcodeException(11001);//error bad addons data
            }
        }
        else
        {
            fallbackLevel = 0;
        }

        // Render runs after base.Validate, so the drawn elements reflect the value and supplement
        // stored above.
        base.Validate();//ready to be built (as code)

        //it also draws the barcode elements
        Render();
    }

    /// <summary>
    /// Accepts only a twelve-character string and throws 11000 for any other length. For twelve
    /// characters it returns true when the check digit computed from the first eleven, converted to
    /// a char, equals the character at index 11.
    /// </summary>
    public bool HasValidCheckDigit(string barCodeData)
    {
        //checks if data includes a valid checksum digit
        if (barCodeData.Length == 12)
        {
            return System.Char.Parse(ComputeCheckDigit(barCodeData.Substring(0, 11)).ToString(System.Globalization.CultureInfo.InvariantCulture)) == barCodeData[11];
        }

        //else: throw an exception
        throw new BarcodeException(11000);
    }

    //Build barcode elements
    protected void Render()
    {
        // Sets a small horizontal nudge used for guard digits in the bar loop. For example, a
        // module width of 2.6 gives a nudge of 0.2.
        double __barW = GetModuleWidth() / 13d;
        // Keeps the starting scale value so it can be restored after each digit's temporary nudge.
        double __x = GetScale(); //initial x coord
        string __EANData = null;
        int __parityIndex = 0;

        // In every branch, __EANData ends up with its check digit at index 11, and __parityIndex
        // is that digit (0–9), which later indexes the parity table.
        if (GetCode().Length == 11) //check digit not included
        {
            __parityIndex = ComputeCheckDigit(GetCode());
            __EANData = GetCode() + __parityIndex.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        else if (GetCode().Length >= 6 && GetCode().Length <= 8) //compressed form, expand it
        {
            // Lengths 7 and 8 are handled here as well as 6. ExpandCode rebuilds the full form and
            // appends the check digit it computes.
            __EANData = ExpandCode(GetCode());

            __parityIndex = int.Parse(__EANData[11].ToString()); //11 chk digit in this cas
        }
        else
        {
            __EANData = GetCode();

            //EAN/UPC check digit
            __parityIndex = int.Parse(__EANData[11].ToString());
        }


        //get the 6 compressed digits
        if (GetCode().Length == 6)
        {
            // The six drawn digits come straight from the input when it is already compressed.
            // Otherwise they are derived from the twelve-digit form by CompressCode, which throws
            // if no suppression rule fits.
            compressedData = GetCode();
        }
        else if (GetCode().Length == 7 || GetCode().Length == 8) //prefix included
        {
            compressedData = GetCode().Substring(1, 6); //to get the 6 digits after the prefix
        }
        else
        {
            //strip the prefix and check digit
            compressedData = CompressCode(__EANData);
        }

        //set the encoded data
        SetHumanReadableText(__EANData[0].ToString() + compressedData + __EANData[11].ToString());

        //draw left guard bar
        if (GetShowCaptionBelow())
        {
            // With a caption below, the guard is drawn with tall bars, and the left group start is
            // recorded after the guard so the group covers only the data digits.
            SetUseTallBars(true);
            AddPattern(StringTable.buo(-1373936222), StringTable.buo(-1373936513));
            SetUseTallBars(false);
            GetCanvas().SetLeftGroupStart(GetX());
        }
        else
        {
            AddPattern(StringTable.buo(-1373936222), StringTable.buo(-1373936513));
        }

        string __bitstrip = string.Empty;
        if (mode == default(BarcodeFormat))
        {
            // The parity string must have at least six characters, one per compressed digit. A
            // check digit outside 0–9 would fall outside the ten-entry tables.
            __bitstrip = primaryParityPatterns[__parityIndex];
        }
        else
        {
            __bitstrip = secondaryParityPatterns[__parityIndex];
        }

        string __bits = string.Empty;
        for (int __i = 0; __i < compressedData.Length; __i++)
        {
            // For example, a parity character 'E' at position 2 draws compressedData[2] from
            // evenPatterns. Any other character draws it from oddPatterns.
            if (__bitstrip[__i] == 'E')
            {
                // When auto check digit is on, guard start or end digits are shifted by one nudge.
                // The direction is opposite for even and odd patterns: start digits move right in
                // even and left in odd, and end digits do the reverse.
                if (BarcodeBase.IsGuardStartDigit(compressedData[__i]) && GetAutoCheckDigit())
                {
                    SetScale(__x + __barW);
                }
                else if (BarcodeBase.IsGuardEndDigit(compressedData[__i]) && GetAutoCheckDigit())
                {
                    SetScale(__x - __barW);
                }

                __bits = (string)evenPatterns[compressedData[__i]];
            }
            else
            {
                if (BarcodeBase.IsGuardStartDigit(compressedData[__i]) && GetAutoCheckDigit())
                {
                    SetScale(__x - __barW);
                }
                else if (BarcodeBase.IsGuardEndDigit(compressedData[__i]) && GetAutoCheckDigit())
                {
                    SetScale(__x + __barW);
                }

                __bits = (string)oddPatterns[compressedData[__i]];
            }

            AddPattern(__bits, StringTable.buo(-1373936216));
            // The scale is restored after each digit, so nudges never accumulate across digits.
            SetScale(__x);
        }

        //draw right guard bar  
        if (GetShowCaptionBelow())
        {
            // The right group end is recorded before the right guard, mirroring the left group
            // start. SetSymbolEnd then marks the x position after the guard, which the supplement
            // layout uses as the main symbol's width.
            GetCanvas().SetRightGroupEnd(GetX());
            SetUseTallBars(true);
            AddPattern(StringTable.buo(-1373957151), StringTable.buo(-1373957230));
            SetUseTallBars(false);
        }
        else
        {
            AddPattern(StringTable.buo(-1373957151), StringTable.buo(-1373957230));
        }

        GetCanvas().SetSymbolEnd(GetX());


        //-[addons code] --
        if (GetSupplement() != 0)
        {
            RenderBarcode(GetSupplementText());
        }

        //draw Supplemental barcode
        //-[addons code] --
        if (fallbackLevel > 0)
        {
            BarcodeBase3 __sbSupplementalBarcode = null;

            // The FullPageLayout attempt swallows any exception and retries with BlockEncoder.
            // Exceptions from the BlockEncoder attempt are not caught and propagate to the caller.
            if (fallbackLevel == 1) //assume it as EAN-2 first
            {
                try
                {
                    __sbSupplementalBarcode = new FullPageLayout();
                    ((FullPageLayout)__sbSupplementalBarcode).Options = 2;
                    __sbSupplementalBarcode.SetValue(supplementalData);
                    __sbSupplementalBarcode.SetModuleWidth(GetModuleWidth());
                    __sbSupplementalBarcode.SetMagnification(GetMagnification());
                    __sbSupplementalBarcode.Validate();

                    //get SpecialCoordBarcodeElements
                    if (__sbSupplementalBarcode.GetAttributes().Count > 0)
                    {
                        // Copies the supplement's attribute entries into this renderer's own
                        // attributes so they survive after the helper object is discarded.
                        foreach (object key in __sbSupplementalBarcode.GetAttributes().Keys)
                        {
                            GetAttributes().Add(key, __sbSupplementalBarcode.GetAttributes()[key]);
                        }
                    }

                    //it's ok, we use EAN-2
                }
                catch //it should be EAN-5
                {
                    fallbackLevel = 2;
                }
            }

            if (fallbackLevel == 2) //EAN-5
            {
                __sbSupplementalBarcode = new BlockEncoder();
                ((BlockEncoder)__sbSupplementalBarcode).Density = 2;
                __sbSupplementalBarcode.SetValue(supplementalData);
                __sbSupplementalBarcode.SetModuleWidth(GetModuleWidth());
                __sbSupplementalBarcode.SetMagnification(GetMagnification());
                __sbSupplementalBarcode.Validate();

                //get SpecialCoordBarcodeElements
                if (__sbSupplementalBarcode.GetAttributes().Count > 0)
                {
                    foreach (object key in __sbSupplementalBarcode.GetAttributes().Keys)
                    {
                        GetAttributes().Add(key, __sbSupplementalBarcode.GetAttributes()[key]);
                    }
                }
            }

            //update Coordinates

            if (__sbSupplementalBarcode.GetCanvas().GetBars().Count > 0)
            {
                // Rebuilds the canvas in this order: supplement bars first, then three rows of
                // divider bars, then the original bars shifted right by __x2 and down below the
                // dividers.
                BarGroup __tmpRs = new BarGroup();

                //move main barcode elements aside
                __tmpRs.GetBars().AddRange(GetCanvas().GetBars());
                GetCanvas().GetBars().Clear();

                BarMetrics __crd = __sbSupplementalBarcode.GetCanvas().GetSize();

                // For example, a supplement width of 100, a symbol end of 60 and a module width of
                // 2 give __x2 = 100 − 60 − 2 = 38.
                double __x2 = __crd.GetWidth() - GetCanvas().GetSymbolEnd() - GetModuleWidth();
                // The rows start at the supplement height and move down two modules per row. With
                // a height of 30 and a module of 2, the rows sit at 30, 34 and 38, and the main
                // bars are offset by 42.
                double __y2 = __crd.GetHeight();

                //add Supplemental bar
                GetCanvas().GetBars().AddRange(__sbSupplementalBarcode.GetCanvas().GetBars());

                //add divisor bar
                GetCanvas().GetBars().Add(new Bar(__x2, __y2, GetModuleWidth(), 2 * GetModuleWidth(), true));
                // Each row adds a pair of bars one module wide and two modules tall, placed at or
                // near __x2 and near the supplement's right edge.
                GetCanvas().GetBars().Add(new Bar(__crd.GetWidth() - GetModuleWidth() * 2, __y2, GetModuleWidth(), 2 * GetModuleWidth(), true));

                //add left guard
                __y2 += GetModuleWidth() * 2;
                GetCanvas().GetBars().Add(new Bar(__x2 - GetModuleWidth(), __y2, GetModuleWidth(), 2 * GetModuleWidth(), true));
                GetCanvas().GetBars().Add(new Bar(__crd.GetWidth() - GetModuleWidth(), __y2, GetModuleWidth(), 2 * GetModuleWidth(), true));

                //add right guard
                __y2 += GetModuleWidth() * 2;
                GetCanvas().GetBars().Add(new Bar(__x2, __y2, GetModuleWidth(), 2 * GetModuleWidth(), true));
                GetCanvas().GetBars().Add(new Bar(__crd.GetWidth() - GetModuleWidth() * 2, __y2, GetModuleWidth(), 2 * GetModuleWidth(), true));

                //increment a gap 
                __y2 += GetModuleWidth() * 2;

                //add EAN bar
                for (int i = 0; i < __tmpRs.GetBars().Count; i++)
                {
                    Bar itemCurrent = __tmpRs.GetBars()[i];
                    itemCurrent.SetX(itemCurrent.GetX() + __x2);
                    itemCurrent.SetY(itemCurrent.GetY() + __y2);
                    // Writing the changed element back into the list is what keeps the new
                    // coordinates when Bar is a value type, because GetBars()[i] would then return
                    // a copy.
                    __tmpRs.GetBars()[i] = itemCurrent;
                }

                GetCanvas().GetBars().AddRange(__tmpRs.GetBars());

                //update rec coordinates
                GetCanvas().SetRightGroupStart(GetCanvas().GetRightGroupStart() + __x2);
                GetCanvas().SetLeftGroupEnd(GetCanvas().GetLeftGroupEnd() + __x2);
                GetCanvas().SetLeftGroupStart(GetCanvas().GetLeftGroupStart() + __x2);
                GetCanvas().SetSymbolEnd(GetCanvas().GetSymbolEnd() + __x2);
                GetCanvas().SetRightGroupEnd(GetCanvas().GetRightGroupEnd() + __x2);
                GetCanvas().SetSupplementEnd(GetCanvas().GetSupplementEnd() + __x2);
                GetCanvas().SetSupplementStart(GetCanvas().GetSupplementStart() + __x2);
            }
        }
    }

    //Init method fill arrays for parity processing
    private void InitTables()
    {
        // Both parity tables have exactly ten entries, matching check digits 0–9.
        primaryParityPatterns = new string[] { StringTable.buo(-1373957217), StringTable.buo(-1373957240), StringTable.buo(-1373957195), StringTable.buo(-1373957210), StringTable.buo(-1373957293), StringTable.buo(-1373957284), StringTable.buo(-1373957303), StringTable.buo(-1373957254), StringTable.buo(-1373957273), StringTable.buo(-1373957360) };
        secondaryParityPatterns = new string[] { StringTable.buo(-1373957347), StringTable.buo(-1373957362), StringTable.buo(-1373957317), StringTable.buo(-1373957340), StringTable.buo(-1373957935), StringTable.buo(-1373957950), StringTable.buo(-1373957937), StringTable.buo(-1373957896), StringTable.buo(-1373957915), StringTable.buo(-1373957994) };

        // The even table and the odd table each map every digit character '0'–'9' to its bar
        // pattern string, which AddPattern draws.
        evenPatterns = new System.Collections.Hashtable();
        //A-table
        evenPatterns.Add('0', StringTable.buo(-1373937071));
        evenPatterns.Add('1', StringTable.buo(-1373937060));
        evenPatterns.Add('2', StringTable.buo(-1373937077));
        evenPatterns.Add('3', StringTable.buo(-1373937034));
        evenPatterns.Add('4', StringTable.buo(-1373937027));
        evenPatterns.Add('5', StringTable.buo(-1373937048));
        evenPatterns.Add('6', StringTable.buo(-1373937129));
        evenPatterns.Add('7', StringTable.buo(-1373937150));
        evenPatterns.Add('8', StringTable.buo(-1373937143));
        evenPatterns.Add('9', StringTable.buo(-1373937100));


        oddPatterns = new System.Collections.Hashtable();
        //B-table
        oddPatterns.Add('0', StringTable.buo(-1373936953));
        oddPatterns.Add('1', StringTable.buo(-1373936910));
        oddPatterns.Add('2', StringTable.buo(-1373936903));
        oddPatterns.Add('3', StringTable.buo(-1373936924));
        oddPatterns.Add('4', StringTable.buo(-1373937005));
        oddPatterns.Add('5', StringTable.buo(-1373936994));
        oddPatterns.Add('6', StringTable.buo(-1373937019));
        oddPatterns.Add('7', StringTable.buo(-1373936976));
        oddPatterns.Add('8', StringTable.buo(-1373936961));
        oddPatterns.Add('9', StringTable.buo(-1373936982));


    }

    /// <summary>
    /// Accepts 6, 7 or 8 digits that match digitsPattern. Seven- and eight-digit inputs must start
    /// with '0', and their next six digits are used. Null input, any other length or a non-matching
    /// string throws 11000.
    /// </summary>
    internal static string ExpandCode(string ucc12)
    {
        //expands the zero-suppressed code to its full-length form

        string tmp = null;

        if (ucc12 != null)
            if (System.Text.RegularExpressions.Regex.IsMatch(ucc12, digitsPattern))
            {
                if (ucc12.Length == 6) //assume 6 digits w/o chk 
                {
                    tmp = ucc12;
                }
                else if (ucc12.Length == 7) //assume chk digit also is there and 0 prefix (UPC-A range?)
                {
                    if (ucc12[0] != '0') //UCC number starts with 0 for UPC-A numbers
                    {
                        throw new BarcodeException(11000);
                    }

                    tmp = ucc12.Substring(1, 6);
                }
                else if (ucc12.Length == 8) //assume chk and pref digits are there
                {
                    if (ucc12[0] != '0') //UCC number starts with 0 for UPC-A numbers
                    {
                        throw new BarcodeException(11000);
                    }

                    tmp = ucc12.Substring(1, 6);
                }
            }

        if (tmp == null)
        {
            throw new BarcodeException(11000);
        }
        

        // Takes the first five of the six digits as separate characters. The sixth digit, tmp[5],
        // chooses where table strings are inserted among them.
        string prefix;
        var __charValue = tmp[0];
        var __charValue1 = tmp[1];
        var __charValue2 = tmp[2];
        var __charValue3 = tmp[3];
        var __charValue4 = tmp[4];
        
        prefix = StringTable.buo(-1373932764);

        // Sixth digits 0–2 insert a string after the second digit, 3 after the third, and 4 after
        // the fourth. Digits 5–9 append one of five strings after all five digits.
        switch (tmp[5])
        {
            case '0':
                prefix += __charValue.ToString() + __charValue1.ToString() + StringTable.buo(-1373929840) + __charValue2.ToString() + __charValue3.ToString() + __charValue4.ToString(); break;
            case '1':
                prefix += __charValue.ToString() + __charValue1.ToString() + StringTable.buo(-1373958013) + __charValue2.ToString() + __charValue3.ToString() + __charValue4.ToString(); break;
            case '2':
                prefix += __charValue.ToString() + __charValue1.ToString() + StringTable.buo(-1373958001) + __charValue2.ToString() + __charValue3.ToString() + __charValue4.ToString(); break;
            case '3':
                prefix += __charValue.ToString() + __charValue1.ToString() + __charValue2.ToString() + StringTable.buo(-1373929840) + __charValue3.ToString() + __charValue4.ToString(); break;
            case '4':
                prefix += __charValue.ToString() + __charValue1.ToString() + __charValue2.ToString() + __charValue3.ToString() + StringTable.buo(-1373929840) + __charValue4.ToString(); break;
            case '5':
                prefix += __charValue.ToString() + __charValue1.ToString() + __charValue2.ToString() + __charValue3.ToString() + __charValue4.ToString() + StringTable.buo(-1373957957); break;
            case '6':
                prefix += __charValue.ToString() + __charValue1.ToString() + __charValue2.ToString() + __charValue3.ToString() + __charValue4.ToString() + StringTable.buo(-1373957977); break;
            case '7':
                prefix += __charValue.ToString() + __charValue1.ToString() + __charValue2.ToString() + __charValue3.ToString() + __charValue4.ToString() + StringTable.buo(-1373958061); break;
            case '8':
                prefix += __charValue.ToString() + __charValue1.ToString() + __charValue2.ToString() + __charValue3.ToString() + __charValue4.ToString() + StringTable.buo(-1373958049); break;
            default:
                prefix += __charValue.ToString() + __charValue1.ToString() + __charValue2.ToString() + __charValue3.ToString() + __charValue4.ToString() + StringTable.buo(-1373958069); break;
        }

        //last, calculates check digit
        string chkDigit = BarcodeBase.ComputeCheckDigit(prefix).ToString();

        // Only an eight-digit input carries its own check digit, so only then is it compared with
        // the computed one; a mismatch throws 11000 with an extra message.
        if (ucc12.Length == 8)
        {
            //validate chk digit when ucc12 contains it
            if (chkDigit[0] != ucc12[7])
            {
                throw new BarcodeException(11000, StringTable.buo(-1373958025)); //checkdigit error
            }
        }

        return prefix + chkDigit;
    }
    
    /// <summary>
    /// Applies four zero-suppression rules to characters 1–11 of the full form, in order, and
    /// returns the first match. Input that is null, does not match the table pattern, or fits no
    /// rule throws 11000.
    /// </summary>
    internal static string CompressCode(string ucc13)
    {
        //compresses the full-length code to its 6 zero-suppressed digits
        if (ucc13 != null)
            if (System.Text.RegularExpressions.Regex.IsMatch(ucc13, StringTable.buo(-1373958127)))
            {
                char n1n, n2n, n3n, n4n, n5n, n6n, n7n, n8n, n9n, n10n, n11n;

                n1n = ucc13[1];
                n2n = ucc13[2];
                n3n = ucc13[3];
                n4n = ucc13[4];
                n5n = ucc13[5];
                n6n = ucc13[6];
                n7n = ucc13[7];
                n8n = ucc13[8];
                n9n = ucc13[9];
                n10n = ucc13[10];
                n11n = ucc13[11];


                // Rule one applies when character 10 is 5–9, characters 6–9 are zeros, and
                // character 5 is not zero. For example, "012345000058" gives "123455".
                if (n10n == '5' || n10n == '6' || n10n == '7' || n10n == '8' || n10n == '9')
                {
                    if (n6n == '0' && n7n == '0' && n8n == '0' && n9n == '0' && n5n != '0')
                    {
                        return n1n.ToString() + n2n.ToString() + n3n.ToString() + n4n.ToString() + n5n.ToString() + n10n.ToString();
                    }
                }

                // Rule two applies when characters 5–9 are zeros and character 4 is not zero. It
                // keeps characters 1–4 and 10, then appends a table string.
                if (n5n == '0' && n6n == '0' && n7n == '0' && n8n == '0' && n9n == '0' && n4n != '0')
                {
                    return n1n.ToString() + n2n.ToString() + n3n.ToString() + n4n.ToString() + n10n.ToString() + StringTable.buo(-1373933348);
                }

                // Rule three applies when character 3 is 0–2 and characters 4–7 are zeros. For
                // example, "012000003455" fails the first two rules and gives "12" + "345" + "0" =
                // "123450".
                if (n3n == '0' || n3n == '1' || n3n == '2')
                {
                    if (n4n == '0' && n5n == '0' && n6n == '0' && n7n == '0')
                    {
                        return n1n.ToString() + n2n.ToString() + n8n.ToString() + n9n.ToString() + n10n.ToString() + n3n.ToString();
                    }
                }

                // Rule four applies when character 3 is 3–9 and characters 4–8 are zeros. It keeps
                // characters 1–3, 9 and 10, then appends a table string.
                if (n3n == '3' || n3n == '4' || n3n == '5' || n3n == '6' || n3n == '7' || n3n == '8' || n3n == '9')
                {
                    if (n4n == '0' && n5n == '0' && n6n == '0' && n7n == '0' && n8n == '0')
                    {
                        return n1n.ToString() + n2n.ToString() + n3n.ToString() + n9n.ToString() + n10n.ToString() + StringTable.buo(-1373933356);
                    }
                }

                //throw an exception otherwise
                throw new BarcodeException(11000, StringTable.buo(-1373958143));
            }

        throw new BarcodeException(11000);

    }
    
    /// <summary>
    /// Returns true only while a supplemental symbol is requested, meaning fallbackLevel is 1 or 2.
    /// </summary>
    public override bool IsSupported()
    {
        return fallbackLevel > 0;
    }
    
}
