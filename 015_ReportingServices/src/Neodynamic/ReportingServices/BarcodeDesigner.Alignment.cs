/*
 * Turns the report item's style settings into an Alignment value that says whether text sits above
 * or below the bars and how it lines up horizontally. GetTextAlignment reads Style.TextAlign and
 * Style.VerticalAlign, and GetCodeAlignment reads CodeAlign and CodeVerticalAlign, with the same
 * mapping. Dispose releases the barcode generator after the base designer is disposed.
 */
using Microsoft.ReportingServices.RdlObjectModel;
using Microsoft.ReportDesigner;

namespace Neodynamic.ReportingServices
{
    public partial class BarcodeDesigner : CustomReportItemDesigner
    {
        /// <summary>
        /// Returns AboveCenter both when TextAlign is an expression and when reading the style
        /// throws, so either case gives the same fallback.
        /// </summary>
        internal Alignment GetTextAlignment()
        {
            try
            {
                // The expression test comes before any Value is read, so an expression-based
                // TextAlign never reaches the switch.
                if (this.Style.TextAlign.IsExpression)
                    return Alignment.AboveCenter;

                Alignment alignment = Alignment.BelowLeft;
                // Top puts the text above the bars, as the designer writes it for the Above
                // alignments; Middle, Bottom or any other value puts it below. Left and unlisted
                // alignments keep this Left result.
                if (this.Style.VerticalAlign.Value == VerticalAlignments.Top)
                    alignment = Alignment.AboveLeft;

                switch (this.Style.TextAlign.Value)
                {
                    // Default is treated as Center. For example, Top with Right gives
                    // AboveRight, while Bottom with Right gives BelowRight.
                    case TextAlignments.Default:
                    case TextAlignments.Center:
                        if (this.Style.VerticalAlign.Value == VerticalAlignments.Top)
                            alignment = Alignment.AboveCenter;
                        else alignment = Alignment.BelowCenter;
                        break;
                    case TextAlignments.Right:
                        if (this.Style.VerticalAlign.Value == VerticalAlignments.Top)
                            alignment = Alignment.AboveRight;
                        else alignment = Alignment.BelowRight;
                        break;
                    // General maps to the Justify variants, for example Bottom with General gives
                    // BelowJustify.
                    case TextAlignments.General:
                        if (this.Style.VerticalAlign.Value == VerticalAlignments.Top)
                            alignment = Alignment.AboveJustify;
                        else alignment = Alignment.BelowJustify;
                        break;
                }
                return alignment;
            }
            catch
            {
                return Alignment.AboveCenter;
            }
        }

        /// <summary>
        /// Mirrors GetTextAlignment using the code-specific properties, but both fallbacks give
        /// BelowCenter instead of AboveCenter; only CodeAlign is tested for an expression.
        /// </summary>
        internal Alignment GetCodeAlignment()
        {
            try
            {
                if (this.CodeAlign.IsExpression)
                    return Alignment.BelowCenter;

                // Left and unlisted alignments keep this result, so Top with Left gives AboveLeft
                // and Middle with Left gives BelowLeft.
                Alignment alignment = Alignment.BelowLeft;
                if (this.CodeVerticalAlign.Value == VerticalAlignments.Top)
                    alignment = Alignment.AboveLeft;

                switch (this.CodeAlign.Value)
                {
                    case TextAlignments.Default:
                    case TextAlignments.Center:
                        if (this.CodeVerticalAlign.Value == VerticalAlignments.Top)
                            alignment = Alignment.AboveCenter;
                        else alignment = Alignment.BelowCenter;
                        break;
                    case TextAlignments.Right:
                        if (this.CodeVerticalAlign.Value == VerticalAlignments.Top)
                            alignment = Alignment.AboveRight;
                        else alignment = Alignment.BelowRight;
                        break;
                    // For example, Top with General gives AboveJustify.
                    case TextAlignments.General:
                        if (this.CodeVerticalAlign.Value == VerticalAlignments.Top)
                            alignment = Alignment.AboveJustify;
                        else alignment = Alignment.BelowJustify;
                        break;
                }
                return alignment;
            }
            catch
            {
                // Any exception while reading the code alignment properties lands here.
                return Alignment.BelowCenter;
            }
        }

        /// <summary>
        /// The base designer is disposed first, then the generator.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (generator != null)
            {
                generator.Dispose();
                // Clearing the field makes a second Dispose call skip the generator instead of
                // disposing it again.
                generator = null;
            }
        }   
    }
}
