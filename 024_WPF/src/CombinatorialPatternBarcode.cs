/*
 * Turns a number into one bar-and-space width sequence by listing every allowed sequence in a
 * fixed order and keeping the one at that position. BuildPattern bounds the value by SegmentCount,
 * seeds fixed leading widths and starts the recursion in which PlaceBar and PlaceSpace alternate
 * position by position, sharing the two width arrays and the counter. AppendPatternIfMatch writes
 * the finished sequence whose index equals the target. The digits are then labelled alternately b
 * and w and added as one pattern.
 */
using System.Text;
using Neodynamic.WPF;

	internal sealed class CombinatorialPatternBarcode : BarcodeSymbology
	{
        private long patternIndex;
        private long targetValue;
        private int[] barWidths = new int[11];
        private int[] spaceWidths = new int[11];
        private StringBuilder patternBuilder = new StringBuilder();

        public int SegmentCount = 5;

        private static string validationPattern = StringTable.GetCachedString(-809524719);

        public CombinatorialPatternBarcode()
        {
        }

        internal override void ResetElements()
        {
            //validate if there is at least one char to encode
            if (this.GetText() == null || this.GetText().Length == 0)
                throw new BarcodeException(10000);

            if (!MatchesPattern(this.GetText(), validationPattern))
                throw new BarcodeException(11000);

            if (this.GetText().Length > 7 || int.Parse(this.GetText()) > 7742862)
                throw new BarcodeException(11000);

            base.ResetElements();

            BuildPattern();
        }

        protected void BuildPattern()
        {
            string data = this.GetText();
            this.targetValue = long.Parse(data);

            //check the max value allowed for the segment count
            switch (this.SegmentCount)
            {
                case 3:
                    if (this.targetValue > 26L)
                        throw new BarcodeException(11000);
                    break;
                case 4:
                    if (this.targetValue > 292L)
                        throw new BarcodeException(11000);
                    break;
                case 5:
                    if (this.targetValue > 3493L)
                        throw new BarcodeException(11000);
                    break;
                case 6:
                    if (this.targetValue > 44072L)
                        throw new BarcodeException(11000);
                    break;
                case 7:
                    if (this.targetValue > 576688L)
                        throw new BarcodeException(11000);
                    break;
                case 8:
                    if (this.targetValue > 7742862L)
                        throw new BarcodeException(11000);
                    break;
                default:
                    break;
            }

            // Zeroing matters when a previous call used a larger count: its widths would lie
            // beyond the current last position, and only zero slots are skipped when the sequence
            // is written.
            for (int i = 0; i < 11; i++)
            {
                this.spaceWidths[i] = 0;
                this.barWidths[i] = 0;
            }

            this.spaceWidths[0] = 1;
            this.barWidths[1] = 1;
            this.spaceWidths[1] = 1;
            this.barWidths[2] = 1;
            this.spaceWidths[2] = 1;

            this.patternIndex = 0L;
            this.patternBuilder.Length = 0;
            PlaceBar(this.SegmentCount, 3, this.SegmentCount, this.SegmentCount);

            //encode width sequence into bars
            string widths = this.patternBuilder.ToString();
            this.patternBuilder.Length = 0;

            for (int i = 0; i < widths.Length; i++)
            {
                this.patternBuilder.Append((i % 2) == 0 ? 'b' : 'w');
            }

            this.AddPattern(widths, this.patternBuilder.ToString());

            // Pads with zeros to SegmentCount - 1 digits, so 42 with a count of 5 gives 0042.
            if (this.GetRightAligned())
                this.SetCaption(this.GetText().PadLeft(this.SegmentCount - 1, '0'));
        }

        private void AppendPatternIfMatch()
        {
            if (this.patternIndex == this.targetValue)
            {
                this.patternBuilder.Append(StringTable.GetCachedString(-809524510));
                for (int i = 0; i < 11; i++)
                {
                    if (this.barWidths[i] > 0)
                        this.patternBuilder.Append(this.barWidths[i]);
                    if (this.spaceWidths[i] > 0)
                        this.patternBuilder.Append(this.spaceWidths[i]);
                }
            }
        }

        private void PlaceSpace(int segmentCount, int position, int remaining, int otherRemaining)
        {
            // The minimum is 2 unless the bar here and the three elements before it sum to more
            // than 4; at position 3 with a bar of 1 the sum is 1+1+1+1 = 4, so the space must be
            // at least 2.
            int width = (this.barWidths[position] + this.spaceWidths[position - 1] + this.barWidths[position - 1] + this.spaceWidths[position - 2]) > 4 ? 1 : 2;

            if (position < segmentCount + 2)
            {
                for (; width <= remaining; width++)
                {
                    this.spaceWidths[position] = width;
                    PlaceBar(segmentCount, position + 1, otherRemaining, remaining + 1 - width);
                }
                return;
            }

            // A leftover below the minimum drops the sequence without counting it, so only
            // accepted sequences get an index, starting at 0.
            if (width <= remaining)
            {
                this.spaceWidths[position] = remaining;
                AppendPatternIfMatch();
                this.patternIndex++;
            }
        }

        private void PlaceBar(int segmentCount, int position, int remaining, int otherRemaining)
        {
            for (int width = (position < segmentCount + 2) ? 1 : remaining; width <= remaining; width++)
            {
                this.barWidths[position] = width;
                // Each budget passed on grows by one and shrinks by the chosen width, and the last
                // slot takes what is left: with SegmentCount 3 the bars at positions 3 to 5 always
                // total 5.
                PlaceSpace(segmentCount, position, otherRemaining, remaining + 1 - width);
            }
        }
	}
