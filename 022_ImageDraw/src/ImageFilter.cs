/*
 * Base class for whole-image filters. ApplyTo reads the source pixels, passes them to the
 * subclass's ProcessPixels, and writes the returned array into a target bitmap, creating a 32-bit
 * ARGB one when none is given. InputBounds and OutputBounds are reset to the source size on each
 * call.
 */
using System.Drawing;
using System.Drawing.Imaging;

internal abstract class ImageFilter {
    protected Rectangle OutputBounds;
    protected Rectangle InputBounds;
    protected abstract int[] ProcessPixels(int width, int height, int[] pixels, Rectangle bounds);
    protected ImageFilter() {
    }
    /// <summary>
    /// Rectangle is a struct, so this hook gets a copy. A subclass must assign OutputBounds itself
    /// to change the size of a newly created target.
    /// </summary>
    protected virtual void PrepareBounds(Rectangle bounds) {
    }
    public Bitmap Apply(Bitmap source) {
        return ApplyTo(source, null);
    }
    /// <summary>
    /// A null source returns null without touching the target.
    /// </summary>
    public Bitmap ApplyTo(Bitmap source, Bitmap target) {
        if (source == null) {
            return null;
        }
        int x = source.Width;
        int y = source.Height;
        InputBounds = new Rectangle(0, 0, x, y);
        OutputBounds = new Rectangle(0, 0, x, y);
        PrepareBounds(OutputBounds);
        if (target == null) {
            target = new Bitmap(OutputBounds.Width, OutputBounds.Height, PixelFormat.Format32bppArgb);
        }
        int[] pixels = PixelHelper.GetPixels(source);
        pixels = ProcessPixels(x, y, pixels, OutputBounds);
        PixelHelper.SetPixels(target, pixels);
        return target;
    }
}
