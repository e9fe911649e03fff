/*
 * Draws a two-dimensional pharmacode-style symbol with optional trigger-mark bars and colored
 * field strips around it, and prepares the encoded and human-readable text for a lockable input
 * handler. `Pharmacode2DRenderer.Validate` first works out a horizontal offset (`num`) and a
 * vertical offset (`num2`) that leave room for the decorations. It then adds the trigger bars and
 * color strips to one `BarCollection`, copies every rectangle from `RenderContext` shifted by
 * those offsets, and hands the whole collection to `AddBars`. `LockableTextHandler.ProcessInput`
 * checks the code when locked, fills the result and bar text, and then defers to the base
 * processing.
 */
using Neodynamic.SDK.Barcode;
namespace Neodynamic.SDK.Barcode;

/// <summary>
/// Renderer whose only shown member is `Validate`, which builds all the rectangles for the symbol
/// and its surroundings. Its outcome depends on the three public fields below and on
/// `_numberOfDigits` and `_columns`.
/// </summary>
internal sealed class Pharmacode2DRenderer : BarcodeRendererBase
{
    /// <summary>
    /// Chooses where the three trigger bars go: Left, Top, Right or Bottom, or none with
    /// `NoTriggerMark`. Left and Top push the symbol right or down. Right and Bottom are placed
    /// after the symbol and the color fields.
    /// </summary>
    public Pharmacode2DTriggerMark TriggerMark = Pharmacode2DTriggerMark.Left;
    /// <summary>
    /// Chooses which color strips surround the symbol; `ExtraColorsVariantA` and
    /// `ExtraColorsVariantB` also widen or heighten the reserved margin.
    /// </summary>
    public Pharmacode2DColorFields ColorFields = Pharmacode2DColorFields.Standard;
    /// <summary>
    /// Color index for each field strip, in drawing order. `Standard` reads indexes 0–3. The two
    /// extra variants read up to 7, so the array must keep at least eight entries for them; it
    /// starts as eight zeros.
    /// </summary>
    public int[] ColorIndexes = new int[8];
    /// <summary>
    /// Builds the full drawing rather than only checking inputs. The decorations are placed from
    /// two margins, and the cells taken from `RenderContext` are moved by the same margins so
    /// everything lines up.
    /// </summary>
    internal override void Validate()
    {
        base.Validate();
        // `num` is the left margin before the symbol's cells. It is also used as the x coordinate
        // of every top or bottom strip, so those strips line up with the symbol.
        double num = 0.0;
        if (TriggerMark == Pharmacode2DTriggerMark.Left)
        {
            // The first constant is about seven times the narrow bar width 0.0197 used below,
            // which is where the third trigger bar ends (6 + 1 units). The extra three module
            // thicknesses add a gap before the symbol.
            num += 0.13779528439044952 + GetModuleThickness() * 3.0;
        }
        // Only the extra variants need room on the left, because `Standard` puts its strips above
        // and below the symbol.
        if (ColorFields != Pharmacode2DColorFields.NoColorFields && ColorFields != Pharmacode2DColorFields.Standard)
        {
            // One side column of width 2t plus a 3t gap gives 5t. For example, t = 0.02 gives num
            // = 0.1.
            if (ColorFields == Pharmacode2DColorFields.ExtraColorsVariantA)
            {
                num += GetModuleThickness() * 5.0;
            }
            else if (_numberOfDigits != _columns)
            {
                // Four side columns at 4t pitch, the outermost starting 17t left of the symbol,
                // fill this margin exactly. When the count equals `_columns`, variant B stacks its
                // strips vertically and needs no left margin.
                num += GetModuleThickness() * 17.0;
            }
        }
        // `num2` is the top margin above the symbol's cells. The strips above the symbol are
        // placed relative to it, by subtracting 5t or 9t.
        double num2 = 0.0;
        if (TriggerMark == Pharmacode2DTriggerMark.Top)
        {
            // A Top trigger adds the same three-bar band height as the Left trigger adds in width.
            num2 += 0.13779528439044952 + GetModuleThickness() * 3.0;
        }
        if (ColorFields != Pharmacode2DColorFields.NoColorFields)
        {
            if (ColorFields == Pharmacode2DColorFields.Standard || ColorFields == Pharmacode2DColorFields.ExtraColorsVariantA)
            {
                // One row of strips 2t high plus a 3t gap gives 5t. With t = 0.02 and no Top
                // trigger, num2 = 0.1, so the strips sit at y = 0 to 0.04.
                num2 += GetModuleThickness() * 5.0;
            }
            else if (_numberOfDigits == _columns)
            {
                // Two rows of strips above the symbol, at num2−5t and num2−9t, need 9t.
                num2 += GetModuleThickness() * 9.0;
            }
        }
        // Read after the margins are fixed; `num` and `num2` do not depend on the symbol size.
        SymbolSize symbolSize = GetLayout().GetSymbolSize();
        // Collects trigger bars, then color strips, then the shifted symbol cells, in that order,
        // before the single `AddBars` call.
        BarCollection baseDrawings = new BarCollection();
        if (TriggerMark != Pharmacode2DTriggerMark.NoTriggerMark)
        {
            switch (TriggerMark)
            {
                case Pharmacode2DTriggerMark.Left:
                    // Every rectangle's width and height is reduced by `GetMinimumModuleSize()`.
                    // The Left bars span 0–2u, 3u–4u and 6u–7u, where u = 0.0197, with the wide
                    // bar on the outside.
                    baseDrawings.GetItems().Add(new BarRect(0.0, num2, 0.03937007874015748 - GetMinimumModuleSize(), symbolSize.GetHeight() - GetMinimumModuleSize()));
                    // Starts at three units (0.059) after the wide bar, leaving a one-unit gap.
                    baseDrawings.GetItems().Add(new BarRect(0.05905511811023623, num2, 0.01968503937007874 - GetMinimumModuleSize(), symbolSize.GetHeight() - GetMinimumModuleSize()));
                    baseDrawings.GetItems().Add(new BarRect(0.11811023622047245, num2, 0.01968503937007874 - GetMinimumModuleSize(), symbolSize.GetHeight() - GetMinimumModuleSize()));
                    break;
                case Pharmacode2DTriggerMark.Top:
                    // The Top bars mirror the Left ones on the y axis. They start at `num` and run
                    // the symbol's full width.
                    baseDrawings.GetItems().Add(new BarRect(num, 0.0, symbolSize.GetWidth() - GetMinimumModuleSize(), 0.03937007874015748 - GetMinimumModuleSize()));
                    baseDrawings.GetItems().Add(new BarRect(num, 0.05905511811023623, symbolSize.GetWidth() - GetMinimumModuleSize(), 0.01968503937007874 - GetMinimumModuleSize()));
                    baseDrawings.GetItems().Add(new BarRect(num, 0.11811023622047245, symbolSize.GetWidth() - GetMinimumModuleSize(), 0.01968503937007874 - GetMinimumModuleSize()));
                    break;
                default:
                    // Right and Bottom bars are placed past the far edge of the symbol, plus any
                    // color strips there, plus a 3t gap. The wide bar is outermost at +5u, so the
                    // pattern mirrors the Left trigger.
                    if (TriggerMark == Pharmacode2DTriggerMark.Right)
                    {
                        // With no color fields both margins are zero, so the bars start at y = 0
                        // and sit 3t right of the symbol.
                        if (ColorFields == Pharmacode2DColorFields.NoColorFields)
                        {
                            baseDrawings.GetItems().Add(new BarRect(symbolSize.GetWidth() + GetModuleThickness() * 3.0 + 0.0984251968503937, 0.0, 0.03937007874015748 - GetMinimumModuleSize(), symbolSize.GetHeight() - GetMinimumModuleSize()));
                            baseDrawings.GetItems().Add(new BarRect(symbolSize.GetWidth() + GetModuleThickness() * 3.0 + 0.05905511811023623, 0.0, 0.01968503937007874 - GetMinimumModuleSize(), symbolSize.GetHeight() - GetMinimumModuleSize()));
                            baseDrawings.GetItems().Add(new BarRect(symbolSize.GetWidth() + GetModuleThickness() * 3.0, 0.0, 0.01968503937007874 - GetMinimumModuleSize(), symbolSize.GetHeight() - GetMinimumModuleSize()));
                        }
                        else if (ColorFields == Pharmacode2DColorFields.Standard)
                        {
                            // `Standard` puts nothing on the sides, so only the y start moves down
                            // by `num2` to line up with the symbol's cells.
                            baseDrawings.GetItems().Add(new BarRect(symbolSize.GetWidth() + GetModuleThickness() * 3.0 + 0.0984251968503937, num2, 0.03937007874015748 - GetMinimumModuleSize(), symbolSize.GetHeight() - GetMinimumModuleSize()));
                            baseDrawings.GetItems().Add(new BarRect(symbolSize.GetWidth() + GetModuleThickness() * 3.0 + 0.05905511811023623, num2, 0.01968503937007874 - GetMinimumModuleSize(), symbolSize.GetHeight() - GetMinimumModuleSize()));
                            baseDrawings.GetItems().Add(new BarRect(symbolSize.GetWidth() + GetModuleThickness() * 3.0, num2, 0.01968503937007874 - GetMinimumModuleSize(), symbolSize.GetHeight() - GetMinimumModuleSize()));
                        }
                        else if (ColorFields == Pharmacode2DColorFields.ExtraColorsVariantA)
                        {
                            // `num` is 5t here, and the right side column ends at 5t + W + 3t + 2t
                            // = W + 10t. Starting the bars at W + 13t keeps the usual 3t gap.
                            baseDrawings.GetItems().Add(new BarRect(symbolSize.GetWidth() + GetModuleThickness() * 13.0 + 0.0984251968503937, num2, 0.03937007874015748 - GetMinimumModuleSize(), symbolSize.GetHeight() - GetMinimumModuleSize()));
                            baseDrawings.GetItems().Add(new BarRect(symbolSize.GetWidth() + GetModuleThickness() * 13.0 + 0.05905511811023623, num2, 0.01968503937007874 - GetMinimumModuleSize(), symbolSize.GetHeight() - GetMinimumModuleSize()));
                            baseDrawings.GetItems().Add(new BarRect(symbolSize.GetWidth() + GetModuleThickness() * 13.0, num2, 0.01968503937007874 - GetMinimumModuleSize(), symbolSize.GetHeight() - GetMinimumModuleSize()));
                        }
                        else if (ColorFields == Pharmacode2DColorFields.ExtraColorsVariantB)
                        {
                            // When the count equals `_columns`, variant B has no side columns and
                            // `num` is 0, so the bars use the plain 3t offset.
                            if (_numberOfDigits == _columns)
                            {
                                baseDrawings.GetItems().Add(new BarRect(symbolSize.GetWidth() + GetModuleThickness() * 3.0 + 0.0984251968503937, num2, 0.03937007874015748 - GetMinimumModuleSize(), symbolSize.GetHeight() - GetMinimumModuleSize()));
                                baseDrawings.GetItems().Add(new BarRect(symbolSize.GetWidth() + GetModuleThickness() * 3.0 + 0.05905511811023623, num2, 0.01968503937007874 - GetMinimumModuleSize(), symbolSize.GetHeight() - GetMinimumModuleSize()));
                                baseDrawings.GetItems().Add(new BarRect(symbolSize.GetWidth() + GetModuleThickness() * 3.0, num2, 0.01968503937007874 - GetMinimumModuleSize(), symbolSize.GetHeight() - GetMinimumModuleSize()));
                            }
                            else
                            {
                                // With num = 17t, the outermost right column ends at 17t + W + 15t
                                // + 2t = W + 34t, so the bars start 3t later at W + 37t.
                                baseDrawings.GetItems().Add(new BarRect(symbolSize.GetWidth() + GetModuleThickness() * 37.0 + 0.0984251968503937, num2, 0.03937007874015748 - GetMinimumModuleSize(), symbolSize.GetHeight() - GetMinimumModuleSize()));
                                baseDrawings.GetItems().Add(new BarRect(symbolSize.GetWidth() + GetModuleThickness() * 37.0 + 0.05905511811023623, num2, 0.01968503937007874 - GetMinimumModuleSize(), symbolSize.GetHeight() - GetMinimumModuleSize()));
                                baseDrawings.GetItems().Add(new BarRect(symbolSize.GetWidth() + GetModuleThickness() * 37.0, num2, 0.01968503937007874 - GetMinimumModuleSize(), symbolSize.GetHeight() - GetMinimumModuleSize()));
                            }
                        }
                    }
                    else if (TriggerMark == Pharmacode2DTriggerMark.Bottom)
                    {
                        if (ColorFields == Pharmacode2DColorFields.NoColorFields)
                        {
                            // With no color fields there are no margins. The three horizontal bars
                            // begin 3t below the symbol and span its width from x = 0.
                            baseDrawings.GetItems().Add(new BarRect(0.0, symbolSize.GetHeight() + GetModuleThickness() * 3.0 + 0.0984251968503937, symbolSize.GetWidth() - GetMinimumModuleSize(), 0.03937007874015748 - GetMinimumModuleSize()));
                            baseDrawings.GetItems().Add(new BarRect(0.0, symbolSize.GetHeight() + GetModuleThickness() * 3.0 + 0.05905511811023623, symbolSize.GetWidth() - GetMinimumModuleSize(), 0.01968503937007874 - GetMinimumModuleSize()));
                            baseDrawings.GetItems().Add(new BarRect(0.0, symbolSize.GetHeight() + GetModuleThickness() * 3.0, symbolSize.GetWidth() - GetMinimumModuleSize(), 0.01968503937007874 - GetMinimumModuleSize()));
                        }
                        else if (ColorFields == Pharmacode2DColorFields.Standard)
                        {
                            // The lower strips end at num2 + H + 5t, so the bars start 3t later at
                            // num2 + H + 8t.
                            baseDrawings.GetItems().Add(new BarRect(0.0, num2 + symbolSize.GetHeight() + GetModuleThickness() * 8.0 + 0.0984251968503937, symbolSize.GetWidth() - GetMinimumModuleSize(), 0.03937007874015748 - GetMinimumModuleSize()));
                            baseDrawings.GetItems().Add(new BarRect(0.0, num2 + symbolSize.GetHeight() + GetModuleThickness() * 8.0 + 0.05905511811023623, symbolSize.GetWidth() - GetMinimumModuleSize(), 0.01968503937007874 - GetMinimumModuleSize()));
                            baseDrawings.GetItems().Add(new BarRect(0.0, num2 + symbolSize.GetHeight() + GetModuleThickness() * 8.0, symbolSize.GetWidth() - GetMinimumModuleSize(), 0.01968503937007874 - GetMinimumModuleSize()));
                        }
                        else if (ColorFields == Pharmacode2DColorFields.ExtraColorsVariantA)
                        {
                            // Same vertical placement as `Standard`, but shifted right by `num`
                            // (5t) to match the symbol now offset by its side columns.
                            baseDrawings.GetItems().Add(new BarRect(num, num2 + symbolSize.GetHeight() + GetModuleThickness() * 8.0 + 0.0984251968503937, symbolSize.GetWidth() - GetMinimumModuleSize(), 0.03937007874015748 - GetMinimumModuleSize()));
                            baseDrawings.GetItems().Add(new BarRect(num, num2 + symbolSize.GetHeight() + GetModuleThickness() * 8.0 + 0.05905511811023623, symbolSize.GetWidth() - GetMinimumModuleSize(), 0.01968503937007874 - GetMinimumModuleSize()));
                            baseDrawings.GetItems().Add(new BarRect(num, num2 + symbolSize.GetHeight() + GetModuleThickness() * 8.0, symbolSize.GetWidth() - GetMinimumModuleSize(), 0.01968503937007874 - GetMinimumModuleSize()));
                        }
                        else if (ColorFields == Pharmacode2DColorFields.ExtraColorsVariantB)
                        {
                            if (_numberOfDigits == _columns)
                            {
                                // Variant B's second lower row ends at num2 + H + 9t, so the bars
                                // start at num2 + H + 12t.
                                baseDrawings.GetItems().Add(new BarRect(0.0, num2 + symbolSize.GetHeight() + GetModuleThickness() * 12.0 + 0.0984251968503937, symbolSize.GetWidth() - GetMinimumModuleSize(), 0.03937007874015748 - GetMinimumModuleSize()));
                                baseDrawings.GetItems().Add(new BarRect(0.0, num2 + symbolSize.GetHeight() + GetModuleThickness() * 12.0 + 0.05905511811023623, symbolSize.GetWidth() - GetMinimumModuleSize(), 0.01968503937007874 - GetMinimumModuleSize()));
                                baseDrawings.GetItems().Add(new BarRect(0.0, num2 + symbolSize.GetHeight() + GetModuleThickness() * 12.0, symbolSize.GetWidth() - GetMinimumModuleSize(), 0.01968503937007874 - GetMinimumModuleSize()));
                            }
                            else
                            {
                                // Here num2 is 0 because the columns sit on the sides. The bars
                                // begin 8t below the symbol and are shifted right by `num`.
                                baseDrawings.GetItems().Add(new BarRect(num, symbolSize.GetHeight() + GetModuleThickness() * 8.0 + 0.0984251968503937, symbolSize.GetWidth() - GetMinimumModuleSize(), 0.03937007874015748 - GetMinimumModuleSize()));
                                baseDrawings.GetItems().Add(new BarRect(num, symbolSize.GetHeight() + GetModuleThickness() * 8.0 + 0.05905511811023623, symbolSize.GetWidth() - GetMinimumModuleSize(), 0.01968503937007874 - GetMinimumModuleSize()));
                                baseDrawings.GetItems().Add(new BarRect(num, symbolSize.GetHeight() + GetModuleThickness() * 8.0, symbolSize.GetWidth() - GetMinimumModuleSize(), 0.01968503937007874 - GetMinimumModuleSize()));
                            }
                        }
                    }
                    break;
            }
        }
        if (ColorFields != Pharmacode2DColorFields.NoColorFields)
        {
            if (ColorFields == Pharmacode2DColorFields.Standard)
            {
                // Four half-width strips: two at the top and two at the bottom. The right half of
                // each starts at num + W/2. For W = 1 and num = 0, the halves start at x = 0 and x
                // = 0.5.
                if (TriggerMark == Pharmacode2DTriggerMark.NoTriggerMark || TriggerMark == Pharmacode2DTriggerMark.Left || TriggerMark == Pharmacode2DTriggerMark.Right)
                {
                    // With no Top trigger, num2 is exactly 5t, so y = 0 leaves the 3t gap above
                    // the symbol.
                    baseDrawings.GetItems().Add(new BarRect(num, 0.0, symbolSize.GetWidth() / 2.0 - GetMinimumModuleSize(), GetModuleThickness() * 2.0 - GetMinimumModuleSize(), ColorIndexes[0]));
                    baseDrawings.GetItems().Add(new BarRect(num + symbolSize.GetWidth() / 2.0, 0.0, symbolSize.GetWidth() / 2.0 - GetMinimumModuleSize(), GetModuleThickness() * 2.0 - GetMinimumModuleSize(), ColorIndexes[1]));
                    // The lower strips start 3t below the symbol's bottom edge, at num2 + H.
                    baseDrawings.GetItems().Add(new BarRect(num, num2 + symbolSize.GetHeight() + GetModuleThickness() * 3.0, symbolSize.GetWidth() / 2.0 - GetMinimumModuleSize(), GetModuleThickness() * 2.0 - GetMinimumModuleSize(), ColorIndexes[2]));
                    baseDrawings.GetItems().Add(new BarRect(num + symbolSize.GetWidth() / 2.0, num2 + symbolSize.GetHeight() + GetModuleThickness() * 3.0, symbolSize.GetWidth() / 2.0 - GetMinimumModuleSize(), GetModuleThickness() * 2.0 - GetMinimumModuleSize(), ColorIndexes[3]));
                }
                else if (TriggerMark == Pharmacode2DTriggerMark.Top)
                {
                    // With a Top trigger, y = 0 is taken by the bars, so the upper strips move to
                    // num2 − 5t, directly under the trigger band and its gap.
                    baseDrawings.GetItems().Add(new BarRect(num, num2 - GetModuleThickness() * 5.0, symbolSize.GetWidth() / 2.0 - GetMinimumModuleSize(), GetModuleThickness() * 2.0 - GetMinimumModuleSize(), ColorIndexes[0]));
                    baseDrawings.GetItems().Add(new BarRect(num + symbolSize.GetWidth() / 2.0, num2 - GetModuleThickness() * 5.0, symbolSize.GetWidth() / 2.0 - GetMinimumModuleSize(), GetModuleThickness() * 2.0 - GetMinimumModuleSize(), ColorIndexes[1]));
                    baseDrawings.GetItems().Add(new BarRect(num, num2 + symbolSize.GetHeight() + GetModuleThickness() * 3.0, symbolSize.GetWidth() / 2.0 - GetMinimumModuleSize(), GetModuleThickness() * 2.0 - GetMinimumModuleSize(), ColorIndexes[2]));
                    baseDrawings.GetItems().Add(new BarRect(num + symbolSize.GetWidth() / 2.0, num2 + symbolSize.GetHeight() + GetModuleThickness() * 3.0, symbolSize.GetWidth() / 2.0 - GetMinimumModuleSize(), GetModuleThickness() * 2.0 - GetMinimumModuleSize(), ColorIndexes[3]));
                }
                else if (TriggerMark == Pharmacode2DTriggerMark.Bottom)
                {
                    // Bottom triggers leave the top margin unchanged, so the upper strips stay at
                    // y = 0, the same as the Left and Right cases.
                    baseDrawings.GetItems().Add(new BarRect(num, 0.0, symbolSize.GetWidth() / 2.0 - GetMinimumModuleSize(), GetModuleThickness() * 2.0 - GetMinimumModuleSize(), ColorIndexes[0]));
                    baseDrawings.GetItems().Add(new BarRect(num + symbolSize.GetWidth() / 2.0, 0.0, symbolSize.GetWidth() / 2.0 - GetMinimumModuleSize(), GetModuleThickness() * 2.0 - GetMinimumModuleSize(), ColorIndexes[1]));
                    baseDrawings.GetItems().Add(new BarRect(num, num2 + symbolSize.GetHeight() + GetModuleThickness() * 3.0, symbolSize.GetWidth() / 2.0 - GetMinimumModuleSize(), GetModuleThickness() * 2.0 - GetMinimumModuleSize(), ColorIndexes[2]));
                    baseDrawings.GetItems().Add(new BarRect(num + symbolSize.GetWidth() / 2.0, num2 + symbolSize.GetHeight() + GetModuleThickness() * 3.0, symbolSize.GetWidth() / 2.0 - GetMinimumModuleSize(), GetModuleThickness() * 2.0 - GetMinimumModuleSize(), ColorIndexes[3]));
                }
            }
            else if (ColorFields == Pharmacode2DColorFields.ExtraColorsVariantA)
            {
                // The upper strips follow the same rule as `Standard`: y = 0 normally, or num2 −
                // 5t below a Top trigger. Indexes 0–3 fill the four top and bottom strips.
                baseDrawings.GetItems().Add(new BarRect(num, (TriggerMark == Pharmacode2DTriggerMark.Top) ? (num2 - GetModuleThickness() * 5.0) : 0.0, symbolSize.GetWidth() / 2.0 - GetMinimumModuleSize(), GetModuleThickness() * 2.0 - GetMinimumModuleSize(), ColorIndexes[0]));
                baseDrawings.GetItems().Add(new BarRect(num + symbolSize.GetWidth() / 2.0, (TriggerMark == Pharmacode2DTriggerMark.Top) ? (num2 - GetModuleThickness() * 5.0) : 0.0, symbolSize.GetWidth() / 2.0 - GetMinimumModuleSize(), GetModuleThickness() * 2.0 - GetMinimumModuleSize(), ColorIndexes[1]));
                baseDrawings.GetItems().Add(new BarRect(num, num2 + symbolSize.GetHeight() + GetModuleThickness() * 3.0, symbolSize.GetWidth() / 2.0 - GetMinimumModuleSize(), GetModuleThickness() * 2.0 - GetMinimumModuleSize(), ColorIndexes[2]));
                baseDrawings.GetItems().Add(new BarRect(num + symbolSize.GetWidth() / 2.0, num2 + symbolSize.GetHeight() + GetModuleThickness() * 3.0, symbolSize.GetWidth() / 2.0 - GetMinimumModuleSize(), GetModuleThickness() * 2.0 - GetMinimumModuleSize(), ColorIndexes[3]));
                // The side strips are split into halves when the count equals `_columns`, using
                // indexes 4–7. Otherwise they run full height and use only 4 and 5.
                if (_numberOfDigits == _columns)
                {
                    // Index 4 is the lower-left half and 5 the lower-right, starting at num2 +
                    // H/2. Indexes 6 and 7 below take the upper halves starting at num2.
                    baseDrawings.GetItems().Add(new BarRect(num - GetModuleThickness() * 5.0, num2 + symbolSize.GetHeight() / 2.0, GetModuleThickness() * 2.0 - GetMinimumModuleSize(), symbolSize.GetHeight() / 2.0 - GetMinimumModuleSize(), ColorIndexes[4]));
                    baseDrawings.GetItems().Add(new BarRect(num + symbolSize.GetWidth() + GetModuleThickness() * 3.0, num2 + symbolSize.GetHeight() / 2.0, GetModuleThickness() * 2.0 - GetMinimumModuleSize(), symbolSize.GetHeight() / 2.0 - GetMinimumModuleSize(), ColorIndexes[5]));
                    baseDrawings.GetItems().Add(new BarRect(num - GetModuleThickness() * 5.0, num2, GetModuleThickness() * 2.0 - GetMinimumModuleSize(), symbolSize.GetHeight() / 2.0 - GetMinimumModuleSize(), ColorIndexes[6]));
                    baseDrawings.GetItems().Add(new BarRect(num + symbolSize.GetWidth() + GetModuleThickness() * 3.0, num2, GetModuleThickness() * 2.0 - GetMinimumModuleSize(), symbolSize.GetHeight() / 2.0 - GetMinimumModuleSize(), ColorIndexes[7]));
                }
                else
                {
                    // The left column at num − 5t starts at x = 0 because `num` includes exactly
                    // 5t when no Left trigger is present.
                    baseDrawings.GetItems().Add(new BarRect(num - GetModuleThickness() * 5.0, num2, GetModuleThickness() * 2.0 - GetMinimumModuleSize(), symbolSize.GetHeight() - GetMinimumModuleSize(), ColorIndexes[4]));
                    baseDrawings.GetItems().Add(new BarRect(num + symbolSize.GetWidth() + GetModuleThickness() * 3.0, num2, GetModuleThickness() * 2.0 - GetMinimumModuleSize(), symbolSize.GetHeight() - GetMinimumModuleSize(), ColorIndexes[5]));
                }
            }
            else if (ColorFields == Pharmacode2DColorFields.ExtraColorsVariantB)
            {
                // The stacked form has two rows above at num2−5t and num2−9t and two below at H+3t
                // and H+7t. Each row is split into halves, giving eight strips.
                if (_numberOfDigits == _columns)
                {
                    baseDrawings.GetItems().Add(new BarRect(num, num2 - GetModuleThickness() * 5.0, symbolSize.GetWidth() / 2.0 - GetMinimumModuleSize(), GetModuleThickness() * 2.0 - GetMinimumModuleSize(), ColorIndexes[0]));
                    baseDrawings.GetItems().Add(new BarRect(num + symbolSize.GetWidth() / 2.0, num2 - GetModuleThickness() * 5.0, symbolSize.GetWidth() / 2.0 - GetMinimumModuleSize(), GetModuleThickness() * 2.0 - GetMinimumModuleSize(), ColorIndexes[1]));
                    baseDrawings.GetItems().Add(new BarRect(num, num2 + symbolSize.GetHeight() + GetModuleThickness() * 3.0, symbolSize.GetWidth() / 2.0 - GetMinimumModuleSize(), GetModuleThickness() * 2.0 - GetMinimumModuleSize(), ColorIndexes[2]));
                    baseDrawings.GetItems().Add(new BarRect(num + symbolSize.GetWidth() / 2.0, num2 + symbolSize.GetHeight() + GetModuleThickness() * 3.0, symbolSize.GetWidth() / 2.0 - GetMinimumModuleSize(), GetModuleThickness() * 2.0 - GetMinimumModuleSize(), ColorIndexes[3]));
                    // With no Top trigger, num2 = 9t, so this outer upper row lands at y = 0.
                    baseDrawings.GetItems().Add(new BarRect(num, num2 - GetModuleThickness() * 9.0, symbolSize.GetWidth() / 2.0 - GetMinimumModuleSize(), GetModuleThickness() * 2.0 - GetMinimumModuleSize(), ColorIndexes[4]));
                    baseDrawings.GetItems().Add(new BarRect(num + symbolSize.GetWidth() / 2.0, num2 - GetModuleThickness() * 9.0, symbolSize.GetWidth() / 2.0 - GetMinimumModuleSize(), GetModuleThickness() * 2.0 - GetMinimumModuleSize(), ColorIndexes[5]));
                    baseDrawings.GetItems().Add(new BarRect(num, num2 + symbolSize.GetHeight() + GetModuleThickness() * 7.0, symbolSize.GetWidth() / 2.0 - GetMinimumModuleSize(), GetModuleThickness() * 2.0 - GetMinimumModuleSize(), ColorIndexes[6]));
                    baseDrawings.GetItems().Add(new BarRect(num + symbolSize.GetWidth() / 2.0, num2 + symbolSize.GetHeight() + GetModuleThickness() * 7.0, symbolSize.GetWidth() / 2.0 - GetMinimumModuleSize(), GetModuleThickness() * 2.0 - GetMinimumModuleSize(), ColorIndexes[7]));
                }
                else
                {
                    // The side form uses four full-height columns per side at a 4t pitch. Left
                    // columns sit at −5t, −9t, −13t and −17t from `num`. Right columns sit at W +
                    // 3t, 7t, 11t and 15t. Indexes alternate left and right.
                    baseDrawings.GetItems().Add(new BarRect(num - GetModuleThickness() * 5.0, num2, GetModuleThickness() * 2.0 - GetMinimumModuleSize(), symbolSize.GetHeight() - GetMinimumModuleSize(), ColorIndexes[0]));
                    baseDrawings.GetItems().Add(new BarRect(num + symbolSize.GetWidth() + GetModuleThickness() * 3.0, num2, GetModuleThickness() * 2.0 - GetMinimumModuleSize(), symbolSize.GetHeight() - GetMinimumModuleSize(), ColorIndexes[1]));
                    baseDrawings.GetItems().Add(new BarRect(num - GetModuleThickness() * 9.0, num2, GetModuleThickness() * 2.0 - GetMinimumModuleSize(), symbolSize.GetHeight() - GetMinimumModuleSize(), ColorIndexes[2]));
                    baseDrawings.GetItems().Add(new BarRect(num + symbolSize.GetWidth() + GetModuleThickness() * 7.0, num2, GetModuleThickness() * 2.0 - GetMinimumModuleSize(), symbolSize.GetHeight() - GetMinimumModuleSize(), ColorIndexes[3]));
                    baseDrawings.GetItems().Add(new BarRect(num - GetModuleThickness() * 13.0, num2, GetModuleThickness() * 2.0 - GetMinimumModuleSize(), symbolSize.GetHeight() - GetMinimumModuleSize(), ColorIndexes[4]));
                    baseDrawings.GetItems().Add(new BarRect(num + symbolSize.GetWidth() + GetModuleThickness() * 11.0, num2, GetModuleThickness() * 2.0 - GetMinimumModuleSize(), symbolSize.GetHeight() - GetMinimumModuleSize(), ColorIndexes[5]));
                    // The outermost left column reaches x = 0 when num = 17t with no Left trigger.
                    baseDrawings.GetItems().Add(new BarRect(num - GetModuleThickness() * 17.0, num2, GetModuleThickness() * 2.0 - GetMinimumModuleSize(), symbolSize.GetHeight() - GetMinimumModuleSize(), ColorIndexes[6]));
                    baseDrawings.GetItems().Add(new BarRect(num + symbolSize.GetWidth() + GetModuleThickness() * 15.0, num2, GetModuleThickness() * 2.0 - GetMinimumModuleSize(), symbolSize.GetHeight() - GetMinimumModuleSize(), ColorIndexes[7]));
                }
            }
        }
        // Copies each symbol cell from `RenderContext` into the same collection, keeping color,
        // width and height but moving it by both margins. Without the shift, the cells would
        // overlap the trigger bars and strips.
        foreach (BarRect barDrawing in RenderContext.GetItems())
        {
            // Builds a fresh rectangle, so the items in `RenderContext` are left as they were.
            BarRect barDrawing2 = default(BarRect);
            barDrawing2.SetColorIndex(barDrawing.GetColorIndex());
            barDrawing2.SetHeight(barDrawing.GetHeight());
            barDrawing2.SetWidth(barDrawing.GetWidth());
            // Example: a cell at (0, 0) with num = 0.1 and num2 = 0.1 is drawn at (0.1, 0.1).
            barDrawing2.SetY(barDrawing.GetY() + num2);
            barDrawing2.SetX(barDrawing.GetX() + num);
            baseDrawings.GetItems().Add(barDrawing2);
        }
        // Passes trigger bars, color strips and shifted cells together in one collection.
        AddBars(baseDrawings);
    }
}
/// <summary>
/// Input handler whose lock flag decides whether the code is passed to `AddOnValidator.Check`
/// before the text is built.
/// </summary>
internal sealed class LockableTextHandler : InputProcessorBase
{
    /// <summary>
    /// False by default, so the check in `ProcessInput` is skipped unless `SetLocked(true)` was
    /// called.
    /// </summary>
    private bool _isLocked;

    public bool IsLocked()
    {
        return _isLocked;
    }

    public void SetLocked(bool value)
    {
        _isLocked = value;
    }

    /// <summary>
    /// The order matters: the code is checked first, then the result and bar text are filled in,
    /// and only then does the base processing run, so the base sees these values.
    /// </summary>
    protected override void ProcessInput()
    {
        // Runs the check on the raw code before any preparing or encoding, and only in the locked
        // state.
        if (IsLocked())
        {
            AddOnValidator.Check(GetCode());
        }
        // The human-readable text (the element strings in parentheses) is made only when the
        // text is shown and none is set yet.
        if (IsNumeric() && string.IsNullOrEmpty(GetResult()))
        {
            // Any result already set is kept; only a null or empty result is replaced with the
            // `EncodeFnc1` form of the code.
            SetResult(AddOnValidator.EncodeFnc1(GetCode()));
        }
        // Set on every call, whether locked or not.
        SetNoZeroQuietZoneAllowed(true);
        // The code is prepared separately from the human-readable result. The bar text is built
        // from this prepared form, not from `GetResult()`.
        string barText = AddOnValidator.Prepare(GetCode());
        // Every 'È' in the prepared text becomes the ASCII group separator (0x1D), and a resource
        // string is placed before the whole text.
        SetBarText(ResourceStrings.Get(-1709368738) + barText.Replace('È', '\u001d'));
        // Called last so the base processing works with the bar text and quiet-zone setting made
        // above.
        base.ProcessInput();
    }
}
