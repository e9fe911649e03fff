/// <summary>
/// Flips the alpha byte of each pixel, leaving colour channels unchanged.
/// </summary>
internal sealed class AlphaInverter : PixelTransform {
    public AlphaInverter() {
    }
    public override int TransformPixel(int e) {
        // XOR with the top byte turns alpha a into 255 - a, e.g. 0x40 becomes 0xBF.
        return e ^ unchecked((int)0xFF000000);
    }
}
