// TEMPORARY
internal class Code16kSymbol : BarcodeSymbology { public void SetMode(object v) {} }
internal class Code49Barcode : BarcodeSymbology { }
internal class DotCodeEncoder : BarcodeSymbology { public void SetColumns(object v) {} public void SetEncodingName(object v) {} public void SetMirror(object v) {} public void SetModuleSize(object v) {} public void SetProcessGs1(object v) {} public void SetRows(object v) {} }
internal class JabCodeEncoder : BarcodeSymbology { public void SetColorCount(object v) {} public void SetEncodingName(object v) {} public void SetModuleSize(object v) {} public void SetSymbolCount(object v) {} public void SetSymbolPositions(object v) {} public void SetSymbolVersions(object v) {} }
internal class UltracodeEncoder : BarcodeSymbology { public int ErrorCorrectionLevel; public void SetModuleSize(object v) {} }
internal class CompositeEncoderA : BarcodeSymbology { public short egd; }
internal class CompositeEncoderC : BarcodeSymbology { public int tq; }
