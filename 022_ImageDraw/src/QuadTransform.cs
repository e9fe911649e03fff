using System;
using System.Drawing;
using ImageDrawMatrix = Neodynamic.WebControls.ImageDraw.Matrix;

/// <summary>
/// Perspective (projective) mapping of an image onto a quadrilateral: the corners of the source
/// image (top-left, top-right, bottom-right, bottom-left) go to the four given points. The 3x3
/// mapping is found by solving the 8x8 linear system with the code's Matrix class.
/// </summary>
internal sealed class QuadTransform
{
    readonly PointF[] quad;

    internal QuadTransform(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4)
    {
        quad = new PointF[] { new PointF(x1, y1), new PointF(x2, y2), new PointF(x3, y3), new PointF(x4, y4) };
    }

    /// <summary>
    /// The coefficients a..h of X = (a u + b v + c) / (g u + h v + 1), Y = (d u + e v + f) / (g u + h v + 1)
    /// that take each from-point to its to-point.
    /// </summary>
    internal static double[] Solve(PointF[] from, PointF[] to)
    {
        ImageDrawMatrix a = new ImageDrawMatrix(8, 8);
        ImageDrawMatrix b = new ImageDrawMatrix(8, 1);
        for (int i = 0; i < 4; i++)
        {
            double u = from[i].X, v = from[i].Y, x = to[i].X, y = to[i].Y;
            a.SetValue(i, 0, u); a.SetValue(i, 1, v); a.SetValue(i, 2, 1);
            a.SetValue(i, 6, -u * x); a.SetValue(i, 7, -v * x);
            b.SetValue(i, 0, x);
            a.SetValue(i + 4, 3, u); a.SetValue(i + 4, 4, v); a.SetValue(i + 4, 5, 1);
            a.SetValue(i + 4, 6, -u * y); a.SetValue(i + 4, 7, -v * y);
            b.SetValue(i + 4, 0, y);
        }
        ImageDrawMatrix s = a.Solve(b);
        double[] h = new double[8];
        for (int i = 0; i < 8; i++)
            h[i] = s.GetValue(i, 0);
        return h;
    }

    internal static PointF Map(double[] h, double u, double v)
    {
        double w = h[6] * u + h[7] * v + 1;
        return new PointF((float)((h[0] * u + h[1] * v + h[2]) / w), (float)((h[3] * u + h[4] * v + h[5]) / w));
    }

    /// <summary>
    /// A new bitmap the size of the quadrilateral's bounds holding the mapped image; pixels
    /// outside the quadrilateral stay transparent. Bilinear sampling when highQuality, else the
    /// nearest pixel.
    /// </summary>
    internal Bitmap Apply(Bitmap bitmap, bool highQuality)
    {
        float minX = quad[0].X, minY = quad[0].Y, maxX = quad[0].X, maxY = quad[0].Y;
        foreach (PointF p in quad)
        {
            minX = Math.Min(minX, p.X); minY = Math.Min(minY, p.Y);
            maxX = Math.Max(maxX, p.X); maxY = Math.Max(maxY, p.Y);
        }
        int width = Math.Max(1, (int)Math.Ceiling(maxX - minX));
        int height = Math.Max(1, (int)Math.Ceiling(maxY - minY));
        int sw = bitmap.Width, sh = bitmap.Height;

        PointF[] dest = new PointF[4];
        for (int i = 0; i < 4; i++)
            dest[i] = new PointF(quad[i].X - minX, quad[i].Y - minY);
        PointF[] source = { new PointF(0, 0), new PointF(sw, 0), new PointF(sw, sh), new PointF(0, sh) };
        // The mapping is solved from the output back to the source, so each output pixel is
        // sampled once. A quadrilateral without area (all corners in one line) gets no image.
        double[] h;
        try
        {
            h = Solve(dest, source);
        }
        catch (InvalidOperationException)
        {
            return new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        }

        int[] src = PixelHelper.GetPixels(bitmap);
        int[] dst = new int[width * height];
        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                PointF s = Map(h, x + 0.5, y + 0.5);
                float sx = s.X - 0.5f, sy = s.Y - 0.5f;
                if (sx < -0.5f || sy < -0.5f || sx > sw - 0.5f || sy > sh - 0.5f)
                    continue;
                dst[y * width + x] = highQuality ? Bilinear(src, sw, sh, sx, sy) : src[Clamp((int)Math.Round(sy), sh) * sw + Clamp((int)Math.Round(sx), sw)];
            }
        }
        Bitmap result = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        PixelHelper.SetPixels(result, dst);
        return result;
    }

    static int Clamp(int v, int size)
    {
        return v < 0 ? 0 : (v >= size ? size - 1 : v);
    }

    static int Bilinear(int[] src, int sw, int sh, float sx, float sy)
    {
        int x0 = (int)Math.Floor(sx), y0 = (int)Math.Floor(sy);
        float fx = sx - x0, fy = sy - y0;
        int p00 = src[Clamp(y0, sh) * sw + Clamp(x0, sw)], p10 = src[Clamp(y0, sh) * sw + Clamp(x0 + 1, sw)];
        int p01 = src[Clamp(y0 + 1, sh) * sw + Clamp(x0, sw)], p11 = src[Clamp(y0 + 1, sh) * sw + Clamp(x0 + 1, sw)];
        int result = 0;
        for (int shift = 0; shift < 32; shift += 8)
        {
            float top = ((p00 >> shift) & 0xFF) * (1 - fx) + ((p10 >> shift) & 0xFF) * fx;
            float bottom = ((p01 >> shift) & 0xFF) * (1 - fx) + ((p11 >> shift) & 0xFF) * fx;
            result |= ((int)(top * (1 - fy) + bottom * fy + 0.5f) & 0xFF) << shift;
        }
        return result;
    }
}

/// <summary>
/// Maps points of a rectangle (the text bounds) onto a quadrilateral (the WordArt warp points:
/// top-left, top-right, bottom-left, bottom-right, the order of GraphicsPath.Warp) with the same
/// perspective mapping.
/// </summary>
internal sealed class WarpMapper
{
    readonly double[] h;

    internal WarpMapper(PointF[] quad, RectangleF bounds)
    {
        PointF[] rect = { new PointF(bounds.Left, bounds.Top), new PointF(bounds.Right, bounds.Top), new PointF(bounds.Left, bounds.Bottom), new PointF(bounds.Right, bounds.Bottom) };
        h = QuadTransform.Solve(rect, quad);
    }

    internal void Transform(ref PointF[] points, int count)
    {
        for (int i = 0; i < count; i++)
            points[i] = QuadTransform.Map(h, points[i].X, points[i].Y);
    }
}
