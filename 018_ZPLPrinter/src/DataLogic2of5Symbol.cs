/*
 * Builds a Data Logic 2 of 5 symbol by calling AddPattern in order: one opening pair, then for
 * each code character its byteTable pattern and a fixed second string followed by another fixed
 * pair, then one closing pair; the code becomes the caption when GetShowCaption is true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;


// Data Logic 2 of 5. Ported from part 007.
internal sealed class DataLogic2of5Symbol : GlyphWriterBase
{
    protected override void WriteEntries()
    {
        AddPattern(ResourceStrings2.GetString(1460780064), ResourceStrings2.GetString(1460780087));

        for (int i = 0; i < GetCode().Length; i++)
        {
            // Characters absent from byteTable yield a null pattern.
            AddPattern((string)byteTable[GetCode()[i]], ResourceStrings2.GetString(1460764866));
            AddPattern(ResourceStrings2.GetString(1460766705), ResourceStrings2.GetString(1460780090));
        }

        AddPattern(ResourceStrings2.GetString(1460780034), ResourceStrings2.GetString(1460780040));

        if (GetShowCaption())
        {
            SetHumanReadableText(GetCode());
        }
    }
}
