/// <summary>
/// Inverts each ARGB pixel's alpha byte by XOR, leaving colour unchanged.
/// </summary>
internal sealed class AlphaInverter : PixelTransform {
    public AlphaInverter() {
    }
    public override int TransformPixel(int pixel) {
        return pixel ^ unchecked((int)0xFF000000);
    }
}
