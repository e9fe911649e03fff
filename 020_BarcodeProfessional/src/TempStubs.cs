// TEMPORARY
internal class BarcodeException : System.Exception { public BarcodeException(int c) {} }
internal class VectorColor {}
internal class BigNumber {}
internal class EpsDocument {}
internal class DelimitedBarcodeBase : BarcodeSymbology {}
internal class DataSegment {}
internal class ReedSolomonEncoder {}
internal enum ColorMode {}
internal class BarcodeBase : BarcodeSymbology {}
internal class PositionedText {}
internal class CompositeEncoderA {}
internal class CompositeEncoderC {}
internal class BarcodeElement {}
internal class EpsCircleElement {}
internal class Code93Encoder {}
internal class BarcodeWriterBase : BarcodeSymbology {}
internal class SymbolBase : BarcodeSymbology {}
