/*
 * Turns the value text into Code 128 bar patterns. ResetBarCollection checks the text against a
 * regex chosen by codeSet, resets the base collection, and then calls DrawBars. For a fixed set
 * (A, B or C), DrawBars maps each character, or each digit pair in C, to a symbol value through
 * the lookup tables. It then adds the start, data, check and stop patterns. For Auto, EncodeAuto
 * picks the start set from the leading characters and inserts switch values 99, 100 and 101 as
 * digit runs and character ranges change. When the text opens with 201, 202 or 203, EncodeExplicit
 * lets those markers choose the sets instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;

using Neodynamic.WebControls.BarcodeProfessional;

/// <summary>
/// Constructs Code 128 barcode instances.
/// </summary>
internal partial class Code128Barcode : BarcodeSymbology
{
    /// <summary>
    /// Indexed by symbol value. Each start, data, switch and check value is looked up here to get
    /// the string passed to AddPattern.
    /// </summary>
    private string[] code128_charSet;
    /// <summary>
    /// Lookup tables for sets A, B and C. FindIndex searches one for a character code, and a
    /// position found is treated as that character's symbol value. A result of -1 is treated as not
    /// found.
    /// </summary>
    private int[] code128_tableA;
    private int[] code128_tableB;
    private int[] code128_tableC;
    /// <summary>
    /// Chooses both the validation pattern in IsValid and the encoding path in DrawBars. The
    /// constructor sets it to Auto.
    /// </summary>
    private Neodynamic.WebControls.BarcodeProfessional.Code128 codeSet;

    public Code128Barcode()
    {
        // The tables must be filled before any encoding, since DrawBars, EncodeAuto and
        // EncodeExplicit all read them.
        InitializeTables();
        codeSet = Neodynamic.WebControls.BarcodeProfessional.Code128.Auto;
        SetIsDrawn(true);
    }

    /// <summary>
    /// start_A is passed as the second AddPattern argument for every start, data, switch and check
    /// pattern in this class. Stop patterns use a different resource string.
    /// </summary>
    private static string start_A = ResourceStrings.GetString(2108214182);
    private static string patternA = ResourceStrings.GetString(2108212146);
    private static string patternB = ResourceStrings.GetString(2108212127);
    private static string patternC = ResourceStrings.GetString(2108212172);
    private static string patternAuto = ResourceStrings.GetString(2108211748);

    public Neodynamic.WebControls.BarcodeProfessional.Code128 GetCodeSet()
    {
        return this.codeSet;
    }

    public void SetCodeSet(Neodynamic.WebControls.BarcodeProfessional.Code128 value)
    {
        codeSet = value;
    }

    /// <summary>
    /// Checks Illegal Characters.
    /// </summary>
    /// <exception cref="BarcodeException">Thrown when BarcodeException exception occurs.</exception>
    internal override void ResetBarCollection()
    {
        // Null or empty text throws 10000, and text rejected by IsValid throws 11000. Drawing is
        // reached only after both checks pass.
        if (GetValueText() == null || GetValueText().Length == 0)
            throw new BarcodeException(10000);
        else if (IsValid(GetValueText()) == false)
            throw new BarcodeException(11000);

        // The base reset runs first, so DrawBars adds its patterns after the reset.
        base.ResetBarCollection();
        DrawBars();
    }

    public bool IsValid(string code)
    {
        string pattern = string.Empty;
        switch (codeSet)
        {
            case Neodynamic.WebControls.BarcodeProfessional.Code128.A:
                pattern = patternA;
                break;
            case Neodynamic.WebControls.BarcodeProfessional.Code128.B:
                pattern = patternB;
                break;
            case Neodynamic.WebControls.BarcodeProfessional.Code128.C:
                pattern = patternC;
                break;
            case Neodynamic.WebControls.BarcodeProfessional.Code128.Auto:
                pattern = patternAuto;
                break;
        }

        // Regex.IsMatch succeeds on a match anywhere in code, so whether the whole string is
        // checked depends on anchors inside the chosen pattern.
        return Regex.IsMatch(code, pattern);
    }

    /// <summary>
    /// Sums the set's start value (103, 104 or 105) and each symbol value times its 1-based
    /// position, then takes the result mod 103. It returns the table entry at that index, which
    /// DrawBars maps back with FindIndex. Example for set B with symbol values 33 and 34: 104 +
    /// 33*1 + 34*2 = 205, and 205 % 103 = 102.
    /// </summary>
    public int CalculateCheckDigit()
    {
        int sum = 0, i, count = 0;
        if (GetValueText() != null && GetValueText().Length > 0)
        {
            int sTable = 0, code = 0, index;
            // DrawBars calls this only for sets A, B and C. Under Auto, sTable stays 0 and ct
            // stays empty.
            int[] ct = new int[0];
            switch (codeSet)
            {
                case Neodynamic.WebControls.BarcodeProfessional.Code128.A:
                    sTable = 103;
                    ct = code128_tableA;
                    break;
                case Neodynamic.WebControls.BarcodeProfessional.Code128.B:
                    sTable = 104;
                    ct = code128_tableB;
                    break;
                case Neodynamic.WebControls.BarcodeProfessional.Code128.C:
                    sTable = 105;
                    ct = code128_tableC;
                    break;
            }

            // index_c is the position weight. It starts at 1 and grows once per symbol, so once
            // per digit pair in set C.
            int index_c = 1, code_c = 0;

            for (i = 0; i < GetValueText().Length; i++)
            {
                if (codeSet == Neodynamic.WebControls.BarcodeProfessional.Code128.C)
                {
                    string cd = GetValueText()[i].ToString(CultureInfo.InvariantCulture);
                    // The pre-increment consumes the second digit of a pair. A trailing odd digit
                    // is parsed alone, so "123" gives 12 and then 3.
                    if (++i < GetValueText().Length)
                        cd += GetValueText()[i].ToString(CultureInfo.InvariantCulture);
                    code_c = Int32.Parse(cd);
                    count = FindIndex(ct, code_c);
                    if (count != -1)
                        sum += count * index_c;
                    else
                        throw new BarcodeException(13000);
                }
                else
                {
                    code = GetValueText()[i];
                    count = FindIndex(ct, code);
                    if (count != -1)
                        sum += count * index_c;
                    else
                        throw new BarcodeException(13000);
                }

                index_c++;
            }

            // The modulo keeps the index in 0 to 102. Any failure while reading ct at that index
            // is reported as BarcodeException 13000.
            index = ((sum + sTable) % 103);
            int result;
            try
            {
                result = ct[index];
            }
            catch 
            {
                throw new BarcodeException(13000);
            }

            return result;
        }
        else
            throw new BarcodeException(13000);
    }

    protected virtual void DrawBars()
    {
        int i;
        int[] ct;
        int index_c, code_c;
        StringBuilder dataChecking = new StringBuilder();
        string str;
        
        // Auto hands all pattern building to EncodeAuto. The checksum-text step below still runs
        // for every set.
        if (codeSet == Neodynamic.WebControls.BarcodeProfessional.Code128.Auto)
        {
            EncodeAuto();
        }
        else
        {
            ct = new int[0];
            switch (codeSet)
            {
                case Neodynamic.WebControls.BarcodeProfessional.Code128.A:
                    ct = code128_tableA;
                    // Each fixed set adds its own start pattern before any data pattern.
                    AddPattern(ResourceStrings.GetString(2108212305), start_A);
                    break;
                case Neodynamic.WebControls.BarcodeProfessional.Code128.B:
                    ct = code128_tableB;
                    AddPattern(ResourceStrings.GetString(2108212318), start_A);
                    break;
                case Neodynamic.WebControls.BarcodeProfessional.Code128.C:
                    ct = code128_tableC;
                    AddPattern(ResourceStrings.GetString(2108212395), start_A);    
                    break;
            }

            // In set C, index_c stays 0 and the parsed two-digit number is used directly as the
            // code128_charSet index.
            index_c = 0; code_c = 0;

            for (i = 0; i < GetValueText().Length; i++)
            {
                if (codeSet == Neodynamic.WebControls.BarcodeProfessional.Code128.C)
                {
                    str = GetValueText()[i].ToString(CultureInfo.InvariantCulture);
                    if (++i < GetValueText().Length)
                        str += GetValueText()[i].ToString(CultureInfo.InvariantCulture);

                    code_c = Int32.Parse(str);
                    if (index_c != -1)
                        AddPattern(code128_charSet[code_c], start_A);
                }
                else
                {
                    code_c = GetValueText()[i];
                    // A character missing from ct adds no pattern here. CalculateCheckDigit then
                    // throws 13000 for that character, so the draw still fails.
                    index_c = FindIndex(ct, code_c);
                    if (index_c != -1)
                        AddPattern(code128_charSet[index_c], start_A);
                }                
            }

            try 
            {
                // CalculateCheckDigit returns a table entry, not a symbol value. FindIndex turns
                // it back into the position used as the check symbol.
                int checksum = CalculateCheckDigit();
                index_c = FindIndex(ct, checksum);
                if (index_c != -1)
                    AddPattern(code128_charSet[index_c], start_A);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            
            // The stop pattern uses its own resource strings for both AddPattern arguments.
            AddPattern(ResourceStrings.GetString(2108212408), ResourceStrings.GetString(2108214229));
        }

        // Rebuilds the display text without the marker values 201 to 203 and 300 to 303. Every
        // other character is kept in order.
        if (GetShowChecksum()==true)
        {
            dataChecking = new StringBuilder();
            int code_t = 0;
            for (i = 0; i < GetValueText().Length; i++)
            {
                code_t = GetValueText()[i];

                if (code_t != 201 && code_t != 202 && code_t != 203 && code_t != 300 && code_t != 301 && code_t != 302 && code_t != 303)
                    dataChecking.Append(GetValueText()[i]);
            }

            SetCustomText(dataChecking.ToString());
        }

    }

    /// <summary>
    /// Counts consecutive ASCII digits starting at index. Examples: "12AB" from index 0 gives 2,
    /// and an index at or past the end gives 0.
    /// </summary>
    private int getNumeric(int index)
    {
        int len = 0;
        for (; index < GetValueText().Length; index++)
        {
            if ((GetValueText()[index] < '0') ||
                (GetValueText()[index] > '9'))
                break;

            ++len;
            continue;
        }
        return len;
    }

    private void EncodeAuto()
    {
        int i, j;
        List<int> lista;
        char sTable;
        int checksum, sTableNum, firstChar;
        // Index 0 is safe here because ResetBarCollection rejects empty text. A leading 201, 202
        // or 203 switches to explicit set selection.
        firstChar = GetValueText()[0];
        if (firstChar == 201 || firstChar == 202 || firstChar == 203)
        {
            EncodeExplicit();
            return;
        }
        lista = new List<int>();
        i = 0;
        sTable = 'B';
        sTableNum = 104;
        int j2 = getNumeric(0);

        // Starts in set C when the whole text is exactly two digits, or when it has four or more
        // leading digits. Example: in "12345AB" the run of 5 is cut to 4, giving pairs 12 and 34
        // with i = 4. The C case then adds 100 to switch to B, and '5', 'A' and 'B' are encoded in
        // B.
        if (GetValueText().Length == 2 && j2 == 2 || GetValueText().Length >= 4 && j2 >= 4)
        {
            sTable = 'C';
            sTableNum = 105;
            // An odd run drops its last digit, which is encoded later in set A or B.
            if ((j2 % 2) != 0)
                j2--;

            for (j = 0; j < j2; j += 2)
            {
                checksum = Int32.Parse(GetValueText()[j].ToString(CultureInfo.InvariantCulture) + GetValueText()[j + 1].ToString(CultureInfo.InvariantCulture));
                lista.Add(checksum);
            }
            i += j2;
        }
        else if (firstChar < 32)
        {
            sTable = 'A';
            sTableNum = 103;
            lista.Add(FindIndex(code128_tableA, firstChar));
            i += 1;
        }
        else
        {
            sTable = 'B';
            sTableNum = 104;
	        lista.Add(FindIndex(code128_tableB, firstChar));
            i += 1;
        }

        switch (sTable)
        {
            case 'A':
                AddPattern(ResourceStrings.GetString(2108212305), start_A);
                break;
            case 'B':
                AddPattern(ResourceStrings.GetString(2108212318), start_A);
                break;
            case 'C':
                AddPattern(ResourceStrings.GetString(2108212395), start_A);
                break;
        }

        // Each pass either consumes characters or only adds a switch value. The C case never
        // advances i, so the same character is revisited in the new set.
        while (i < GetValueText().Length)
        {
            switch (sTable)
            {
                case 'A':    //Table A
                    j2 = getNumeric(i);
                    if (j2 >= 4)
                    {
                        // An odd run of four or more digits encodes its first digit in the current
                        // set. This leaves an even count for set C.
                        if (j2 % 2 != 0)
                        {
                            lista.Add(FindIndex(code128_tableA, GetValueText()[i]));
                            j2--;
                            i++;
                        }
                        sTable = 'C';
                        // 99 switches to set C, 100 to set B and 101 to set A.
                        lista.Add(99);
                        for (j = i; j < i + j2; j += 2)
                        {
                            checksum = Int32.Parse(GetValueText()[j].ToString(CultureInfo.InvariantCulture) + GetValueText()[j + 1].ToString(CultureInfo.InvariantCulture));
                            lista.Add(checksum);
                        }
                        i += j2;
                    }
                    else if ((GetValueText()[i] >= 0x00 && GetValueText()[i] <= '_') ||
                            GetValueText()[i] >= 300 && GetValueText()[i] <= 303)
                    {
                        lista.Add(FindIndex(code128_tableA, GetValueText()[i]));
                        i++;
                    }
                    else
                    {
                        sTable = 'B';
                        lista.Add(100);
                        lista.Add(FindIndex(code128_tableB, GetValueText()[i]));
                        i += 1;
                    }
                    break;

                case 'B':
                    j2 = getNumeric(i);
                    if (j2 >= 4)
                    {
                        if (j2 % 2 != 0)
                        {
                            lista.Add(FindIndex(code128_tableB, GetValueText()[i]));
                            j2--;
                            i++;
                        }
                        sTable = 'C';
                        lista.Add(99);
                        for (j = i; j < i + j2; j += 2)
                        {
                            checksum = Int32.Parse(GetValueText()[j].ToString(CultureInfo.InvariantCulture) + GetValueText()[j + 1].ToString(CultureInfo.InvariantCulture));
                            lista.Add(checksum);
                        }
                        i += j2;
                    }
                    else if ((GetValueText()[i] >= ' ' && GetValueText()[i] <= 127) ||
                                (GetValueText()[i] >= 300 && GetValueText()[i] <= 303))
                    {
                        lista.Add(FindIndex(code128_tableB, GetValueText()[i]));
                        i++;
                    }
                    else
                    {
                        sTable = 'A';
	    			    lista.Add(101);
			    	    lista.Add(FindIndex(code128_tableA, GetValueText()[i]));
                        i += 1;
                    }
                    break;
                case 'C':
                    // Set C only chooses the next set: A when the character is a control
                    // character, B otherwise.
                    j2 = getNumeric(i);
                    if (j2 == 1)
                    {
                        if ((GetValueText().Length) < (i + 1))
                        {
                            if (GetValueText()[i + 1] <= 31)
                            {   //control characters (NUL - US)
                                sTable = 'A';
                                lista.Add(101);
                            }
                            else
                            {
                                sTable = 'B';
                                lista.Add(100);
                            }
                        }
                        else
                        {
                            sTable = 'B';
                            lista.Add(100);
                        }
                    }
                    else if ((GetValueText()[i]) <= 31)
                    {	//control characters (NUL - US)
                        sTable = 'A';
                        lista.Add(101);
                    }
                    else
                    {
                        sTable = 'B';
                        lista.Add(100);
                    }
                    break;
            }

            // Stops once every character has been consumed.
            if (i >= GetValueText().Length)
                break;
        }

        // sTableNum already holds the start value, and each symbol adds its value times its
        // 1-based position. Example: start B with values [33, 34] gives 104 + 33 + 68 = 205.
        int[] Lista1 = lista.ToArray();
        for (i = 0; i < Lista1.Length; i++)
        {
            AddPattern(code128_charSet[Lista1[i]], start_A);
            sTableNum += Lista1[i] * (i + 1);
        }

        // Unlike the fixed-set path, the check value from the mod 103 is used directly as the
        // code128_charSet index. For example, 205 % 103 = 102 selects entry 102.
        int x = sTableNum % 103;
        AddPattern(code128_charSet[x], start_A);
        AddPattern(ResourceStrings.GetString(2108212408), ResourceStrings.GetString(2108214229));
    }

    /// <summary>
    /// The first character picks the start set, and later 201, 202 and 203 markers add switch
    /// values. Example: [202, 'A', 203, '1', '2'] starts in B (104) and produces the values for 'A'
    /// in B, then 99, then 12.
    /// </summary>
    private void EncodeExplicit()
    {
		char next = 'A';
        ArrayList lista;
        int val, i, j;
        int sum = 103;


        int code_128 = GetValueText()[0];
		// 201, 202 and 203 map to sets A, B and C with start values 103, 104 and 105. Any other
		// first character leaves set A with 103.
		if ( code_128 == 201)
		{
            next = 'A';
            sum = 103;
		}

		if ( code_128 == 202)
		{
		    next = 'B';
		    sum = 104;
		}

		if ( code_128 == 203)
		{
		    next = 'C';
		    sum = 105;
		}

		switch( next )
		{
            case 'A':
                AddPattern(ResourceStrings.GetString(2108212305), start_A);
                break;
            case 'B':
                AddPattern(ResourceStrings.GetString(2108212318), start_A);
                break;
            case 'C':
                AddPattern(ResourceStrings.GetString(2108212395), start_A);	//start table C
                break;
		}
		lista = new ArrayList();

        val = 0;
		// The loop starts at 1 because index 0 is the start selector and is not encoded as data.
		for( i = 1; i < GetValueText().Length; i++)
		{
            val = GetValueText()[i];
            if (val == 201)
			{
				next = 'A';
                lista.Add(101);
            }
			else
			if  (val == 202)
			{
				next = 'B';
                lista.Add(100);
            }
			else
			if (val == 203 )
			{
				next = 'C';
                lista.Add(99);
            }
			else
			if (val >= 300)
			{
				if (next=='C')
                    lista.Add(FindIndex(code128_tableC, val));
				else
				if (next=='A')
					lista.Add(FindIndex(code128_tableA, val));
				else
                    lista.Add(FindIndex(code128_tableB, val));
			}
			else
			if (next == 'C')
			{
                // In set C, the next character is read as the second digit and skipped by the i++
                // below.
                j = Int32.Parse(GetValueText()[i].ToString(CultureInfo.InvariantCulture) + GetValueText()[i + 1].ToString(CultureInfo.InvariantCulture));
                lista.Add(j);
                i++;
			}
			else
			if (next == 'A')
			{
                j = FindIndex(code128_tableA, val);
                lista.Add(j);
			}
			else
			if (next == 'B')
			{
                j = FindIndex(code128_tableB, val);
                lista.Add(j);
			}
		}

        // The ArrayList of boxed ints becomes an int[] for the weighted sum.
        int[] x = (int[])lista.ToArray(typeof(int));

        for (j = 0; j < x.Length; j++)
		{
            AddPattern(code128_charSet[x[j]], start_A);
            sum += x[j] * (j + 1);
		}

        // The checksum is the start value plus position-weighted symbol values, mod 103, used
        // directly as the code128_charSet index.
        int checksum_t = sum % 103;
        AddPattern(code128_charSet[checksum_t], start_A);
        AddPattern(ResourceStrings.GetString(2108212408), ResourceStrings.GetString(2108214229));
    }
}
