/*
 * Turns the barcode text into a Code 39 sequence of bars and spaces. It looks up a pattern string
 * for each character and hands it to the inherited AddPattern and AddBar builders.
 * InitializeLayout validates the text, runs the base layout, then calls InitTechFist, which adds
 * the start symbol, each data symbol, an optional modulo-43 check symbol and the stop symbol, and
 * finally sets the caption. A mode flag read by IsValidInput, InitTechFist and ComputeChecksum
 * decides whether each input character is first expanded through a 128-entry table or looked up
 * directly. Both lookup tables are filled once, in the constructor, from resource strings.
 */
using Neodynamic.SDK.Printing;
using System;
using System.Collections;
using System.Text.RegularExpressions;

/// <summary>
/// Generate 3 of 9 (Code 39) barcode.
/// </summary>
internal class Code39Encoder: BarcodeSymbology2
{

    /// <summary>
    /// Available chars
    /// </summary>
    protected Hashtable EncodingTable;
    /// <summary>
    /// Indexed by the CP-1252 byte of an input character; each entry is a string of EncodingTable
    /// keys that is emitted in that character's place. It has 128 entries, so only byte values 0 to
    /// 127 have an entry, and a higher value throws IndexOutOfRangeException.
    /// </summary>
    private string[] extendedTable;
    /// <summary>
    /// Selects the expanded mode. It should not change between validation, layout and checksum,
    /// because all three read it and must agree on how each input character is expanded.
    /// </summary>
    private bool usingElementTable;

    /// <summary>
    /// Constructor
    /// </summary>
    public Code39Encoder()
    {
        // Expanded mode is the default; SetUsingElementTable switches to direct lookup.
        usingElementTable = true;
        // Both tables are loaded before any layout call, because InitTechFist and ComputeChecksum
        // index them without checks.
        LoadEncodingTable();
        LoadExtendedTable();
    }

    #region "Technology Settings"

    /// <summary>
    /// Passed as the second argument of every AddPattern call in this class.
    /// </summary>
    protected static string SpacerPattern = ResourceStrings2.GetString(1460768327);
    private static string RegexPattern = ResourceStrings2.GetString(1460768343);
    private static string RegexPattern3 = ResourceStrings2.GetString(1460768297);

    public bool IsUsingElementTable()
    {
        return this.usingElementTable;
    }

    public void SetUsingElementTable(bool value)
    {
        this.usingElementTable = value;
    }

    /// <summary>
    /// To be override by inherited classes
    /// </summary>
    protected virtual char StartCharacter()
    {
        // An override must return a key present in EncodingTable; otherwise the Hashtable indexer
        // yields null and InitTechFist passes a null pattern to AddPattern.
        return '*';
    }

    /// <summary>
    /// To be override by inherited classes
    /// </summary>
    protected virtual char StopCharacter()
    {
        // The same rule applies as for StartCharacter. The stop pattern is the last element added
        // and gets no separator after it.
        return '*';
    }

    #endregion

    #region "Virtual Methods"

    /// <summary>
    /// Generate Code 39 barcode image
    /// </summary>
    internal override void InitializeLayout()
    {
        // Null or empty data fails first with code 10000, and text rejected by IsValidInput fails
        // with code 11000. Only text that passes both checks reaches base.InitializeLayout.
        if (this.GetBarcodeData() == null || this.GetBarcodeData().Length == 0)
        {
            throw new Neodynamic.SDK.Printing.BarcodeException(10000);
        }
        else if (!this.IsValidInput(this.GetBarcodeData()))
        {
            throw new Neodynamic.SDK.Printing.BarcodeException(11000);
        }
        else
            base.InitializeLayout();

        // Reached only when both checks passed, so symbol elements are added after
        // base.InitializeLayout has run.
        InitTechFist();
    }

    /// <summary>
    /// Initializes technology. Can be overriden by inherited classes.
    /// </summary>
    protected virtual void InitTechFist()
    {
        // Start symbol, followed on the next line by the one-module separator element that also
        // follows every data and check symbol but not the stop symbol.
        AddPattern((string)EncodingTable[this.StartCharacter()], SpacerPattern);

        AddBar(false, GetModuleWidth());

        for (int i = 0; i < this.GetBarcodeData().Length; i++)
        {
            if (this.usingElementTable)
            {
                // In expanded mode one input character may become several table characters, each
                // emitted as its own symbol. For example, a two-character entry yields two symbols
                // and two separators for that one input character.
                string sChar = extendedTable[this.ToCp1252Byte(this.GetBarcodeData()[i])];
                for (int j = 0; j < sChar.Length; j++)
                    AppendChar(sChar[j]);
            }
            else
                AppendChar(this.GetBarcodeData()[i]);
        }

        if (this.GetUseChecksum())
        {
            //Calculate Checksum
            try
            {
                char checkSumChar = this.ComputeChecksum();

                AddPattern((string)EncodingTable[checkSumChar], SpacerPattern);

                AddBar(false, GetModuleWidth());
                // SetTag keeps the check character so that the caption code below can read it back
                // with GetTag during this same call.
                SetTag(checkSumChar);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        // Stop symbol ends the sequence with no trailing separator.
        AddPattern((string)EncodingTable[this.StopCharacter()], SpacerPattern);

        if (this.GetShowLabel())
        {
            // The caption starts from the raw input text, not from the expanded table characters.
            string readableText = this.GetBarcodeData();

            // The check character is appended only when both GetUseChecksum and GetEnabled are
            // true.
            if (this.GetUseChecksum() && this.GetEnabled())
                readableText += this.GetTag().ToString();

            // When GetVisible is true, the start and stop characters wrap the text. For example,
            // data "AB" with check character 'C' and the default '*' becomes "*ABC*".
            if (this.GetVisible())
                readableText = this.StartCharacter().ToString() + readableText + this.StopCharacter().ToString();

            this.SetCaption(readableText);
        }
    }

    //Append Chars in interleaved mode (Bar, Space)
    private void AppendChar(char c)
    {
        // One data symbol plus a one-module separator. A character missing from EncodingTable gets
        // a null pattern from the Hashtable indexer.
        AddPattern((string)EncodingTable[c], SpacerPattern);

        //Append Bar Space
        AddBar(false, GetModuleWidth());
    }

    /// <summary>
    /// Verifies whether barcode data is valid
    /// </summary>
    /// <returns></returns>
    public virtual bool IsValidInput(string codeText)
    {
        // The regex follows the mode: RegexPattern3 when input is expanded through extendedTable,
        // RegexPattern when characters are looked up directly in EncodingTable.
        if (this.usingElementTable == true)
            return Regex.IsMatch(codeText, RegexPattern3);
        else
            return Regex.IsMatch(codeText, RegexPattern);
    }

    /// <summary>
    /// Calculates check sum digit
    /// </summary>
    /// <returns></returns>
    protected internal virtual char ComputeChecksum()
    {
        // Each counted character adds its index in the string fetched with ID 1460768258, and the
        // sum modulo 43 indexes that same string to get the check character. For example, a sum of
        // 100 gives 100 % 43 = 14, which selects the fifteenth character.
        if (this.GetBarcodeData() != null && this.GetBarcodeData().Length > 0)
        {
            int sum = 0;

            for (int i = 0; i < this.GetBarcodeData().Length; i++)
            {
                if (this.usingElementTable)
                {
                    string sChar = extendedTable[this.ToCp1252Byte(this.GetBarcodeData()[i])];
                    for (int j = 0; j < sChar.Length; j++)
                    {
                        // In expanded mode the sum runs over the expanded table characters, so it
                        // covers the symbols actually emitted. '*' characters are skipped in both
                        // modes.
                        if (sChar[j] != '*')
                            sum += ResourceStrings2.GetString(1460768258).IndexOf(sChar[j]);
                    }
                }
                else if (this.GetBarcodeData()[i] != '*')
                    sum += ResourceStrings2.GetString(1460768258).IndexOf(this.GetBarcodeData()[i]);
            }

            // A character absent from the string adds -1 through IndexOf. If that makes the sum
            // negative, the remainder is negative and indexing throws, which the catch below turns
            // into code 13000.
            int checkDigit = sum % 43;

            try
            {
                if (checkDigit > 42)
                    return '0';
                else
                    return ResourceStrings2.GetString(1460768258)[checkDigit];
            }
            catch
            {
                throw new Neodynamic.SDK.Printing.BarcodeException(13000); //Could not calculate checksum!;
            }
        }
        else
        {
            //No barcode data!
            throw new Neodynamic.SDK.Printing.BarcodeException(13000); //Could not calculate checksum!;
        }
    }

    #endregion

    #region "Encodation Tables"

    //Code39
    //Patterns for bar widths.
    private void LoadEncodingTable()
    {
        // Rebuilt from scratch on each call. Hashtable.Add throws on a repeated key, so each
        // character appears once: 0-9, A-Z and eight symbols, 44 entries in all.
        EncodingTable = new Hashtable();

        EncodingTable.Add('0', ResourceStrings2.GetString(1460768240));
        EncodingTable.Add('1', ResourceStrings2.GetString(1460768192));
        EncodingTable.Add('2', ResourceStrings2.GetString(1460768208));
        EncodingTable.Add('3', ResourceStrings2.GetString(1460768160));
        EncodingTable.Add('4', ResourceStrings2.GetString(1460768176));
        EncodingTable.Add('5', ResourceStrings2.GetString(1460768128));
        EncodingTable.Add('6', ResourceStrings2.GetString(1460768144));
        EncodingTable.Add('7', ResourceStrings2.GetString(1460768096));
        EncodingTable.Add('8', ResourceStrings2.GetString(1460768112));
        EncodingTable.Add('9', ResourceStrings2.GetString(1460768064));
        EncodingTable.Add('A', ResourceStrings2.GetString(1460768080));
        EncodingTable.Add('B', ResourceStrings2.GetString(1460768032));
        EncodingTable.Add('C', ResourceStrings2.GetString(1460768048));
        EncodingTable.Add('D', ResourceStrings2.GetString(1460768000));
        EncodingTable.Add('E', ResourceStrings2.GetString(1460768016));
        EncodingTable.Add('F', ResourceStrings2.GetString(1460767968));
        EncodingTable.Add('G', ResourceStrings2.GetString(1460767984));
        EncodingTable.Add('H', ResourceStrings2.GetString(1460767936));
        EncodingTable.Add('I', ResourceStrings2.GetString(1460767952));
        EncodingTable.Add('J', ResourceStrings2.GetString(1460767904));
        EncodingTable.Add('K', ResourceStrings2.GetString(1460767920));
        EncodingTable.Add('L', ResourceStrings2.GetString(1460767872));
        EncodingTable.Add('M', ResourceStrings2.GetString(1460767888));
        EncodingTable.Add('N', ResourceStrings2.GetString(1460767840));
        EncodingTable.Add('O', ResourceStrings2.GetString(1460767856));
        EncodingTable.Add('P', ResourceStrings2.GetString(1460767808));
        EncodingTable.Add('Q', ResourceStrings2.GetString(1460767824));
        EncodingTable.Add('R', ResourceStrings2.GetString(1460767776));
        EncodingTable.Add('S', ResourceStrings2.GetString(1460767792));
        EncodingTable.Add('T', ResourceStrings2.GetString(1460767744));
        EncodingTable.Add('U', ResourceStrings2.GetString(1460767760));
        EncodingTable.Add('V', ResourceStrings2.GetString(1460767712));
        EncodingTable.Add('W', ResourceStrings2.GetString(1460767728));
        EncodingTable.Add('X', ResourceStrings2.GetString(1460767680));
        EncodingTable.Add('Y', ResourceStrings2.GetString(1460767696));
        EncodingTable.Add('Z', ResourceStrings2.GetString(1460767648));
        EncodingTable.Add('-', ResourceStrings2.GetString(1460767664));
        EncodingTable.Add('.', ResourceStrings2.GetString(1460767616));
        EncodingTable.Add(' ', ResourceStrings2.GetString(1460767632));
        EncodingTable.Add('$', ResourceStrings2.GetString(1460767584));
        EncodingTable.Add('/', ResourceStrings2.GetString(1460767600));
        EncodingTable.Add('+', ResourceStrings2.GetString(1460767552));
        EncodingTable.Add('%', ResourceStrings2.GetString(1460767568));
        // '*' is the default start and stop character, so StartCharacter and StopCharacter rely on
        // this entry being present.
        EncodingTable.Add('*', ResourceStrings2.GetString(1460767520));
    }

    private void LoadExtendedTable()
    {
        // Array position equals the CP-1252 byte value that InitTechFist and ComputeChecksum use
        // as the index, so the order of the entries matters.
        extendedTable = new string[]{
        ResourceStrings2.GetString(1460767536),
        ResourceStrings2.GetString(1460767545),
        ResourceStrings2.GetString(1460767502),
        ResourceStrings2.GetString(1460767511),
        ResourceStrings2.GetString(1460767516),
        ResourceStrings2.GetString(1460767461),
        ResourceStrings2.GetString(1460767466),
        ResourceStrings2.GetString(1460767475),
        ResourceStrings2.GetString(1460767480),
        ResourceStrings2.GetString(1460767425),
        ResourceStrings2.GetString(1460767446),
        ResourceStrings2.GetString(1460767455),
        ResourceStrings2.GetString(1460767396),
        ResourceStrings2.GetString(1460767405),
        ResourceStrings2.GetString(1460767410),
        ResourceStrings2.GetString(1460767419),
        ResourceStrings2.GetString(1460767360),
        ResourceStrings2.GetString(1460767369),
        ResourceStrings2.GetString(1460767390),
        ResourceStrings2.GetString(1460767335),
        ResourceStrings2.GetString(1460767340),
        ResourceStrings2.GetString(1460767349),
        ResourceStrings2.GetString(1460767354),
        ResourceStrings2.GetString(1460767299),
        ResourceStrings2.GetString(1460767304),
        ResourceStrings2.GetString(1460767313),
        ResourceStrings2.GetString(1460767270),
        ResourceStrings2.GetString(1460767279),
        ResourceStrings2.GetString(1460767284),
        ResourceStrings2.GetString(1460767293),
        ResourceStrings2.GetString(1460767234),
        ResourceStrings2.GetString(1460767243),
        ResourceStrings2.GetString(1460771115),
        ResourceStrings2.GetString(1460767248),
        ResourceStrings2.GetString(1460767257),
        ResourceStrings2.GetString(1460767214),
        ResourceStrings2.GetString(1460767223),
        ResourceStrings2.GetString(1460767228),
        ResourceStrings2.GetString(1460767173),
        ResourceStrings2.GetString(1460767178),
        ResourceStrings2.GetString(1460767187),
        ResourceStrings2.GetString(1460767192),
        ResourceStrings2.GetString(1460767137),
        ResourceStrings2.GetString(1460767158),
        ResourceStrings2.GetString(1460767167),
        ResourceStrings2.GetString(1460769947),
        ResourceStrings2.GetString(1460767108),
        ResourceStrings2.GetString(1460767116),
        ResourceStrings2.GetString(1460767125),
        ResourceStrings2.GetString(1460770816),
        ResourceStrings2.GetString(1460767133),
        ResourceStrings2.GetString(1460771107),
        ResourceStrings2.GetString(1460767077),
        ResourceStrings2.GetString(1460767085),
        ResourceStrings2.GetString(1460767093),
        ResourceStrings2.GetString(1460767101),
        ResourceStrings2.GetString(1460767045),
        ResourceStrings2.GetString(1460767053),
        ResourceStrings2.GetString(1460767061),
        ResourceStrings2.GetString(1460767066),
        ResourceStrings2.GetString(1460767011),
        ResourceStrings2.GetString(1460767016),
        ResourceStrings2.GetString(1460767025),
        ResourceStrings2.GetString(1460766982),
        ResourceStrings2.GetString(1460766991),
        ResourceStrings2.GetString(1460768383),
        ResourceStrings2.GetString(1460766996),
        ResourceStrings2.GetString(1460767004),
        ResourceStrings2.GetString(1460766948),
        ResourceStrings2.GetString(1460766956),
        ResourceStrings2.GetString(1460769808),
        ResourceStrings2.GetString(1460766964),
        ResourceStrings2.GetString(1460766972),
        ResourceStrings2.GetString(1460766916),
        ResourceStrings2.GetString(1460766924),
        ResourceStrings2.GetString(1460766932),
        ResourceStrings2.GetString(1460766940),
        ResourceStrings2.GetString(1460766884),
        ResourceStrings2.GetString(1460766892),
        ResourceStrings2.GetString(1460766900),
        ResourceStrings2.GetString(1460766908),
        ResourceStrings2.GetString(1460766852),
        ResourceStrings2.GetString(1460766860),
        ResourceStrings2.GetString(1460766868),
        ResourceStrings2.GetString(1460766876),
        ResourceStrings2.GetString(1460766820),
        ResourceStrings2.GetString(1460766828),
        ResourceStrings2.GetString(1460766836),
        ResourceStrings2.GetString(1460766844),
        ResourceStrings2.GetString(1460766788),
        ResourceStrings2.GetString(1460766796),
        ResourceStrings2.GetString(1460766804),
        ResourceStrings2.GetString(1460766813),
        ResourceStrings2.GetString(1460766754),
        ResourceStrings2.GetString(1460766763),
        ResourceStrings2.GetString(1460766768),
        ResourceStrings2.GetString(1460766777),
        ResourceStrings2.GetString(1460766734),
        ResourceStrings2.GetString(1460766743),
        ResourceStrings2.GetString(1460766748),
        ResourceStrings2.GetString(1460778981),
        ResourceStrings2.GetString(1460778986),
        ResourceStrings2.GetString(1460778995),
        ResourceStrings2.GetString(1460779000),
        ResourceStrings2.GetString(1460778945),
        ResourceStrings2.GetString(1460778966),
        ResourceStrings2.GetString(1460778975),
        ResourceStrings2.GetString(1460778916),
        ResourceStrings2.GetString(1460778925),
        ResourceStrings2.GetString(1460778930),
        ResourceStrings2.GetString(1460778939),
        ResourceStrings2.GetString(1460778880),
        ResourceStrings2.GetString(1460778889),
        ResourceStrings2.GetString(1460778910),
        ResourceStrings2.GetString(1460778855),
        ResourceStrings2.GetString(1460778860),
        ResourceStrings2.GetString(1460778869),
        ResourceStrings2.GetString(1460778874),
        ResourceStrings2.GetString(1460778819),
        ResourceStrings2.GetString(1460778824),
        ResourceStrings2.GetString(1460778833),
        ResourceStrings2.GetString(1460778790),
        ResourceStrings2.GetString(1460778799),
        ResourceStrings2.GetString(1460778804),
        ResourceStrings2.GetString(1460778813),
        ResourceStrings2.GetString(1460778754),
        ResourceStrings2.GetString(1460778763),
        ResourceStrings2.GetString(1460778768)
        };
    }

    #endregion

}
