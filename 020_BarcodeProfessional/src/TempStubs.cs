// TEMPORARY
internal class BigNumber {}
internal class CompositeEncoderA {}
internal class CompositeEncoderC {}
internal class BarcodeWriterBase : BarcodeSymbology {}
internal class SymbolBase : BarcodeSymbology {}
