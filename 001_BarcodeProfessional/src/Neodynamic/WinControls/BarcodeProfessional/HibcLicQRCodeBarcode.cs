/*
 * Turns validated content into the text the inherited QR symbol encodes, in one of two modes.
 * SetContent checks input against resource patterns and keeps it in the private content field; in
 * the non-GS1 mode it first appends a check character. DrawModules rebuilds the encoded string
 * from that field, writes it to the base content and draws. It then rewrites the base content and
 * label for the human-readable text. In GS1 mode the '('-split fields are joined inside an escape
 * envelope; otherwise a '+'-led string is assembled from '#'-separated parts and ends with a
 * computed check character.
 */
using System.Linq;
using System.Text;

namespace Neodynamic.WinControls.BarcodeProfessional
{
    internal sealed class HibcLicQRCodeBarcode : QRCodeSymbol
    {
        /// <summary>
        /// Selects the path in both SetContent and DrawModules. Set it before SetContent, because
        /// validation depends on it.
        /// </summary>
        private bool gs1Mode;
        /// <summary>
        /// When guards are shown, true passes the label through StripMarkers; false shows the text
        /// unchanged.
        /// </summary>
        private bool humanReadableShown = true;
        /// <summary>
        /// Input as last stored by SetContent. DrawModules builds from this field, not from the
        /// base content, which it overwrites.
        /// </summary>
        private string content = string.Empty;

        public HibcLicQRCodeBarcode()
        {
        }

        public bool IsHumanReadableShown()
        {
            return humanReadableShown;
        }

        public void SetHumanReadableShown(bool value)
        {
            humanReadableShown = value;
        }

        public bool IsGs1Mode()
        {
            return gs1Mode;
        }

        public void SetGs1Mode(bool value)
        {
            gs1Mode = value;
        }

        public override string GetContent()
        {
            return base.GetContent();
        }

        public override void SetContent(string value)
        {
            // GS1 input must match one resource pattern and is stored exactly as given, with no
            // check character added.
            if (IsGs1Mode())
            {
                if (BarcodeBase.IsMatchPattern(value, ResourceStrings.GetString(-1988569818)))
                {
                    content = value;
                    base.SetContent(value);
                    return;
                }
                else
                {
                    throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                }
            }

            // Non-GS1 input gets a check character from AppendCheckChar before matching. The
            // result must then match at least one of three patterns, or CODE_NOT_VALID is thrown.
            content = CheckCharCalculator.AppendCheckChar(value, ResourceStrings.GetString(-1988560764));
            if (BarcodeBase.IsMatchPattern(content, ResourceStrings.GetString(-1988569356)) || (BarcodeBase.IsMatchPattern(content, ResourceStrings.GetString(-1988569430)) || BarcodeBase.IsMatchPattern(content, ResourceStrings.GetString(-1988569660))))
            {
                base.SetContent(content);
                return;
            }
            else
            {
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
            }
        }

        protected override void DrawModules()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            string dataPart;
            int i;
            string firstPart;
            string[] segments;
            int separatorIndex;
            string[] parts;
            string secondPart, escape, separator, body, suffix;
            if (IsGs1Mode())
            {
                escape = ResourceStrings.GetString(-1988569916);
                separator = ResourceStrings.GetString(-1988569904);
                string terminator = ResourceStrings.GetString(-1988569892);
                SetEscapeEnabled(true);
                // Opens the envelope with a resource prefix, the escape string, a marker and the
                // separator. Escape plus terminator close it after the loop.
                builder.Append(ResourceStrings.GetString(-1988569880) + escape + ResourceStrings.GetString(-1988569866) + separator);
                // Content that starts with '(' leaves an empty first segment, which the length
                // check skips. Each kept segment has one resource substring removed before it is
                // appended.
                segments = content.Split(new char[] {
                    '('
                });
                for (i = 0; i < segments.Length; i++)
                {
                    if (segments[i].Length > 0)
                    {
                        builder.Append(segments[i].Replace(ResourceStrings.GetString(-1988572755), string.Empty));
                        // A separator follows each non-empty segment except the one at the last
                        // array position, so fields are joined rather than terminated.
                        if (i < segments.Length - 1)
                        {
                            builder.Append(separator);
                        }
                    }
                }

                builder.Append(escape + terminator);
            }
            else
            {
                // The non-GS1 encoded string always starts with '+'.
                builder.Append('+');
                if (content.Contains(ResourceStrings.GetString(-1988569848)))
                {
                    // Text up to and including the first occurrence of a second resource marker is
                    // copied verbatim. If that marker is missing or is the final character, the
                    // whole content becomes the body.
                    separatorIndex = content.IndexOf(ResourceStrings.GetString(-1988560747));
                    if (separatorIndex == -1 || separatorIndex == content.Length - 1)
                    {
                        body = content;
                    }
                    else
                    {
                        body = content.Substring(separatorIndex + 1);
                        builder.Append(content, 0, separatorIndex + 1);
                    }

                    // The body must split into at least three '#'-separated parts: parts[0],
                    // parts[1] and the data part parts[2]. Fewer parts make the indexing throw
                    // IndexOutOfRangeException.
                    parts = body.Split(new char[] {
                        '#'
                    });
                    firstPart = parts[0];
                    if (firstPart != ResourceStrings.GetString(-1988559624))
                    {
                        builder.Append(ResourceStrings.GetString(-1988569840));
                        // A length digit follows the marker: 8 when the first part is two
                        // characters long, 9 for any other length.
                        builder.Append(firstPart.Length == 2 ? 8 : 9);
                        builder.Append(firstPart);
                    }

                    secondPart = parts[1];
                    if (secondPart != ResourceStrings.GetString(-1988559624))
                    {
                        // When the first part equals the resource default, the marker is still
                        // written before the second part, unless the data part starts with the
                        // resource prefix tested below.
                        if (firstPart == ResourceStrings.GetString(-1988559624) && parts[2].StartsWith(ResourceStrings.GetString(-1988565981)) == false)
                        {
                            builder.Append(ResourceStrings.GetString(-1988569840));
                        }

                        builder.Append(secondPart);
                    }

                    dataPart = parts[2];
                    suffix = string.Empty;
                    // Everything from the first '/' onward is held back as a suffix and appended
                    // after the data. A '/' at index 0 is not split off, because the test is
                    // greater than 0.
                    if (dataPart.IndexOf('/') > 0)
                    {
                        suffix = dataPart.Substring(dataPart.IndexOf('/'));
                        dataPart = dataPart.Substring(0, dataPart.IndexOf('/'));
                    }

                    if (dataPart.StartsWith(ResourceStrings.GetString(-1988565981)))
                    {
                        // Data with this prefix adds only its second character, and only when it
                        // is exactly two characters long; any other length adds nothing.
                        if (dataPart.Length == 2)
                        {
                            builder.Append(dataPart[1]);
                        }
                    }
                    else
                    {
                        // With both leading parts at the default, '$' is written, followed by '+'
                        // if the data has the second prefix. Otherwise that prefix inserts a
                        // resource string just after the last occurrence of another resource
                        // string. If that string is absent, LastIndexOf gives -1 and the insert
                        // goes at position 0.
                        if (firstPart == ResourceStrings.GetString(-1988559624) && secondPart == ResourceStrings.GetString(-1988559624))
                        {
                            builder.Append('$');
                            if (dataPart.StartsWith(ResourceStrings.GetString(-1988569831)))
                            {
                                builder.Append('+');
                            }
                        }
                        else if (dataPart.StartsWith(ResourceStrings.GetString(-1988569831)))
                        {
                            builder.Insert(builder.ToString().LastIndexOf(ResourceStrings.GetString(-1988560693)) + 1,
                                ResourceStrings.GetString(-1988560764));
                        }

                        if (dataPart.StartsWith(ResourceStrings.GetString(-1988569831)))
                        {
                            // Prefixed data goes through TextHelper.AppendSegment with an argument
                            // of 2 instead of being copied whole.
                            TextHelper.AppendSegment(builder, dataPart, 2);
                        }
                        else
                        {
                            builder.Append(dataPart);
                        }
                    }

                    builder.Append(suffix);
                }
                else
                {
                    builder.Append(content);
                }

                // The check character is computed over everything built so far, including the
                // leading '+'.
                builder.Append(CheckCharCalculator.ComputeCheckChar(builder.ToString()));
            }

            // The base content holds the encoded string while drawing. With guards on it is then
            // replaced for the label: wrapped in a resource delimiter in non-GS1 mode, or reset to
            // the stored input in GS1 mode. Without guards the encoded string stays as the base
            // content.
            base.SetContent(builder.ToString());
            base.DrawModules();
            if (GetShowGuards())
            {
                if (IsGs1Mode() == false)
                {
                    base.SetContent(ResourceStrings.GetString(-1988561258) + base.GetContent() + ResourceStrings.GetString(-1988561258));
                }
                else
                {
                    base.SetContent(content);
                }

                if (humanReadableShown)
                {
                    SetLabel(CheckCharCalculator.StripMarkers(base.GetContent()));
                }
                else
                {
                    SetLabel(base.GetContent());
                }
            }
        }
    }
}
