// TEMPORARY
internal class CompositeEncoderA {}
internal class CompositeEncoderC {}
internal class SymbolBase : BarcodeSymbology {}
