using System;

	//QR Code with application identifiers
	internal sealed class FlaggedTextBarcode : QrCodeBarcode
	{
        private bool enabledFlag;

        public bool GetEnabledFlag()
        {
            return this.enabledFlag;
        }

        public void SetEnabledFlag(bool value)
        {
            this.enabledFlag = value;
        }

        /// <summary>
        /// Runs before the base drawing so the base encoder sees the expanded text; the stored text
        /// is restored afterwards, so a second call starts from the original text.
        /// </summary>
        protected override void DrawModules()
        {
            //validate the application identifiers if requested
            if (this.GetEnabledFlag())
                Gs1Barcode128.ValidateApplicationIdentifiers(this.GetText());

            // A caption is generated only when none is set, so a caption supplied by the caller is
            // kept.
            if (this.GetRightAligned() && string.IsNullOrEmpty(this.GetCaption()))
                this.SetCaption(Gs1Barcode128.ToHumanReadable(this.GetText()));

            this.SetEscapeEnabled(true);

            string original = this.GetText();
            string expanded = Gs1Barcode128.ExpandAiCodes(original);
            this.SetText(StringTable.GetCachedString(-809532434) + expanded.Replace('\u00C8', '\u001D'));

            try
            {
                base.DrawModules();
            }
            finally
            {
                this.SetText(original);
            }
        }
	}
