/*
 * Declares the static lookup state of an abstract class: one GlyphData array, four char-keyed or
 * string-keyed dictionaries, and a long run of int arrays. No field has an initializer, so each
 * starts as null.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal abstract partial class CodeTables
{
	/// <summary>
	/// Because the field is static, one array is shared by every use of the class. Since the class
	/// is abstract, the field is reached through the type rather than through an instance.
	/// </summary>
	private static GlyphData[] Entries;
	/// <summary>
	/// A char lookup that misses throws KeyNotFoundException through the indexer, while TryGetValue
	/// returns false instead.
	/// </summary>
	private static Dictionary<char, CharCategory> CharEntryMap;
	private static Dictionary<char, SpacingEntry> CharSegmentMap;
	private static Dictionary<char, BarEntry> BarEntries;
	/// <summary>
	/// Maps char to string, which is the reverse of the key and value types of CharByKey on the
	/// next line.
	/// </summary>
	private static Dictionary<char, string> CharTextMap;
	private static Dictionary<string, char> CharByKey;
	/// <summary>
	/// Every field from here to the end is an int array holding null. Reading its Length or an
	/// element before it is assigned throws NullReferenceException.
	/// </summary>
	private static int[] BaseOffsets;
	private static int[] BaseLengths;
	private static int[] BaseWidths;
	private static int[] BaseCodes;
	private static int[] BaseMasks;
	private static int[] BaseShifts;
	private static int[] BaseLimits;
	private static int[] BaseWeights;
	private static int[] BaseSteps;
	private static int[] BaseCounts;
	private static int[] BaseIndexes;
	private static int[] BaseBits;
	private static int[] BaseSizes;
	private static int[] BaseRanges;
	private static int[] BaseStarts;
	private static int[] BaseEnds;
	private static int[] BaseGroups;
	private static int[] BaseFlags;
	private static int[] BaseCosts;
	private static int[] BaseTotals;
	private static int[] BaseHeights;
	private static int[] BaseDepths;
	private static int[] BaseRadii;
	private static int[] BaseSlots;
	private static int[] BaseRanks;
	private static int[] BaseLevels;
	private static int[] BaseScores;
	private static int[] BaseGains;
	private static int[] BaseSpans;
	private static int[] BaseHashes;
	private static int[] BaseKeys;
	private static int[] BaseValues;
	private static int[] BaseNodes;
	private static int[] BaseEdges;
	private static int[] BaseRoots;
	private static int[] BaseHeads;
	private static int[] BaseTails;
	private static int[] BaseTypes;
	private static int[] BaseModes;
	private static int[] BaseStates;
	private static int[] BaseEvents;
	private static int[] BaseTokens;
	private static int[] BaseSymbols;
	private static int[] BaseVectors;
	private static int[] BaseTargets;
	private static int[] BaseSources;
	private static int[] BaseFrames;
	private static int[] BaseBlocks;
	private static int[] BaseRows;
	private static int[] BaseColumns;
	private static int[] BaseNames;
	private static int[] BaseMarks;
	private static int[] BaseGlyphs;
	private static int[] BaseSegments;
	private static int[] BasePrefixes;
	private static int[] BaseSuffixes;
	private static int[] BaseRelays;
	private static int[] BaseClasses;
	private static int[] BaseSeeds;
	private static int[] BaseTiers;
	private static int[] BaseStrides;
	private static int[] BasePhases;
	private static int[] BaseQuotas;
	private static int[] BaseBuckets;
	private static int[] BaseSectors;
	private static int[] BasePlanes;
	/// <summary>
	/// An array field declaration fixes no length, so nothing here makes these arrays the same
	/// size.
	/// </summary>
	private static int[] BaseCells;
}
