// Settings of the barcode engine (BarcodeGenerator and the symbols it builds). Where a setting
// reaches a symbol ported from part 007, the members are that part's for the same setting.

internal enum LengthUnit { Inch, Millimeter, Centimeter, Micrometer }

/// <summary>ISBT 128 data structure (Auto: none).</summary>
internal enum FormatKind { Auto, DS001, DS002, DS003, DS004, DS005, DS006, DS007, DS008, DS009, DS010, DS011, DS012, DS013, DS014, DS015, DS016, DS017, DS018, DS019, DS020, DS021, DS022, DS023, DS024, DS025, DS026, DS027, DS028, DS029, DS030, DS031, DS032, DS033, DS034 }

/// <summary>UPC-E number system.</summary>
internal enum BarcodeFormat { System0, System1 }

/// <summary>QR Code data encoding.</summary>
internal enum QrVersion { Auto, Numeric, AlphaNumeric, Kanji, Byte }

/// <summary>QR Code version.</summary>
internal enum QrMode { Automatic, V1, V2, V3, V4, V5, V6, V7, V8, V9, V10, V11, V12, V13, V14, V15, V16, V17, V18, V19, V20, V21, V22, V23, V24, V25, V26, V27, V28, V29, V30, V31, V32, V33, V34, V35, V36, V37, V38, V39, V40 }

/// <summary>QR Code mask pattern.</summary>
internal enum ModuleSet { Auto, Mask0, Mask1, Mask2, Mask3, Mask4, Mask5, Mask6, Mask7 }

/// <summary>MSI check digits.</summary>
internal enum CharsetKind { NONE, AUTO_CALCULATE, USE_AS_LAST_DIGIT, INCLUDE_CHECK_DIGIT_IN_TEXT }

/// <summary>ITF-14 human-readable bearer mark.</summary>
internal enum BarcodeComponent { None, Portrait, Landscape }

/// <summary>PDF417 error correction level.</summary>
internal enum SecurityLevel { Level0, Level1, Level2, Level3, Level4, Level5, Level6, Level7, Level8 }

internal enum TableKind { Standard }

/// <summary>EAN/UPC add-on.</summary>
internal enum SupplementMode { None, Digits2, Digits5 }

/// <summary>Code 128 character set.</summary>
internal enum SymbolMetrics { Auto, A, B, C }

internal enum MaxiCodeMode { Mode2 = 2, Mode3, Mode4, Mode5, Mode6 }

/// <summary>Data Matrix encodation (Square: text).</summary>
internal enum MatrixSizeOption { Auto, Ascii, C40, Square, Base256, AnsiX12, Edifact }

internal enum ImagePlacement { DrawOnTop, DrawOnBottom }

/// <summary>Module shape of a dot symbol.</summary>
internal enum FrameStyle { Square, Circle }

internal enum ErrorCorrectionOption { L, M, Q, H }

internal enum EncodingKind { Auto }

internal enum PatchStyle { Patch1, Patch2, Patch3, Patch4, Patch6, PatchT }

internal enum MatrixStyle { Square, Rectangle }

internal enum DimensionSet { Auto }

internal enum CodeSetKind { Auto }

internal enum AddOnLayout { Right, Above }

/// <summary>Bearer bars around or above and below the bars.</summary>
internal enum BorderStyle { None, Frame, RectangleWithHorizontalLines, Square }

/// <summary>Code 128 character set of a Codablock F row.</summary>
internal enum CodeSet { A, B, C }

/// <summary>Class of a character in Codablock F encodation.</summary>
internal enum CharClass { Standard, Numeric, Extended, Special }

/// <summary>How graphic data is written.</summary>
internal enum GlyphKind { Invalid, Hex, PlainHex, CompressedHex, Base64 }
