/*
 * Builds placeholder bitmaps: a transparent image with the ASCII text of Marker.BracketedLabel
 * drawn centred in a random opaque colour. It uses a typeface loaded from an embedded payload by
 * the static constructor, the first time the class is used. One shared Random serves both the
 * colour and NextRandomInt.
 */
using System;
using SkiaSharp;

internal static class PlaceholderImage
{
    private readonly static SKTypeface _typeface;

    static PlaceholderImage()
    {
        _globalRand = new Random();

        var iFontStream = new System.IO.MemoryStream(CompressedPayload2.GetPayload());
        _typeface = SKTypeface.FromStream(iFontStream);
    }


    /// <summary>
    /// The upper bound is exclusive, and a lower bound above it makes Random throw.
    /// </summary>
    internal static int NextRandomInt(int ownerAxis, int availableSpace)
    {
        return PlaceholderImage._globalRand.Next(ownerAxis, availableSpace);
    }

    internal static SKColor RandomOpaqueColor()
    {
        // Next excludes 255, so each channel falls in 0 to 254.
        var rndRed = (byte)PlaceholderImage._globalRand.Next(0, 255);
        var rndGreen = (byte)PlaceholderImage._globalRand.Next(0, 255);
        var rndBlue = (byte)PlaceholderImage._globalRand.Next(0, 255);

        return new SKColor(rndRed, rndGreen, rndBlue, 255);
    }


    internal static SKBitmap CreatePlaceholderBitmap(int width, int height, bool isAntialias)
    {
        //we create a bitmap
        var bitmap = new SKBitmap(width, height, false);

        //we create a canvas to draw into the bitmap
        using (var canvas = new SKCanvas(bitmap))
        //create a Paint object to be set draw
        using (var paint = new SKPaint())
        {
            //Clear canvas
            canvas.Clear(SKColors.Transparent);

            paint.Style = SKPaintStyle.Fill;
            paint.Color = PlaceholderImage.RandomOpaqueColor();

            paint.Typeface = _typeface;
            paint.FakeBoldText = true;

            paint.TextSize = Math.Min(width, height) * 0.2F; //set font size to 20% of the bitmap's width/height (whatever is smallest) 
            paint.IsAntialias = isAntialias;

            var sampleText = System.Text.Encoding.ASCII.GetString(Marker.BracketedLabel);
            
            //measure the text
            var val1 = paint.MeasureText(sampleText);
            // X subtracts the measured width to centre the text; Y adds half the text size to the
            // middle line because DrawText places the baseline at that point.
            canvas.DrawText(sampleText, (width - val1) / 2, (height / 2f) + (paint.TextSize / 2), paint);
        }

        return bitmap;
    }

    private static Random _globalRand;


}
