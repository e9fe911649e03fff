// TEMPORARY
internal class BigNumber {}
internal class DelimitedBarcodeBase : BarcodeSymbology {}
internal class CompositeEncoderA {}
internal class CompositeEncoderC {}
internal class Code93Encoder {}
internal class BarcodeWriterBase : BarcodeSymbology {}
internal class SymbolBase : BarcodeSymbology {}
