/*
 * Declares shared static storage for per-character lookup data: an entry array, dictionaries keyed
 * by char, a string-to-char reverse map and sixty-seven int arrays. None of these fields has an
 * initializer here, so each stays null until assigned, and indexing one before then throws
 * NullReferenceException. Because the class is abstract and the fields are static, they are
 * reached through the type itself and shared by all code in the process.
 */
using System;
using System.Collections.Generic;

internal abstract partial class CharTables
{
    private static CharEntry[] Entries;

    /// <summary>
    /// Dictionary keys are unique, so each char maps to at most one value, and the indexer throws
    /// KeyNotFoundException for a char with no entry.
    /// </summary>
    private static Dictionary<char, CharRecord> Records;

    private static Dictionary<char, CharFormat> Formats;

    private static Dictionary<char, CharFlag> Flags;

    /// <summary>
    /// Labels and ReverseLabels should be changed together to stay inverses; if two chars share one
    /// label, ReverseLabels can hold only one of them.
    /// </summary>
    private static Dictionary<char, string> Labels;

    private static Dictionary<string, char> ReverseLabels;

    /// <summary>
    /// Array lengths are not fixed by these declarations, so indexes must be checked against each
    /// array's Length.
    /// </summary>
    private static int[] intTable1;

    private static int[] intTable2;

    private static int[] intTable3;

    private static int[] intTable4;

    private static int[] intTable5;

    private static int[] intTable6;

    private static int[] intTable7;

    private static int[] intTable8;

    private static int[] intTable9;

    private static int[] intTable10;

    private static int[] intTable11;

    private static int[] intTable12;

    private static int[] intTable13;

    private static int[] intTable14;

    private static int[] intTable15;

    private static int[] intTable16;

    private static int[] intTable17;

    private static int[] intTable18;

    private static int[] intTable19;

    private static int[] intTable20;

    private static int[] intTable21;

    private static int[] intTable22;

    private static int[] intTable23;

    private static int[] intTable24;

    private static int[] intTable25;

    private static int[] intTable26;

    private static int[] intTable27;

    private static int[] intTable28;

    private static int[] intTable29;

    private static int[] intTable30;

    private static int[] intTable31;

    private static int[] intTable32;

    private static int[] intTable33;

    private static int[] intTable34;

    private static int[] intTable35;

    private static int[] intTable36;

    private static int[] intTable37;

    private static int[] intTable38;

    private static int[] intTable39;

    private static int[] intTable40;

    private static int[] intTable41;

    private static int[] intTable42;

    private static int[] intTable43;

    private static int[] intTable44;

    private static int[] intTable45;

    private static int[] intTable46;

    private static int[] intTable47;

    private static int[] intTable48;

    private static int[] intTable49;

    private static int[] intTable50;

    private static int[] intTable51;

    private static int[] intTable52;

    private static int[] intTable53;

    private static int[] intTable54;

    private static int[] intTable55;

    private static int[] intTable56;

    private static int[] intTable57;

    private static int[] intTable58;

    private static int[] intTable59;

    private static int[] intTable60;

    private static int[] intTable61;

    private static int[] intTable62;

    private static int[] intTable63;

    private static int[] intTable64;

    private static int[] intTable65;

    private static int[] intTable66;

    /// <summary>
    /// Last of the sixty-seven int arrays, following the same null-until-assigned rule as the rest.
    /// </summary>
    private static int[] intTable67;
}
