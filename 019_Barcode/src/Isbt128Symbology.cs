/*
 * Validates and encodes data for the selected Isbt128DataStructure, whose integer value indexes
 * SymbologyTables for prefix, validation pattern and check-character need. SetData strips the
 * prefix if present and validates the rest. Structure 22 is a compound form in which each listed
 * item is checked separately. BuildSymbols re-adds the prefix, computes check characters where
 * needed and formats the encoded text.
 */
using System.Collections;
using Neodynamic.Web.MVC.Barcode;

internal sealed class Isbt128Symbology : ChecksumBase
{
    private Isbt128DataStructure dataStructure;

    private string checkCharacters = string.Empty;

    private string data = string.Empty;

    public Isbt128DataStructure GetDataStructure()
    {
        return dataStructure;
    }

    public void SetDataStructure(Isbt128DataStructure value)
    {
        dataStructure = value;
    }

    public override string GetData()
    {
        return base.GetData();
    }

    public override void SetData(string value)
    {
        int structureIndex = (int)dataStructure;
        string identifier = SymbologyTables.Prefixes[structureIndex];
        string content = null;
        // The identifier is optional on input; BuildSymbols re-adds it, so it is encoded once
        // either way.
        if (value.StartsWith(identifier))
        {
            content = value.Substring(identifier.Length);
        }
        else
        {
            content = value;
        }
        if (structureIndex == 22)
        {
            int expectedCount = 0;
            try
            {
                // A non-numeric count, or content shorter than two characters, throws inside the
                // try and leaves 0, which is rejected below.
                expectedCount = int.Parse(content.Substring(0, 2));
            }
            catch
            {
            }
            if (expectedCount <= 0)
            {
                throw new BarcodeException(11000);
            }
            ArrayList items = new ArrayList();
            // Characters 2 to 4 are skipped; content shorter than five characters makes Substring
            // throw, and the body must begin with '=' or '&'.
            string body = content.Substring(5);
            if (body[0] != '=' && body[0] != '&')
            {
                throw new BarcodeException(11000);
            }
            // Items are split on '=' and then '&' after the leading delimiter; e.g. body "=A&B=C"
            // yields A, B, C and needs a count of 3.
            string[] groups = body.Substring(1).Split(new char[] { '=' });
            for (int i = 0; i < groups.Length; i++)
            {
                items.AddRange(groups[i].Split(new char[] { '&' }));
            }
            if (items.Count != expectedCount)
            {
                throw new BarcodeException(11000);
            }
            int position = -1;
            string itemData = null;
            IEnumerator enumerator = items.GetEnumerator();
            while (enumerator.MoveNext())
            {
                string item = enumerator.Current.ToString();
                // IndexOf finds the first occurrence, so a repeated item is checked at its first
                // position.
                position = body.IndexOf(item);
                if (position < 1)
                {
                    throw new BarcodeException(11000);
                }
                // If the item's first character is in a resource character set, the whole item is
                // checked against pattern 0.
                if (EmbeddedResourceStrings.GetString(821058566).IndexOf(body[position]) >= 0)
                {
                    itemData = item;
                    position = 0;
                }
                else
                {
                    // Otherwise the preceding delimiter and the item's first character must name a
                    // prefix at index 1 or above. The item minus that character is then checked
                    // against the prefix's pattern.
                    position = BarcodeBase.FindIndex(SymbologyTables.Prefixes, body.Substring(position - 1, 2));
                    if (position < 1)
                    {
                        throw new BarcodeException(11000);
                    }
                    itemData = item.Substring(1);
                }
                if (!BarcodeBase.MatchesPattern(itemData, SymbologyTables.ValidationPatterns[position]))
                {
                    throw new BarcodeException(11000);
                }
            }
            // The compound form stores the whole value, including the identifier if given, while
            // other structures store the stripped content.
            data = value;
            base.SetData(value);
            return;
        }
        if (BarcodeBase.MatchesPattern(content, SymbologyTables.ValidationPatterns[structureIndex]))
        {
            data = content;
            base.SetData(content);
            return;
        }
        throw new BarcodeException(11000);
    }

    protected override void BuildSymbols()
    {
        int structureIndex = (int)dataStructure;
        if (SymbologyTables.NeedsCheckCharacter[structureIndex])
        {
            string checkedData = data;
            if (structureIndex == 0)
            {
                // For structure 0 the check characters are computed without the last two
                // characters of data.
                checkedData = data.Substring(0, data.Length - 2);
            }
            checkCharacters = SymbologyTables.ComputeCheckCharacter(checkedData);
        }
        if (structureIndex == 22)
        {
            base.SetData(data);
        }
        else
        {
            base.SetData(SymbologyTables.Prefixes[structureIndex] + data);
        }
        base.BuildSymbols();
        if (GetIsValidated())
        {
            string format = EmbeddedResourceStrings.GetString(821058607);
            if (structureIndex == 0)
            {
                format = EmbeddedResourceStrings.GetString(821058613);
                string fullText = data + checkCharacters;
                // Data plus check characters is split into pieces of 5, 2, 6, 2 and 1 characters,
                // so at least 16 are required or Substring throws.
                SetEncodedText(string.Format(format, new object[]
                {
                    fullText.Substring(0, 5),
                    fullText.Substring(5, 2),
                    fullText.Substring(7, 6),
                    fullText.Substring(13, 2),
                    fullText.Substring(15, 1)
                }));
                return;
            }
            if (SymbologyTables.NeedsCheckCharacter[structureIndex])
            {
                format = EmbeddedResourceStrings.GetString(821058632);
                SetEncodedText(string.Format(format, data, checkCharacters));
                return;
            }
            SetEncodedText(string.Format(format, data + checkCharacters));
        }
    }
};
