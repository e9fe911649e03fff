// TEMPORARY
internal class CompositeEncoderA {}
internal class CompositeEncoderC {}
