/*
 * Wraps DataMatrixBarcode so that user text is checked, turned into an encoded string and then
 * into a label. SetContent checks the input against resource-string patterns and keeps the
 * accepted form in _content. In non-composite mode it first appends a check character through
 * CheckCharCalculator. BuildElements reads _content and builds either a separator-joined composite
 * string or a '+'-prefixed field string ending in a computed check character. It pushes that
 * string into the base, runs the base build, and then may swap the base content for a display
 * form. Because _compositeMode changes both validation and building, set it before SetContent.
 */
using System;
using System.Text;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Forms;
using System.Drawing.Text;
using Neodynamic.WinControls.BarcodeProfessional;

internal sealed class HibcLicDataMatrixBarcode : DataMatrixBarcode {
    /// <summary>
    /// Chooses between the two paths in both SetContent and BuildElements, so changing it after
    /// SetContent leaves _content in the form checked for the other mode.
    /// </summary>
    private bool _compositeMode = false;
    /// <summary>
    /// Read only in BuildElements, and only when guards are shown: true passes the label through
    /// CheckCharCalculator.StripMarkers, false uses the base content as it is.
    /// </summary>
    private bool _showText3 = true;
    /// <summary>
    /// Last accepted input; in non-composite mode it already carries the appended check character.
    /// BuildElements reads this field and not base content, because BuildElements overwrites base
    /// content with the encoded string.
    /// </summary>
    private string _content = String.Empty;

    public HibcLicDataMatrixBarcode() {
    }

    public bool GetShowText3() {
        return this._showText3;
    }

    public void SetShowText3(bool value) {
        this._showText3 = value;
    }

    public bool GetCompositeMode() {
        return this._compositeMode;
    }

    public void SetCompositeMode(bool value) {
        this._compositeMode = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetContent() {
        return base.GetContent();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override void SetContent(string data) {
        // In composite mode the data is stored unchanged, so no check character is added; any
        // pattern mismatch throws BarcodeException(BarcodeException.CODE_NOT_VALID) and leaves the previous content in
        // place.
        if (this.GetCompositeMode()) {
            if (BarcodeBase.IsMatchPattern(data, ResourceStrings.GetString(-1988569818))) {
                this._content = data;
                base.SetContent(data);
            } else {
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
            }
        } else {
            // Saved so that a rejected value rolls _content back; otherwise _content would hold
            // the rejected text while base content kept the old value.
            string previous = this._content;
            this._content = CheckCharCalculator.AppendCheckChar(data, ResourceStrings.GetString(-1988560764));

            // The value checked here already has the check character appended, so the patterns
            // must allow for it; a match on any one of the three is enough.
            if (BarcodeBase.IsMatchPattern(this._content, ResourceStrings.GetString(-1988569356))
            || BarcodeBase.IsMatchPattern(this._content, ResourceStrings.GetString(-1988569430))
            || BarcodeBase.IsMatchPattern(this._content, ResourceStrings.GetString(-1988569660))) {
                base.SetContent(this._content);
            } else {
                this._content = previous;
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
            }
        }
    }

    protected override void BuildElements() {
        StringBuilder sb = new StringBuilder();
        string esc, fnc1, gs;

        if (this.GetCompositeMode()) {
            fnc1 = ResourceStrings.GetString(-1988569916);
            gs = ResourceStrings.GetString(-1988569904);
            esc = ResourceStrings.GetString(-1988569892);


            this.SetEscapesEnabled(true);

            // Composite output starts with a fixed prefix built around the FNC1 and GS strings,
            // and ends with FNC1 plus the escape string after the loop.
            sb.Append(ResourceStrings.GetString(-1988569880) + fnc1 + ResourceStrings.GetString(-1988569866) + gs);


            // Example: "(01)123(10)AB" splits into "", "01)123" and "10)AB"; the empty first piece
            // is skipped, the second is followed by gs, and the last is not.
            string[] sd = this._content.Split(new char[] { '(' });
            for (int x = 0; x < sd.Length; x++) {
                if (sd[x].Length > 0) {
                    sb.Append(sd[x].Replace(ResourceStrings.GetString(-1988572755), string.Empty));

                    if (x < sd.Length - 1) {
                        //add separator
                        sb.Append(gs);
                    }
                }
            }

            sb.Append(fnc1 + esc);

        } else {
            //fields 
            string f1, f2, f3, separ;

            // Every non-composite encoding starts with '+', and that '+' is also part of the text
            // fed to ComputeCheckChar.
            sb.Append('+');

            if (this._content.Contains(ResourceStrings.GetString(-1988569848))) {
                // If the marker is missing or is the last character, the whole content is parsed
                // as fields; otherwise everything up to and including the marker is copied as it
                // is and only the rest is split.
                int i = this._content.IndexOf(ResourceStrings.GetString(-1988560747));
                string dg;
                if (i == -1 || i == this._content.Length-1) {
                    dg = this._content;
                }
                else {
                    dg = this._content.Substring(i + 1);
                    sb.Append(this._content, 0, i + 1); 
                }


                // dg must contain at least two '#' characters; with fewer, dVals[1] or dVals[2]
                // throws IndexOutOfRangeException.
                string[] dVals = dg.Split(new char[] { '#' });

                f1 = dVals[0];
                if (f1 != ResourceStrings.GetString(-1988559624)){
                    sb.Append(ResourceStrings.GetString(-1988569840));
                    // The digit chosen depends on the length of f1: a two-character f1 gets "8",
                    // any other length gets "9".
                    sb.Append(f1.Length == 2? "8": "9" );
                    sb.Append(f1);
                }

                f2 = dVals[1];
                if(f2 != ResourceStrings.GetString(-1988559624)){
                    if (f1 == ResourceStrings.GetString(-1988559624) && !dVals[2].StartsWith(ResourceStrings.GetString(-1988565981))){
                        sb.Append(ResourceStrings.GetString(-1988569840));
                    }

                    sb.Append(f2);
                }

                f3 = dVals[2];
                separ = String.Empty;
                // The '/' split happens only when '/' is past the first character; separ keeps the
                // '/' and everything after it and is appended last, while a leading '/' stays in
                // f3.
                if (f3.IndexOf('/') > 0){
                    separ = f3.Substring(f3.IndexOf('/'));
                    f3 = f3.Substring(0, f3.IndexOf('/'));
                }

                if (f3.StartsWith(ResourceStrings.GetString(-1988565981))) {
                    if (f3.Length == 2) {
                        sb.Append(f3[1]);
                    }
                }
                else {
                    if (f1 == ResourceStrings.GetString(-1988559624) && f2 == ResourceStrings.GetString(-1988559624)) {
                        sb.Append("$");
                        if (f3.StartsWith(ResourceStrings.GetString(-1988569831))) {
                            sb.Append("+");
                        }
                    }
                    else if (f3.StartsWith(ResourceStrings.GetString(-1988569831))) {
                        // Inserts right after the last occurrence of the search string; if there
                        // is none, LastIndexOf returns -1 and the insert goes at position 0.
                        sb.Insert(sb.ToString().LastIndexOf(ResourceStrings.GetString(-1988560693)) + 1, ResourceStrings.GetString(-1988560764));
                    }

                    if (f3.StartsWith(ResourceStrings.GetString(-1988569831))) {
                        TextHelper.AppendSegment(sb, f3, 2);
                    }
                    else {
                        sb.Append(f3);
                    }
                }

                sb.Append(separ);
            }
            else {
                sb.Append(this._content);
            }


            // The check character is computed over everything built so far, including the leading
            // '+' and any copied prefix, not over _content alone.
            sb.Append(CheckCharCalculator.ComputeCheckChar(sb.ToString()));
        }


        base.SetContent(sb.ToString());


        // The base builds its elements from the encoded string set just above; any content change
        // after this point affects only what is read back and shown.
        base.BuildElements();


        // The label is updated only when guards are shown; otherwise base content stays as the
        // encoded string and the label is left unchanged.
        if (this.GetShowGuards()) {
            if (!this.GetCompositeMode()) {
                base.SetContent(ResourceStrings.GetString(-1988561258) + base.GetContent() + ResourceStrings.GetString(-1988561258));
            }
            else {
                base.SetContent(this._content);
            }

            if (this._showText3) {
                this.SetLabel(CheckCharCalculator.StripMarkers(base.GetContent()));
            }
            else {
                this.SetLabel(base.GetContent());
            }
        }

    }
}
