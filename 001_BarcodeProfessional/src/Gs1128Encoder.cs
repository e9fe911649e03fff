using Neodynamic.WinControls.BarcodeProfessional;
using System;



using System.Text;









internal sealed class Gs1128Encoder : RectMicroQRCodeGenerator {

    private bool appendSeparator = false;

    public bool GetAppendSeparator() {

        return this.appendSeparator;

    }

    public void SetAppendSeparator(bool value) {

        this.appendSeparator = value;

    }

    protected override void DrawModules() {

        if (this.GetAppendSeparator()) {

            // The application identifier sequence is only checked when the separator option is on.
            Gs1128Barcode.ValidateAiSequence(this.GetContent());

        }

        // The readable label is derived from the raw content only if no label has been set, so a
        // user-supplied label is kept.
        if ((this.GetShowGuards() 
                    && String.IsNullOrEmpty(this.GetLabel()))) {

            this.SetLabel(Gs1128Barcode.ToParenthesizedAi(this.GetContent()));

        }

        this.SetEscapeEnabled(true);

        string original = this.GetContent();

        string expanded = Gs1128Barcode.ExpandAiString(original);

        // Replaces the content with a prefix plus the expanded data, turning each È marker into
        // ASCII GS (0x1D). This runs on every draw, so the original content is restored
        // afterwards.
        this.SetContent((ResourceStrings.GetString(-1988571924) 
                    + expanded.Replace('È', '\u001D')));

        try {

            base.DrawModules();

        } finally {

            this.SetContent(original);

        }

    }

}
