/*
 * Loads images into GDI+ bitmaps from several kinds of source and offers small drawing, format and
 * pixel helpers around them. LoadImage tries the sources in a fixed order: a local file, a share
 * read through ReadFileImpersonated, an app-relative path mapped by the current HTTP request, a
 * URL fetched through DownloadBytes and ReadStreamToEnd, and finally the path text decoded as
 * Base64. Every source converts EMF and WMF metafiles to raster bitmaps and either passes a
 * desired width to ImageEffects.GetFrameAsBitmap or clones the image. The file helpers read three
 * application settings and impersonate that account only when both the user name and the password
 * are set. The other methods are independent helpers for placeholders, checkerboards, borders,
 * encoders, palettes, 1-bit conversion and DPI scaling.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using System.Net;
using System.IO;
using System.Security.Principal;
using System.Web;
using System.Configuration;
using Neodynamic.WebControls.ImageDraw;

//this class has helper methods used for drawing functionalities
internal sealed class ImageLoader
{
    /// <summary>
    /// Win32 logon used by the impersonated file helpers; SetLastError lets
    /// Marshal.GetLastWin32Error report why a logon failed.
    /// </summary>
    [DllImport("advapi32.dll", SetLastError = true)]
    private static extern bool LogonUser(String lpszUsername,
        String lpszDomain,String lpszPassword,int dwLogonType,int dwLogonProvider,
        out IntPtr phToken);


    /// <summary>
    /// Releases the logon token once impersonation has been undone.
    /// </summary>
    [DllImport("kernel32.dll", CharSet=CharSet.Auto)]
    private static extern bool CloseHandle(IntPtr handle);

    //loads a image (BMP,GIF,PNG,JPG,etc)
    //overload method
    public static Bitmap LoadBitmap(string path, int desiredWidth)
    {
        // Always asks for the copied form, so callers of this overload get a bitmap made by
        // ImageEffects.CopyToArgb32 and never the one decoded from the source.
        return LoadImage(path, desiredWidth, true); 
    }

    /// <summary>
    /// Returns null for a null or empty path, for an existing local file that fails to decode, and
    /// when every fallback fails; with copyToNewBitmap the decoded image is replaced by a copy and
    /// disposed, so the caller owns only what is returned.
    /// </summary>
    public static Bitmap LoadImage(string path, int desiredWidth, bool copyToNewBitmap)
    {
        Bitmap image = null;

        // Empty or null input skips all loading and falls through to the final null return.
        if (path != null && path.Length > 0)
        {
            // newpath is changed by the prefix strip and by MapPath, while the Base64 attempt
            // further down still uses the untouched path argument.
            string newpath = path;

            //get rid of the prefix
            if (newpath.StartsWith(ResourceStrings.GetString(-684606748)))
            { 
                // Drops the first eight characters, the length of the matched prefix, so the
                // remainder can be checked as a file path.
                newpath = newpath.Substring(8);
            }


            // An existing local file is the only source tried on this branch; if decoding it
            // throws, the catch leaves image null and none of the URL or Base64 fallbacks below
            // are attempted.
            if (System.IO.File.Exists(newpath))
            {
                try
                {
                    // A desiredWidth of -1 or less means no width is requested, and the image is
                    // cloned whole instead of going through GetFrameAsBitmap.
                    if (desiredWidth > -1)
                    {
                        using (Image srcImg = Image.FromFile(newpath))
                        {
                            // A metafile decodes as a Metafile and not a Bitmap, so the cast in
                            // the else branch would throw; metafiles are rasterized into a new
                            // Bitmap first.
                            if (srcImg.RawFormat.Equals(ImageFormat.Emf) || srcImg.RawFormat.Equals(ImageFormat.Wmf))
                            {
                                using (Bitmap tmpBmp = new Bitmap(srcImg))
                                {
                                    //We need to set resolution otherwise drawn objects may not accurate
                                    tmpBmp.SetResolution(srcImg.HorizontalResolution, srcImg.VerticalResolution);
                                    // The using block disposes tmpBmp as soon as this returns, so
                                    // the bitmap GetFrameAsBitmap gives back has to be separate
                                    // from tmpBmp.
                                    image = ImageEffects.GetFrameAsBitmap(tmpBmp, desiredWidth);
                                }
                            }
                            else
                                image = ImageEffects.GetFrameAsBitmap((Bitmap)srcImg, desiredWidth);
                        }
                    }
                    else
                    {
                        // Image.FromFile keeps the file open until the image is disposed, so the
                        // result is a clone or a new bitmap and the using block releases the file.
                        using (Image srcImg = Image.FromFile(newpath))
                        {
                            if (srcImg.RawFormat.Equals(ImageFormat.Emf) || srcImg.RawFormat.Equals(ImageFormat.Wmf))
                            {
                                image = new Bitmap(srcImg);
                                //We need to set resolution otherwise drawn objects may not accurate
                                image.SetResolution(srcImg.HorizontalResolution, srcImg.VerticalResolution);
                            }
                            else
                                image = srcImg.Clone() as Bitmap;
                        }
                    }
                }
                catch
                {
                    // Any failure while decoding, such as a corrupt file or a cast error, yields
                    // null instead of an exception.
                    image = null;
                }
            }
            else
            {
                // Unlike the other sources, this call is not inside a try, so a logon failure, a
                // read error or a decode error from LoadFromSharedFile propagates out of
                // LoadImage.
                if (newpath.StartsWith(ResourceStrings.GetString(-684606733)))
                {
                    image = LoadFromSharedFile(newpath, desiredWidth);
                }
                else
                {
                    //Try to see if this is an App-relative path and call MapPath
                    //to return the physical path.
                    try
                    {
                        // MapPath throws when there is no current request, because
                        // HttpContext.Current is then null, or when the path is not a valid
                        // virtual path; the outer catch turns both cases into a null image.
                        newpath = HttpContext.Current.Server.MapPath(newpath);

                        if (System.IO.File.Exists(newpath))
                        {
                            try
                            {
                                if (desiredWidth > -1)
                                {
                                    using (Image srcImg = Image.FromFile(newpath))
                                    {
                                        if (srcImg.RawFormat.Equals(ImageFormat.Emf) || srcImg.RawFormat.Equals(ImageFormat.Wmf))
                                        {
                                            using (Bitmap tmpBmp = new Bitmap(srcImg))
                                            {
                                                //We need to set resolution otherwise drawn objects may not accurate
                                                tmpBmp.SetResolution(srcImg.HorizontalResolution, srcImg.VerticalResolution);
                                                image = ImageEffects.GetFrameAsBitmap(tmpBmp, desiredWidth);
                                            }
                                        }
                                        else
                                            image = ImageEffects.GetFrameAsBitmap((Bitmap)srcImg, desiredWidth);
                                    }
                                }
                                else
                                {
                                    using (Image srcImg = Image.FromFile(newpath))
                                    {
                                        if (srcImg.RawFormat.Equals(ImageFormat.Emf) || srcImg.RawFormat.Equals(ImageFormat.Wmf))
                                        {
                                            image = new Bitmap(srcImg);
                                            //We need to set resolution otherwise drawn objects may not accurate
                                            image.SetResolution(srcImg.HorizontalResolution, srcImg.VerticalResolution);
                                        }
                                        else
                                            image = srcImg.Clone() as Bitmap;
                                    }
                                }
                            }
                            catch
                            {
                                // A mapped file that exists but cannot be decoded gives null, and
                                // the URL attempt below then runs on the mapped physical path.
                                image = null;
                            }
                        }
                        else
                        {
                            image = null;
                        }
                        
                    }
                    catch
                    {
                        image = null;
                    }
                }

                //try to load image from URL
                if (image == null)
                {
                    try
                    {
                        // Uses newpath as the branches above left it, so this receives either the
                        // stripped input or its MapPath result; any error becomes null.
                        image = LoadFromUrl(newpath, desiredWidth);
                    }
                    catch { image = null; }
                }


                //try to see if this is a Base64 string. 
                if (image == null)
                {
                    try
                    {
                        //let's process it as a base64 string
                        byte[] imageBits = Convert.FromBase64String(path);

                        MemoryStream msImage = new MemoryStream(imageBits);

                        //reset back to zero
                        msImage.Position = 0;

                        if (desiredWidth > -1)
                        {
                            using (Image srcImg = Image.FromStream(msImage))
                            {
                                if (srcImg.RawFormat.Equals(ImageFormat.Emf) || srcImg.RawFormat.Equals(ImageFormat.Wmf))
                                {
                                    using (Bitmap tmpBmp = new Bitmap(srcImg))
                                    {                                    
                                        //We need to set resolution otherwise drawn objects may not accurate
                                        tmpBmp.SetResolution(srcImg.HorizontalResolution, srcImg.VerticalResolution);
                                        image = ImageEffects.GetFrameAsBitmap(tmpBmp, desiredWidth);
                                    }
                                }
                                else
                                    image = ImageEffects.GetFrameAsBitmap((Bitmap)srcImg, desiredWidth);
                            }
                        }
                        else
                        {
                            using (Image srcImg = Image.FromStream(msImage))
                            {
                                if (srcImg.RawFormat.Equals(ImageFormat.Emf) || srcImg.RawFormat.Equals(ImageFormat.Wmf))
                                {
                                    image = new Bitmap(srcImg);
                                    //We need to set resolution otherwise drawn objects may not accurate
                                    image.SetResolution(srcImg.HorizontalResolution, srcImg.VerticalResolution);
                                }
                                else
                                    image = srcImg.Clone() as Bitmap;
                            }
                        }
                        
                    }
                    catch
                    {
                    }
                }
            }
        }

        // The copy step runs whatever source succeeded, so every path out of LoadImage goes
        // through the same ownership rule.
        if (image != null)
        {
            if (copyToNewBitmap)
            {
                // The copy is taken before the loaded bitmap is disposed; reversing those two
                // steps would copy a disposed image.
                Bitmap img = ImageEffects.CopyToArgb32(image);

                image.Dispose();

                return img;
            }
            else
                return image;

        }
        else
            return null;
    }

    //loads the image from URL
    public static System.Drawing.Bitmap LoadFromUrl(string url, int desiredWidth)
    {
        // DownloadBytes returns null on any network error, so this method returns null without
        // throwing in that case, though a decode error in FromStream still throws.
        byte[] imgBytes = DownloadBytes(url);

        if (imgBytes != null)
        {
            System.IO.MemoryStream msImage = new System.IO.MemoryStream(imgBytes);

            msImage.Position = 0;

            System.Drawing.Bitmap image = null;

            // Same width and metafile handling as the file branches in LoadImage, but reading from
            // the downloaded bytes held in memory.
            if (desiredWidth > -1)
            {

                using (System.Drawing.Image srcImg = System.Drawing.Image.FromStream(msImage))
                {
                    if (srcImg.RawFormat.Equals(ImageFormat.Emf) || srcImg.RawFormat.Equals(ImageFormat.Wmf))
                    {
                        using (Bitmap tmpBmp = new Bitmap(srcImg))
                        {
                            //We need to set resolution otherwise drawn objects may not accurate
                            tmpBmp.SetResolution(srcImg.HorizontalResolution, srcImg.VerticalResolution);
                            image = ImageEffects.GetFrameAsBitmap(tmpBmp, desiredWidth);
                        }
                    }
                    else
                        image = ImageEffects.GetFrameAsBitmap((Bitmap)srcImg, desiredWidth);
                }
            }
            else
            {
                using (System.Drawing.Image srcImg = System.Drawing.Image.FromStream(msImage))
                {
                    if (srcImg.RawFormat.Equals(ImageFormat.Emf) || srcImg.RawFormat.Equals(ImageFormat.Wmf))
                    {
                        image = new Bitmap(srcImg);
                        //We need to set resolution otherwise drawn objects may not accurate
                        image.SetResolution(srcImg.HorizontalResolution, srcImg.VerticalResolution);
                    }
                    else
                        image = srcImg.Clone() as Bitmap;
                }
            }

            return image;
        }

        return null;
    }

    //loads any image from an url
    public static byte[] DownloadBytes(string url)
    {
        try
        {
            // WebRequest.Create picks the handler from the URL scheme; a scheme that does not
            // produce an HttpWebRequest fails the cast, and the catch below turns that into null.
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);

            using (HttpWebResponse response = (HttpWebResponse)req.GetResponse())
            {
                // An average of 0 makes ReadStreamToEnd start with its default 32768-byte buffer;
                // the response is disposed by the using block after the bytes are read.
                return ReadStreamToEnd(response.GetResponseStream(), 0);
            }

        }
        catch { } 


        // Reached for every failure: a bad URL, a network error, an HTTP error status that
        // GetResponse raises, or a read error.
        return null;
    }  

    /// <summary>
    /// Reads until Read returns 0 and gives back an array trimmed to exactly the bytes read; an
    /// empty stream gives an empty array.
    /// </summary>
    public static byte[] ReadStreamToEnd(Stream stream, int average)
    {
        // Zero or negative hints fall back to a 32768-byte starting buffer.
        if (average < 1)
            average = 32768;

        int initial;

        int total;

        byte[] result;

        result = new byte[average];
        total = 0;
        int count;

        // Read may return fewer bytes than asked for, so each pass only fills the space that is
        // still free in the buffer.
        while ((count = stream.Read(result, total, result.Length - total)) > 0)
        {
            total += count;
            if (total != result.Length)
                continue;
            // When the buffer is full, one probe byte tells a stream that has ended apart from one
            // that has more data, without growing the buffer needlessly.
            initial = stream.ReadByte();
            if (initial == -1)
            {
                // An exact fit is returned as is, because total equals result.Length and no
                // trimming is needed.
                return result;
            }

            // Doubles the capacity and stores the probe byte, so it is not lost; for example,
            // average 4 and a 6-byte stream give 4 bytes read, probe byte 5, an 8-byte buffer
            // holding 5, then a read of 1 making total 6, and then a read of 0.
            byte[] tmpResult = new byte[result.Length * 2];

            Array.Copy(result, tmpResult, result.Length);
            tmpResult[total] = (byte)initial;
            result = tmpResult;
            total++;
        }

        // Trims the spare capacity; in the example above this copies 6 of the 8 buffered bytes.
        byte[] myResult = new byte[total];

        Array.Copy(result, myResult, total);
        return myResult;
    }
    //creates a Bitmap with the size specified
    public static Bitmap CreateBlankBitmap(int width, int height)
    {
        // Creates a bitmap of the requested size, fills it white and draws the placeholder picture
        // over it.
        Bitmap outputBitmap = new Bitmap(width, height);
        Graphics outputGrx = Graphics.FromImage(outputBitmap);
        outputGrx.Clear(Color.White);
        // Passes one less than the size because DrawRectangle covers width plus one pixels, so
        // DrawIcon's outer border stays inside the bitmap.
        DrawIcon(outputGrx, width - 1, height - 1);
        outputGrx.Dispose();
        return outputBitmap;
    }

    //loads any image from a shared file
    public static Bitmap LoadFromSharedFile(string path, int desiredWidth)
    {
        // Errors from the logon or from the read propagate, because this method has no try of its
        // own.
        byte[] imgBytes = ReadFileImpersonated(path);

        if (imgBytes != null)
        {

            System.IO.MemoryStream msImage = new System.IO.MemoryStream(imgBytes);

            msImage.Position = 0;

            Bitmap image = null;

            if (desiredWidth > -1)
            {

                using (System.Drawing.Image srcImg = System.Drawing.Image.FromStream(msImage))
                {
                    if (srcImg.RawFormat.Equals(ImageFormat.Emf) || srcImg.RawFormat.Equals(ImageFormat.Wmf))
                    {
                        using (Bitmap tmpBmp = new Bitmap(srcImg))
                        {
                            //We need to set resolution otherwise drawn objects may not accurate
                            tmpBmp.SetResolution(srcImg.HorizontalResolution, srcImg.VerticalResolution);
                            image = ImageEffects.GetFrameAsBitmap(tmpBmp, desiredWidth);
                        }
                    }
                    else
                        image = ImageEffects.GetFrameAsBitmap((Bitmap)srcImg, desiredWidth);
                }
            }
            else
            {
                using (System.Drawing.Image srcImg = System.Drawing.Image.FromStream(msImage))
                {
                    if (srcImg.RawFormat.Equals(ImageFormat.Emf) || srcImg.RawFormat.Equals(ImageFormat.Wmf))
                    {
                        image = new Bitmap(srcImg);
                        //We need to set resolution otherwise drawn objects may not accurate
                        image.SetResolution(srcImg.HorizontalResolution, srcImg.VerticalResolution);
                    }
                    else
                        image = srcImg.Clone() as Bitmap;
                }
            }


            return image;
        }

        return null;
    }

    //Draws a placeholder picture on the destination graphics
    public static void DrawIcon(Graphics graphics, int width, int height)
    {
        // Any GDI+ error, such as a gradient over an empty rectangle, is swallowed, leaving
        // whatever had been drawn up to that point.
        try
        {

            graphics.SmoothingMode = SmoothingMode.AntiAlias;


            // The inset is zero, so rectWidth and rectHeight equal the passed width and height.
            int xyPos = 0;

            int rectWidth = width - xyPos * 2;

            int rectHeight = height - xyPos * 2;

            //if the client area is big enought draw something
            if (rectWidth > 0 )
            {
                Color border = System.Drawing.Color.FromArgb(79, 97, 117);


                Color bg = System.Drawing.Color.FromArgb(233, 238, 243);

                Color sun = System.Drawing.Color.FromArgb(112, 130, 157);


                Color intg1 = System.Drawing.Color.FromArgb(191, 228, 255);
                Color intg2 = System.Drawing.Color.FromArgb(147, 195, 238);


                Pen pen = new Pen(border, 1.0f);
                SolidBrush myBrush = new SolidBrush(bg);



                //draw the background
                Rectangle recClient = new Rectangle(xyPos, xyPos, rectWidth, rectHeight);

                graphics.FillRectangle(myBrush, recClient);

                //draw a sun
                pen.Color = sun;


                // Integer percentages: with width 99 this gives 99*5/100 = 4, so the inner panel
                // is (4, 4, 91, 91) when the height is also 99.
                int sunRadio = rectWidth * 5 / 100;

                // Widths below 20 give 0 here; forcing 1 keeps at least a one-pixel frame around
                // the inner panel.
                if (sunRadio == 0)
                    sunRadio = 1;


                Rectangle interRec = new Rectangle(xyPos + sunRadio, xyPos + sunRadio, rectWidth - sunRadio * 2, rectHeight - sunRadio * 2);

                // A LinearGradientBrush over a rectangle with zero width or height throws, which
                // happens for very small sizes such as width 2; the catch then ends the drawing
                // after the background.
                Brush gradientBrush = new LinearGradientBrush(interRec, intg1, intg2, 90.0f);

                graphics.FillRectangle(gradientBrush, interRec);

                graphics.DrawRectangle(pen, interRec);


                // The sun's diameter is 15 percent of the width, for example 99*15/100 = 14.
                sunRadio = rectWidth * 15 / 100;

                if (sunRadio == 0)
                    sunRadio = 1;

                // Places the sun at 70 percent across and 10 percent down the inner panel; for a
                // 91-pixel panel at offset 4 that is (4+63, 4+9) = (67, 13), with size 14 by 14.
                Rectangle sunRec = new Rectangle(interRec.Left + interRec.Width * 70 / 100, interRec.Top + interRec.Height * 10 / 100,
                    sunRadio, sunRadio);

                gradientBrush = new LinearGradientBrush(sunRec, System.Drawing.Color.FromArgb(251, 146, 94), System.Drawing.Color.Yellow, 315.0f);


                graphics.FillEllipse(gradientBrush, sunRec);


                pen.Color = System.Drawing.Color.FromArgb(251, 146, 94);
                graphics.DrawEllipse(pen, sunRec);


                //draw a mountain
                GraphicsPath gp = new GraphicsPath();
                

                // Points of the rear hill: the curve starts on the bottom edge 30 percent across,
                // peaks 70 percent across at 40 percent height, and meets the right edge at 80
                // percent height.
                PointF p1 = new PointF(interRec.Left + interRec.Width * 0.3f, interRec.Bottom);
                PointF p2 = new PointF(interRec.Left + interRec.Width * 0.7f, interRec.Top + interRec.Height * 0.4f);
                PointF p3 = new PointF(interRec.Right, interRec.Top + interRec.Height * 0.8f);

                gp.AddCurve(new PointF[] { p1, p2, p3 });


                PointF p4 = new PointF(interRec.Right, interRec.Bottom);

                // The line down to the bottom-right corner, together with CloseFigure, turns the
                // open curve into a closed area that can be filled.
                gp.AddLine(p3, p4);

                gp.CloseFigure();
                


                // The gradient is sized to the path's bounds, so its colors span exactly the hill
                // shape.
                gradientBrush = new LinearGradientBrush(gp.GetBounds(), System.Drawing.Color.FromArgb(126, 158, 208), System.Drawing.Color.FromArgb(207, 226, 248), 270.0f);


                graphics.FillPath(gradientBrush, gp);

                pen.Color = sun;

                graphics.DrawPath(pen, gp);


                //clean up
                gp.Reset();


                // The front hill rises from the bottom-left corner to 80 percent height, peaks at
                // 40 percent across and 30 percent height, and ends on the bottom edge 80 percent
                // across.
                p1 = new PointF(interRec.Left, interRec.Top + interRec.Height * 0.8f);

                gp.AddLine(interRec.Left, interRec.Bottom, p1.X, p1.Y);

                p2 = new PointF(interRec.Left + interRec.Width * 0.4f, interRec.Top + interRec.Height * 0.3f);
                
                p3 = new PointF(interRec.Right - interRec.Width * 0.2f,  interRec.Bottom);

                gp.AddCurve(new PointF[] { p1, p2, p3 });

                gp.CloseFigure();

                
                gradientBrush = new LinearGradientBrush(gp.GetBounds(), System.Drawing.Color.FromArgb(126, 158, 208), System.Drawing.Color.White, 180.0f);


                graphics.FillPath(gradientBrush, gp);


                // The pen still carries the sun outline color set before the rear hill was drawn.
                graphics.DrawPath(pen, gp);


                //clean up
                gp.Reset();


                // The last shape and the final frame use the full client rectangle rather than the
                // inset panel.
                interRec = recClient;

                // Seven points forming a zigzag that starts and ends on the top edge; AddLines
                // leaves it open, and FillPath closes it implicitly for filling.
                p1 = new PointF(recClient.Left + recClient.Width * 0.4f, recClient.Top);

                p2 = new PointF(recClient.Left + recClient.Width * 0.3f, recClient.Top + recClient.Height * 0.2f);

                p3 = new PointF(recClient.Left + recClient.Width * 0.4f, p2.Y);

                p4 = new PointF(recClient.Left + recClient.Width * 0.1f, p2.Y + recClient.Height * 0.4f);

                PointF p5 = new PointF(recClient.Left + recClient.Width * 0.22f, recClient.Top + recClient.Height * 0.25f) ;

                PointF p6 = new PointF(recClient.Left + recClient.Width * 0.12f, p5.Y);

                PointF p7 = new PointF(p6.X + recClient.Width * 0.07f, recClient.Top);

                gp.AddLines(new PointF[] { p1, p2, p3, p4, p5, p6, p7 });


                

                gradientBrush = new LinearGradientBrush(gp.GetBounds(), System.Drawing.Color.FromArgb(251, 146, 94), System.Drawing.Color.Yellow, 90.0f);

                
                graphics.FillPath(gradientBrush, gp);


                pen.Color = System.Drawing.Color.Orange;

                
                graphics.DrawPath(pen, gp);



                gp.Dispose();

                // A new pen in the border color is needed because the previous pen's color was
                // changed to orange.
                pen = new Pen(border, 1.0f);

                // The outer frame is drawn last so that it sits on top of the shapes reaching the
                // edge.
                graphics.DrawRectangle(pen, interRec);

                pen.Dispose();


                gradientBrush.Dispose();

            }
        }
        catch
        {
        }
    }



    //helper drawing function to draw a checkerboard background
    public static void DrawCheckerboard(Graphics graphics, int vBlockHeight, int width, int height,
        System.Drawing.Color regularColor, System.Drawing.Color whiteBackgroundCheckerColor)
    {
        // The counts are taken along the width and the height, despite the names, and the +1
        // covers a partial block at the far edge; for example a block size of 10 and width 25 give
        // 3 blocks that reach to 30, with the last one clipped; a block size of zero throws
        // DivideByZeroException.
        int rowCount = (width / vBlockHeight) + 1;

        int ColumnCount = (height / vBlockHeight) + 1;

        SolidBrush backBrush = null;

        Rectangle rec = Rectangle.Empty;

        System.Drawing.Color check = regularColor;


        // Even rows start with regularColor and odd rows with the other color, so neighboring rows
        // are offset by one block.
        for (int y = 0; y < ColumnCount; y++)
        {
            rec = new Rectangle(0, y * vBlockHeight, vBlockHeight, vBlockHeight);
            check = regularColor;
            if (y % 2 != 0)
                check = whiteBackgroundCheckerColor;
            for (int x = 0; x < rowCount; x++)
            {
                rec.X = x * vBlockHeight;
                backBrush = new SolidBrush(check);
                graphics.FillRectangle(backBrush, rec);
                // Alternates the color block by block along each row.
                check = (check == regularColor) ? whiteBackgroundCheckerColor : regularColor;
            }
        }

        backBrush.Dispose();

    }

    //draws a dotted orange-red border rectangle
    public static void DrawDottedBorder(Bitmap outBitmap)
    {
        // Draws directly on the caller's bitmap and returns nothing.
        Graphics myGraphics = Graphics.FromImage(outBitmap);

        Pen pen = new Pen(Color.OrangeRed, 2);

        pen.DashStyle = DashStyle.Dot;

        // The 2-pixel pen is centered on a rectangle inset by 1, so the stroke covers pixels 0 to
        // 2 from each edge and stays inside the bitmap.
        myGraphics.DrawRectangle(pen, 1, 1, outBitmap.Width - 2, outBitmap.Height - 2);

        pen.Dispose();

        myGraphics.Dispose();
    }

    //draws a solid rectangle
    public static Bitmap CreateTwoColorBitmap(System.Drawing.Color drawColor, System.Drawing.Color borderColor, Size outputSize)
    {
        // The caller owns the returned bitmap; a size of zero or less makes the Bitmap constructor
        // throw.
        Bitmap outBitmap = new Bitmap(outputSize.Width, outputSize.Height); 

        Graphics myGraphics = Graphics.FromImage(outBitmap);

        Rectangle myRectangle = new Rectangle(0, 0, outputSize.Width, outputSize.Height);


        SolidBrush myBrush = new SolidBrush(drawColor);

        myGraphics.FillRectangle(myBrush, myRectangle);

        myBrush.Dispose();


        Pen pen = new Pen(borderColor);

        // Subtracting 1 keeps the one-pixel outline on the last row and column, since
        // DrawRectangle covers width plus one pixels.
        myGraphics.DrawRectangle(pen, 0, 0, myRectangle.Width - 1, myRectangle.Height - 1);

        pen.Dispose();

        myGraphics.Dispose();

        return outBitmap;
    }

    //gets the image format
    public static ImageFormat ToImageFormat(ImageDrawFormat format)
    {
        // Any value other than Bmp, Jpeg or Png maps to Gif.
        ImageFormat resFormat = ImageFormat.Gif;

        switch (format)
        {
            case ImageDrawFormat.Bmp:
                resFormat = ImageFormat.Bmp;
                break;
            case ImageDrawFormat.Jpeg:
                resFormat = ImageFormat.Jpeg;
                break;
            case ImageDrawFormat.Png:
                resFormat = ImageFormat.Png;
                break;
            //by default return gif format
        }

        return resFormat;
    }


    //gets the image pixelformat
    public static PixelFormat ToPixelFormat(ColorDepth colorDepth)
    {
        // Any value other than the three listed maps to 32-bit with alpha, while Format32bpp maps
        // to the 32-bit format without alpha.
        PixelFormat pixelFormat = PixelFormat.Format32bppArgb;

        switch (colorDepth)
        {
            case ColorDepth.Format16bpp:
                pixelFormat = PixelFormat.Format16bppRgb555;
                break;
            case ColorDepth.Format24bpp:
                pixelFormat = PixelFormat.Format24bppRgb;
                break;
            case ColorDepth.Format32bpp:
                pixelFormat = PixelFormat.Format32bppRgb;
                break;
            //by default return 32bpp ARGB format
        }

        return pixelFormat;
    }

    //gets IMAGECODECINFO structure based on bitmap mimetype
    public static ImageCodecInfo FindEncoderByMime(string mimeType)
    {
        ImageCodecInfo[] encoders;

        // The comparison below is exact and case-sensitive, and the loop does not stop at a match,
        // so the last matching encoder wins; null means no encoder matched.
        encoders = ImageCodecInfo.GetImageEncoders();

        ImageCodecInfo imginfo = null;

        foreach (ImageCodecInfo encoder in encoders)
        {
            if (encoder.MimeType == mimeType)
            {
                imginfo = encoder;
            }
        }

        return imginfo;

    }

    //gets the given encoder parameters for jpeg for instance
    public static EncoderParameters CreateQualityParams(int imageQulity)
    {
        // The parameterless constructor makes room for exactly one parameter, and that slot is
        // filled below.
        EncoderParameters encoderParamCollection = new EncoderParameters();

        // The int converts to the long overload of EncoderParameter; for JPEG the quality value is
        // read on a 0 to 100 scale.
        encoderParamCollection.Param[0]
            = new EncoderParameter(Encoder.Quality, imageQulity);

        return encoderParamCollection;
    }


    //quantizes a bitmap into an 8 bit indexed palette
    public static Bitmap Quantize8Bit(Bitmap inputBitmap)
    {
        // Relies entirely on OctreeQuantizer; the returned bitmap is a new object, and the input
        // bitmap is left for the caller to dispose.
        OctreeQuantizer quantizer = new OctreeQuantizer(255, 8);
        return quantizer.ConvertToIndexed(inputBitmap);
    }

    //gets a string based on ImageDrawFormat enumaration
    //for instance ImageDrawFormat.Bmp would return image/bmp 
    public static string ToMimeType(ImageDrawFormat outputFormat)
    {
        // Used for every format other than Bmp, Jpeg and Png.
        string resCntType = ResourceStrings.GetString(-684606836); //by default

        switch (outputFormat)
        {
            case ImageDrawFormat.Bmp:
                resCntType = ResourceStrings.GetString(-684606841);
                break;
            case ImageDrawFormat.Jpeg:
                resCntType = ResourceStrings.GetString(-684606830);
                break;
            case ImageDrawFormat.Png:
                resCntType = ResourceStrings.GetString(-684606803);
                break;
        }

        return resCntType;
    }

    //gets a string based on ImageDrawFormat enumaration
    public static string ToExtension(ImageDrawFormat outputFormat)
    {
        // Used for every format other than Bmp, Jpeg and Png.
        string resCntType = ResourceStrings.GetString(-684606792); //by default

        switch (outputFormat)
        {
            case ImageDrawFormat.Bmp:
                resCntType = ResourceStrings.GetString(-684606136);
                break;
            case ImageDrawFormat.Jpeg:
                resCntType = ResourceStrings.GetString(-684606120);
                break;
            case ImageDrawFormat.Png:
                resCntType = ResourceStrings.GetString(-684606103);
                break;
        }

        return resCntType;
    }


    //gets System.Drawing.Imaging.ImageFormat based on a format string
    public static ImageFormat ParseImageFormat(string mimeType)
    {
        // The strings compared here are the ones ToExtension returns for Bmp, Jpeg and Png, so
        // this maps those values back; any other text, including null and ToExtension's default,
        // gives Gif.
        ImageFormat res = ImageFormat.Gif; //by default

        if (mimeType == ResourceStrings.GetString(-684606136))
            res = ImageFormat.Bmp;
        else if (mimeType == ResourceStrings.GetString(-684606120))
            res = ImageFormat.Jpeg;
        else if (mimeType == ResourceStrings.GetString(-684606103))
            res = ImageFormat.Png;

        return res;
    }

    //returns the byte array image of an image
    public static byte[] ToBytes(Image img, ImageFormat imgFormat)
    {
        byte[] imgBytes = null;

        // Null input gives null instead of an empty array.
        if (img != null)
        {
            MemoryStream ms = new MemoryStream();

            img.Save(ms, imgFormat);

            // ToArray copies the written bytes before the stream is closed.
            imgBytes = ms.ToArray();

            ms.Close();
        }

        return imgBytes;
    }


    //copies an 8 bit indexed bitmap setting the last palette entry as transparent color
    public static Bitmap MakeTransparentIndexed(Bitmap inputBitmap, System.Drawing.Color transparentColor)
    {
        ColorPalette pNewPal;
        // The source must be 8-bit indexed, because the pixel loop copies exactly one byte per
        // pixel.
        ColorPalette pSrcPal = inputBitmap.Palette;

        // Define a new 8 indexed bitmap 
        Bitmap output =
          new Bitmap(inputBitmap.Width, inputBitmap.Height,
          PixelFormat.Format8bppIndexed);

        // Copy the source color Palette
        pNewPal = output.Palette;

        int iCount = 0;

        // Every copied entry is forced to full opacity, so only entry 255 ends up transparent;
        // entries past the end of the source palette keep the values the new bitmap started with.
        foreach (System.Drawing.Color entry in pSrcPal.Entries)
        {
            pNewPal.Entries[iCount++] = System.Drawing.Color.FromArgb(255, entry);
        }

        //set last entry in transparency
        pNewPal.Entries[255] = System.Drawing.Color.FromArgb(0, transparentColor);

        // Bitmap.Palette returns a copy, so the edited palette has to be assigned back for the
        // changes to take effect.
        output.Palette = pNewPal;

        unsafe
        {
            // Lock the whole image
            
            BitmapData srcData = inputBitmap.LockBits(
                new Rectangle(0, 0,
                    inputBitmap.Width, inputBitmap.Height),
                    ImageLockMode.ReadOnly, inputBitmap.PixelFormat);

            // Lock the whole image
            int iHeight = inputBitmap.Height;
            // Each row is addressed through its own Stride because rows can be padded past the
            // width in bytes.
            int iWidth = inputBitmap.Width;

            BitmapData dstData = output.LockBits(
                new Rectangle(0, 0,
                output.Width, output.Height),
                ImageLockMode.WriteOnly, output.PixelFormat);

            // Copies the palette indexes unchanged, so any pixel using index 255 becomes
            // transparent in the output.
            for (int y = 0; y < iHeight; y++)
            {
                for (int x = 0; x < iWidth; x++)
                {
                    ((byte*)dstData.Scan0.ToPointer())[dstData.Stride * y + x] =
                      ((byte*)srcData.Scan0.ToPointer())[srcData.Stride * y + x];
                }
            }

            // Both bitmaps have to be unlocked before output is used or returned.
            inputBitmap.UnlockBits(srcData);
            
            output.UnlockBits(dstData);

            return output;
        }
    }

    //scales a value by the given dpi relative to 96 dpi
    public static int DpiToPixels(int value, int dpi)
    {
        // Integer math multiplies first and truncates: 10 at 300 dpi gives 3000/96 = 31.
        return value * dpi / 96;
    }

    //scales a value by the given dpi relative to 96 dpi
    public static float DpiScale(float value, int dpi)
    {
        // Same scaling in floating point: 10 at 300 dpi gives 31.25.
        return value * dpi / 96f;
    }

    //reads a file impersonating the user set in the app settings if any
    public static byte[] ReadFileImpersonated(string path)
    {
        byte[] bytes = null;

        // All three settings are looked up with the keys AppSettingKeys.oy, oz and pa, the same as
        // in WriteFileImpersonated.
        string userName = ConfigurationManager.AppSettings[AppSettingKeys.oy];
        string domain = ConfigurationManager.AppSettings[AppSettingKeys.oz];
        string password = ConfigurationManager.AppSettings[AppSettingKeys.pa];

        // Impersonation is used only when both a user name and a password are set; otherwise the
        // file is read under the current identity.
        if (userName != null && userName.Length > 0 && password != null && password.Length > 0)
        {
            // A blank domain falls back to the machine name, so the user name is looked up as an
            // account on this machine.
            if (domain == null || domain.Trim().Length == 0)
                domain = Environment.MachineName;

            IntPtr token;

            if (LogonUser(userName, domain, password, 8, 0, out token))
            {
                WindowsIdentity identity = new WindowsIdentity(token);
                WindowsImpersonationContext context = identity.Impersonate();
                try
                {
                    // Impersonation covers only this read; the finally block restores the previous
                    // identity and frees the token even when the read throws.
                    bytes = File.ReadAllBytes(path);
                }
                finally
                {
                    context.Undo();
                    CloseHandle(token);
                }
            }
            else
            {
                // A failed logon throws with the message resource string followed by the Win32
                // error code.
                throw new Exception(ResourceStrings.GetString(-684606087) + Marshal.GetLastWin32Error().ToString());
            }
        }
        else
        {
            bytes = File.ReadAllBytes(path);
        }

        return bytes;
    }

    //writes a file impersonating the user set in the app settings if any
    public static void WriteFileImpersonated(string path, byte[] bytes)
    {
        string userName = ConfigurationManager.AppSettings[AppSettingKeys.oy];
        string domain = ConfigurationManager.AppSettings[AppSettingKeys.oz];
        string password = ConfigurationManager.AppSettings[AppSettingKeys.pa];

        if (userName != null && userName.Length > 0 && password != null && password.Length > 0)
        {
            if (domain == null || domain.Trim().Length == 0)
                domain = Environment.MachineName;

            IntPtr token;

            // Same logon, fallback and error rules as ReadFileImpersonated, but applied to
            // writing.
            if (LogonUser(userName, domain, password, 8, 0, out token))
            {
                WindowsIdentity identity = new WindowsIdentity(token);
                WindowsImpersonationContext context = identity.Impersonate();
                try
                {
                    File.WriteAllBytes(path, bytes);
                }
                finally
                {
                    context.Undo();
                    CloseHandle(token);
                }
                // Returns here so that the unimpersonated write at the end does not also run.
                return;
            }

            throw new Exception(ResourceStrings.GetString(-684606087) + Marshal.GetLastWin32Error().ToString());
        }

        File.WriteAllBytes(path, bytes);
    }


    //helper function to set bit in BitmapData
    unsafe static void SetIndexedPixelBW(int x, int y, BitmapData target, bool pixel)
    {
        // Writes into 1-bit data where each byte holds eight pixels and the leftmost pixel is the
        // most significant bit.
        byte* base1 = (byte*)target.Scan0.ToPointer();
        // For x = 10 this gives byte 1 of the row and mask 0x80 >> 2 = 0x20; clearing uses 0x20 ^
        // 0xFF = 0xDF.
        int offset = y * target.Stride + (x >> 3);

        byte mask = (byte)(0x80 >> (x & 0x7));

        if (pixel)
            base1[offset] |= mask;
        else
            base1[offset] &= (byte)(mask ^ 0xFF);
    }

    //converts a 32bpp image to 1bpp indexed 
    unsafe public static Bitmap ToBlackAndWhite(Bitmap image)
    {
        Bitmap big32bppImage;

        if (image != null)
        {
            // Any other pixel format is copied to premultiplied 32-bit first, so the loop below
            // can read four bytes per pixel.
            if (image.PixelFormat != PixelFormat.Format32bppPArgb)
            {
                big32bppImage = ImageEffects.CopyToPixelFormat(image, PixelFormat.Format32bppPArgb);
            }
            else
            {
                big32bppImage = image;
            }

            BitmapData data = big32bppImage.LockBits(new Rectangle(0, 0, big32bppImage.Width, big32bppImage.Height),
                ImageLockMode.ReadOnly, big32bppImage.PixelFormat);


            Bitmap result = new Bitmap(big32bppImage.Width, big32bppImage.Height, PixelFormat.Format1bppIndexed);

            // Resolution comes from the original image, so the output keeps its physical size.
            result.SetResolution(image.HorizontalResolution, image.VerticalResolution);

            BitmapData new1bppData = result.LockBits(new Rectangle(0, 0, result.Width, result.Height),
                ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed);

            for (int y = 0; y < big32bppImage.Height; ++y)
            {
                for (int x = 0; x < big32bppImage.Width; ++x)
                {
                    //Have to assume that the image is pargb so each pixel is stored (blue, green, red, alpha) so alpha is at 3
                    byte* pixel = (byte*)(data.Scan0 + y * data.Stride + x * 4);

                    // A pixel is set to white when the sum of blue, green and red is at least 384,
                    // an average of 128; for example (100, 150, 140) sums to 390 and turns white;
                    // a fully transparent pixel has zero channels when premultiplied, so it stays
                    // unset.
                    if (pixel[0] + pixel[1] + pixel[2] >= 3 * 128) //forward light pixels as white
                        SetIndexedPixelBW(x, y, new1bppData, true);
                }
            }


            // Both locks are released before the temporary copy is disposed.
            result.UnlockBits(new1bppData);

            big32bppImage.UnlockBits(data);
            // Only the copy made above is disposed; the caller's bitmap is left alone.
            if (big32bppImage != image)
                big32bppImage.Dispose();

            return result;
        }

        return null;

    }

    //gets the image format from a format string
    public static ImageFormat TryParseImageFormat(string contentType)
    {
        // Unlike ParseImageFormat, null or unknown text returns null instead of falling back to
        // Gif.
        if (contentType == null)
            return null;

        if (contentType == ResourceStrings.GetString(-684606136))
            return ImageFormat.Bmp;
        if (contentType == ResourceStrings.GetString(-684606120))
            return ImageFormat.Jpeg;
        if (contentType == ResourceStrings.GetString(-684606103))
            return ImageFormat.Png;
        // This is the same string ToExtension returns by default, so every ToExtension result maps
        // to a format here.
        if (contentType == ResourceStrings.GetString(-684606792))
            return ImageFormat.Gif;
        if (contentType == ResourceStrings.GetString(-684606189))
            return ImageFormat.MemoryBmp;

        return null;
    }

    //just to return the points as integers after scaling 
    //each value from 96 dpi to the multiplier (the dpi)
    internal static string MultiplyCsvInts(string points, int multiplier)
    {
        string oldValueStr = points;

        // Splits on commas only, and Int32.Parse tolerates spaces around each value.
        string[] repValues = oldValueStr.Split(',');

        int count = repValues.Length;

        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        for (int i = 0; i < count; i++)
        {
            try
            {
                // Integer math per value: "10,20" with multiplier 144 gives "15,30".
                sb.Append(Int32.Parse(repValues[i]) * multiplier / 96);

                // The comma is appended only after a successful parse, so a bad middle item is
                // dropped together with its comma, while a bad last item leaves the preceding
                // comma at the end, as "10,x" gives "15,".
                if (i < count - 1)
                    sb.Append(',');
            }
            catch
            {
            }
        }

        return sb.ToString();
    }



}
