/*
 * Picks the scan-line filter type for each image row. The constructor fixes a starting filter from
 * the requested type and the image's size, indexing and bit depth. In aggressive modes,
 * ShouldRecheckFilter marks the choice as unknown every few lines. The caller then reports each
 * trial filter's cost through UpdateStatistics, and SelectFilter keeps the filter whose weighted
 * cost is lowest. The recheck, statistics and select calls share the per-filter arrays and
 * currentFilter, so they must run in that order for a row.
 */
using SkiaSharp;
using System;

internal sealed class FilterSelector
{
    #region Private fields
    private readonly ReaderContext imageInfo;
    private readonly FilterType requestedFilter;
    private FilterType currentFilter;
    /// <summary>
    /// Starts far below any real line number, so the first ShouldRecheckFilter call in an
    /// aggressive mode always triggers a re-test.
    /// </summary>
    private int lastTestedLine = -1000000;
    private double[] lastSums = new double[5];
    private double[] lastEntropies = new double[5];
    /// <summary>
    /// Divisors applied to each filter's cost in SelectFilter, indexed as none, sub, up, average,
    /// paeth; the larger paeth weight makes it win slightly higher raw costs.
    /// </summary>
    private double[] filterWeights = new double[] { 1.1, 1.1, 1.1, 1.1, 1.2 };

    /// <summary>
    /// Stays -1 unless an aggressive type is requested, which keeps ShouldRecheckFilter false and
    /// IsAggressive false.
    /// </summary>
    private int discoverEachLines = -1;
    private double[] histogram = new double[256];
    #endregion //Private fields

    #region Optimized filtering constants
    private static readonly int DefaultDiscoverLines = 8;
    #endregion //Optimized filtering constants

    #region Constructor
    internal FilterSelector(ReaderContext imgInfo, FilterType filterType)
    {
        imageInfo = imgInfo;
        requestedFilter = filterType;

        if ((int)filterType < 0)
        {
            // Because && binds tighter than ||, this reads (both sides under 8) or indexed or
            // under 8 bits; a 5x100 8-bit truecolor image therefore still gets paeth.
            if (imgInfo.Rows < 8 && imgInfo.Columns < 8 || imgInfo.IsIndexed || imgInfo.BitDepth < 8)
                currentFilter = FilterType.FILTER_NONE;
            else
                currentFilter = FilterType.FILTER_PAETH;
        }
        else
            currentFilter = filterType;

        if (filterType == FilterType.FILTER_AGGRESSIVE)
            discoverEachLines = DefaultDiscoverLines;
        if (filterType == FilterType.FILTER_VERYAGGRESSIVE)
            discoverEachLines = 1;
    }
    #endregion //Constructor

    #region Optimized filtering methods
    internal bool ShouldRecheckFilter(int lineNumber)
    {
        if (discoverEachLines > 0 && (lastTestedLine + discoverEachLines <= lineNumber))
        {
            // Setting the filter to unknown makes the next SelectFilter call choose again from the
            // stored statistics.
            currentFilter = FilterType.FILTER_UNKNOWN;

            return true;
        }

        return false;
    }

    internal void SetCostWeights(double noneV, double sub, double up, double average, double paeth)
    {
        filterWeights = new double[] { noneV, sub, up, average, paeth };
    }

    internal bool IsAggressive()
    {
        return discoverEachLines > 0;
    }

    internal void UpdateStatistics(int lastLineNumber, FilterType filterType, double sum, int[] counters, bool shannonEntropy)
    {
        lastTestedLine = lastLineNumber;
        // Cast as an index, so the filter type must be one of the five filters numbered 0 to 4.
        lastSums[(int)filterType] = sum;

        if (counters != null)
        //computes shannonEntropy for each filter if necessary
        {
            double frequency;
            // The first line has no history, so its counts are used alone; later lines mix 30% of
            // the saved histogram with 70% of the new counts.
            var previousWeight = lastLineNumber == 0 ? 0.0 : 0.3;  //use these as weight to "balance" the values
            var currentWeight = 1.0 - previousWeight;

            var shannonentropy = 0.0;
            for (var b = 0; b < 256; b++)
            {
                // Counts are normalised by the column count; with a saved 0.5 and 20 of 100
                // columns, the blend is 0.5*0.3 + 0.2*0.7 = 0.29.
                frequency = counters[b] / (double)imageInfo.Columns;
                frequency = histogram[b] * previousWeight + frequency * currentWeight;
                if (shannonEntropy)   //Shannon Entropy
                {
                    // Sums f*ln(f), skipping near-zero frequencies whose logarithm would be
                    // negative infinity.
                    shannonentropy = frequency > 0.00000001 ? frequency * Math.Log(frequency) + shannonentropy : shannonentropy + 0.0;   //if 0, add 0
                }
                else
                {
                    // The histogram is only stored on the non-entropy path; on that path
                    // shannonentropy stays zero.
                    histogram[b] = frequency;  //save values for next loop
                }
            }

            lastEntropies[(int)filterType] = -shannonentropy;   //when used "-" forces smaller entrophy to be better   
        }
    }

    internal FilterType SelectFilter(int lineNumber, bool shannonEntropy)
    {
        if (currentFilter == FilterType.FILTER_UNKNOWN)
        {
            if (lineNumber == 0)
            {
                currentFilter = FilterType.FILTER_SUB;
            }
            else
            {
                double min = double.MaxValue;

                for (int i = 0; i < 5; i++)
                {
                    double sum = shannonEntropy ? lastEntropies[i] : lastSums[i];

                    sum /= filterWeights[i];  //heavier weights

                    // Using <= lets a later index win ties: sums of 110 for every filter give 100
                    // after weights of 1.1, and paeth's 120/1.2 also gives 100, so paeth is
                    // picked.
                    if (sum <= min)
                    {
                        min = sum;
                        currentFilter = (FilterType)i;
                    }
                }
            }
        }
        if (requestedFilter == FilterType.FILTER_CYCLIC)
            currentFilter = (FilterType)((int)(currentFilter + 1) % 5);

        return currentFilter;
    }
    #endregion //Optimized filtering methods
}
