/*
 * Embosses an image by treating each pixel's luminance as a height map and shading it by how
 * directly its surface normal faces a light. The light's direction is set by azimuth and altitude
 * angles in radians. The output uses the source alpha with a grey shade, or, with keepColor, the
 * source colour scaled by that shade. ImageFilter.ApplyTo supplies the full pixel array and the
 * image size.
 */
using System.Drawing;

internal sealed class EmbossFilter : ImageFilter {
    private bool keepColor = false;
    /// <summary>
    /// The defaults are 135 degrees of azimuth and 30 degrees of altitude, expressed in radians.
    /// </summary>
    private float azimuth = 2.356194490192345F;
    private float altitude = 0.5235987755982988F;
    /// <summary>
    /// Stored as three times the public depth; GetDepth and SetDepth convert, so the default depth
    /// reads as 1.
    /// </summary>
    private float scaledDepth = 3.0F;
    public EmbossFilter() {
    }
    public float GetAzimuth() {
        return azimuth;
    }
    public void SetAzimuth(float value) {
        azimuth = value;
    }
    public float GetAltitude() {
        return altitude;
    }
    public void SetAltitude(float value) {
        altitude = value;
    }
    public bool GetKeepColor() {
        return keepColor;
    }
    public void SetKeepColor(bool value) {
        keepColor = value;
    }
    public float GetDepth() {
        return scaledDepth / 3.0F;
    }
    public void SetDepth(float value) {
        scaledDepth = 3.0F * value;
    }
    protected override int[] ProcessPixels(int width, int height, int[] pixels, Rectangle bounds) {
        int[] luminance;
        int shade, top, middle, bottom;
        int index = 0;
        int pixel, i, row, column, gradientX, gradientY;
        int[] result = new int[width * height];
        int stride = width;
        int normalZ, rowStart, alpha, red, green, blue, lightZ, flatShade;
        int rows = height;
        // Sized width*height but filled over pixels.Length, so the pixel array must have exactly
        // width*height entries.
        luminance = new int[stride * rows];
        for (i = 0; i < pixels.Length; i++) {
            luminance[i] = LuminanceConverter.GetLuminance(pixels[i]);
        }
        // The light vector components are scaled to about 0..255 so that shades land in byte
        // range. With the default angles, lightZ is (int)(0.5*255.9) = 127.
        int lightX = (int)(System.Math.Cos(azimuth) * System.Math.Cos(altitude) * 255.9F);
        int lightY = (int)(System.Math.Sin(azimuth) * System.Math.Cos(altitude) * 255.9F);
        lightZ = (int)(System.Math.Sin(altitude) * 255.9F);
        // A larger depth makes the normal's Z smaller, so gradients dominate and the relief looks
        // deeper. The default scaledDepth of 3 gives 510.
        normalZ = (int)(1530.0F / scaledDepth);
        int normalZSquared = normalZ * normalZ;
        int normalDotLight = normalZ * lightZ;
        flatShade = lightZ;
        rowStart = 0;
        row = 0;
        while (row < height) {
            top = rowStart;
            middle = top + stride;
            bottom = middle + stride;
            column = 0;
            while (column < width) {
                // The neighbourhood read spans rows row to row+2 and columns column-1 to column+1.
                // These bounds keep every index inside the luminance array, and every other pixel
                // gets the flat shade.
                if (row != 0 && row < height - 2 && column != 0 && column < width - 2) {
                    // The horizontal gradient is the left column sum minus the right column sum;
                    // the vertical gradient is the bottom row sum minus the top row sum.
                    gradientX = luminance[top - 1] + luminance[middle - 1] + luminance[bottom - 1] - luminance[top + 1] - luminance[middle + 1] - luminance[bottom + 1];
                    gradientY = luminance[bottom - 1] + luminance[bottom] + luminance[bottom + 1] - luminance[top - 1] - luminance[top] - luminance[top + 1];
                    // A flat patch gets lightZ, the same value the general formula would give:
                    // normalZ*lightZ divided by normalZ.
                    if (gradientX == 0 && gradientY == 0) {
                        shade = flatShade;
                    } else {
                        int dot;
                        // A surface facing away from the light gives a negative dot product and is
                        // clamped to black.
                        if ((dot = gradientX * lightX + gradientY * lightY + normalDotLight) < 0) {
                            shade = 0;
                        } else {
                            // Dividing by the normal's length turns the dot product into a cosine
                            // scaled by about 255.
                            shade = (int)(dot / System.Math.Sqrt(gradientX * gradientX + gradientY * gradientY + normalZSquared));
                        }
                    }
                } else {
                    shade = flatShade;
                }
                if (keepColor) {
                    pixel = pixels[index];
                    alpha = pixel & unchecked((int)0xFF000000);
                    red = pixel >> 16 & 255;
                    green = pixel >> 8 & 255;
                    blue = pixel & 255;
                    // Each channel is multiplied by shade/256; for example, a shade of 127 turns
                    // 200 into 99.
                    red = red * shade >> 8;
                    green = green * shade >> 8;
                    blue = blue * shade >> 8;
                    result[index++] = alpha | red << 16 | green << 8 | blue;
                } else {
                    pixel = pixels[index];
                    alpha = pixel & unchecked((int)0xFF000000);
                    result[index++] = alpha | shade << 16 | shade << 8 | shade;
                }
                column++;
                top++;
                middle++;
                bottom++;
            }
            row++;
            rowStart += stride;
        }
        return result;
    }
}
