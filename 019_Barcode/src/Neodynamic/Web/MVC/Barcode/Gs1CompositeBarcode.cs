/*
 * Turns GS1 application identifier (AI) data into a Code 128 style linear symbol (start values 103
 * to 105, mod-103 checksum) and can stack a 2D component above it, separated by a one-module row.
 * BuildGeometry splits Data at '|' into linear and composite text and validates both. EncodeBars
 * then expands AIs, picks code sets, appends linkage and checksum values and draws one pattern per
 * value. The 2D part is tried with up to three encoders, falling back when one throws. Static
 * tables built once by the static constructor (AI lengths, prefix lists, bar patterns) are shared
 * by all instances and by the Validate methods that EncodeAiSequence drives.
 */
using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;

namespace Neodynamic.Web.MVC.Barcode
{

    /// <summary>
    /// Per-instance state covers one symbol: the composite switch, the composite text, the mode and
    /// the module count. The lookup tables are static and filled once. compositeMode can change
    /// while EncodeBars runs, because a failing 2D encoder moves it to the next mode, so after a
    /// build it holds the mode actually used rather than the one requested.
    /// </summary>
    internal class Gs1CompositeBarcode : BarcodeBase
    {

        #region "Enums"
        /// <summary>
        /// When true, IsValidInput parses the data into AIs and runs the per-AI checks in
        /// EncodeAiSequence instead of the plain character whitelist. Being private, it changes
        /// only through SetCompositeEnabled, and it affects only validation, not how the bars are
        /// encoded.
        /// </summary>
        private bool compositeEnabled = false;

        #endregion

        #region "Attributes"

        /// <summary>
        /// Three-character codes accepted by ValidateIssuerPrefix and ValidatePrefixCode. Each
        /// lookup compares the first three characters of a value with every entry by string
        /// equality, so the order of entries does not matter.
        /// </summary>
        private static string[] issuerPrefixes;

        /// <summary>
        /// Three-character codes searched by ValidateRestrictedPrefix,
        /// ValidateRestrictedPrefixFixed and ValidateVariableCode on the first three characters of
        /// a value. ValidateRestrictedCode compares it against the whole three-character value
        /// instead.
        /// </summary>
        private static string[] restrictedPrefixes;

        #endregion

        #region "Global vars"

        /// <summary>
        /// Indexed directly by each symbol value in the codes string built by EncodeBars: data
        /// values, the checksum and the set letters 'c' to 'i', whose char codes are 99 to 105. The
        /// array therefore needs an entry at every index up to 105, or the lookup throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static string[] barPatterns;
        /// <summary>
        /// Holds the readable text that EncodeBars passes to SetEncodedText. It comes either from
        /// marker characters or from FormatAiData. It is refreshed only while GetIsValidated() is
        /// true, so otherwise it keeps whatever an earlier build left in it.
        /// </summary>
        protected string encodedData;
        // para mantener el char data encoded

        private static Hashtable aiLengths = new Hashtable();
        /// <summary>
        /// The same resource text is passed as the second AddPattern argument for every symbol
        /// value, including the checksum. The closing pattern drawn after them uses its own pair of
        /// resource strings.
        /// </summary>
        private static String patternText = EmbeddedResourceStrings.GetString(821039360);
        /// <summary>
        /// Set in EncodeBars only while a composite mode is active, to the number of symbol values
        /// plus two. It gates the 2D part (at least 9), gives the column count for the mode 3
        /// encoder and drives the horizontal offset for modes 1 and 2. With mode 0 it keeps its
        /// previous value.
        /// </summary>
        internal int compositeModuleCount;
        /// <summary>
        /// 0 means a linear symbol only, and 1, 2 and 3 name the 2D encoder tried first.
        /// BuildGeometry forces 0 when the composite text is empty or rejected. EncodeBars raises
        /// it to 2 or 3 when the encoder for the current mode throws.
        /// </summary>
        internal short compositeMode = 0;

        /// <summary>
        /// Text after the first '|' in Data, passed to the 2D encoder through SetData. Text after a
        /// second '|' is dropped by BuildGeometry.
        /// </summary>
        private string compositeData = string.Empty;
        #endregion

        #region "Constructor"

        /// <summary>
        /// Runs once for the type before first use and fills all shared tables. Every instance and
        /// every static validator reads them, and nothing here touches instance state.
        /// </summary>
        static Gs1CompositeBarcode()
        {
            // Entries are compared with the first three characters of a value. Several entries
            // repeat, which does not change the result of the linear search used by the
            // validators.
            string[] issuerPrefixList = new[] {
EmbeddedResourceStrings.GetString(821066668),
EmbeddedResourceStrings.GetString(821055393),
EmbeddedResourceStrings.GetString(821066674),
EmbeddedResourceStrings.GetString(821040292),
EmbeddedResourceStrings.GetString(821066680),
EmbeddedResourceStrings.GetString(821055393),
EmbeddedResourceStrings.GetString(821066702),
EmbeddedResourceStrings.GetString(821066708),
EmbeddedResourceStrings.GetString(821066708),
EmbeddedResourceStrings.GetString(821040372),
EmbeddedResourceStrings.GetString(821066714),
EmbeddedResourceStrings.GetString(821066720),
EmbeddedResourceStrings.GetString(821066742),
EmbeddedResourceStrings.GetString(821055393),
EmbeddedResourceStrings.GetString(821066748),
EmbeddedResourceStrings.GetString(821066498),
EmbeddedResourceStrings.GetString(821066504),
EmbeddedResourceStrings.GetString(821066526),
EmbeddedResourceStrings.GetString(821066532),
EmbeddedResourceStrings.GetString(821066538),
EmbeddedResourceStrings.GetString(821055393),
EmbeddedResourceStrings.GetString(821066544),
EmbeddedResourceStrings.GetString(821066566),
EmbeddedResourceStrings.GetString(821066572),
EmbeddedResourceStrings.GetString(821066578),
EmbeddedResourceStrings.GetString(821066584),
EmbeddedResourceStrings.GetString(821066606),
EmbeddedResourceStrings.GetString(821066612),
EmbeddedResourceStrings.GetString(821066680),
EmbeddedResourceStrings.GetString(821055415),
EmbeddedResourceStrings.GetString(821066618),
EmbeddedResourceStrings.GetString(821066368),
EmbeddedResourceStrings.GetString(821066390),
EmbeddedResourceStrings.GetString(821066680),
EmbeddedResourceStrings.GetString(821066396),
EmbeddedResourceStrings.GetString(821066402),
EmbeddedResourceStrings.GetString(821066566),
EmbeddedResourceStrings.GetString(821066408),
EmbeddedResourceStrings.GetString(821041044),
EmbeddedResourceStrings.GetString(821066430),
EmbeddedResourceStrings.GetString(821066436),
EmbeddedResourceStrings.GetString(821066442),
EmbeddedResourceStrings.GetString(821066448),
EmbeddedResourceStrings.GetString(821066436),
EmbeddedResourceStrings.GetString(821066436),
EmbeddedResourceStrings.GetString(821066470),
EmbeddedResourceStrings.GetString(821066476),
EmbeddedResourceStrings.GetString(821066482),
EmbeddedResourceStrings.GetString(821066742),
EmbeddedResourceStrings.GetString(821066742),
EmbeddedResourceStrings.GetString(821066488),
EmbeddedResourceStrings.GetString(821066254),
EmbeddedResourceStrings.GetString(821066260),
EmbeddedResourceStrings.GetString(821066266),
EmbeddedResourceStrings.GetString(821066436),
EmbeddedResourceStrings.GetString(821066272),
EmbeddedResourceStrings.GetString(821066294),
EmbeddedResourceStrings.GetString(821066566),
EmbeddedResourceStrings.GetString(821066300),
EmbeddedResourceStrings.GetString(821066306),
EmbeddedResourceStrings.GetString(821066312),
EmbeddedResourceStrings.GetString(821066334),
EmbeddedResourceStrings.GetString(821055393),
EmbeddedResourceStrings.GetString(821041090),
EmbeddedResourceStrings.GetString(821066340),
EmbeddedResourceStrings.GetString(821066346),
EmbeddedResourceStrings.GetString(821066708),
EmbeddedResourceStrings.GetString(821066352),
EmbeddedResourceStrings.GetString(821066680),
EmbeddedResourceStrings.GetString(821060998),
EmbeddedResourceStrings.GetString(821040908),
EmbeddedResourceStrings.GetString(821066680),
EmbeddedResourceStrings.GetString(821066436),
EmbeddedResourceStrings.GetString(821040948),
EmbeddedResourceStrings.GetString(821055393),
EmbeddedResourceStrings.GetString(821040920),
EmbeddedResourceStrings.GetString(821055393),
EmbeddedResourceStrings.GetString(821061004),
EmbeddedResourceStrings.GetString(821066340),
EmbeddedResourceStrings.GetString(821061010),
EmbeddedResourceStrings.GetString(821055393),
EmbeddedResourceStrings.GetString(821055393),
EmbeddedResourceStrings.GetString(821055393),
EmbeddedResourceStrings.GetString(821061016),
EmbeddedResourceStrings.GetString(821055393),
EmbeddedResourceStrings.GetString(821066436),
EmbeddedResourceStrings.GetString(821061038),
EmbeddedResourceStrings.GetString(821061044),
EmbeddedResourceStrings.GetString(821055393),
EmbeddedResourceStrings.GetString(821061050),
EmbeddedResourceStrings.GetString(821061056),
EmbeddedResourceStrings.GetString(821055393),
EmbeddedResourceStrings.GetString(821066340),
EmbeddedResourceStrings.GetString(821066708),
EmbeddedResourceStrings.GetString(821055393),
EmbeddedResourceStrings.GetString(821066680),
EmbeddedResourceStrings.GetString(821040784),
EmbeddedResourceStrings.GetString(821061078),
EmbeddedResourceStrings.GetString(821061084),
EmbeddedResourceStrings.GetString(821066566),
EmbeddedResourceStrings.GetString(821061090),
EmbeddedResourceStrings.GetString(821040852),
EmbeddedResourceStrings.GetString(821066680),
EmbeddedResourceStrings.GetString(821066742),
EmbeddedResourceStrings.GetString(821055393),
EmbeddedResourceStrings.GetString(821061096),
EmbeddedResourceStrings.GetString(821061118),
EmbeddedResourceStrings.GetString(821060868),
EmbeddedResourceStrings.GetString(821060874),
EmbeddedResourceStrings.GetString(821066578),
EmbeddedResourceStrings.GetString(821060880),
EmbeddedResourceStrings.GetString(821060902),
EmbeddedResourceStrings.GetString(821060908),
EmbeddedResourceStrings.GetString(821060914),
EmbeddedResourceStrings.GetString(821055393),
EmbeddedResourceStrings.GetString(821061078),
EmbeddedResourceStrings.GetString(821060920),
EmbeddedResourceStrings.GetString(821055393),
EmbeddedResourceStrings.GetString(821060942),
EmbeddedResourceStrings.GetString(821060948),
EmbeddedResourceStrings.GetString(821061078),
EmbeddedResourceStrings.GetString(821060954),
EmbeddedResourceStrings.GetString(821060960),
EmbeddedResourceStrings.GetString(821060982),
EmbeddedResourceStrings.GetString(821066742),
EmbeddedResourceStrings.GetString(821060988),
EmbeddedResourceStrings.GetString(821060738),
EmbeddedResourceStrings.GetString(821060744),
EmbeddedResourceStrings.GetString(821060766),
EmbeddedResourceStrings.GetString(821060772),
EmbeddedResourceStrings.GetString(821055393),
EmbeddedResourceStrings.GetString(821060778),
EmbeddedResourceStrings.GetString(821060784),
EmbeddedResourceStrings.GetString(821060806),
EmbeddedResourceStrings.GetString(821060812),
EmbeddedResourceStrings.GetString(821060818),
EmbeddedResourceStrings.GetString(821060824),
EmbeddedResourceStrings.GetString(821055393),
EmbeddedResourceStrings.GetString(821055393),
EmbeddedResourceStrings.GetString(821060846),
EmbeddedResourceStrings.GetString(821060852),
EmbeddedResourceStrings.GetString(821060858),
EmbeddedResourceStrings.GetString(821060608),
EmbeddedResourceStrings.GetString(821060630),
EmbeddedResourceStrings.GetString(821060636),
EmbeddedResourceStrings.GetString(821066566),
EmbeddedResourceStrings.GetString(821055393),
EmbeddedResourceStrings.GetString(821066680),
EmbeddedResourceStrings.GetString(821055393),
EmbeddedResourceStrings.GetString(821060642),
EmbeddedResourceStrings.GetString(821060648),
EmbeddedResourceStrings.GetString(821055393),
EmbeddedResourceStrings.GetString(821060670),
EmbeddedResourceStrings.GetString(821060676),
EmbeddedResourceStrings.GetString(821060682),
EmbeddedResourceStrings.GetString(821066680),
EmbeddedResourceStrings.GetString(821060688),
EmbeddedResourceStrings.GetString(821055393),
EmbeddedResourceStrings.GetString(821060710),
EmbeddedResourceStrings.GetString(821055393),
EmbeddedResourceStrings.GetString(821066708),
EmbeddedResourceStrings.GetString(821060716),
EmbeddedResourceStrings.GetString(821060722),
EmbeddedResourceStrings.GetString(821060728),
EmbeddedResourceStrings.GetString(821061518),
EmbeddedResourceStrings.GetString(821060806),
EmbeddedResourceStrings.GetString(821066742),
EmbeddedResourceStrings.GetString(821061524),
EmbeddedResourceStrings.GetString(821055393),
EmbeddedResourceStrings.GetString(821061016),
EmbeddedResourceStrings.GetString(821066272),
EmbeddedResourceStrings.GetString(821061530),
EmbeddedResourceStrings.GetString(821066566),
EmbeddedResourceStrings.GetString(821061536),
EmbeddedResourceStrings.GetString(821066272),
EmbeddedResourceStrings.GetString(821066742),
EmbeddedResourceStrings.GetString(821066680),
EmbeddedResourceStrings.GetString(821066368),
EmbeddedResourceStrings.GetString(821061558),
EmbeddedResourceStrings.GetString(821061564),
EmbeddedResourceStrings.GetString(821066680),
EmbeddedResourceStrings.GetString(821061570),
EmbeddedResourceStrings.GetString(821066680),
EmbeddedResourceStrings.GetString(821061576),
EmbeddedResourceStrings.GetString(821061598),
EmbeddedResourceStrings.GetString(821061604),
EmbeddedResourceStrings.GetString(821061610),
EmbeddedResourceStrings.GetString(821066272),
EmbeddedResourceStrings.GetString(821061616),
EmbeddedResourceStrings.GetString(821055393),
EmbeddedResourceStrings.GetString(821066680),
EmbeddedResourceStrings.GetString(821061382),
EmbeddedResourceStrings.GetString(821055393),
EmbeddedResourceStrings.GetString(821061388),
EmbeddedResourceStrings.GetString(821061394),
EmbeddedResourceStrings.GetString(821061400),
EmbeddedResourceStrings.GetString(821055393),
EmbeddedResourceStrings.GetString(821061422),
EmbeddedResourceStrings.GetString(821066708),
EmbeddedResourceStrings.GetString(821066708),
EmbeddedResourceStrings.GetString(821055393),
EmbeddedResourceStrings.GetString(821055393),
EmbeddedResourceStrings.GetString(821066708),
EmbeddedResourceStrings.GetString(821061428),
EmbeddedResourceStrings.GetString(821055393),
EmbeddedResourceStrings.GetString(821061434),
EmbeddedResourceStrings.GetString(821061440),
EmbeddedResourceStrings.GetString(821066566),
EmbeddedResourceStrings.GetString(821061462),
EmbeddedResourceStrings.GetString(821061468),
EmbeddedResourceStrings.GetString(821061474),
EmbeddedResourceStrings.GetString(821061480),
EmbeddedResourceStrings.GetString(821066334),
EmbeddedResourceStrings.GetString(821061502),
EmbeddedResourceStrings.GetString(821055393),
EmbeddedResourceStrings.GetString(821055393),
EmbeddedResourceStrings.GetString(821061252),
EmbeddedResourceStrings.GetString(821061258),
EmbeddedResourceStrings.GetString(821060806),
EmbeddedResourceStrings.GetString(821061264),
EmbeddedResourceStrings.GetString(821055393),
EmbeddedResourceStrings.GetString(821061286),
EmbeddedResourceStrings.GetString(821061292),
EmbeddedResourceStrings.GetString(821061298),
EmbeddedResourceStrings.GetString(821066368),
EmbeddedResourceStrings.GetString(821061304),
EmbeddedResourceStrings.GetString(821061326),
EmbeddedResourceStrings.GetString(821060824),
EmbeddedResourceStrings.GetString(821061332),
EmbeddedResourceStrings.GetString(821061338),
EmbeddedResourceStrings.GetString(821061344),
EmbeddedResourceStrings.GetString(821061366),
EmbeddedResourceStrings.GetString(821061372),
EmbeddedResourceStrings.GetString(821061122),
EmbeddedResourceStrings.GetString(821061128),
EmbeddedResourceStrings.GetString(821066680),
EmbeddedResourceStrings.GetString(821066566),
EmbeddedResourceStrings.GetString(821066272),
EmbeddedResourceStrings.GetString(821061150),
EmbeddedResourceStrings.GetString(821061156),
EmbeddedResourceStrings.GetString(821061162),
EmbeddedResourceStrings.GetString(821061168),
EmbeddedResourceStrings.GetString(821061190),
EmbeddedResourceStrings.GetString(821066680),
EmbeddedResourceStrings.GetString(821066742),
EmbeddedResourceStrings.GetString(821061196),
EmbeddedResourceStrings.GetString(821061202),
EmbeddedResourceStrings.GetString(821061208),
EmbeddedResourceStrings.GetString(821061078),
EmbeddedResourceStrings.GetString(821066680),
EmbeddedResourceStrings.GetString(821066680),
EmbeddedResourceStrings.GetString(821061230),
EmbeddedResourceStrings.GetString(821061236),
EmbeddedResourceStrings.GetString(821061242),
EmbeddedResourceStrings.GetString(821059968),
EmbeddedResourceStrings.GetString(821059990),
EmbeddedResourceStrings.GetString(821059996),
EmbeddedResourceStrings.GetString(821060002),
EmbeddedResourceStrings.GetString(821066680),
EmbeddedResourceStrings.GetString(821066680),
EmbeddedResourceStrings.GetString(821061016),
EmbeddedResourceStrings.GetString(821060716),
EmbeddedResourceStrings.GetString(821060008),
EmbeddedResourceStrings.GetString(821060030),
EmbeddedResourceStrings.GetString(821060036),
EmbeddedResourceStrings.GetString(821060042),
EmbeddedResourceStrings.GetString(821060048),
EmbeddedResourceStrings.GetString(821060070),
EmbeddedResourceStrings.GetString(821060076),
EmbeddedResourceStrings.GetString(821060082),
EmbeddedResourceStrings.GetString(821060088),
EmbeddedResourceStrings.GetString(821059854),
EmbeddedResourceStrings.GetString(821059860),
EmbeddedResourceStrings.GetString(821059866),
EmbeddedResourceStrings.GetString(821059872)

            };
            // Searched the same way, by exact string equality, either on a three-character prefix
            // or on a whole three-character value.
            string[] restrictedPrefixList = new[] {
EmbeddedResourceStrings.GetString(821059894),
EmbeddedResourceStrings.GetString(821066674),
EmbeddedResourceStrings.GetString(821040292),
EmbeddedResourceStrings.GetString(821059900),
EmbeddedResourceStrings.GetString(821040304),
EmbeddedResourceStrings.GetString(821059906),
EmbeddedResourceStrings.GetString(821059912),
EmbeddedResourceStrings.GetString(821040264),
EmbeddedResourceStrings.GetString(821059934),
EmbeddedResourceStrings.GetString(821040372),
EmbeddedResourceStrings.GetString(821066714),
EmbeddedResourceStrings.GetString(821066720),
EmbeddedResourceStrings.GetString(821066742),
EmbeddedResourceStrings.GetString(821059940),
EmbeddedResourceStrings.GetString(821040366),
EmbeddedResourceStrings.GetString(821066498),
EmbeddedResourceStrings.GetString(821066504),
EmbeddedResourceStrings.GetString(821066526),
EmbeddedResourceStrings.GetString(821066532),
EmbeddedResourceStrings.GetString(821040196),
EmbeddedResourceStrings.GetString(821059946),
EmbeddedResourceStrings.GetString(821066544),
EmbeddedResourceStrings.GetString(821059952),
EmbeddedResourceStrings.GetString(821066572),
EmbeddedResourceStrings.GetString(821066584),
EmbeddedResourceStrings.GetString(821066606),
EmbeddedResourceStrings.GetString(821059718),
EmbeddedResourceStrings.GetString(821059724),
EmbeddedResourceStrings.GetString(821066618),
EmbeddedResourceStrings.GetString(821059730),
EmbeddedResourceStrings.GetString(821059736),
EmbeddedResourceStrings.GetString(821059758),
EmbeddedResourceStrings.GetString(821066396),
EmbeddedResourceStrings.GetString(821040128),
EmbeddedResourceStrings.GetString(821059764),
EmbeddedResourceStrings.GetString(821066408),
EmbeddedResourceStrings.GetString(821066430),
EmbeddedResourceStrings.GetString(821040208),
EmbeddedResourceStrings.GetString(821066442),
EmbeddedResourceStrings.GetString(821041044),
EmbeddedResourceStrings.GetString(821066448),
EmbeddedResourceStrings.GetString(821059770),
EmbeddedResourceStrings.GetString(821059776),
EmbeddedResourceStrings.GetString(821066470),
EmbeddedResourceStrings.GetString(821066482),
EmbeddedResourceStrings.GetString(821059798),
EmbeddedResourceStrings.GetString(821059804),
EmbeddedResourceStrings.GetString(821066488),
EmbeddedResourceStrings.GetString(821066260),
EmbeddedResourceStrings.GetString(821059810),
EmbeddedResourceStrings.GetString(821059816),
EmbeddedResourceStrings.GetString(821059838),
EmbeddedResourceStrings.GetString(821066294),
EmbeddedResourceStrings.GetString(821066300),
EmbeddedResourceStrings.GetString(821066306),
EmbeddedResourceStrings.GetString(821059588),
EmbeddedResourceStrings.GetString(821059594),
EmbeddedResourceStrings.GetString(821041090),
EmbeddedResourceStrings.GetString(821059600),
EmbeddedResourceStrings.GetString(821066340),
EmbeddedResourceStrings.GetString(821066346),
EmbeddedResourceStrings.GetString(821041124),
EmbeddedResourceStrings.GetString(821066352),
EmbeddedResourceStrings.GetString(821059622),
EmbeddedResourceStrings.GetString(821060998),
EmbeddedResourceStrings.GetString(821040908),
EmbeddedResourceStrings.GetString(821059628),
EmbeddedResourceStrings.GetString(821040948),
EmbeddedResourceStrings.GetString(821040954),
EmbeddedResourceStrings.GetString(821040942),
EmbeddedResourceStrings.GetString(821061004),
EmbeddedResourceStrings.GetString(821059634),
EmbeddedResourceStrings.GetString(821061010),
EmbeddedResourceStrings.GetString(821059640),
EmbeddedResourceStrings.GetString(821059662),
EmbeddedResourceStrings.GetString(821053474),
EmbeddedResourceStrings.GetString(821059668),
EmbeddedResourceStrings.GetString(821059674),
EmbeddedResourceStrings.GetString(821059680),
EmbeddedResourceStrings.GetString(821061038),
EmbeddedResourceStrings.GetString(821059702),
EmbeddedResourceStrings.GetString(821059708),
EmbeddedResourceStrings.GetString(821060482),
EmbeddedResourceStrings.GetString(821061056),
EmbeddedResourceStrings.GetString(821040960),
EmbeddedResourceStrings.GetString(821060488),
EmbeddedResourceStrings.GetString(821060510),
EmbeddedResourceStrings.GetString(821040772),
EmbeddedResourceStrings.GetString(821060516),
EmbeddedResourceStrings.GetString(821040784),
EmbeddedResourceStrings.GetString(821060522),
EmbeddedResourceStrings.GetString(821061084),
EmbeddedResourceStrings.GetString(821060528),
EmbeddedResourceStrings.GetString(821061090),
EmbeddedResourceStrings.GetString(821040852),
EmbeddedResourceStrings.GetString(821060550),
EmbeddedResourceStrings.GetString(821060556),
EmbeddedResourceStrings.GetString(821061096),
EmbeddedResourceStrings.GetString(821061118),
EmbeddedResourceStrings.GetString(821060868),
EmbeddedResourceStrings.GetString(821060874),
EmbeddedResourceStrings.GetString(821066578),
EmbeddedResourceStrings.GetString(821060880),
EmbeddedResourceStrings.GetString(821060908),
EmbeddedResourceStrings.GetString(821060914),
EmbeddedResourceStrings.GetString(821060562),
EmbeddedResourceStrings.GetString(821060568),
EmbeddedResourceStrings.GetString(821060920),
EmbeddedResourceStrings.GetString(821060590),
EmbeddedResourceStrings.GetString(821060942),
EmbeddedResourceStrings.GetString(821060948),
EmbeddedResourceStrings.GetString(821060596),
EmbeddedResourceStrings.GetString(821060954),
EmbeddedResourceStrings.GetString(821060960),
EmbeddedResourceStrings.GetString(821060982),
EmbeddedResourceStrings.GetString(821060602),
EmbeddedResourceStrings.GetString(821060988),
EmbeddedResourceStrings.GetString(821060738),
EmbeddedResourceStrings.GetString(821060744),
EmbeddedResourceStrings.GetString(821060766),
EmbeddedResourceStrings.GetString(821060772),
EmbeddedResourceStrings.GetString(821060352),
EmbeddedResourceStrings.GetString(821060778),
EmbeddedResourceStrings.GetString(821060784),
EmbeddedResourceStrings.GetString(821060812),
EmbeddedResourceStrings.GetString(821060818),
EmbeddedResourceStrings.GetString(821060374),
EmbeddedResourceStrings.GetString(821060380),
EmbeddedResourceStrings.GetString(821060386),
EmbeddedResourceStrings.GetString(821060846),
EmbeddedResourceStrings.GetString(821060852),
EmbeddedResourceStrings.GetString(821060392),
EmbeddedResourceStrings.GetString(821060608),
EmbeddedResourceStrings.GetString(821060630),
EmbeddedResourceStrings.GetString(821060636),
EmbeddedResourceStrings.GetString(821060414),
EmbeddedResourceStrings.GetString(821060420),
EmbeddedResourceStrings.GetString(821060426),
EmbeddedResourceStrings.GetString(821060432),
EmbeddedResourceStrings.GetString(821060642),
EmbeddedResourceStrings.GetString(821060648),
EmbeddedResourceStrings.GetString(821060454),
EmbeddedResourceStrings.GetString(821060676),
EmbeddedResourceStrings.GetString(821060460),
EmbeddedResourceStrings.GetString(821060688),
EmbeddedResourceStrings.GetString(821060466),
EmbeddedResourceStrings.GetString(821060710),
EmbeddedResourceStrings.GetString(821060472),
EmbeddedResourceStrings.GetString(821060238),
EmbeddedResourceStrings.GetString(821060716),
EmbeddedResourceStrings.GetString(821060244),
EmbeddedResourceStrings.GetString(821060728),
EmbeddedResourceStrings.GetString(821061518),
EmbeddedResourceStrings.GetString(821060250),
EmbeddedResourceStrings.GetString(821061524),
EmbeddedResourceStrings.GetString(821060256),
EmbeddedResourceStrings.GetString(821060278),
EmbeddedResourceStrings.GetString(821066272),
EmbeddedResourceStrings.GetString(821061530),
EmbeddedResourceStrings.GetString(821060284),
EmbeddedResourceStrings.GetString(821061536),
EmbeddedResourceStrings.GetString(821060290),
EmbeddedResourceStrings.GetString(821060296),
EmbeddedResourceStrings.GetString(821060318),
EmbeddedResourceStrings.GetString(821066368),
EmbeddedResourceStrings.GetString(821061558),
EmbeddedResourceStrings.GetString(821061564),
EmbeddedResourceStrings.GetString(821060324),
EmbeddedResourceStrings.GetString(821060330),
EmbeddedResourceStrings.GetString(821060336),
EmbeddedResourceStrings.GetString(821061576),
EmbeddedResourceStrings.GetString(821061598),
EmbeddedResourceStrings.GetString(821061604),
EmbeddedResourceStrings.GetString(821061610),
EmbeddedResourceStrings.GetString(821060102),
EmbeddedResourceStrings.GetString(821060108),
EmbeddedResourceStrings.GetString(821060114),
EmbeddedResourceStrings.GetString(821060120),
EmbeddedResourceStrings.GetString(821061382),
EmbeddedResourceStrings.GetString(821060142),
EmbeddedResourceStrings.GetString(821061394),
EmbeddedResourceStrings.GetString(821061400),
EmbeddedResourceStrings.GetString(821060148),
EmbeddedResourceStrings.GetString(821060154),
EmbeddedResourceStrings.GetString(821061422),
EmbeddedResourceStrings.GetString(821060160),
EmbeddedResourceStrings.GetString(821060182),
EmbeddedResourceStrings.GetString(821060188),
EmbeddedResourceStrings.GetString(821060194),
EmbeddedResourceStrings.GetString(821060200),
EmbeddedResourceStrings.GetString(821061428),
EmbeddedResourceStrings.GetString(821060222),
EmbeddedResourceStrings.GetString(821061434),
EmbeddedResourceStrings.GetString(821061440),
EmbeddedResourceStrings.GetString(821063044),
EmbeddedResourceStrings.GetString(821063050),
EmbeddedResourceStrings.GetString(821061468),
EmbeddedResourceStrings.GetString(821061474),
EmbeddedResourceStrings.GetString(821061480),
EmbeddedResourceStrings.GetString(821063056),
EmbeddedResourceStrings.GetString(821063078),
EmbeddedResourceStrings.GetString(821063084),
EmbeddedResourceStrings.GetString(821061252),
EmbeddedResourceStrings.GetString(821061258),
EmbeddedResourceStrings.GetString(821060806),
EmbeddedResourceStrings.GetString(821063090),
EmbeddedResourceStrings.GetString(821061264),
EmbeddedResourceStrings.GetString(821063096),
EmbeddedResourceStrings.GetString(821061286),
EmbeddedResourceStrings.GetString(821063118),
EmbeddedResourceStrings.GetString(821063124),
EmbeddedResourceStrings.GetString(821063130),
EmbeddedResourceStrings.GetString(821061304),
EmbeddedResourceStrings.GetString(821061326),
EmbeddedResourceStrings.GetString(821060824),
EmbeddedResourceStrings.GetString(821061344),
EmbeddedResourceStrings.GetString(821063136),
EmbeddedResourceStrings.GetString(821063158),
EmbeddedResourceStrings.GetString(821061122),
EmbeddedResourceStrings.GetString(821061128),
EmbeddedResourceStrings.GetString(821063164),
EmbeddedResourceStrings.GetString(821062914),
EmbeddedResourceStrings.GetString(821062920),
EmbeddedResourceStrings.GetString(821061150),
EmbeddedResourceStrings.GetString(821061156),
EmbeddedResourceStrings.GetString(821061162),
EmbeddedResourceStrings.GetString(821062942),
EmbeddedResourceStrings.GetString(821062948),
EmbeddedResourceStrings.GetString(821062954),
EmbeddedResourceStrings.GetString(821062960),
EmbeddedResourceStrings.GetString(821061196),
EmbeddedResourceStrings.GetString(821062982),
EmbeddedResourceStrings.GetString(821061208),
EmbeddedResourceStrings.GetString(821061078),
EmbeddedResourceStrings.GetString(821066680),
EmbeddedResourceStrings.GetString(821062988),
EmbeddedResourceStrings.GetString(821061236),
EmbeddedResourceStrings.GetString(821059968),
EmbeddedResourceStrings.GetString(821059990),
EmbeddedResourceStrings.GetString(821062994),
EmbeddedResourceStrings.GetString(821060002),
EmbeddedResourceStrings.GetString(821063000),
EmbeddedResourceStrings.GetString(821063022),
EmbeddedResourceStrings.GetString(821063028),
EmbeddedResourceStrings.GetString(821063034),
EmbeddedResourceStrings.GetString(821062784),
EmbeddedResourceStrings.GetString(821062806),
EmbeddedResourceStrings.GetString(821062812),
EmbeddedResourceStrings.GetString(821062818)
            };
            // The finished local arrays are stored in the static fields only after both lists are
            // complete.
            Gs1CompositeBarcode.issuerPrefixes = issuerPrefixList;
            Gs1CompositeBarcode.restrictedPrefixes = restrictedPrefixList;

            // Each key is an AI read as an int, so leading zeros are lost: "01" and "1" both give
            // key 1. A positive value is the total length of AI plus value for a fixed-length
            // field. For example, key 11 maps to 8, which is two AI digits plus six value digits.
            // A value of -1 marks a variable-length field that needs a separator, and an absent
            // key means ExpandAiData and FormatAiData do not know the AI.
            Gs1CompositeBarcode.aiLengths[0] = 20;
            Gs1CompositeBarcode.aiLengths[1] = 16;
            Gs1CompositeBarcode.aiLengths[2] = 16;
            Gs1CompositeBarcode.aiLengths[10] = -1;
            Gs1CompositeBarcode.aiLengths[11] = 8;
            Gs1CompositeBarcode.aiLengths[12] = 8;
            Gs1CompositeBarcode.aiLengths[13] = 8;
            Gs1CompositeBarcode.aiLengths[15] = 8;
            Gs1CompositeBarcode.aiLengths[16] = 8;
            Gs1CompositeBarcode.aiLengths[17] = 8;
            Gs1CompositeBarcode.aiLengths[20] = 4;
            Gs1CompositeBarcode.aiLengths[21] = -1;
            Gs1CompositeBarcode.aiLengths[22] = -1;
            Gs1CompositeBarcode.aiLengths[23] = -1;
            Gs1CompositeBarcode.aiLengths[235] = -1;
            Gs1CompositeBarcode.aiLengths[240] = -1;
            Gs1CompositeBarcode.aiLengths[241] = -1;
            Gs1CompositeBarcode.aiLengths[242] = -1;
            Gs1CompositeBarcode.aiLengths[243] = -1;
            Gs1CompositeBarcode.aiLengths[250] = -1;
            Gs1CompositeBarcode.aiLengths[251] = -1;
            Gs1CompositeBarcode.aiLengths[252] = -1;
            Gs1CompositeBarcode.aiLengths[253] = -1;
            Gs1CompositeBarcode.aiLengths[254] = -1;
            Gs1CompositeBarcode.aiLengths[255] = -1;
            Gs1CompositeBarcode.aiLengths[30] = -1;

            // Covers the four-digit AIs 3100 to 3699 in one sweep, each with 4 AI digits plus 6
            // value digits = 10. AI 3103, for example, must be followed by exactly six characters.
            for (int i = 3100; i < 3700; i++)
                Gs1CompositeBarcode.aiLengths[i] = 10;

            // Key 37 is a two-digit variable field. FormatAiData tries two-digit keys first, so
            // any data starting with "37" is read as AI 37, never as a longer AI.
            Gs1CompositeBarcode.aiLengths[37] = -1;
            // 3900 to 3939 are variable. The keys from 3940 that follow get fixed totals of 8 (4
            // AI digits + 4 value digits).
            for (int i = 3900; i < 3940; i++)
                Gs1CompositeBarcode.aiLengths[i] = -1;

            Gs1CompositeBarcode.aiLengths[3940] = 8;
            Gs1CompositeBarcode.aiLengths[3941] = 8;
            Gs1CompositeBarcode.aiLengths[3950] = 8;
            Gs1CompositeBarcode.aiLengths[3951] = 8;
            Gs1CompositeBarcode.aiLengths[3952] = 8;
            Gs1CompositeBarcode.aiLengths[3953] = 8;


            // Three-digit AIs: 402 totals 20 (3 + 17), the others here are variable.
            Gs1CompositeBarcode.aiLengths[400] = -1;
            Gs1CompositeBarcode.aiLengths[401] = -1;
            Gs1CompositeBarcode.aiLengths[402] = 20;
            Gs1CompositeBarcode.aiLengths[403] = -1;
            // Three-digit AIs 410 to 417 each total 16: 3 AI digits plus 13 value digits.
            for (int i = 410; i <= 417; i++)
                Gs1CompositeBarcode.aiLengths[i] = 16;

            // 422 and 424 to 426 total 6 (3 + 3). 420, 421, 423 and 427 are variable.
            Gs1CompositeBarcode.aiLengths[420] = -1;
            Gs1CompositeBarcode.aiLengths[421] = -1;
            Gs1CompositeBarcode.aiLengths[422] = 6;
            Gs1CompositeBarcode.aiLengths[423] = -1;
            Gs1CompositeBarcode.aiLengths[424] = 6;
            Gs1CompositeBarcode.aiLengths[425] = 6;
            Gs1CompositeBarcode.aiLengths[426] = 6;
            Gs1CompositeBarcode.aiLengths[427] = -1;
            // The loop first marks 4300 to 4326 as variable. The assignments after it must stay
            // after it, because they overwrite selected keys with fixed totals, such as 4326 -> 10
            // (4 + 6) and 4324 -> 14 (4 + 10).
            for (int i = 4300; i <= 4326; i++)
                Gs1CompositeBarcode.aiLengths[i] = -1;

            Gs1CompositeBarcode.aiLengths[4307] = Gs1CompositeBarcode.aiLengths[4317] = 6;
            Gs1CompositeBarcode.aiLengths[4321] = Gs1CompositeBarcode.aiLengths[4322] = Gs1CompositeBarcode.aiLengths[4323] = 5;
            Gs1CompositeBarcode.aiLengths[4324] = Gs1CompositeBarcode.aiLengths[4325] = 14;
            Gs1CompositeBarcode.aiLengths[4326] = 10;

            // 7001 totals 17 (4 + 13), 7003 totals 14 (4 + 10) and 7006 totals 10 (4 + 6). The
            // rest of the 7000 series here is variable.
            Gs1CompositeBarcode.aiLengths[7001] = 17;
            Gs1CompositeBarcode.aiLengths[7002] = -1;
            Gs1CompositeBarcode.aiLengths[7003] = 14;
            Gs1CompositeBarcode.aiLengths[7004] = -1;
            Gs1CompositeBarcode.aiLengths[7005] = -1;
            Gs1CompositeBarcode.aiLengths[7006] = 10;
            Gs1CompositeBarcode.aiLengths[7007] = -1;
            Gs1CompositeBarcode.aiLengths[7008] = -1;
            Gs1CompositeBarcode.aiLengths[7009] = -1;
            Gs1CompositeBarcode.aiLengths[7010] = -1;

            // 7020 to 7023 and 7030 to 7039 are variable, matching the range tests in
            // EncodeAiSequence, which accept values of differing length for them.
            for (int i = 7020; i <= 7023; i++)
                Gs1CompositeBarcode.aiLengths[i] = -1;

            for (int i = 7030; i < 7040; i++)
                Gs1CompositeBarcode.aiLengths[i] = -1;

            Gs1CompositeBarcode.aiLengths[7040] = 8;
            Gs1CompositeBarcode.aiLengths[710] = -1;
            Gs1CompositeBarcode.aiLengths[711] = -1;
            Gs1CompositeBarcode.aiLengths[712] = -1;
            Gs1CompositeBarcode.aiLengths[713] = -1;
            Gs1CompositeBarcode.aiLengths[714] = -1;
            Gs1CompositeBarcode.aiLengths[715] = -1;

            for (int i = 7230; i < 7240; i++)
                Gs1CompositeBarcode.aiLengths[i] = -1;

            Gs1CompositeBarcode.aiLengths[7240] = -1;

            // 8001 totals 18 (4 + 14), and 8006, 8018 and 8026 total 22 (4 + 18). Most other
            // 8000-series keys are variable.
            Gs1CompositeBarcode.aiLengths[8001] = 18;
            Gs1CompositeBarcode.aiLengths[8002] = -1;
            Gs1CompositeBarcode.aiLengths[8003] = -1;
            Gs1CompositeBarcode.aiLengths[8004] = -1;
            Gs1CompositeBarcode.aiLengths[8005] = 10;
            Gs1CompositeBarcode.aiLengths[8006] = 22;
            Gs1CompositeBarcode.aiLengths[8007] = -1;
            Gs1CompositeBarcode.aiLengths[8008] = -1;
            Gs1CompositeBarcode.aiLengths[8009] = -1;
            Gs1CompositeBarcode.aiLengths[8010] = -1;
            Gs1CompositeBarcode.aiLengths[8011] = -1;
            Gs1CompositeBarcode.aiLengths[8012] = -1;
            Gs1CompositeBarcode.aiLengths[8013] = -1;
            Gs1CompositeBarcode.aiLengths[8017] = -1;
            Gs1CompositeBarcode.aiLengths[8018] = 22;
            Gs1CompositeBarcode.aiLengths[8019] = -1;
            Gs1CompositeBarcode.aiLengths[8020] = -1;
            Gs1CompositeBarcode.aiLengths[8026] = 22;

            // 8100 totals 10 (4 + 6), 8101 totals 14 (4 + 10), 8102 totals 6 (4 + 2) and 8111
            // totals 8 (4 + 4).
            Gs1CompositeBarcode.aiLengths[8100] = 10;
            Gs1CompositeBarcode.aiLengths[8101] = 14;
            Gs1CompositeBarcode.aiLengths[8102] = 6;
            Gs1CompositeBarcode.aiLengths[8110] = -1;
            Gs1CompositeBarcode.aiLengths[8111] = 8;
            Gs1CompositeBarcode.aiLengths[8112] = -1;
            Gs1CompositeBarcode.aiLengths[8113] = -1;
            Gs1CompositeBarcode.aiLengths[8200] = -1;

            // Two-digit keys 90 to 99 are variable. EncodeAiSequence checks 91 to 99 as 1 to 30
            // characters.
            for (int i = 90; i < 100; i++)
                Gs1CompositeBarcode.aiLengths[i] = -1;

            // The position of an entry is the symbol value it draws, so entries must not be
            // reordered, inserted or removed without changing every value the encoders produce.
            Gs1CompositeBarcode.barPatterns = new[] {
EmbeddedResourceStrings.GetString(821040048),
EmbeddedResourceStrings.GetString(821040069),
EmbeddedResourceStrings.GetString(821040086),
EmbeddedResourceStrings.GetString(821040091),
EmbeddedResourceStrings.GetString(821040108),
EmbeddedResourceStrings.GetString(821040113),
EmbeddedResourceStrings.GetString(821039874),
EmbeddedResourceStrings.GetString(821039895),
EmbeddedResourceStrings.GetString(821039896),
EmbeddedResourceStrings.GetString(821039917),
EmbeddedResourceStrings.GetString(821039934),
EmbeddedResourceStrings.GetString(821039939),
EmbeddedResourceStrings.GetString(821039956),
EmbeddedResourceStrings.GetString(821039961),
EmbeddedResourceStrings.GetString(821039978),
EmbeddedResourceStrings.GetString(821039999),
EmbeddedResourceStrings.GetString(821039744),
EmbeddedResourceStrings.GetString(821039765),
EmbeddedResourceStrings.GetString(821039782),
EmbeddedResourceStrings.GetString(821039787),
EmbeddedResourceStrings.GetString(821039804),
EmbeddedResourceStrings.GetString(821039809),
EmbeddedResourceStrings.GetString(821039826),
EmbeddedResourceStrings.GetString(821039847),
EmbeddedResourceStrings.GetString(821039848),
EmbeddedResourceStrings.GetString(821039869),
EmbeddedResourceStrings.GetString(821039630),
EmbeddedResourceStrings.GetString(821039635),
EmbeddedResourceStrings.GetString(821039652),
EmbeddedResourceStrings.GetString(821039657),
EmbeddedResourceStrings.GetString(821039674),
EmbeddedResourceStrings.GetString(821039695),
EmbeddedResourceStrings.GetString(821039696),
EmbeddedResourceStrings.GetString(821039717),
EmbeddedResourceStrings.GetString(821039734),
EmbeddedResourceStrings.GetString(821039739),
EmbeddedResourceStrings.GetString(821042572),
EmbeddedResourceStrings.GetString(821042577),
EmbeddedResourceStrings.GetString(821042594),
EmbeddedResourceStrings.GetString(821042615),
EmbeddedResourceStrings.GetString(821042616),
EmbeddedResourceStrings.GetString(821042637),
EmbeddedResourceStrings.GetString(821042654),
EmbeddedResourceStrings.GetString(821042659),
EmbeddedResourceStrings.GetString(821042676),
EmbeddedResourceStrings.GetString(821042681),
EmbeddedResourceStrings.GetString(821042442),
EmbeddedResourceStrings.GetString(821042463),
EmbeddedResourceStrings.GetString(821042464),
EmbeddedResourceStrings.GetString(821042485),
EmbeddedResourceStrings.GetString(821042502),
EmbeddedResourceStrings.GetString(821042507),
EmbeddedResourceStrings.GetString(821042524),
EmbeddedResourceStrings.GetString(821042529),
EmbeddedResourceStrings.GetString(821042546),
EmbeddedResourceStrings.GetString(821042311),
EmbeddedResourceStrings.GetString(821042312),
EmbeddedResourceStrings.GetString(821042333),
EmbeddedResourceStrings.GetString(821042350),
EmbeddedResourceStrings.GetString(821042355),
EmbeddedResourceStrings.GetString(821042372),
EmbeddedResourceStrings.GetString(821042377),
EmbeddedResourceStrings.GetString(821042394),
EmbeddedResourceStrings.GetString(821042415),
EmbeddedResourceStrings.GetString(821042416),
EmbeddedResourceStrings.GetString(821042181),
EmbeddedResourceStrings.GetString(821042198),
EmbeddedResourceStrings.GetString(821042203),
EmbeddedResourceStrings.GetString(821042220),
EmbeddedResourceStrings.GetString(821042225),
EmbeddedResourceStrings.GetString(821042242),
EmbeddedResourceStrings.GetString(821042263),
EmbeddedResourceStrings.GetString(821042264),
EmbeddedResourceStrings.GetString(821042285),
EmbeddedResourceStrings.GetString(821042302),
EmbeddedResourceStrings.GetString(821043075),
EmbeddedResourceStrings.GetString(821043092),
EmbeddedResourceStrings.GetString(821043097),
EmbeddedResourceStrings.GetString(821043114),
EmbeddedResourceStrings.GetString(821043135),
EmbeddedResourceStrings.GetString(821043136),
EmbeddedResourceStrings.GetString(821043157),
EmbeddedResourceStrings.GetString(821043174),
EmbeddedResourceStrings.GetString(821043179),
EmbeddedResourceStrings.GetString(821043196),
EmbeddedResourceStrings.GetString(821042945),
EmbeddedResourceStrings.GetString(821042962),
EmbeddedResourceStrings.GetString(821042983),
EmbeddedResourceStrings.GetString(821042984),
EmbeddedResourceStrings.GetString(821043005),
EmbeddedResourceStrings.GetString(821043022),
EmbeddedResourceStrings.GetString(821043027),
EmbeddedResourceStrings.GetString(821043044),
EmbeddedResourceStrings.GetString(821043049),
EmbeddedResourceStrings.GetString(821043066),
EmbeddedResourceStrings.GetString(821042831),
EmbeddedResourceStrings.GetString(821042832),
EmbeddedResourceStrings.GetString(821042853),
EmbeddedResourceStrings.GetString(821042870),
EmbeddedResourceStrings.GetString(821042875),
EmbeddedResourceStrings.GetString(821042892),
EmbeddedResourceStrings.GetString(821042897),
EmbeddedResourceStrings.GetString(821042914),
EmbeddedResourceStrings.GetString(821042935),
EmbeddedResourceStrings.GetString(821042936),
EmbeddedResourceStrings.GetString(821042701)
            };

        }

        #endregion

        #region "Methods"

        /// <summary>
        /// Returns true only for AIs stored as -1, meaning variable length. Fixed-length AIs and
        /// AIs missing from the table both return false. ExpandAiData uses it when deciding whether
        /// a separator must follow a field.
        /// </summary>
        protected static bool IsNonDataCode(int aiCode)
        {
            if (Gs1CompositeBarcode.aiLengths.ContainsKey(aiCode))
                return (int)Gs1CompositeBarcode.aiLengths[aiCode] == -1;

            return false;
        }

        public bool IsCompositeEnabled()
        {
            return this.compositeEnabled;
        }


        /// <summary>
        /// Only affects later calls to IsValidInput. Nothing is rebuilt here, so BuildGeometry must
        /// run again for the change to take effect.
        /// </summary>
        public void SetCompositeEnabled(bool enabled)
        {
            this.compositeEnabled = enabled;
        }

        /// <summary>
        /// Entry point for a build. Throws BarcodeException 10000 for null or empty Data and 11000
        /// when the linear part is rejected, then decides whether a composite part is drawn, runs
        /// the base geometry step and lays out the bars. The composite switch and compositeMode
        /// must be set before calling it.
        /// </summary>
        internal override void BuildGeometry()
        {
            if (this.GetData() == null || this.GetData().Length == 0)
            {
                throw new BarcodeException(10000);
            }

            // puede venir dos datos en el campo Data, separados por el caracter |
            // el segundo dato se puede tomar como referencia para el componente compuesto (2D)
            var parts = this.GetData().Split('|');
            // The first segment goes to base.SetData and the second becomes compositeData. For
            // "AB|XY|Z" the linear part is "AB", the composite part is "XY", and "Z" is ignored.
            base.SetData(parts[0]);
            this.compositeData = parts.Length > 1 ? parts[1] : string.Empty;

            // se verifica que el codigo sea válido
            if (!IsValidInput(this.GetData()))
                throw new BarcodeException(11000);

            // With composite enabled, this class's IsValidInput either returns true or throws from
            // EncodeAiSequence. A bad composite text then raises an exception rather than quietly
            // dropping to mode 0. The silent fallback to 0 happens on the whitelist path, or when
            // the composite text is empty.
            if (this.compositeData.Length > 0)
            {
                if (!this.IsValidInput(this.compositeData))
                    this.compositeMode = 0;
            }
            else
                this.compositeMode = 0;

            // base.BuildGeometry runs before EncodeBars adds patterns. The mode 3 retry inside
            // EncodeBars repeats base.BuildGeometry before encoding again, so the two steps must
            // stay in this order.
            base.BuildGeometry();
            EncodeBars();

        }

        /// <summary>
        /// With composite enabled, the data is split into AIs and every value is checked, and any
        /// problem surfaces as an exception rather than false. Without it, only HasValidCharacters
        /// runs, which tests the character set but not AI structure or lengths.
        /// </summary>
        public virtual bool IsValidInput(string data)
        {
            if (this.IsCompositeEnabled())
            {
                // Called only for its exceptions: it returns nothing, so reaching the next line
                // means every AI passed its validator.
                Gs1CompositeBarcode.EncodeAiSequence(data);
                return true;
            }
            else
                return Gs1CompositeBarcode.HasValidCharacters(data);
        }

        /// <summary>
        /// Builds the symbol as a string of chars whose numeric codes are the symbol values. It
        /// then adds linkage and the checksum, draws each value with AddPattern, sets the readable
        /// text and, in a composite mode, merges a 2D part above the bars. After switching to mode
        /// 3 it calls itself once; the nested call goes straight to the mode 3 block, which has no
        /// further retry.
        /// </summary>
        protected virtual void EncodeBars()
        {
            string codes;

            // A first character of 210, 211 or 212 ('Ò', 'Ó', 'Ô') means the caller chose the code
            // sets, and otherwise EncodeAutoCodeSet picks them. Both paths first pass through
            // ExpandAiData, which rewrites bracketed AI text when present and strips characters
            // 202 to 205 in every case.
            if (this.GetData()[0] == 210 || this.GetData()[0] == 211 || this.GetData()[0] == 212)
                codes = this.EncodeExplicitCodeSet(Gs1CompositeBarcode.ExpandAiData(this.GetData()));
            else
                codes = this.EncodeAutoCodeSet(Gs1CompositeBarcode.ExpandAiData(this.GetData()));

            BarcodeBase composite = null;

            #region "Compuesto"

            // Appends linkage values that depend on the set the symbol currently ends in and on
            // the mode, then records the module count used by the 2D layout.
            if (this.compositeMode > 0)
            {
                char codeSet = ' ';
                // Scans backwards for the last start or switch value. 'g'/'e', 'h'/'d' and 'i'/'c'
                // are the start and switch values of the same set, which is why the switch below
                // treats each pair as one case. If none is found, codeSet stays ' ' and nothing is
                // appended.
                for (int i = codes.Length - 1; i >= 0; i--)
                {
                    if (codes[i] == 'g' || codes[i] == 'h' || codes[i] == 'i' || codes[i] == 'c' || codes[i] == 'd' || codes[i] == 'e')
                    {
                        codeSet = codes[i];
                        break;
                    }
                }

                // The appended text depends on the set and on whether the mode is 3. Modes 1 and 2
                // get the same text, so falling from mode 1 to 2 keeps the linear bars valid,
                // while falling to 3 forces the re-encode further down.
                switch (codeSet)
                {
                    case 'g':
                    case 'e':
                        if (this.compositeMode == 3)
                            codes += EmbeddedResourceStrings.GetString(821062824);
                        else
                            codes += EmbeddedResourceStrings.GetString(821062832);
                        break;
                    case 'h':
                    case 'd':
                        if (this.compositeMode == 3)
                            codes += EmbeddedResourceStrings.GetString(821062840);
                        else
                            codes += EmbeddedResourceStrings.GetString(821062824);
                        break;
                    case 'i':
                    case 'c':
                        if (this.compositeMode == 3)
                            codes += EmbeddedResourceStrings.GetString(821062832);
                        else
                            codes += EmbeddedResourceStrings.GetString(821062840);
                        break;
                }
                // The +2 equals the two AddPattern calls still to come after these values: the
                // checksum and the closing pattern. For example, 10 values give 12, which passes
                // the 9 threshold and gives (12 - 9) / 2 = 1 extra column in the mode 1 and 2
                // offset.
                this.compositeModuleCount = codes.Length + 2;
            }
            #endregion

            #region "Checksun"
            // para calcular el checksum, primero necesitamos /103 y el módulo. El resultado es el dígito de certeza.
            int checksum = codes[0];


            // Each value after the start is weighted by its position, and the start value counts
            // once. For the values h f 33 34 c 12 34 (104, 102, 33, 34, 99, 12, 34): 104 + 1*102 +
            // 2*33 + 3*34 + 4*99 + 5*12 + 6*34 = 1034. Then 1034 % 103 = 4, so char 4 is appended.
            // Linkage values appended above are included in the sum.
            for (int i = 1; i < codes.Length; i++)
                checksum = checksum + (i * codes[i]);

            checksum = checksum % 103;
            // Calcule el carácter de control C para incluirlo en la codificación. Final
            codes += ((char)checksum).ToString();
            #endregion
            int ac;

            // Each char's numeric code is the index into barPatterns. It is not a digit or letter:
            // (char)33 draws entry 33, and 'c' draws entry 99.
            for (ac = 0; ac < codes.Length; ac++)
                this.AddPattern(Gs1CompositeBarcode.barPatterns[codes[ac]], Gs1CompositeBarcode.patternText);



            // One more pattern, with its own text pair, closes the sequence after the checksum.
            // compositeModuleCount counts it.
            this.AddPattern(EmbeddedResourceStrings.GetString(821042718), EmbeddedResourceStrings.GetString(821039475));

            // The readable text is rebuilt only when validation is on. If the data matches the
            // resource pattern, the 202 to 205 markers give the brackets, and 'È' separators are
            // removed first so they do not appear. Otherwise FormatAiData finds AI boundaries from
            // the length table.
            if (this.GetIsValidated())
            {
                if (Regex.IsMatch(this.GetData(), EmbeddedResourceStrings.GetString(821049899)))
                    this.encodedData = Gs1CompositeBarcode.ConvertCompositeMarkers(this.GetData().Replace('È'.ToString(), string.Empty));
                else
                    this.encodedData = Gs1CompositeBarcode.FormatAiData(this.GetData());

                this.SetEncodedText(this.encodedData);
            }

            #region "Composite simbol"

            // The 2D part is drawn only when the linear symbol counts at least 9 values. Modes are
            // tried from the current one upward: 1 falls to 2, 2 falls to 3, and 3 has no
            // fallback, so its exceptions leave BuildGeometry.
            if (this.compositeMode > 0 && this.compositeModuleCount >= 9)
            {
                composite = null;

                // Any exception while building or merging the mode 1 part sets mode 2 and carries
                // on into the next block in the same call. The linear bars already drawn stay,
                // because modes 1 and 2 append the same linkage.
                if (this.compositeMode == 1)
                {
                    try
                    {
                        // dataColumns is fixed at 4 for modes 1 and 2. Mode 3 uses
                        // compositeModuleCount instead.
                        composite = new AddOn2Barcode();
                        ((AddOn2Barcode)composite).dataColumns = 4;
                        composite.SetData(this.compositeData);
                        composite.SetModuleWidth(GetModuleWidth());
                        composite.SetWideRatio(GetWideRatio());
                        composite.BuildGeometry();

                        // Entries of the sub-encoder's lookup table are added to this instance's
                        // table one key at a time with Add.
                        if (composite.GetLookupTable().Count > 0)
                            foreach (object key in composite.GetLookupTable().Keys)
                                this.GetLookupTable().Add(key, composite.GetLookupTable()[key]);


                    }
                    catch
                    {
                        this.compositeMode = 2;
                    }
                }

                // Same steps as mode 1 with a different encoder. If this block fails, mode 3 needs
                // different linkage, so the linear part is rebuilt from scratch in the catch.
                if (this.compositeMode == 2)
                {
                    try
                    {
                        composite = new MicroPdf417Encoder2();
                        ((MicroPdf417Encoder2)composite).dataColumns = 4;
                        composite.SetData(this.compositeData);
                        composite.SetModuleWidth(GetModuleWidth());
                        composite.SetWideRatio(GetWideRatio());
                        composite.BuildGeometry();
                        if (composite.GetLookupTable().Count > 0)
                            foreach (Object key in composite.GetLookupTable().Keys)
                                this.GetLookupTable().Add(key, composite.GetLookupTable()[key]);

                    }
                    catch
                    {
                        this.compositeMode = 3;
                        // The linkage character depends on the mode, so the linear symbol is encoded again.
                        base.BuildGeometry();
                        SetCursorX(0d);
                        EncodeBars();
                        // Returning leaves all drawing to the nested EncodeBars call. That call
                        // has already encoded the linear part with mode 3 linkage and merged the
                        // mode 3 part, so continuing here would draw everything twice.
                        return;
                    }
                }



                // There is no try/catch here: if CompositeEncoderC fails to build, the exception
                // leaves BuildGeometry. Its column count follows the number of linear values
                // counted above.
                if (this.compositeMode == 3)
                {
                    composite = new CompositeEncoderC();

                    ((CompositeEncoderC)composite).dataColumns = this.compositeModuleCount;
                    composite.SetData(this.compositeData);
                    composite.SetModuleWidth(GetModuleWidth());
                    composite.SetWideRatio(GetWideRatio());
                    composite.BuildGeometry();

                    if (composite.GetLookupTable().Count > 0)
                        foreach (Object key in composite.GetLookupTable().Keys)
                            this.GetLookupTable().Add(key, composite.GetLookupTable()[key]);

                }





                // Merges only when the 2D part produced elements. The linear elements are set
                // aside and the geometry cleared, then the 2D elements, the separator row and the
                // moved linear bars are added back in that order.
                if (composite.GetGeometry().GetElements().Count > 0)
                {

                    // Takes a copy of the linear elements before Clear empties the geometry list
                    // they came from. The copy is what gets shifted and added back at the end.
                    ElementCollection linear = new ElementCollection();
                    linear.GetElements().AddRange(this.GetGeometry().GetElements());

                    this.GetGeometry().GetElements().Clear();

                    double offsetX;
                    int extraColumns;
                    // Bounds of the 2D part before any shift. Both the horizontal offset for modes
                    // 1 and 2 and the vertical start of the separator row come from these values.
                    var compositeBounds = composite.GetGeometry().GetBounds();



                    // Default of seven module widths. Only mode 3 uses it unchanged, and there it
                    // moves the separator row and linear bars to the right instead of moving the
                    // 2D part.
                    offsetX = 7 * this.GetModuleWidth();

                    if (this.compositeMode < 3)
                    {
                        // For modes 1 and 2 the 2D part moves to line up with the linear bars, 11
                        // module widths per extra column plus 3. Example: count 13, module width
                        // 1, linear X 30, 2D X 0 gives extraColumns = (13 - 9) / 2 = 2 and offsetX
                        // = 30 - 2*1*11 - 3*1 - 0 = 5.
                        extraColumns = (this.compositeModuleCount - 9) / 2;
                        offsetX = ((double)(linear.GetBounds().GetX() - extraColumns * this.GetModuleWidth() * 11 - 3 * this.GetModuleWidth() - compositeBounds.GetX()));
                    }

                    // The separator row is placed at the Y of the 2D bounds. The linear bars are
                    // later pushed down by that Y plus one module width.
                    var offsetY = compositeBounds.GetY();
                    BoundingBox box;
                    // Only modes 1 and 2 move the 2D elements. Each box is read, moved and stored
                    // back into the list at the same index.
                    if (this.compositeMode != 3)
                        for (var k = 0; k < composite.GetGeometry().GetElements().Count; k++)
                        {
                            box = composite.GetGeometry().GetElements()[k];
                            box.Left(box.Left() + offsetX);
                            composite.GetGeometry().GetElements()[k] = box;
                        }

                    this.GetGeometry().GetElements().AddRange(composite.GetGeometry().GetElements());

                    // Separator boxes take the same horizontal shift as the linear bars: offsetX
                    // in mode 3 and none otherwise.
                    double separatorX = this.compositeMode == 3 ? offsetX : 0;
                    BoundingBox current, next;

                    // Adds one box per gap between consecutive linear elements. It starts at the
                    // right edge of the current element, reaches to the left edge of the next and
                    // is one module high. Example: an element at 10 with width 2 and the next at
                    // 15 give a box at 12 with width 3. The loop stops one short because the last
                    // element has no following gap.
                    for (var k = 0; k < linear.GetElements().Count - 1; k++)
                    {
                        current = linear.GetElements()[k];
                        next = linear.GetElements()[k + 1];
                        this.GetGeometry().GetElements().Add(new BoundingBox(separatorX + current.Left() + current.Width(), offsetY, next.Left() - (current.Left() + current.Width()), this.GetModuleWidth(), true));
                    }

                    // The bars start one module below the separator row.
                    offsetY += this.GetModuleWidth();

                    // Every linear element moves down by offsetY. In mode 3 it also moves right by
                    // offsetX, matching the separator row drawn with the same shift.
                    for (var k = 0; k < linear.GetElements().Count; k++)
                    {
                        box = linear.GetElements()[k];
                        if (this.compositeMode == 3)
                            box.Left(box.Left() + offsetX);

                        box.Top(box.Top() + offsetY);
                        linear.GetElements()[k] = box;
                    }

                    // The linear bars are added last, after the 2D elements and the separator
                    // boxes.
                    this.GetGeometry().GetElements().AddRange(linear.GetElements());


                }
            }
            #endregion
        }


        /// <summary>
        /// When the data starts with the resource prefix, each bracketed AI group becomes AI digits
        /// followed by its value, and 'È' (char 200) is inserted after a variable-length value that
        /// another group follows. Example: AI 11 with value 230101 becomes "11230101", whose 2 + 6
        /// = 8 matches the table. An unknown AI, AI text shorter than two characters, a missing ')'
        /// or a fixed value of the wrong size throws BarcodeException 11000.
        /// </summary>
        internal static string ExpandAiData(string data)
        {
            string expanded;

            // The prefix test separates bracketed input, which is rewritten, from raw AI digits,
            // which pass through unchanged except for the marker removal at the end.
            if (data.StartsWith(EmbeddedResourceStrings.GetString(821048289)))
            {
                int k, iBracket, count;
                string s;

                k = 0;
                var result = new StringBuilder();
                while (k >= 0)
                {
                    // Assumes data[k] is the one opening character of the group, so the AI is read
                    // from k + 1 up to the next ')'.
                    iBracket = data.IndexOf(')', k);
                    if (iBracket < 0)
                        throw new BarcodeException(11000);
                    s = data.Substring(k + 1, iBracket - (k + 1));

                    if (s.Length < 2)
                        throw new BarcodeException(11000);

                    // Non-numeric AI text makes int.Parse throw FormatException here rather than
                    // BarcodeException.
                    var iAI = int.Parse(s);

                    // A missing key and a stored 0 both count as an unknown AI.
                    count = Gs1CompositeBarcode.aiLengths[iAI] != null ? (int)Gs1CompositeBarcode.aiLengths[iAI] : 0;
                    if (count == 0)
                        throw new BarcodeException(11000);

                    // Writing the number back drops leading zeros, so a one-digit result gets a
                    // resource prefix before it is written out. The fixed-length test below uses
                    // the resulting text length.
                    s = iAI.ToString();
                    if (s.Length == 1) s = EmbeddedResourceStrings.GetString(821036732) + s;

                    // The value runs up to the next '(' or to the end of the data. When no '('
                    // follows, k becomes -1 and the while loop ends after this group.
                    k = data.IndexOf('(', iBracket);
                    var end = k < 0 ? data.Length : k;
                    result.Append(s + data.Substring(iBracket + 1, end - (iBracket + 1)));

                    // A variable field gets 'È' only when another group follows, so the last field
                    // stays open. A fixed field is instead checked by total length: AI 11 (total
                    // 8) needs 8 - 2 = 6 value characters, and 5 or 7 throws.
                    if (count < 0 || Gs1CompositeBarcode.IsNonDataCode(int.Parse(s)))
                    {
                        if (k >= 0) result.Append('È');
                    }
                    else if (end - iBracket - 1 + s.Length != count)
                    {
                        throw new BarcodeException(11000);
                    }
                }

                expanded = result.ToString();
            }
            else
                expanded = data;

            // Characters 202 to 205 are removed on both branches, so neither code-set encoder ever
            // sees these length markers.
            return expanded.Replace('Ê'.ToString(), string.Empty).Replace('Ë'.ToString(), string.Empty).Replace('Ì'.ToString(), string.Empty).Replace('Í'.ToString(), string.Empty);
        }

        /// <summary>
        /// Keeps only characters from ' ' to '~' (32 to 126). Separators such as 'È' and any other
        /// non-ASCII character are dropped, so "ABÈC" becomes "ABC".
        /// </summary>
        private static string FilterPrintable(string data)
        {
            var length = data.Length;
            var sb = new StringBuilder(length);
            for (int i = 0; i < length; i++)
            {
                char ch = data[i];
                if (ch >= ' ' && ch <= '~')
                {
                    sb.Append(ch);
                }
            }
            return sb.ToString();
        }



        /// <summary>
        /// Tells whether the next `digits` digits, read in pairs from position, are all present.
        /// Char 200 ('È') between pairs is skipped without counting. A pair cannot span a 200:
        /// "12È34" with 4 digits is true, but "1È234" is false because '1' is paired with 'È'.
        /// Reaching the end before the count is met returns false.
        /// </summary>
        private bool HasDigitsAt(string data, int position, int digits)
        {
            int length = data.Length;
            while (position < length && digits > 0)
            {
                if (data[position] == 200)
                {
                    position++;
                    continue;
                }
                // take is 2 unless only one digit is still wanted. All callers ask for 2 or 4, so
                // in practice whole pairs are read.
                var take = Math.Min(2, digits);
                // A pair that would run past the end fails the whole test rather than being
                // counted as half a pair.
                if (position + take > length)
                {
                    return false;
                }
                while (take-- > 0)
                {
                    char ch = data[position++];
                    if (ch < '0' || ch > '9')
                    {
                        return false;
                    }
                    digits--;
                }
            }
            // True only when the full count was found. Stopping because the input ran out leaves
            // digits above 0.
            return digits == 0;
        }
        /// <summary>
        /// Reads pairs without bounds checks, so it must only run after HasDigitsAt returned true
        /// for the same arguments. Returns one char holding the number of input characters
        /// consumed, then one value c1*10+c2 per pair and 'f' for each 200 passed. "12È34" with 4
        /// digits gives (char)5, then 12, 'f', 34.
        /// </summary>
        private string EncodeDigitPairs(string data, int position, int digits)
        {
            var sb = new StringBuilder();
            int start = position;
            while (digits > 0)
            {
                // Mirrors the skip in HasDigitsAt, but writes an FNC1 value for the separator
                // instead of ignoring it, so field boundaries survive inside a digit run.
                if (data[position] == 200)
                {
                    sb.Append('f');
                    position++;
                }
                else
                {
                    // Each pair becomes one value from 0 to 99. For example, '4' and '2' give 42.
                    digits -= 2;
                    int c1 = data[position++] - '0';
                    int c2 = data[position++] - '0';
                    sb.Append((char)(c1 * 10 + c2));
                }
            }
            // Callers add the first char to their position and copy the remaining chars into the
            // output.
            return (char)(position - start) + sb.ToString();
        }

        /// <summary>
        /// Picks code sets greedily. It starts in 'i' (digit pairs) when two digits open the data,
        /// in 'g' when the first char is below 32 and otherwise in 'h', and always follows the
        /// start value with 'f'. In the loop, four coming digits switch to pairs, and a character
        /// the current set cannot hold switches sets. Example: "AB1234" gives h, f, 33, 34, c, 12,
        /// 34.
        /// </summary>
        private string EncodeAutoCodeSet(string data)
        {
            var str = new StringBuilder();
            int position, ch;
            var length = data.Length;
            // Even empty input yields a start value and FNC1, so codes is never empty for the
            // checksum step.
            if (length == 0)
            {
                str.Append('h');
                str.Append('f');
                return str.ToString();
            }

            // Determine starting character set
            ch = data[0];
            // codeSet tracks the active set by its start letter ('g', 'h' or 'i'). Switches into
            // those sets are written as 'e', 'd' and 'c' respectively.
            char codeSet = 'h';
            position = 0;
            // HasDigitsAt steps over a leading 200, and EncodeDigitPairs then writes an extra 'f'
            // for it after the one added here.
            if (this.HasDigitsAt(data, position, 2))
            {
                codeSet = 'i';
                str.Append(codeSet);
                str.Append('f');    // FNC1
                var s = this.EncodeDigitPairs(data, position, 2);
                // s[0] is a char used as a count, so adding it to the int position advances past
                // every input character the pairs used, separators included.
                position += s[0];
                str.Append(s, 1, s.Length - 1);
            }
            else if (ch < 32)
            {
                codeSet = 'g';
                str.Append(codeSet);
                str.Append('f');    // FNC1
                // Start in 'g' for a control character, which is written as ch + 64. For example,
                // char 13 becomes 77.
                str.Append((char)(ch + 64));
                position++;
            }
            else
            {
                str.Append(codeSet);
                str.Append('f');    // FNC1
                // A leading 200 after an 'h' start becomes a second 'f' rather than a data value.
                if (ch == 200)
                    str.Append('f');
                else
                    str.Append((char)(ch - 32));
                position++;
            }

            // Now loop
            while (position < length)
            {
                // Each pass consumes at least one input character, either a single char or a digit
                // group, so the loop always reaches the end of the data.
                switch (codeSet)
                {
                    case 'g':
                        // Leaving 'g' or 'h' for pairs needs four digits, not two. Two digits cost
                        // 2 values either way (one switch plus one pair), while four cost 4 values
                        // in place but 3 after switching.
                        if (this.HasDigitsAt(data, position, 4))
                        {
                            codeSet = 'i';
                            str.Append('c');
                            var s = this.EncodeDigitPairs(data, position, 4);
                            position += s[0];
                            str.Append(s, 1, s.Length - 1);
                            break;
                        }

                        ch = data[position++];
                        if (ch == 200)
                            str.Append('f');
                        else if (ch > 95)
                        {
                            // Characters above 95 cannot be written in 'g', so the set changes to
                            // 'h' before the value ch - 32. For example, 'a' (97) gives 'd', then
                            // 65.
                            codeSet = 'h';
                            str.Append('d');
                            str.Append((char)(ch - 32));
                        }
                        else if (ch < 32)
                        {
                            // Control characters stay in 'g' as ch + 64. For example, char 9 gives
                            // 73.
                            str.Append((char)(ch + 64));
                        }
                        else
                        {
                            str.Append((char)(ch - 32));
                        }
                        break;
                    case 'h':
                        if (this.HasDigitsAt(data, position, 4))
                        {
                            codeSet = 'i';
                            str.Append('c');
                            var s = this.EncodeDigitPairs(data, position, 4);
                            position += s[0];
                            str.Append(s, 1, s.Length - 1);
                            break;
                        }
                        ch = data[position++];
                        if (ch == 200)
                            str.Append('f');
                        else if (ch < 32)
                        {
                            // A control character cannot be written in 'h', so the set changes to
                            // 'g' with 'e' before the value ch + 64.
                            codeSet = 'g';
                            str.Append('e');
                            str.Append((char)(ch + 64));
                        }
                        else
                            str.Append((char)(ch - 32));
                        break;
                    case 'i':
                        // In 'i' two digits are enough to stay. A 200 also stays, as 'f'. Any
                        // other character leaves the set: control characters go to 'g' and
                        // everything else to 'h'.
                        if (this.HasDigitsAt(data, position, 2))
                        {
                            var s = this.EncodeDigitPairs(data, position, 2);
                            position += s[0];
                            str.Append(s, 1, s.Length - 1);
                        }
                        else
                        {
                            ch = data[position++];
                            if (ch == 200)
                                str.Append('f');
                            else if (ch < 32)
                            {
                                codeSet = 'g';
                                str.Append('e');
                                str.Append((char)(ch + 64));
                            }
                            else
                            {
                                // A character of 32 or more leaves for 'h'. For example, 'A' after
                                // digits gives 'd', 33.
                                codeSet = 'h';
                                str.Append('d');
                                str.Append((char)(ch - 32));
                            }
                        }
                        break;
                }
            }

            return str.ToString();
        }

        /// <summary>
        /// Rebuilds readable "(AI)value" text from raw AI data. At each position it tries two-,
        /// three- and four-character AI keys in that order and takes the first one in aiLengths.
        /// Fixed fields take the table length minus the AI length, and variable fields run to the
        /// next 'È'. Any exception ends parsing silently, and the rest is appended through
        /// FilterPrintable. Example: "1123010110ABC" gives "(11)230101(10)ABC".
        /// </summary>
        internal static string FormatAiData(string data)
        {
            int fieldLength, aiLength;
            var sb = new StringBuilder();

            var sOpenChar = 'È'.ToString();

            try
            {
                while (true)
                {
                    // Leading separators are skipped so that a field boundary is never read as the
                    // start of an AI.
                    if (data.StartsWith(sOpenChar))
                        data = data.Substring(1);
                    else
                    {
                        fieldLength = 0;
                        aiLength = 0;
                        // Shorter keys win. With "3103000150", "31" and "310" are absent, so 3103
                        // is taken with total 10. Data shorter than the slice length ends the
                        // search early, and non-digit text makes int.Parse throw, which the outer
                        // catch absorbs.
                        for (var i = 2; i < 5; i++)
                        {
                            if (data.Length < i)
                                break;
                            var entry = Gs1CompositeBarcode.aiLengths[int.Parse(data.Substring(0, i))];
                            if (entry != null)
                            {
                                // Every stored length is non-zero, so any hit in the table ends
                                // the search.
                                if ((fieldLength = (int)entry) != 0)
                                {
                                    aiLength = i;
                                    break;
                                }
                            }

                        }



                        // No known AI at the current position ends the loop, and the remainder is
                        // appended as plain text by the final line.
                        if (aiLength == 0)
                            break;

                        sb.Append('(').Append(data, 0, aiLength).Append(')');
                        data = data.Substring(aiLength);

                        if (fieldLength > 0)
                        {
                            // The table length includes the AI, so the value length is the
                            // difference: key 11 with total 8 leaves 8 - 2 = 6 characters.
                            fieldLength -= aiLength;
                            // When the remaining data is no longer than the field, the loop stops
                            // and the final append writes it, so an exact-length last field still
                            // appears.
                            if (data.Length <= fieldLength) break;
                            sb.Append(Gs1CompositeBarcode.FilterPrintable(data.Substring(0, fieldLength)));
                            data = data.Substring(fieldLength);
                        }
                        else
                        {
                            // A variable field with no 'È' after it is the last one, and the final
                            // append writes it.
                            var iGS = data.IndexOf('È');
                            if (iGS < 0) break;
                            // Variable values are copied up to the separator without filtering,
                            // and the separator itself is dropped from the text.
                            sb.Append(data, 0, iGS);
                            data = data.Substring(iGS + 1);
                        }
                    }
                }
            }
            catch
            {
            }

            // Runs after every exit from the loop, including one caused by an exception, so the
            // unparsed tail is never lost.
            sb.Append(Gs1CompositeBarcode.FilterPrintable(data));
            return sb.ToString();
        }



        /// <summary>
        /// Turns each marker char 202 to 205 into a bracketed AI of 2 to 5 characters (marker minus
        /// 200), taken from the text right after it; other characters are copied. Char 204 followed
        /// by "3103000150" gives "(3103)000150". If fewer characters follow than the marker asks
        /// for, StringBuilder.Append throws ArgumentOutOfRangeException.
        /// </summary>
        internal static string ConvertCompositeMarkers(string data)
        {
            var sb = new StringBuilder();
            char cData;
            int i = 0;
            while (i < data.Length)
            {
                cData = data[i];
                if (cData == 202 || cData == 203 || cData == 204 || cData == 205)
                {
                    sb.Append('(');
                    sb.Append(data, i + 1, cData - 200);
                    sb.Append(')');
                    // Skips the marker and the characters copied into the brackets, which is 1 + 4
                    // = 5 positions for char 204.
                    i += 1 + cData - 200;
                }
                else
                {
                    sb.Append(cData);
                    i++;
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Encodes data whose code sets the caller chose. 'Ò', 'Ó' and 'Ô' map to 'g', 'h' and 'i',
        /// the first character is written as the start value, and later set letters become switch
        /// values. Because the mapping and tests cover the whole string, a literal 'g', 'h' or 'i'
        /// in the data is read as a set change whenever it names another set. Unlike
        /// EncodeAutoCodeSet, no FNC1 follows the start; 'f' comes only from char 200.
        /// </summary>
        private string EncodeExplicitCodeSet(string data)
        {
            int i;
            var str = new StringBuilder();
            var s = data
                .Replace('Ò', 'g')
                .Replace('Ó', 'h')
                .Replace('Ô', 'i');
            int c2;
            // s must not be empty. EncodeBars calls this only when the first char is 210 to 212,
            // which the mapping above turns into a start letter.
            var codeSet = s[0];
            str.Append(codeSet);
            string s1;
            int lng = s.Length;
            i = 1;
            while (i < lng)
            {
                c2 = s[i];
                switch (codeSet)
                {
                    // In 'g', control characters become ch + 64, other characters become ch - 32,
                    // and 'i' or 'h' switch sets.
                    case 'g':
                        if (s[i] == 'i')
                        {
                            codeSet = 'i';
                            str.Append('c');
                        }
                        else if (s[i] == 'h')
                        {
                            codeSet = 'h';
                            str.Append('d');
                        }
                        else if (c2 == 200)
                        {
                            str.Append('f');
                        }
                        else if (c2 < 32)
                        {
                            str.Append((char)(c2 + 64));
                        }
                        else
                        {
                            str.Append((char)(c2 - 32));
                        }
                        i++;
                        break;
                    // In 'h', any character other than a switch letter or 200 is written as ch -
                    // 32.
                    case 'h':
                        if (s[i] == 'i')
                        {
                            codeSet = 'i';
                            str.Append('c');
                        }
                        else if (s[i] == 'g')
                        {
                            codeSet = 'g';
                            str.Append('e');
                        }
                        else if (c2 == 200)
                        {
                            str.Append('f');
                        }
                        else
                        {
                            str.Append((char)(c2 - 32));
                        }
                        i++;
                        break;
                    // In 'i', switch letters are handled first, then digit pairs through
                    // HasDigitsAt and EncodeDigitPairs. A lone non-digit falls back exactly as in
                    // EncodeAutoCodeSet.
                    case 'i':
                        if (s[i] == 'h')
                        {
                            // Need to change the character set!
                            codeSet = 'h';
                            str.Append('d');
                            i++;
                            break;
                        }
                        if (s[i] == 'g')
                        {
                            // Need to change the character set!
                            codeSet = 'g';
                            str.Append('e');
                            i++;
                            break;
                        }
                        if (this.HasDigitsAt(s, i, 2))
                        {
                            s1 = this.EncodeDigitPairs(s, i, 2);
                            // s1[0] holds the count of characters the pairs used, so i moves past
                            // any 200 separators taken inside the digit run.
                            i += s1[0];
                            str.Append(s1, 1, s1.Length - 1);
                        }
                        else
                        {
                            c2 = s[i++];
                            if (c2 == 200)
                            {
                                str.Append('f');
                            }
                            else if (c2 < 32)
                            {
                                codeSet = 'g';
                                str.Append('e');
                                str.Append((char)(c2 + 64));
                            }
                            else
                            {
                                codeSet = 'h';
                                str.Append('d');
                                str.Append((char)(c2 - 32));
                            }
                        }
                        break;
                }
            }
            return str.ToString();
        }

        /// <summary>
        /// Accepts a non-empty string whose characters all pass IsAllowedChar or are one of the
        /// markers 202 to 205 and 210 to 212. It checks characters only, not AI structure or
        /// lengths, so a wrong AI still passes here.
        /// </summary>
        internal static bool HasValidCharacters(string data)
        {
            // An empty string starts as false and stays false because the loop body never runs.
            // The loop can only lower the flag, never raise it.
            var flag = !(data == null || data.Length <= 0);
            char chd;
            var enumerator = data.GetEnumerator();

            while (enumerator.MoveNext())
            {
                chd = enumerator.Current;
                if (!IsAllowedChar(chd) && chd != 202 && chd != 203 && chd != 204 && chd != 205 && chd != 210 && chd != 211 && chd != 212 && chd != 'g' && chd != 'h' && chd != 'i' && chd != 'c' && chd != 'd' && chd != 'e' && chd != 200 && chd != 'f')
                {
                    flag = false;
                    break;
                }
            }

            return flag;
        }

        /// <summary>
        /// Allows ASCII digits and letters, space, char 200 and a fixed set of punctuation.
        /// Characters such as '$', '@', '[' and '~' return false, as does every other non-ASCII
        /// character except 200. The mix of | and || gives the same result, since both operands are
        /// plain bool comparisons.
        /// </summary>
        private static bool IsAllowedChar(char chd)
        {
            char ch = chd;

            if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'Z' || ch >= 'a' && ch <= 'z' || chd == 200 || chd == '#' | chd == '!' | chd == '"' | chd == '%' | chd == '&' | chd == '\'' | chd == '(' | chd == ')' | chd == '*' | chd == '+' | chd == ',' | chd == '-' | chd == '.' | chd == '/' | chd == ':' | chd == ';' | chd == '<' | chd == '=' | chd == '>' | chd == '?' | chd == '_' || chd == ' ')
                return true;
            return false;

        }

        #endregion

        #region "GS1 VALIDATIONS"

        /// <summary>
        /// Reports support only while a composite mode is set, and BuildGeometry may reset that
        /// mode to 0.
        /// </summary>
        public override bool SupportsSupplement()
        {
            return this.compositeMode > 0;
        }


        /// <summary>
        /// First requires the resource pattern to match, then compares the check digit computed
        /// from the first 17 characters with the last character. Either failure throws code 30000
        /// with the value in the message.
        /// </summary>
        internal static void ValidateSscc(string data)
        {
            if (!BarcodeBase.MatchesPattern(data, EmbeddedResourceStrings.GetString(821056193)))
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821062848) + data);
            }

            //check digit
            if (BarcodeBase.CalculateEanCheckDigit(data.Substring(0, 17)).ToString() != data.Substring(data.Length - 1, 1))
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821062661) + data);
            }
        }


        /// <summary>
        /// Same two steps over the first 13 characters, with the last character as the check digit.
        /// </summary>
        internal static void ValidateGln(string data)
        {
            if (!BarcodeBase.MatchesPattern(data, EmbeddedResourceStrings.GetString(821062733)))
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821062748) + data);
            }

            //check digit
            if (BarcodeBase.CalculateEanCheckDigit(data.Substring(0, 13)).ToString() != data.Substring(data.Length - 1, 1))
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821063562) + data);
            }
        }

        /// <summary>
        /// An empty value passes. Otherwise the length must not exceed maxLength, and each
        /// character must occur in the allowed-character resource string. With maxLength 20, a
        /// 21-character value throws before any character is checked.
        /// </summary>
        internal static void ValidateMaxLength(int maxLength, string value, string fieldName)
        {
            if (value.Length > maxLength)
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821063638) + fieldName + EmbeddedResourceStrings.GetString(821063654) + value);

            for (var i = 0; i < value.Length; i++)
            {
                // A character passes only if it occurs in the allowed-character resource string.
                // The test is done on one-character substrings, one position at a time.
                if (!EmbeddedResourceStrings.GetString(821063671).Contains(value.Substring(i, 1)))
                    throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821063500) + fieldName + EmbeddedResourceStrings.GetString(821063533) + value.Substring(i, 1));
            }
        }

        /// <summary>
        /// Same character check as ValidateMaxLength, plus a minimum. With minLength 1, an empty
        /// value is rejected.
        /// </summary>
        internal static void ValidateLengthRange(int minLength, int maxLength, string value, string fieldName)
        {

            if (value.Length < minLength || value.Length > maxLength)
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821063638) + fieldName + EmbeddedResourceStrings.GetString(821063654) + value);


            for (var i = 0; i < value.Length; i++)
            {
                if (!EmbeddedResourceStrings.GetString(821063671).Contains(value.Substring(i, 1)))
                    throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821063500) + fieldName + EmbeddedResourceStrings.GetString(821063533) + value.Substring(i, 1));
            }
        }


        /// <summary>
        /// Builds a pattern by putting the length between two resource pieces and matches the value
        /// against it, so both the size and the allowed characters come from that pattern.
        /// </summary>
        internal static void ValidateFixedLength(int length, string value, string fieldName)
        {
            if (!BarcodeBase.MatchesPattern(value, EmbeddedResourceStrings.GetString(821063539) + length.ToString() + EmbeddedResourceStrings.GetString(821063302)))
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821063638) + fieldName + EmbeddedResourceStrings.GetString(821063533) + value);
            }



        }

        /// <summary>
        /// Same approach with both bounds inserted into the pattern and joined by a third resource
        /// piece. For example, 1 and 6 produce a pattern for one to six characters of the pattern's
        /// class.
        /// </summary>
        internal static void ValidateFixedDigits(int minLength, int maxLength, string value, string fieldName)
        {
            if (!BarcodeBase.MatchesPattern(value, EmbeddedResourceStrings.GetString(821063539) + minLength.ToString() + EmbeddedResourceStrings.GetString(821063311) + maxLength.ToString() + EmbeddedResourceStrings.GetString(821063302)))
            {
                throw new BarcodeException(30000,
                                           EmbeddedResourceStrings.GetString(821063638) + fieldName + EmbeddedResourceStrings.GetString(821063533) + value);
            }

        }

        /// <summary>
        /// Checks a six-character date in three two-character parts, each against its own pattern.
        /// With extendedDays, an extra piece goes into the day pattern before its closing piece. A
        /// last rule then rejects one particular day value for five listed months, even when the
        /// day pattern accepted it.
        /// </summary>
        internal static void ValidateDate(string date, bool extendedDays)
        {
            if (date.Length != 6)
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821063319) + date);

            if (!BarcodeBase.MatchesPattern(date.Substring(0, 2), EmbeddedResourceStrings.GetString(821063337)))
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821063355) + date);

            var month = date.Substring(2, 2);

            if (!BarcodeBase.MatchesPattern(month, EmbeddedResourceStrings.GetString(821063397)))
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821063421) + date);

            var dayPattern = EmbeddedResourceStrings.GetString(821063204);

            // The extra piece widens the accepted day values only for callers that pass true.
            // EncodeAiSequence passes true for six AIs and false elsewhere.
            if (extendedDays)
                dayPattern += EmbeddedResourceStrings.GetString(821063232);

            dayPattern += EmbeddedResourceStrings.GetString(821063254);

            if (!BarcodeBase.MatchesPattern(date.Substring(4, 2), dayPattern))
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821063263) + date);

            if (date.Substring(4, 2) == EmbeddedResourceStrings.GetString(821053688))
            {
                if (month == EmbeddedResourceStrings.GetString(821063288) || month == EmbeddedResourceStrings.GetString(821062017) || month == EmbeddedResourceStrings.GetString(821046962) || month == EmbeddedResourceStrings.GetString(821062038) || month == EmbeddedResourceStrings.GetString(821050755))
                    throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821063263) + date);
            }





        }

        /// <summary>
        /// Needs at least 13 characters. The first 13 must match the pattern, and character 13 must
        /// equal the check digit of the first 12. Anything after them is an extra part of up to 17
        /// allowed characters, so a 15-character value sends its last 2 to ValidateMaxLength.
        /// </summary>
        internal static void ValidateGtin13(string data)
        {


            if (data.Length < 13)
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821062047) + data);
            }

            if (!BarcodeBase.MatchesPattern(data.Substring(0, 13), EmbeddedResourceStrings.GetString(821046598)))
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821062111) + data);
            }

            //check digit
            if (BarcodeBase.CalculateEanCheckDigit(data.Substring(0, 12)).ToString() != data.Substring(12, 1))
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821061908) + data);
            }


            if (data.Length > 13)
                ValidateMaxLength(17, data.Substring(13), EmbeddedResourceStrings.GetString(821061979));

        }

        /// <summary>
        /// Same first-13 check as ValidateGtin13. Any extra part goes to ValidateFixedDigits with
        /// bounds 1 and 12 instead of a plain length limit.
        /// </summary>
        internal static void ValidateGtinCheckAt12(string data)
        {


            if (data.Length < 13)
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821061796) + data);
            }

            if (!BarcodeBase.MatchesPattern(data.Substring(0, 13), EmbeddedResourceStrings.GetString(821046598)))
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821061840) + data);
            }

            //check digit
            if (BarcodeBase.CalculateEanCheckDigit(data.Substring(0, 12)).ToString() != data.Substring(12, 1))
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821061637) + data);
            }


            if (data.Length > 13)
                ValidateFixedDigits(1, 12, data.Substring(13), EmbeddedResourceStrings.GetString(821061700));

        }


        /// <summary>
        /// Needs at least four characters matching the pattern. The first three must be one of
        /// issuerPrefixes, and otherwise the message names both the prefix and the whole value.
        /// </summary>
        internal static void ValidateIssuerPrefix(string data)
        {

            if (data.Length < 4)
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821061757) + data);
            }

            if (!BarcodeBase.MatchesPattern(data, EmbeddedResourceStrings.GetString(821062591)))
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821062604) + data);
            }

            var prefix = data.Substring(0, 3);


            // A linear search, so the order of the list and its repeated entries do not matter.
            for (var i = 0; i < Gs1CompositeBarcode.issuerPrefixes.Length; i++)
                if (Gs1CompositeBarcode.issuerPrefixes[i] == prefix)
                    return;//exist!!

            throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821062407) + prefix + EmbeddedResourceStrings.GetString(821062435) + data);
        }

        /// <summary>
        /// Same checks and same list as ValidateIssuerPrefix. Only the messages for the length and
        /// pattern failures differ.
        /// </summary>
        internal static void ValidatePrefixCode(string data)
        {

            if (data.Length < 4)
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821062456) + data);
            }

            if (!BarcodeBase.MatchesPattern(data, EmbeddedResourceStrings.GetString(821062591)))
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821062296) + data);
            }

            var prefix = data.Substring(0, 3);

            var prefixes = Gs1CompositeBarcode.issuerPrefixes;

            for (var i = 0; i < prefixes.Length; i++)
                if (prefixes[i] == prefix)
                    return;//exist!!

            throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821062407) + prefix + EmbeddedResourceStrings.GetString(821062435) + data);

        }

        /// <summary>
        /// Exactly 17 characters matching the pattern, with the last one checked against the digit
        /// computed from the first 16.
        /// </summary>
        internal static void ValidateSscc18(string data)
        {

            if (data.Length != 17)
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821062385) + data);
            }

            if (!BarcodeBase.MatchesPattern(data, EmbeddedResourceStrings.GetString(821062203)))
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821062218) + data);
            }

            //check digit
            if (BarcodeBase.CalculateEanCheckDigit(data.Substring(0, 16)).ToString() != data.Substring(data.Length - 1, 1))
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821073293) + data);
            }
        }

        /// <summary>
        /// Needs at least seven characters and a match of the resource regex. The text after the
        /// first m.Value.Length characters must then be 1 to 30 allowed characters. A 10-character
        /// value with a 3-character match leaves 7 characters for the length check.
        /// </summary>
        internal static void ValidateAlphaNumeric(string data)
        {
            if (data.Length < 7)
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821073370) + data);
            }

            // The Regex object is built from the resource string on every call.
            var rx = new Regex(EmbeddedResourceStrings.GetString(821073199));
            var m = rx.Match(data);

            if (m.Success)
            {
                var rest = data.Substring(m.Value.Length);

                ValidateLengthRange(1, 30, rest, EmbeddedResourceStrings.GetString(821073214));
            }
            else
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821073040) + data);
        }

        /// <summary>
        /// Exactly 13 characters matching the pattern, with the last one equal to the check digit
        /// of the first 12. fieldName is placed in each message so the caller's AI is named.
        /// </summary>
        internal static void ValidateGtin13Check(string data, string fieldName)
        {
            if (data.Length != 13)
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821063638) + fieldName + EmbeddedResourceStrings.GetString(821063654) + data);
            }

            if (!BarcodeBase.MatchesPattern(data, EmbeddedResourceStrings.GetString(821046598)))
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821063638) + fieldName + EmbeddedResourceStrings.GetString(821063533) + data);
            }

            //check digit
            if (BarcodeBase.CalculateEanCheckDigit(data.Substring(0, 12)).ToString() != data.Substring(data.Length - 1, 1))
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821073141) + fieldName + EmbeddedResourceStrings.GetString(821063533) + data);
            }
        }

        /// <summary>
        /// Needs at least four characters. The first three must be in restrictedPrefixes, and the
        /// remaining 1 to 9 characters must be allowed. So a 12-character value can pass, while a
        /// 13-character one fails on length.
        /// </summary>
        internal static void ValidateRestrictedPrefix(string data)
        {
            if (data.Length < 4)
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821072915) + data);
            }



            var found = false;
            var prefix = data.Substring(0, 3); //3 digitos

            for (var i = 0; i < Gs1CompositeBarcode.restrictedPrefixes.Length; i++)
                if (Gs1CompositeBarcode.restrictedPrefixes[i] == prefix)
                {
                    found = true;
                    break;
                }

            if (!found)
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821073015) + prefix + EmbeddedResourceStrings.GetString(821062435) + data);

            ValidateLengthRange(1, 9, data.Substring(3), EmbeddedResourceStrings.GetString(821073810));
        }

        /// <summary>
        /// Exactly three characters, looked up as a whole in restrictedPrefixes.
        /// </summary>
        internal static void ValidateRestrictedCode(string data)
        {
            if (data.Length != 3)
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821073883) + data);
            }



            var found = false;
            var prefix = data;

            for (var i = 0; i < Gs1CompositeBarcode.restrictedPrefixes.Length; i++)
                if (Gs1CompositeBarcode.restrictedPrefixes[i] == prefix)
                {
                    found = true;
                    break;
                }

            if (!found)
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821073015) + prefix + EmbeddedResourceStrings.GetString(821062435) + data);
        }

        /// <summary>
        /// The first three characters must be a listed code. The whole value, prefix included, must
        /// then match the pattern built for 3 to 15 characters.
        /// </summary>
        internal static void ValidateRestrictedPrefixFixed(string data)
        {
            if (data.Length < 4)
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821073665) + data);
            }

            var found = false;
            var prefix = data.Substring(0, 3); //3 digitos

            for (var i = 0; i < Gs1CompositeBarcode.restrictedPrefixes.Length; i++)
                if (Gs1CompositeBarcode.restrictedPrefixes[i] == prefix)
                {
                    found = true;
                    break;
                }

            if (!found)
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821073015) + prefix + EmbeddedResourceStrings.GetString(821062435) + data);


            ValidateFixedDigits(3, 15, data, EmbeddedResourceStrings.GetString(821073720));
        }

        /// <summary>
        /// Accepts four or six characters. The first two match one pattern and the next two
        /// another, and with six, the last two must match the same pattern as the middle pair.
        /// </summary>
        internal static void ValidateYymmDate(string data)
        {
            if (data.Length != 4 && data.Length != 6)
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821073764) + data);

            if (!BarcodeBase.MatchesPattern(data.Substring(0, 2), EmbeddedResourceStrings.GetString(821073542)))
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821073561) + data);

            if (!BarcodeBase.MatchesPattern(data.Substring(2, 2), EmbeddedResourceStrings.GetString(821073592)))
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821073652) + data);

            if (data.Length == 6 && !BarcodeBase.MatchesPattern(data.Substring(4, 2), EmbeddedResourceStrings.GetString(821073592)))
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821073429) + data);
        }

        /// <summary>
        /// Exactly ten characters: a six-character date checked without extended days, then four
        /// characters for ValidateYymmDate.
        /// </summary>
        internal static void ValidateDateAndLot(string data)
        {
            if (data.Length != 10)
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821073458) + data);

            Gs1CompositeBarcode.ValidateDate(data.Substring(0, 6), false);
            Gs1CompositeBarcode.ValidateYymmDate(data.Substring(6, 4));
        }


        /// <summary>
        /// Twelve characters split 6 + 6, and each half is checked as a date without extended days.
        /// </summary>
        internal static void ValidateTwoDates(string data)
        {
            if (data.Length != 12)
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821063319) + data);

            Gs1CompositeBarcode.ValidateDate(data.Substring(0, 6), false);
            Gs1CompositeBarcode.ValidateDate(data.Substring(6, 6), false);
        }

        /// <summary>
        /// Only the resource pattern decides; there is no separate length test.
        /// </summary>
        internal static void ValidateFixedToken(string data)
        {
            if (!BarcodeBase.MatchesPattern(data, EmbeddedResourceStrings.GetString(821073503)))
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821073516) + data);
            }
        }

        /// <summary>
        /// Same as ValidateRestrictedPrefix but allows 1 to 27 characters after the three-character
        /// code.
        /// </summary>
        internal static void ValidateVariableCode(string data)
        {
            if (data.Length < 4)
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821072275) + data);
            }

            var found = false;
            var prefix = data.Substring(0, 3); //3 digitos

            for (var i = 0; i < Gs1CompositeBarcode.restrictedPrefixes.Length; i++)
                if (Gs1CompositeBarcode.restrictedPrefixes[i] == prefix)
                {
                    found = true;
                    break;
                }

            if (!found)
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821073015) + prefix + EmbeddedResourceStrings.GetString(821062435) + data);


            ValidateLengthRange(1, 27, data.Substring(3), EmbeddedResourceStrings.GetString(821072354));
        }

        /// <summary>
        /// Needs at least 14 characters. The first 14 must match the pattern, character 14 must
        /// equal the check digit of the first 13, and an optional tail of 1 to 16 allowed
        /// characters may follow.
        /// </summary>
        internal static void ValidateGtin14Check(string data)
        {
            if (data.Length < 14)
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821072166) + data);
            }

            if (!BarcodeBase.MatchesPattern(data.Substring(0, 14), EmbeddedResourceStrings.GetString(821072229)))
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821072245) + data);
            }

            //check digit
            if (BarcodeBase.CalculateEanCheckDigit(data.Substring(0, 13)).ToString() != data.Substring(13, 1))
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821072041) + data);
            }


            if (data.Length > 14)
                ValidateLengthRange(1, 16, data.Substring(14), EmbeddedResourceStrings.GetString(821072123));
        }

        /// <summary>
        /// Same structure as ValidateAlphaNumeric with its own messages: at least seven characters,
        /// a regex match, then 1 to 30 allowed characters after the matched length.
        /// </summary>
        internal static void ValidateFreeText(string data)
        {
            if (data.Length < 7)
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821071939) + data);
            }

            var rx = new Regex(EmbeddedResourceStrings.GetString(821073199));
            var m = rx.Match(data);

            if (m.Success)
            {
                var rest = data.Substring(m.Value.Length);

                ValidateLengthRange(1, 30, rest, EmbeddedResourceStrings.GetString(821072782));
            }
            else
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821072858) + data);
        }

        /// <summary>
        /// Exactly 18 characters matching the pattern. The check digit computed from the first 13
        /// characters is compared with character 14, at index 13.
        /// </summary>
        internal static void ValidateSsccCheck(string data)
        {
            if (data.Length != 18)
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821072681) + data);
            }

            if (!BarcodeBase.MatchesPattern(data, EmbeddedResourceStrings.GetString(821056193)))
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821072767) + data);
            }

            //check digit
            if (BarcodeBase.CalculateEanCheckDigit(data.Substring(0, 13)).ToString() != data.Substring(13, 1))
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821072570) + data);
            }
        }

        /// <summary>
        /// Four characters split 1 + 3: the first goes through ValidateFixedLength(1) and the other
        /// three through ValidateMaxLength(3).
        /// </summary>
        internal static void ValidateSingleDigitCode(string data)
        {
            if (data.Length != 4)
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821072411) + data);
            }

            Gs1CompositeBarcode.ValidateFixedLength(1, data.Substring(0, 1), EmbeddedResourceStrings.GetString(821072484));
            Gs1CompositeBarcode.ValidateMaxLength(3, data.Substring(1), EmbeddedResourceStrings.GetString(821075352));
        }

        /// <summary>
        /// Twelve characters: a six-character date, then six characters passed to ValidateYymmDate,
        /// which in that case also checks the final pair.
        /// </summary>
        internal static void ValidateDateAndBatch(string data)
        {
            if (data.Length != 12)
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821073458) + data);

            Gs1CompositeBarcode.ValidateDate(data.Substring(0, 6), false);
            Gs1CompositeBarcode.ValidateYymmDate(data.Substring(6, 6));
        }

        /// <summary>
        /// Same structure as ValidateFreeText, differing only in its messages.
        /// </summary>
        internal static void ValidateFreeTextPattern(string data)
        {
            if (data.Length < 7)
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821075414) + data);
            }

            var rx = new Regex(EmbeddedResourceStrings.GetString(821073199));
            var m = rx.Match(data);

            if (m.Success)
            {
                var rest = data.Substring(m.Value.Length);

                ValidateLengthRange(1, 30, rest, EmbeddedResourceStrings.GetString(821075210));
            }
            else
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821075294) + data);
        }

        /// <summary>
        /// Exactly 18 characters matching the pattern, with the last one equal to the check digit
        /// of the first 17.
        /// </summary>
        internal static void ValidateGsin(string data)
        {
            if (data.Length != 18)
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821075106) + data);
            }

            if (!BarcodeBase.MatchesPattern(data, EmbeddedResourceStrings.GetString(821056193)))
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821075173) + data);
            }
            //check digit
            if (BarcodeBase.CalculateEanCheckDigit(data.Substring(0, 17)).ToString() != data.Substring(17, 1))
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821074973) + data);
            }
        }

        /// <summary>
        /// Length must be 5 to 30, every character must be allowed, and the first four must match
        /// the four-character pattern.
        /// </summary>
        internal static void ValidateFiveToThirty(string data)
        {
            if (data.Length < 5 || data.Length > 30)
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821075043) + data);
            }

            var rest = data;

            // The maximum is the value's own length, so this call only tests the characters.
            ValidateLengthRange(1, data.Length, rest, EmbeddedResourceStrings.GetString(821075894));


            Gs1CompositeBarcode.ValidateFixedLength(4, (data.Substring(0, 4)), EmbeddedResourceStrings.GetString(821075950));
        }


        /// <summary>
        /// Needs at least three characters. The first two go through a 1-to-2 range check, which
        /// with exactly two characters tests only the allowed set. The rest must be 1 to 28 allowed
        /// characters.
        /// </summary>
        internal static void ValidateTwoPart(string data)
        {
            if (data.Length < 3)
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821075763) + data);
            }

            Gs1CompositeBarcode.ValidateLengthRange(1, 2, (data.Substring(0, 2)), EmbeddedResourceStrings.GetString(821075808));

            if (data.Length > 2)
                Gs1CompositeBarcode.ValidateLengthRange(1, 28, data.Substring(2), EmbeddedResourceStrings.GetString(821075591));

        }



        /// <summary>
        /// Same structure as ValidateFreeText: at least seven characters, a regex match, then 1 to
        /// 30 allowed characters after the matched length.
        /// </summary>
        internal static void ValidateCodeText(string data)
        {
            if (data.Length < 7)
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821075609) + data);
            }

            var rx = new Regex(EmbeddedResourceStrings.GetString(821073199));
            var m = rx.Match(data);

            if (m.Success)
            {
                var rest = data.Substring(m.Value.Length);

                ValidateLengthRange(1, 30, rest, EmbeddedResourceStrings.GetString(821075668));
            }
            else
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821075478) + data);
        }


        /// <summary>
        /// Exactly 18 characters matching the pattern. No check digit is tested.
        /// </summary>
        internal static void ValidateGiai(string data)
        {
            if (data.Length != 18)
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821075541) + data);
            }

            if (!BarcodeBase.MatchesPattern(data, EmbeddedResourceStrings.GetString(821056193)))
            {
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821074367) + data);
            }
        }



        /// <summary>
        /// Validates a whole AI string: strips markers, reformats with FormatAiData into
        /// "(AI)value" groups, splits them and sends each value to the validator chosen by its AI.
        /// The first matching test wins, and an AI that no test recognises throws BarcodeException
        /// 30000 naming it. Empty input, or a group without ')', ends in an
        /// IndexOutOfRangeException or ArgumentOutOfRangeException instead.
        /// </summary>
        internal static void EncodeAiSequence(string data)
        {
            // The markers must be removed before FormatAiData, or they would be counted as value
            // characters.
            // The 'È' separators are kept, because FormatAiData uses them to end variable fields.
            data = data.Replace(((char)202).ToString(), string.Empty).Replace(((char)203).ToString(), string.Empty).Replace(((char)204).ToString(), string.Empty).Replace(((char)205).ToString(), string.Empty).Replace(((char)210).ToString(), string.Empty).Replace(((char)211).ToString(), string.Empty).Replace(((char)212).ToString(), string.Empty);

            // FormatAiData absorbs its own parse errors, so badly formed input shows up here as
            // odd segments rather than as an exception from that call.
            data = Gs1CompositeBarcode.FormatAiData(data);

            // FormatAiData output normally starts with '(', which is skipped so Split gives no
            // empty first segment. Input with no known AI becomes a single raw segment.
            int i = data[0] == '(' ? 1 : 0;
            var segments = data.Substring(i).Split('(');
            var closing = 0;
            string ai = string.Empty, value = string.Empty;
            int aiNumber = 0;

            for (i = 0; i < segments.Length; i++)
            {
                // Each segment has the form "AI)value", and a '(' inside a value also splits the
                // segment.
                closing = segments[i].IndexOf(')');
                ai = segments[i].Substring(0, closing);
                value = segments[i].Substring(closing + 1);
                // aiNumber feeds the range tests below. The ai text feeds the exact-match tests,
                // so leading zeros still count there.
                aiNumber = int.Parse(ai);

                // The exact AI texts come from resource strings and are compared as whole strings.
                // The order of the tests matters only where two of them could match the same AI.
                if (ai == EmbeddedResourceStrings.GetString(821050352))
                {
                    Gs1CompositeBarcode.ValidateSscc(value);
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821044445) || ai == EmbeddedResourceStrings.GetString(821063288))
                {
                    Gs1CompositeBarcode.ValidateGln(value);
                    continue;

                }

                if (ai == EmbeddedResourceStrings.GetString(821038103))
                {
                    // The field name given to the generic validators is built from the same
                    // resource prefix that ExpandAiData tests for, the AI and a resource suffix,
                    // so each message identifies the AI.
                    Gs1CompositeBarcode.ValidateMaxLength(20, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821074207));
                    continue;
                }

                // Six AIs share the date check with extended days allowed. The AI handled further
                // down with a plain date passes false.
                if (ai == EmbeddedResourceStrings.GetString(821050755) || ai == EmbeddedResourceStrings.GetString(821074227) || ai == EmbeddedResourceStrings.GetString(821040663)
                    || ai == EmbeddedResourceStrings.GetString(821053674) || ai == EmbeddedResourceStrings.GetString(821074232)
                    || ai == EmbeddedResourceStrings.GetString(821050760))
                {
                    Gs1CompositeBarcode.ValidateDate(value, true);
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821074241))
                {
                    Gs1CompositeBarcode.ValidateFixedLength(2, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821074262));
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821050802))
                {
                    Gs1CompositeBarcode.ValidateMaxLength(20, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821074286));
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821074296))
                {
                    Gs1CompositeBarcode.ValidateMaxLength(28, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821074062));
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821074125))
                {
                    Gs1CompositeBarcode.ValidateMaxLength(30, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821074131));
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821073946))
                {
                    Gs1CompositeBarcode.ValidateMaxLength(30, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821073952));
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821061010))
                {
                    Gs1CompositeBarcode.ValidateFixedDigits(1, 6, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821073989));
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821074028))
                {
                    Gs1CompositeBarcode.ValidateMaxLength(20, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821074034));
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821059662))
                {
                    Gs1CompositeBarcode.ValidateMaxLength(30, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821074833));
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821074865))
                {
                    Gs1CompositeBarcode.ValidateMaxLength(30, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821074887));
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821074914))
                {
                    Gs1CompositeBarcode.ValidateGtin13(value);
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821053474))
                {
                    Gs1CompositeBarcode.ValidateMaxLength(20, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821074920));
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821053480))
                {
                    Gs1CompositeBarcode.ValidateGtinCheckAt12(value);
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821053683))
                {
                    Gs1CompositeBarcode.ValidateFixedDigits(1, 8, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821074696));
                    continue;
                }

                // Range tests: 3100-3169, 3200-3299, 3500-3579 and 3600-3669 need exactly six
                // pattern characters. The first matching test wins, so 3530-3559 and 3620-3669,
                // which also lie in the next test's ranges, are handled here with this message.
                if ((aiNumber >= 3100 && aiNumber <= (3100 + 69)) || (aiNumber >= 3200 && aiNumber <= (3200 + 99)) || ((aiNumber >= 3500 && aiNumber <= (3500 + 79)) || (aiNumber >= 3600 && aiNumber <= 3600 + 69)))
                {
                    Gs1CompositeBarcode.ValidateFixedLength(6, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821074723));
                    continue;
                }


                // Of these ranges, only 3300-3369, 3400-3499 and 3670-3699 reach this test,
                // because the rest matched the previous one.
                if ((aiNumber >= 3300 && aiNumber <= (3300 + 69)) || (aiNumber >= 3400 && aiNumber <= (3400 + 99)) || (aiNumber >= (3530) && aiNumber <= (3530 + 29)) || (aiNumber >= 3620 && aiNumber <= (3620 + 79)))
                {
                    Gs1CompositeBarcode.ValidateFixedLength(6, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821074749));
                    continue;
                }

                // 3370-3379 lie outside the previous ranges and get their own message.
                if (aiNumber >= 3370 && aiNumber <= (3370 + 9))
                {
                    Gs1CompositeBarcode.ValidateFixedLength(6, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821074770));
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821074801))
                {
                    Gs1CompositeBarcode.ValidateFixedDigits(1, 8, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821074566));
                    continue;
                }

                // 3900-3939 alternate by tens: the 3900s and 3920s take 1 to 15 pattern
                // characters, the 3910s go to the issuer prefix check and the 3930s to the prefix
                // code check.
                if (aiNumber >= 3900 && aiNumber <= (3900 + 9))
                {
                    Gs1CompositeBarcode.ValidateFixedDigits(1, 15, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821074620));
                    continue;
                }

                if (aiNumber >= 3910 && aiNumber <= (3910 + 9))
                {
                    Gs1CompositeBarcode.ValidateIssuerPrefix(value);
                    continue;
                }


                if (aiNumber >= 3920 && aiNumber <= (3920 + 9))
                {
                    Gs1CompositeBarcode.ValidateFixedDigits(1, 15, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821074663));
                    continue;
                }

                if (aiNumber >= 3930 && aiNumber <= (3930 + 9))
                {
                    Gs1CompositeBarcode.ValidatePrefixCode(value);
                    continue;
                }

                // For 3940-3949 and 3950-3959 the field name is a fixed resource string rather
                // than one built from the AI.
                if (aiNumber >= 3940 && aiNumber <= (3940 + 9))
                {
                    Gs1CompositeBarcode.ValidateFixedLength(4, value, EmbeddedResourceStrings.GetString(821074460));
                    continue;
                }

                if (aiNumber >= 3950 && aiNumber <= (3950 + 9))
                {
                    Gs1CompositeBarcode.ValidateFixedLength(4, value, EmbeddedResourceStrings.GetString(821074502));
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821060954))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 30, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821069210));
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821069281))
                {
                    Gs1CompositeBarcode.ValidateAlphaNumeric(value);
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821069303))
                {
                    Gs1CompositeBarcode.ValidateSscc18(value);
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821069309))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 30, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821069059));
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821060738))
                {
                    Gs1CompositeBarcode.ValidateGtin13Check(value, EmbeddedResourceStrings.GetString(821069084));
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821069130))
                {
                    Gs1CompositeBarcode.ValidateGtin13Check(value, EmbeddedResourceStrings.GetString(821069136));
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821068942))
                {
                    Gs1CompositeBarcode.ValidateGtin13Check(value, EmbeddedResourceStrings.GetString(821068948));
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821068984))
                {
                    Gs1CompositeBarcode.ValidateGtin13Check(value, EmbeddedResourceStrings.GetString(821069006));
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821060744))
                {
                    Gs1CompositeBarcode.ValidateGtin13Check(value, EmbeddedResourceStrings.GetString(821068815));
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821068872))
                {
                    Gs1CompositeBarcode.ValidateGtin13Check(value, EmbeddedResourceStrings.GetString(821068894));
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821069706))
                {
                    Gs1CompositeBarcode.ValidateGtin13Check(value, EmbeddedResourceStrings.GetString(821069712));
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821060766))
                {
                    Gs1CompositeBarcode.ValidateGtin13Check(value, EmbeddedResourceStrings.GetString(821069760));
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821069801))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 20, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821069823));
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821069637))
                {
                    Gs1CompositeBarcode.ValidateRestrictedPrefix(value);
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821060778) || ai == EmbeddedResourceStrings.GetString(821069643) || ai == EmbeddedResourceStrings.GetString(821069649) || ai == EmbeddedResourceStrings.GetString(821060784))
                {
                    Gs1CompositeBarcode.ValidateRestrictedCode(value);
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821069671))
                {
                    Gs1CompositeBarcode.ValidateRestrictedPrefixFixed(value);
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821069677))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 3, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821069683));
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821069495))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 35, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821069498));
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821069536))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 35, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821069559));
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821069341))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 70, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821069344));
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821069396))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 70, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821069403));
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821068175))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 70, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821068178));
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821068222))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 70, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821068229));
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821068271))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 70, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821068274));
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821068062))
                {
                    Gs1CompositeBarcode.ValidateMaxLength(2, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821068069));
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821068107))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 30, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821068126));
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821067904))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 35, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821067927));
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821067958))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 35, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821067965));
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821067996))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 70, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821068003));
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821067776))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 70, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821067799));
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821067828))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 70, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821067835));
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821067856))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 70, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821067879));
                    continue;
                }



                if (ai == EmbeddedResourceStrings.GetString(821067898))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 70, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821068673));
                    continue;
                }



                if (ai == EmbeddedResourceStrings.GetString(821068710))
                {
                    Gs1CompositeBarcode.ValidateMaxLength(2, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821068717));
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821068748))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 20, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821068755));
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821068789))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 30, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821068792));
                    continue;
                }



                if (ai == EmbeddedResourceStrings.GetString(821068583))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 35, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821068586));
                    continue;
                }



                if (ai == EmbeddedResourceStrings.GetString(821068619))
                {
                    Gs1CompositeBarcode.ValidateFixedLength(1, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821068638));
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821068659))
                {
                    Gs1CompositeBarcode.ValidateFixedLength(1, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821068422));
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821068454))
                {
                    Gs1CompositeBarcode.ValidateFixedLength(1, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821068461));
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821068493))
                {
                    Gs1CompositeBarcode.ValidateFixedLength(10, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821068496));
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821068538))
                {
                    Gs1CompositeBarcode.ValidateFixedLength(10, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821068289));
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821068330))
                {
                    Gs1CompositeBarcode.ValidateFixedLength(6, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821068337));
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821068362))
                {
                    Gs1CompositeBarcode.ValidateFixedLength(13, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821068369));
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821068401))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 30, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821071236));
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821071294))
                {
                    Gs1CompositeBarcode.ValidateDateAndLot(value);
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821071301))
                {
                    Gs1CompositeBarcode.ValidateFixedDigits(1, 4, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821071304));
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821071331))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 12, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821071350));
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821071109))
                {
                    Gs1CompositeBarcode.ValidateDate(value, false);
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821071112))
                {
                    Gs1CompositeBarcode.ValidateTwoDates(value);
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821071135))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 3, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821071138));
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821071183))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 10, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821071186));
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821071208))
                {
                    Gs1CompositeBarcode.ValidateFixedToken(value);
                    continue;
                }

                // 7020-7022 share one 1-to-20 range check. Only the message suffix differs for
                // 7021 and 7022.
                if (aiNumber >= 7020 && aiNumber <= (7020 + 2))
                {
                    var suffix = EmbeddedResourceStrings.GetString(821071231);

                    if (aiNumber == 7021)
                        suffix = EmbeddedResourceStrings.GetString(821070994);

                    if (aiNumber == 7022)
                        suffix = EmbeddedResourceStrings.GetString(821071018);

                    Gs1CompositeBarcode.ValidateLengthRange(1, 20, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821071044) + suffix);
                    continue;
                }

                // 7023 and 7030-7039 go to dedicated validators that combine a length rule with a
                // pattern or prefix check.
                if (aiNumber == 7023)
                {
                    Gs1CompositeBarcode.ValidateFiveToThirty(value);
                    continue;
                }

                if (aiNumber >= 7030 && aiNumber <= (7030 + 9))
                {
                    Gs1CompositeBarcode.ValidateVariableCode(value);
                    continue;
                }


                // The three-digit AIs 710-715 are checked as 1 to 20 allowed characters.
                if (aiNumber >= 710 && aiNumber <= (710 + 5))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 20, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821071053));
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821070853))
                {
                    Gs1CompositeBarcode.ValidateSingleDigitCode(value);
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821070856))
                {
                    Gs1CompositeBarcode.ValidateFixedLength(14, value, EmbeddedResourceStrings.GetString(821070879));
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821070950))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 20, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821070957));
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821071774))
                {
                    Gs1CompositeBarcode.ValidateGtin14Check(value);
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821050811))
                {
                    Gs1CompositeBarcode.ValidateFreeText(value);
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821071781))
                {
                    Gs1CompositeBarcode.ValidateFixedLength(6, value, EmbeddedResourceStrings.GetString(821071784));
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821071816))
                {
                    Gs1CompositeBarcode.ValidateSsccCheck(value);
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821071839))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 34, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821071842));
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821071635))
                {
                    Gs1CompositeBarcode.ValidateDateAndBatch(value);
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821071654))
                {
                    Gs1CompositeBarcode.ValidateFreeTextPattern(value);
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821071661))
                {
                    Gs1CompositeBarcode.ValidateFixedDigits(1, 12, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821071664));
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821071726))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 20, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821071733));
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821071498))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 30, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821071505));
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821071551) || ai == EmbeddedResourceStrings.GetString(821071554))
                {
                    Gs1CompositeBarcode.ValidateGsin(value);
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821071561))
                {
                    Gs1CompositeBarcode.ValidateFixedDigits(1, 10, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821071580));
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821071372))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 25, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821071379));
                    continue;
                }




                if (ai == EmbeddedResourceStrings.GetString(821071421))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 70, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821071424));
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821070212))
                {
                    Gs1CompositeBarcode.ValidateFixedLength(4, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821070219));
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821070262))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 70, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821070269));
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821050769))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 30, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821070300));
                    continue;
                }

                // The two-digit AIs 91-99 take 1 to 30 allowed characters.
                if (aiNumber >= 91 && aiNumber <= 99)
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 30, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821070097));
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821070138))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 70, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821070145));
                    continue;
                }

                // 7230-7239 split into a two-character part and a tail of 1 to 28 characters.
                if (aiNumber >= (7230) && aiNumber <= (7230 + 9))
                {
                    Gs1CompositeBarcode.ValidateTwoPart(value);
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821069963))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 20, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821069982));
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821069994))
                {
                    Gs1CompositeBarcode.ValidateLengthRange(1, 50, value, EmbeddedResourceStrings.GetString(821048289) + ai + EmbeddedResourceStrings.GetString(821070001));
                    continue;
                }

                if (ai == EmbeddedResourceStrings.GetString(821071498))
                {
                    Gs1CompositeBarcode.ValidateCodeText(value);
                    continue;
                }


                if (ai == EmbeddedResourceStrings.GetString(821070053))
                {
                    Gs1CompositeBarcode.ValidateGiai(value);
                    continue;
                }

                // Reached only when no test above matched. The loop stops at the first unknown AI,
                // so later groups are not checked.
                throw new BarcodeException(30000, EmbeddedResourceStrings.GetString(821070056) + ai);


            }//for
        }






        #endregion
    }
}
