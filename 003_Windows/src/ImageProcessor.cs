/*
 * Decodes images from a local file, a URL or base64 text into BGRA32 writeable bitmaps that are
 * resized, flipped and rotated as requested, and can then reduce those bitmaps to black and white
 * by fixed threshold, Otsu level, ordered matrix or error diffusion. LoadBitmap picks the source,
 * and each source path hands its raw bytes to CreateTransformedBitmap. The pixel routines copy a
 * bitmap into a byte array, address it through GetPixelOffset with an explicit stride, and write
 * the whole array back in one call. A small decoder packs 5-bit alphabet indices into bytes, and a
 * canvas control draws two handles plus a label that turns with the angle between them.
 */
using System;
using System.Text;
using System.IO;
using System.Windows;

/// <summary>
/// Each input character's index in a loaded alphabet is treated as 5 bits, and the bits are packed
/// into bytes least significant first.
/// </summary>
internal sealed class Base32Decoder
{
/// <summary>
/// Read once from the string table when the class initializes; a character's position in this
/// string is its 5-bit value.
/// </summary>
private static string alphabet=EmbeddedStringLoader.GetString(381637130);
public static byte[] Decode(string text)
{
int bitCount;int index;
// Output length is the input bit count divided by 8, rounded down; e.g. 16 characters give 80 bits
// and 10 bytes, and 3 characters give 1 byte.
byte[] result=new byte[text.Length*5/8];
// Upper-casing before lookup lets lower-case input match upper-case alphabet entries.
text=text.ToUpper();

if(text.Length<3)
{
result[0]=(byte)(alphabet.IndexOf(text[0])|(alphabet.IndexOf(text[1])<<5));
return result;
}

// The buffer is primed with two characters (10 bits), so at least 8 bits are ready for the first
// byte.
int buffer=alphabet.IndexOf(text[0])|(alphabet.IndexOf(text[1])<<5);
bitCount=10;
index=2;
for(int i=0;i<result.Length;i++)
{
result[i]=(byte)buffer;
buffer>>=8;
bitCount-=8;
// After each byte is emitted, 5-bit groups are appended above the bits still held until 8 or more
// are pending or the input runs out; e.g. 10 bits minus 8 leaves 2, one more character makes 7, a
// second makes 12.
while(bitCount<8&&index<text.Length)
{
buffer|=alphabet.IndexOf(text[index++])<<bitCount;
bitCount+=5;
}
}
return result;
}
}
internal sealed class ImageProcessor
{
/// <summary>
/// Tries the source as a local file, otherwise as a URL, and then as base64 text; every exception
/// is swallowed, and null is returned when nothing decodes. The base64 attempt receives the
/// original source string, not the prefix-stripped path.
/// </summary>
internal static System.Windows.Media.Imaging.WriteableBitmap LoadBitmap(string source,int width,int height,bool
keepAspectRatio,double rotation,Neodynamic.SDK.Printing.Flip flip)
{
System.Windows.Media.Imaging.WriteableBitmap bitmap = null;
if((source!=null)&&(source.Length>0))
{
string path=source;
// When the path begins with a loaded prefix, the first eight characters are dropped before the
// file-existence check.
if(path.StartsWith(EmbeddedStringLoader.GetString(381637321)))
{
path=path.Substring(8);
}
if(System.IO.File.Exists(path))
{
try
{
using(FileStream stream=new System.IO.FileStream(path,System.IO.FileMode.Open,System.IO.FileAccess.Read))
{
bitmap=CreateTransformedBitmap(FileBytesReader.ReadStreamBytes(stream,0),width,height,keepAspectRatio,rotation,flip);
}
}
catch
{
bitmap=null;
}
}
else
{
try
{
bitmap=LoadBitmapFromUrl(path,width,height,keepAspectRatio,rotation,flip);
}
catch
{
bitmap=null;
}
// A null from the URL attempt, whether from a failed download or from bytes that do not decode,
// leads to the base64 attempt.
if(bitmap==null)
{
try
{
bitmap=LoadBitmapFromBase64(source,width,height,keepAspectRatio,rotation,flip);
}
catch
{
}
}
}
}
return bitmap;
}
internal static System.Windows.Media.Imaging.WriteableBitmap LoadBitmapFromUrl(string url,int width,int height,bool keepAspectRatio,double rotation,Neodynamic.SDK.Printing.Flip flip)
{
// DownloadBytes returns null on any failure, so this check yields null without attempting a
// decode.
byte[] data=DownloadBytes(url);
if(data!=null)
{
return CreateTransformedBitmap(data,width,height,keepAspectRatio,rotation,flip);
}
return null;
}
/// <summary>
/// Issues a blocking request through WebRequest and reads the whole response body. Any exception is
/// swallowed and null is returned, including the WebException that GetResponse throws for HTTP
/// error statuses.
/// </summary>
internal static byte[] DownloadBytes(string url)
{
System.Net.HttpWebResponse response = null;
byte[] data = null;
try
{
var webResponse = (System.Net.HttpWebResponse)((System.Net.HttpWebRequest)System.Net.WebRequest.Create(url)).GetResponse();
response=webResponse;
var bytes = FileBytesReader.ReadStreamBytes(webResponse.GetResponseStream(),0);
data = bytes;
}
catch
{
}
finally
{
// Disposing in finally releases the response even when reading the body throws.
if(response!=null)
{
response.Dispose();
}
}
return data;
}
/// <summary>
/// Decodes the bytes, works out the target size, and renders the image into a Pbgra32 render target
/// through a canvas carrying flip, rotation and a compensating translation. It returns a BGRA32
/// copy, or null if any step throws.
/// </summary>
internal static System.Windows.Media.Imaging.WriteableBitmap CreateTransformedBitmap(byte[] data,int width,int height,bool
keepAspectRatio,double rotation,Neodynamic.SDK.Printing.Flip flip)
{
System.Windows.Media.Imaging.BitmapImage image = null;
try
{
var newImage = new System.Windows.Media.Imaging.BitmapImage();
image=newImage;
image.BeginInit();
image.StreamSource=new System.IO.MemoryStream(data);
image.EndInit();
// Freezing makes the decoded image read-only, which is required before it can be used on another
// thread.
image.Freeze();
double scale=1d;
// The smaller of the two scale factors wins, and the other side is marked -1 so that the blocks
// below derive it. E.g. a 200x100 image fitted into 100x100 has ratioX 0.5 and ratioY 1, so height
// becomes 50 and width -1; width is then 200*(50/100) = 100.
if(keepAspectRatio)
{
double ratioX=(double)width/(double)image.PixelWidth;
double ratioY=(double)height/(double)image.PixelHeight;
if(ratioY<=ratioX)
{
width=(int)(image.PixelWidth*ratioY);
height=-1;
}
else
{
height=(int)(image.PixelHeight*ratioX);
width=-1;
}
}
// A caller may also pass -1 for one side directly, and that side is derived from the other at the
// image's own proportions.
if(height==-1)
{
scale=(double)width/(double)image.PixelWidth;
height=(int)(image.PixelHeight*scale);
}
if(width==-1)
{
scale=(double)height/(double)image.PixelHeight;
width=(int)(image.PixelWidth*scale);
}
System.Windows.Media.ScaleTransform flipTransform=null;
if(flip!=Neodynamic.SDK.Printing.Flip.None)
{
flipTransform=new System.Windows.Media.ScaleTransform();
if(flip==Neodynamic.SDK.Printing.Flip.Horizontal||flip==Neodynamic.SDK.Printing.Flip.Both)
{
flipTransform.ScaleX=-1;
}
if(flip==Neodynamic.SDK.Printing.Flip.Vertical||flip==Neodynamic.SDK.Printing.Flip.Both)
{
flipTransform.ScaleY=-1;
}
}
System.Windows.Media.TransformGroup transforms=new System.Windows.Media.TransformGroup();
if(flipTransform!=null)
{
transforms.Children.Add(flipTransform);
}
// Only 0 and 360 are treated as no rotation; other multiples of 360 still add a transform.
if(rotation!=0&&rotation!=360)
{
transforms.Children.Add(new System.Windows.Media.RotateTransform(rotation));
}
// The bounds of the flipped and rotated rectangle set the output size; e.g. 100x50 rotated 90
// degrees gives bounds 50 wide and 100 high with X at -50.
System.Windows.Rect bounds=transforms.TransformBounds(new System.Windows.Rect(0,0,width,height));
int targetWidth=(int)Math.Ceiling(bounds.Width);
int targetHeight=(int)Math.Ceiling(bounds.Height);
System.Windows.Controls.Image imageElement=new System.Windows.Controls.Image();
imageElement.Stretch=System.Windows.Media.Stretch.Fill;
imageElement.Source=image;
imageElement.Width=width;
imageElement.Height=height;
// Flip and rotation act about the origin and push the image into negative coordinates, so
// translating by the negated bounds origin brings it back to (0,0) inside the canvas.
transforms.Children.Add(new System.Windows.Media.TranslateTransform(-bounds.X,-bounds.Y));
imageElement.RenderTransform=transforms;
System.Windows.Controls.Canvas canvas=new System.Windows.Controls.Canvas();
canvas.Background=System.Windows.Media.Brushes.Transparent;
canvas.Width=targetWidth;
canvas.Height=targetHeight;
canvas.Children.Add(imageElement);
// Arranging lays out the canvas, which has no parent, so its child has a size and position before
// it is rendered.
canvas.Arrange(new System.Windows.Rect(0,0,targetWidth,targetHeight));
// At 96 DPI one device-independent unit equals one pixel, so the render target's pixel size
// matches targetWidth by targetHeight.
System.Windows.Media.Imaging.RenderTargetBitmap renderTarget=new System.Windows.Media.Imaging.RenderTargetBitmap(targetWidth,targetHeight,96,96,System.Windows.Media.PixelFormats.Pbgra32);
renderTarget.Render(canvas);
// Render targets are premultiplied; converting to Bgra32 gives straight alpha for the byte-level
// code that later reads these pixels.
return new System.Windows.Media.Imaging.WriteableBitmap(ConvertFormat(renderTarget,System.Windows.Media.PixelFormats.Bgra32));
}
catch
{
}
return null;
}
/// <summary>
/// Wraps the source in a FormatConvertedBitmap only when the formats differ; otherwise the same
/// instance is returned.
/// </summary>
internal static System.Windows.Media.Imaging.BitmapSource ConvertFormat(System.Windows.Media.Imaging.BitmapSource source,System.Windows.Media.PixelFormat format)
{
System.Windows.Media.PixelFormat targetFormat=format;
if(source.Format!=targetFormat)
{
System.Windows.Media.Imaging.FormatConvertedBitmap converted=new System.Windows.Media.Imaging.FormatConvertedBitmap();
converted.BeginInit();
converted.Source=source;
converted.DestinationFormat=targetFormat;
converted.EndInit();
return converted;
}
return source;
}
/// <summary>
/// Convert.FromBase64String throws on malformed text, and the catch turns that into a null result.
/// </summary>
internal static System.Windows.Media.Imaging.WriteableBitmap LoadBitmapFromBase64(string base64,int width,int height,bool
keepAspectRatio,double rotation,Neodynamic.SDK.Printing.Flip flip)
{
System.Windows.Media.Imaging.WriteableBitmap bitmap = null;
try
{
var decoded = CreateTransformedBitmap(Convert.FromBase64String(base64),width,height,keepAspectRatio,rotation,flip);
bitmap=decoded;
}
catch
{
}
return bitmap;
}
/// <summary>
/// Rotates through a TransformedBitmap, which accepts only multiples of 90 degrees, and returns a
/// new Bgra32 bitmap.
/// </summary>
internal static System.Windows.Media.Imaging.WriteableBitmap RotateBitmap(ref System.Windows.Media.Imaging.WriteableBitmap
bitmap,double angle)
{
System.Windows.Media.Imaging.TransformedBitmap rotated=new System.Windows.Media.Imaging.TransformedBitmap();
rotated.BeginInit();
rotated.Source=bitmap;
rotated.Transform=new System.Windows.Media.RotateTransform(angle);
rotated.EndInit();
// The caller's variable is cleared, so callers must continue with the returned bitmap.
bitmap=null;
return new System.Windows.Media.Imaging.WriteableBitmap(ConvertFormat(rotated,System.Windows.Media.PixelFormats.Bgra32));
}
/// <summary>
/// Converts the bitmap in place to black and white. Mode 0 compares channel 2 with the threshold,
/// mode 3 picks the level by Otsu's method, mode 1 uses a 4x4 ordered matrix, and mode 2 diffuses
/// error Floyd–Steinberg style. Any other mode writes the pixels back unchanged. Channel offsets 0
/// to 3 are read as B, G, R and A.
/// </summary>
internal static void ApplyDithering(ref System.Windows.Media.Imaging.WriteableBitmap bitmap,int mode,int threshold,bool
invert,bool fillTransparent,bool grayscale,bool whiteToTransparent)
{
if(grayscale)
{
ConvertToGrayscale(ref bitmap);
}
int width=bitmap.PixelWidth;
int height=bitmap.PixelHeight;
int bytesPerPixel=bitmap.Format.BitsPerPixel/8;
int stride=width*bytesPerPixel;
int current,right,bottomLeft,bottom,bottomRight,error;
// The threshold is a percentage mapped onto 0..255; e.g. 50 gives Math.Round(127.5), which rounds
// to even and yields 128.
byte level=(byte)Math.Round(threshold*2.55,0);
int x;
int y;
byte value;
// Rows are taken as tightly packed (stride = width * bytesPerPixel), which matches both the copy
// and the write-back.
byte[] pixels=new byte[height*width*bytesPerPixel];
bitmap.CopyPixels(pixels,stride,0);
x=0;
y=0;
value=0;
switch(mode)
{
case 2:
error=0;
right=0;
bottomLeft=0;
bottom=0;
bottomRight=0;
y=0;
while(y<height)
{
current=GetChannel(x,y,ref pixels,bytesPerPixel,stride,2);
x=0;
while(x<width)
{
// Pixels with alpha 0 are not thresholded; with fillTransparent they become white, and that white
// is made transparent when whiteToTransparent is set.
if(GetChannel(x,y,ref pixels,bytesPerPixel,stride,3)==0)
{
if(fillTransparent)
{
value=255;
SetPixel(x,y,ref pixels,bytesPerPixel,stride,value,value,value,(byte)(whiteToTransparent?0:255));
}
// Transparent pixels spread no error; the next pixel starts from its own value.
current=GetChannel(x+1,y,ref pixels,bytesPerPixel,stride,2);
}
else
{
// error is the quantization difference; e.g. with level 128, a value of 100 becomes black and
// pushes +100, while 200 becomes white and pushes -55.
if(current<level)
{
value=0;
error=current;
}
else
{
value=255;
error=current-255;
}
if(invert)
{
value=(byte)(255-value);
}
// Inversion has already run, so only a final white pixel turns transparent under
// whiteToTransparent; every other pixel gets alpha 255.
SetPixel(x,y,ref pixels,bytesPerPixel,stride,value,value,value,(byte)((value==255)&whiteToTransparent?0:255));
if(x+1<width)
{
right=GetChannel(x+1,y,ref pixels,bytesPerPixel,stride,2);
}
if(x-1>0&&y+1<height)
{
bottomLeft=GetChannel(x-1,y+1,ref pixels,bytesPerPixel,stride,2);
}
if(y+1<height)
{
bottom=GetChannel(x,y+1,ref pixels,bytesPerPixel,stride,2);
}
if(x+1<width&&y+1<height)
{
bottomRight=GetChannel(x+1,y+1,ref pixels,bytesPerPixel,stride,2);
}
// The error is split 7/16 to the right, 3/16 below-left, 5/16 below and 1/16 below-right. Each
// share is truncated toward zero, clamped to 0..255 and stored back into channel 2 only; e.g. an
// error of +100 adds 43 to the right neighbour.
right+=(int)((7.0*error)/16.0);
bottomLeft+=(int)((3.0*error)/16.0);
bottom+=(int)((5.0*error)/16.0);
bottomRight+=(int)(error/16.0);
right=right<0?0:right>255?255:right;
bottomLeft=bottomLeft<0?0:bottomLeft>255?255:bottomLeft;
bottom=bottom<0?0:bottom>255?255:bottom;
bottomRight=bottomRight<0?0:bottomRight>255?255:bottomRight;
if(x+1<width)
{
SetChannel(x+1,y,ref pixels,bytesPerPixel,stride,2,(byte)right);
}
if(x-1>0&&y+1<height)
{
SetChannel(x-1,y+1,ref pixels,bytesPerPixel,stride,2,(byte)bottomLeft);
}
if(y+1<height)
{
SetChannel(x,y+1,ref pixels,bytesPerPixel,stride,2,(byte)bottom);
}
if(x+1<width&&y+1<height)
{
SetChannel(x+1,y+1,ref pixels,bytesPerPixel,stride,2,(byte)bottomRight);
}
// The updated right neighbour becomes the next pixel's current value, so the pixel sees the error
// just pushed onto it without rereading the array.
current=right;
}
x++;
}
x=0;
y++;
}
break;
case 0:
case 3:
if(mode==3)
{
// Histogram is built from channel 2 (red), the same channel pixels are later compared with.
double[] histogram=new double[256];
for(y=0;y<height;y++)
{
for(x=0;x<width;x++)
{
histogram[GetChannel(x,y,ref pixels,bytesPerPixel,stride,2)]++;
}
}
// Dividing by the pixel count turns the histogram into probabilities; mean is the image's overall
// mean level.
double total=width*height;
double mean=0d;
double[] probability=new double[256];
for(x=0;x<256;x++)
{
probability[x]=histogram[x]/total;
mean+=x*probability[x];
}
double[] cumulative=new double[256];
// Only cumulative[0] has to be seeded here, because the loop fills every later entry. BlockCopy's
// length is in bytes, so 256 bytes are enough for that.
Buffer.BlockCopy(probability,0,cumulative,0,probability.Length);
double[] foregroundMean=new double[256];
double[] backgroundMean=new double[256];
double[] variance=new double[256];
double maxVariance=0d;
// For each split point t, cumulative is the weight of levels 0..t, the two means belong to the
// classes below and above t, and variance is w0*w1*(m0-m1)^2. The t with the largest variance
// becomes level, and an empty class takes mean 0 instead of dividing by zero. If every variance is
// 0, as in an image with a single level, level keeps the threshold value.
for(x=0;x<255;x++)
{
cumulative[x+1]=cumulative[x]+probability[x+1];
foregroundMean[x+1]=0d!=cumulative[x+1]?(cumulative[x]*foregroundMean[x]+(x+1)*probability[x+1])/cumulative[x+1]:0d;
backgroundMean[x+1]=0d!=1d-cumulative[x+1]?(mean-cumulative[x+1]*foregroundMean[x+1])/(1d-cumulative[x+1]):0d;
variance[x+1]=cumulative[x+1]*(1d-cumulative[x+1])*Math.Pow(foregroundMean[x+1]-backgroundMean[x+1],2d);
if(maxVariance<variance[x+1])
{
level=(byte)(x+1);
maxVariance=variance[x+1];
}
}
}
for(y=0;y<height;y++)
{
for(x=0;x<width;x++)
{
if(GetChannel(x,y,ref pixels,bytesPerPixel,stride,3)==0)
{
if(fillTransparent)
{
value=255;
SetPixel(x,y,ref pixels,bytesPerPixel,stride,value,value,value,(byte)(whiteToTransparent?0:255));
}
}
else
{
current=GetChannel(x,y,ref pixels,bytesPerPixel,stride,2);
// Values below level go black and all others white, so a pixel equal to the Otsu level turns
// white.
if(current<level)
{
value=0;
}
else
{
value=255;
}
if(invert)
{
value=(byte)(255-value);
}
SetPixel(x,y,ref pixels,bytesPerPixel,stride,value,value,value,(byte)((value==255)&whiteToTransparent?0:255));
}
}
}
break;
case 1:
// The entries are multiples of 16 from 0 to 240, and a pixel goes black when its value is at or
// below the entry for (x mod 4, y mod 4); e.g. at (1,0) the entry is 128, so values up to 128 turn
// black.
int[] matrix=new int[]{0,128,32,160,192,64,224,96,48,176,16,144,240,112,208,80};
for(y=0;y<height;y++)
{
for(x=0;x<width;x++)
{
if(GetChannel(x,y,ref pixels,bytesPerPixel,stride,3)==0)
{
if(fillTransparent)
{
value=255;
SetPixel(x,y,ref pixels,bytesPerPixel,stride,value,value,value,(byte)(whiteToTransparent?0:255));
}
}
else
{
current=GetChannel(x,y,ref pixels,bytesPerPixel,stride,2);
if(current<=matrix[(y%4)*4+(x%4)])
{
value=0;
}
else
{
value=255;
}
if(invert)
{
value=(byte)(255-value);
}
SetPixel(x,y,ref pixels,bytesPerPixel,stride,value,value,value,(byte)((value==255)&whiteToTransparent?0:255));
}
}
}
break;
}
bitmap.WritePixels(new System.Windows.Int32Rect(0,0,width,height),pixels,stride,0);
}
/// <summary>
/// Callback for one pixel at a byte offset; the array is passed by reference so the callback writes
/// straight into the caller's buffer.
/// </summary>
private delegate void PixelAction(ref byte[] pixels,int offset);
/// <summary>
/// Visits offsets 0, step, 2*step and so on, and grays the three bytes at each one; a step of 4
/// matches BGRA32 pixels.
/// </summary>
internal static void ConvertBytesToGrayscale(ref byte[] pixels,int step,int stride)
{
if(pixels!=null)
{
int length=pixels.Length;
for(int offset=0;offset<length;)
{
GrayscalePixel(ref pixels,offset);
offset+=step;
}
}
}
internal static void ConvertToGrayscale(ref System.Windows.Media.Imaging.WriteableBitmap bitmap)
{
ForEachPixel(ref bitmap,new PixelAction(GrayscalePixel));
}
/// <summary>
/// Copies every pixel out, calls the action at every fourth byte offset, and writes the array back,
/// which treats the bitmap as 32 bits per pixel.
/// </summary>
private static void ForEachPixel(ref System.Windows.Media.Imaging.WriteableBitmap bitmap,PixelAction action)
{
int width=bitmap.PixelWidth;
int height=bitmap.PixelHeight;
int pixelsPerRow=width;
System.Windows.Media.PixelFormat format=bitmap.Format;
int stride,offset;
byte[] pixels;
System.Windows.Media.PixelFormat pixelFormat;
pixelFormat=format;
stride=pixelsPerRow*(pixelFormat.BitsPerPixel/8);
pixels=new byte[height*stride];
bitmap.CopyPixels(pixels,stride,0);
for(offset=0;offset<pixels.Length;offset+=4)
{
action(ref pixels,offset);
}
bitmap.WritePixels(new System.Windows.Int32Rect(0,0,width,height),pixels,stride,0);
}
private static void GrayscalePixel(ref byte[] pixels,int offset)
{
byte blue=pixels[offset];
byte green=pixels[offset+1];
// The gray value is a weighted sum of red (.3086), green (.6094) and blue (.082). The weights add
// up to 1, so the result stays within 0..255, and alpha at offset+3 is left untouched.
byte gray=(byte)((pixels[offset+2]*.3086)+(green*.6094)+(blue*.082));
pixels[offset]=pixels[offset+1]=pixels[offset+2]=gray;
}
/// <summary>
/// Returns B, G, R and A, or four zeros when the array is null or the coordinate lies outside the
/// image.
/// </summary>
internal static byte[] GetPixelBytes(int x,int y,ref byte[] pixels,int bytesPerPixel,int stride)
{
byte[] result=new byte[4];
if(pixels!=null)
{
int offset=GetPixelOffset(x,y,ref pixels,bytesPerPixel,stride);
if(offset>=0)
{
result[0]=pixels[offset];
result[1]=pixels[offset+1];
result[2]=pixels[offset+2];
result[3]=pixels[offset+3];
}
}
return result;
}
/// <summary>
/// Null arrays and out-of-range coordinates read as 0 instead of throwing, so edge neighbours in
/// the dithering loops need no separate check.
/// </summary>
internal static byte GetChannel(int x,int y,ref byte[] pixels,int bytesPerPixel,int stride,int channel)
{
if(pixels!=null)
{
int offset=GetPixelOffset(x,y,ref pixels,bytesPerPixel,stride);
if(offset>=0)
{
return pixels[offset+channel];
}
}
return 0;
}
private static void SetPixel(int x,int y,ref byte[] pixels,int bytesPerPixel,int stride,byte blue,byte green,byte
red,byte alpha)
{
if(pixels!=null)
{
int offset=GetPixelOffset(x,y,ref pixels,bytesPerPixel,stride);
if(offset>=0)
{
pixels[offset]=blue;
pixels[offset+1]=green;
pixels[offset+2]=red;
pixels[offset+3]=alpha;
}
}
}
private static void SetChannel(int x,int y,ref byte[] pixels,int bytesPerPixel,int stride,int channel,byte value)
{
if(pixels!=null)
{
int offset=GetPixelOffset(x,y,ref pixels,bytesPerPixel,stride);
if(offset>=0)
{
pixels[offset+channel]=value;
}
}
}
/// <summary>
/// The row count is derived from the array length and stride, and -1 is returned outside the grid.
/// E.g. 400 bytes with stride 40 and 4 bytes per pixel give 10 rows of 10 pixels, so (10,0) and
/// (0,10) return -1 and (3,2) returns 2*40+3*4 = 92.
/// </summary>
private static int GetPixelOffset(int x,int y,ref byte[] pixels,int bytesPerPixel,int stride)
{
if(pixels!=null)
{
int pixelCount=pixels.Length/bytesPerPixel;
int rowWidth=stride/bytesPerPixel;
int rows=pixelCount/rowWidth;
if(y>rows-1||x>rowWidth-1)
{
return -1;
}
else if(y<0||x<0)
{
return -1;
}
else
{
return(y*stride)+(x*bytesPerPixel);
}
}
return-1;
}
/// <summary>
/// Reads pixel size and DPI without decoding pixels, preferring an existing file over the stream,
/// and converts each side to the given unit. Any failure, including having no usable source, leaves
/// the result {0,0}.
/// </summary>
internal static double[] GetImageSize(string path,System.IO.Stream stream,Neodynamic.SDK.Printing.UnitType unit)
{
double[] size=new double[2];
try
{
System.Windows.Media.Imaging.BitmapFrame frame=null;
if(!string.IsNullOrEmpty(path)&&System.IO.File.Exists(path))
{
var fileFrame = System.Windows.Media.Imaging.BitmapFrame.Create(new Uri(System.IO.Path.GetFullPath(path)),System.Windows.Media.Imaging.BitmapCreateOptions.DelayCreation,System.Windows.Media.Imaging.BitmapCacheOption.None);
frame=fileFrame;
}
else if(stream!=null)
{
frame=System.Windows.Media.Imaging.BitmapFrame.Create(stream,System.Windows.Media.Imaging.BitmapCreateOptions.DelayCreation,System.Windows.Media.Imaging.BitmapCacheOption.None);
}
size[0]=UnitHelper.ConvertUnits(frame.PixelWidth,unit,frame.DpiX);
size[1]=UnitHelper.ConvertUnits(frame.PixelHeight,unit,frame.DpiY);
}
catch
{
}
return size;
}
public static System.Windows.Media.Imaging.WriteableBitmap ScaleBitmap(System.Windows.Media.Imaging.WriteableBitmap
bitmap,double scaleX,double scaleY)
{
// Resamples through a TransformedBitmap; e.g. factors 0.5 and 0.5 turn 200x100 into 100x50.
return new System.Windows.Media.Imaging.WriteableBitmap(new System.Windows.Media.Imaging.TransformedBitmap(bitmap,new
System.Windows.Media.ScaleTransform(scaleX,scaleY)));
}
}
/// <summary>
/// Canvas overlay with a square handle at each end of a line and a text label that sits at the
/// start point and turns with the line's angle. It starts collapsed, and UpdatePositions places its
/// parts.
/// </summary>
internal sealed class AngleIndicator:System.Windows.Controls.Canvas
{
private double angle;
private ShapeCanvas startHandle=new ShapeCanvas();
private ShapeCanvas endHandle=new ShapeCanvas();
private System.Windows.Media.Color handleFillColor=System.Windows.Media.Color.FromArgb(255,0,255,0);
private System.Windows.Media.Color handleHoverFillColor=System.Windows.Media.Color.FromArgb(255,255,0,0);
private double handleStrokeThickness=1;
private double handleSize=8;
private System.Windows.Controls.TextBlock label=new System.Windows.Controls.TextBlock();
public AngleIndicator()
{
base.SnapsToDevicePixels=true;
base.Visibility=System.Windows.Visibility.Collapsed;
InitializeElements();
label.SizeChanged+=new System.Windows.SizeChangedEventHandler(OnLabelSizeChanged);
}
private void InitializeElements()
{
// A fresh GUID, with each occurrence of a loaded substring removed, gives every instance a suffix
// for its canvas and handle names.
string id=System.Guid.NewGuid().ToString().Replace
(EmbeddedStringLoader.GetString(381637155),string.Empty);
base.Name=EmbeddedStringLoader.GetString(381638618)+id;
startHandle.Width=handleSize;
startHandle.Height=handleSize;
startHandle.SetStrokeThickness(handleStrokeThickness);
startHandle.SetFillColor(handleFillColor);
startHandle.SetHoverFillColor(handleHoverFillColor);
startHandle.SetElementName(PrefixChecks.EncodedSettingEleven+EmbeddedStringLoader.GetString(381637201)+id);
base.Children.Add(startHandle);
endHandle.Width=handleSize;
endHandle.Height=handleSize;
endHandle.SetStrokeThickness(handleStrokeThickness);
endHandle.SetFillColor(handleFillColor);
endHandle.SetHoverFillColor(handleHoverFillColor);
endHandle.SetElementName(PrefixChecks.EncodedSettingTwelve+EmbeddedStringLoader.GetString(381637201)+id);
base.Children.Add(endHandle);
label.FontSize=11;
label.FontFamily=new System.Windows.Media.FontFamily(EmbeddedStringLoader.GetString(381636639));
label.Text=EmbeddedStringLoader.GetString(381638608);
base.Children.Add(label);
}
internal void UpdatePositions(double startX,double startY,double endX,double endY)
{
// Offsetting each handle by half its size centres it on its point.
startHandle.SetValue(System.Windows.Controls.Canvas.LeftProperty,startX-(handleSize/2));
startHandle.SetValue(System.Windows.Controls.Canvas.TopProperty,startY-(handleSize/2));
endHandle.SetValue(System.Windows.Controls.Canvas.LeftProperty,endX-(handleSize/2));
endHandle.SetValue(System.Windows.Controls.Canvas.TopProperty,endY-(handleSize/2));
double deltaX=endX-startX;
double deltaY=endY-startY;
// Atan2 measures toward positive y, which points down on screen, and 57.29577951308232 is 180/π;
// e.g. an end point straight below the start gives 90 degrees.
angle=System.Math.Atan2(deltaY,deltaX)*57.29577951308232;
UpdateLabelTransform();
label.SetValue(System.Windows.Controls.Canvas.LeftProperty,startX);
label.SetValue(System.Windows.Controls.Canvas.TopProperty,startY);
}
private void UpdateLabelTransform()
{
System.Windows.Media.TransformGroup transforms=new System.Windows.Media.TransformGroup();
// The label is lifted by its height plus 3.5 before it rotates about its top-left corner at the
// start point, so it stays on the upper side of the line.
transforms.Children.Add(new System.Windows.Media.TranslateTransform(0,-(label.ActualHeight+3.5)));
transforms.Children.Add(new System.Windows.Media.RotateTransform(angle));
label.RenderTransform=transforms;
}
internal void SetLabelStyle(System.Windows.Media.FontFamily fontFamily,double fontSize,System.Windows.Media.Color color)
{
System.Windows.Media.SolidColorBrush brush=new System.Windows.Media.SolidColorBrush(color);
// Freezing, when possible, makes the brush immutable, so WPF can skip change tracking for it.
if(brush.CanFreeze)
{
brush.Freeze();
}
label.FontFamily=fontFamily;
label.FontSize=fontSize;
label.Foreground=brush;
}
public void SetLabelText(string text)
{
label.Text=ElementBrushes.Decorate(text);
}
internal void ApplyHandleColors(System.Windows.Media.Color fillColor,System.Windows.Media.Color hoverFillColor,System.Windows.Media.Color strokeColor)
{
// Only ShapeCanvas children are recoloured; the label is a TextBlock and is skipped.
foreach(System.Windows.UIElement element in base.Children)
{
if(element is ShapeCanvas)
{
((ShapeCanvas)element).SetFillColor(fillColor);
((ShapeCanvas)element).SetHoverFillColor(hoverFillColor);
((ShapeCanvas)element).SetStrokeColor(strokeColor);
}
}
}
internal void SetLabelVisible(bool visible)
{
// Hidden rather than Collapsed keeps the label in layout, so ActualHeight stays valid for the
// lift.
label.Visibility=visible?System.Windows.Visibility.Visible:System.Windows.Visibility.Hidden;
}
/// <summary>
/// The lift depends on ActualHeight, so new text or a new font size must rebuild the transform.
/// </summary>
private void OnLabelSizeChanged(object sender,System.Windows.SizeChangedEventArgs e)
{
UpdateLabelTransform();
}
}
