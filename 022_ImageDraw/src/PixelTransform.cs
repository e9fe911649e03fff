/*
 * Base class for per-pixel colour maps. TransformInto reads every source pixel, replaces each with
 * TransformPixel's result in order, and writes the array into the target. When no target is given,
 * it creates a 32-bit ARGB bitmap of the source size; a null source gives null.
 */
using System.Drawing;
using System.Drawing.Imaging;

internal abstract class PixelTransform {
    protected bool IsModified;
    public abstract int TransformPixel(int pixel);
    protected PixelTransform() {
    }
    public virtual Bitmap Transform(Bitmap source) {
        return TransformInto(source, null);
    }
    public virtual Bitmap TransformInto(Bitmap source, Bitmap target) {
        if (source == null) {
            return null;
        }
        int width = source.Width;
        int height = source.Height;
        if (target == null) {
            target = new Bitmap(width, height, PixelFormat.Format32bppArgb);
        }
        int[] pixels = PixelHelper.GetPixels(source);
        for (int i = 0; i < pixels.Length; i++) {
            pixels[i] = TransformPixel(pixels[i]);
        }
        PixelHelper.SetPixels(target, pixels);
        return target;
    }
}
