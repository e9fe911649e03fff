/*
 * Checks text as barcode data and, on each width calculation, rebuilds it into another string
 * before the base Code128Barcode3 lays it out. SetBarcodeData adds a check character and keeps the
 * result in uri only if it matches one of three patterns; otherwise it throws BarcodeException
 * 11000. calcWidths reads uri, so SetBarcodeData must run first, or the output is just '+' and a
 * check character. When uri holds a marker, the part after an optional prefix is split on '#' into
 * domain, path and entity and re-emitted with tags; otherwise uri is copied. The result replaces
 * the base data and, with checksum on, sets the caption.
 */
using System;
using System.Text;
using Neodynamic.SDK.Printing;

internal sealed class BarcodeText : Code128Barcode3
{
    /// <summary>
    /// Chooses, when checksum is on, whether the caption goes through Code39Utilities.ToDisplayText
    /// or shows the wrapped data as is; it defaults to converted.
    /// </summary>
    private bool useApplicationMidCharacters = true;
    private string uri = string.Empty;

    public BarcodeText()
        : base()
    {
    }

    public bool GetEnabled2() { return useApplicationMidCharacters; }
    public void SetEnabled2(bool value) { useApplicationMidCharacters = value; }

    public override string GetBarcodeData() { return base.GetBarcodeData(); }

    public override void SetBarcodeData(string value)
    {
        string candidate = Code39Utilities.InsertCheckChar(value, ResourceStrings2.GetString(1460769891));

        if (BarcodeSymbology2.IsMatchPattern(candidate, ResourceStrings2.GetString(1460786596))
            || BarcodeSymbology2.IsMatchPattern(candidate, ResourceStrings2.GetString(1460786578))
            || BarcodeSymbology2.IsMatchPattern(candidate, ResourceStrings2.GetString(1460786420)))
        {
            uri = candidate;
            base.SetBarcodeData(uri);
        }
        else
            throw new BarcodeException(11000);
    }

    override protected void calcWidths()
    {
        var d = new StringBuilder();

        d.Append('+');

        if (uri.Contains(ResourceStrings2.GetString(1460786224)))
        {
            string empty = ResourceStrings2.GetString(1460767125);
            string noAi = ResourceStrings2.GetString(1460769947);
            string ai = ResourceStrings2.GetString(1460786177);
            string tag = ResourceStrings2.GetString(1460786232);

            string uriToProcess;
            int indexOfDecoderDevice = uri.IndexOf(ResourceStrings2.GetString(1460778342));
            // If the separator is missing or is the last character, the whole uri is split.
            // Otherwise everything up to and including the separator is copied to the output
            // unchanged, and only the rest is split.
            if (indexOfDecoderDevice == -1 || indexOfDecoderDevice == uri.Length - 1)
                uriToProcess = uri;
            else
            {
                uriToProcess = uri.Substring(indexOfDecoderDevice + 1);
                d.Append(uri, 0, indexOfDecoderDevice + 1);
            }

            string[] v = uriToProcess.Split('#');

            string domain = v[0];
            if (domain != empty)
            {
                d.Append(tag);
                d.Append(domain.Length == 2 ? 8 : 9);
                d.Append(domain);
            }

            string gs1_path = v[1];
            if (gs1_path != empty)
            {
                if (domain == empty && !v[2].StartsWith(noAi))
                    d.Append(tag);

                d.Append(gs1_path);
            }

            string entity = v[2];
            string extensions = string.Empty;

            if (entity.IndexOf('/') > 0)
            {
                extensions = entity.Substring(entity.IndexOf('/'));
                entity = entity.Substring(0, entity.IndexOf('/'));
            }

            // An entity with the noAi prefix contributes only its second character, and only when
            // it is exactly two characters long; longer ones add nothing, but their extensions are
            // still appended below.
            if (entity.StartsWith(noAi))
            {
                if (entity.Length == 2)
                    d.Append(entity[1]);
            }
            else
            {
                if (domain == empty && gs1_path == empty)
                {
                    d.Append('$');

                    if (entity.StartsWith(ai))
                        d.Append('+');
                }
                else if (entity.StartsWith(ai))
                {
                    // If the searched text is absent, LastIndexOf gives -1 and the insert lands at
                    // index 0, ahead of the leading '+'.
                    d.Insert(d.ToString().LastIndexOf(ResourceStrings2.GetString(1460778460)) + 1, ResourceStrings2.GetString(1460769891));
                }

                if (entity.StartsWith(ai))
                    StringBuilderHelper.AppendFromIndex(d, entity, 2);
                else
                    d.Append(entity);
            }

            d.Append(extensions);
        }
        else
            d.Append(uri);

        d.Append(Code39Utilities.ComputeCheckChar(d.ToString()));

        base.SetBarcodeData(d.ToString());

        base.calcWidths();

        // The base data was reset by the SetBarcodeData call above, so the markers added here do
        // not pile up over repeated calcWidths calls.
        if (GetUseChecksum())
        {
            string marker = ResourceStrings2.GetString(1460777883);
            base.SetBarcodeData(marker + base.GetBarcodeData() + marker);

            if (useApplicationMidCharacters)
                SetCaption(Code39Utilities.ToDisplayText(base.GetBarcodeData()));
            else
                SetCaption(base.GetBarcodeData());
        }
    }
}
