/*
 * Describes one drawable image and turns it into a bitmap. The image comes from one of four
 * sources chosen by Source: a file path or URL, a Base64 string, a byte array with a skip offset,
 * or an in-memory Image. NullImageUrl is a fallback, and there are settings for page index, DPI
 * and metadata. GetBitmap decodes the selected source and falls back to NullImageUrl when nothing
 * loads. It then resizes by Dpi and Width/Height and returns a new bitmap; along the way it
 * records sourceDpi, may overwrite Dpi, and briefly changes Width and Height.
 * SaveViewState/LoadViewState and ToXml/LoadXml each round-trip these settings in their own
 * format, and the static From* factories build an element preset for one source.
 */
namespace Neodynamic.WebControls.ImageDraw
{
    using System;
    using System.Drawing;
    using System.Xml;    

    using System.Collections;
    using System.ComponentModel;
    
    using System.Web.UI;
    using System.Web.UI.HtmlControls;

    using System.Drawing.Design;
    using System.Drawing.Imaging;
    using System.Drawing.Drawing2D;

    using System.IO;

    /// <summary>
    /// ImageDraw Element which can be added to ImageElements collection in the ImageDraw control
    /// </summary>
    public class ImageElement : Element, IBitmapRenderer
	{
        /// <summary>
        /// Selects which single source field GetBitmap, CalculateMultiPageCount and GetBase64Src
        /// read; the other source fields keep their values but are ignored while another source is
        /// selected.
        /// </summary>
        private ImageSource imgSource;
        private string imgStrSourceFile;
        private string imgStrSourceBase64;
        private byte[] imgByteArray;
        /// <summary>
        /// Number of leading bytes of imgByteArray skipped when decoding. It is used both as the
        /// start index and to compute the count passed to MemoryStream.Write, so it must lie
        /// between 0 and the array length. A value outside that range makes Write throw, and the
        /// surrounding catch then yields no image.
        /// </summary>
        private int imgSourceBinaryOffset;
        private Image imgSourceImage;
        /// <summary>
        /// Fallback path used when the selected source is empty or fails to decode; GetBitmap
        /// always loads it with page index -1, so the fallback image is never page-selected.
        /// </summary>
        private string imgNullImageUrl;

        /// <summary>
        /// The data-binding field names and format string below are only stored, copied by Clone
        /// and kept in view state; ToXml does not write them.
        /// </summary>
        private string dataImageFileField;
        private string dataImageFileFormatString;
        private string dataImageBase64Field;
        private string dataImageBinaryField;
        private string dataImageBinaryOffsetField;

        /// <summary>
        /// -1 selects the image as a whole; any value above -1 makes GetBitmap extract that frame
        /// through ImageEffects.GetFrameAsBitmap before copying.
        /// </summary>
        private int multiPageIndex;
        private bool useSourceDpi;
        /// <summary>
        /// Written by GetBitmap from the loaded bitmap's horizontal resolution, or restored from
        /// view state or XML; there is no public setter.
        /// </summary>
        private int sourceDpi;
        private bool preserveMetaData;

        /// <summary>
        /// Constructs a new instance of the <see cref="ImageElement"/> class.
        /// </summary>
        public ImageElement() : this(0, 0, ImageSource.File, string.Empty, string.Empty, null) {}


        /// <summary>
        /// The fields are first set to empty strings and then overwritten by the arguments. The
        /// public constructor passes empty strings and a null array, so a default element is a File
        /// source with no path, at position 0,0.
        /// </summary>
        internal ImageElement(int x, int y, ImageSource src, string strSourceFile, string strSourceBase64, byte[] byteArray)
		{
			imgStrSourceFile = string.Empty;
            imgStrSourceBase64 = string.Empty;
            imgNullImageUrl = string.Empty;

            dataImageFileField = string.Empty;
            dataImageFileFormatString = string.Empty;
            dataImageBase64Field = string.Empty;
            dataImageBinaryField = string.Empty;
            dataImageBinaryOffsetField = string.Empty;

            // Constructor defaults: a page index of -1 means the whole image with no page
            // selected, 96 is the neutral DPI, source DPI is on and metadata preservation off.
            // SaveViewState omits values equal to these defaults.
            multiPageIndex = -1;
            useSourceDpi = true;
            sourceDpi = 96;
            preserveMetaData = false;

            //GraphicsElement parameters    
			X = x;
			Y = y;
            imgSource = src;
			imgStrSourceFile = strSourceFile;
			imgStrSourceBase64 = strSourceBase64;
			imgByteArray = byteArray;			
		}
    
        //ImageElement properties and methods    
        /// <summary>
        /// Gets or sets the image source type for this ImageElement
        /// </summary>       
        [
        Browsable(true),
        RefreshProperties(RefreshProperties.Repaint),
        Category("Appearance"),        
        Description("Gets or sets the image source type for this ImageElement")    
        ]        	
        public ImageSource Source
        {
            get {return imgSource;}
            set {imgSource = value;}
        }

        /// <summary>
        /// Gets or sets the image file path or URL
        /// </summary>
        [
        DesignerProperty,
        RefreshProperties(RefreshProperties.Repaint),
        Category("Appearance"),        
        Description("Gets or sets the image file path or URL"),    
        DefaultValue("")
        ]        	
        public string SourceFile
        {
            get {return imgStrSourceFile;}
            set {imgStrSourceFile = value;}
        }

        /// <summary>
        /// Gets or sets the Base64 string of the image content
        /// </summary>
        [
        Browsable(true),
        RefreshProperties(RefreshProperties.Repaint),
        Category("Appearance"),        
        Description("Gets or sets the Base64 string of the image content"),    
        DefaultValue("")
        ]        	
        public string SourceBase64
        {
            get {return imgStrSourceBase64;}
            set {imgStrSourceBase64 = value;}
        }

        /// <summary>
        /// Gets or sets the binary content of the image
        /// </summary>
        [
        Browsable(true),
        RefreshProperties(RefreshProperties.Repaint),
        Category("Appearance"),        
        Description("Gets or sets the binary content of the image"),    
        DefaultValue(null)
        ]        	
        public byte[] SourceBinary
        {
            get {return imgByteArray;}
            set {imgByteArray = value;}
        }

        /// <summary>
        /// Gets or sets the number of bytes that must be skipped on the source image when generating the image based on the SourceBinary property
        /// </summary>
        [
        Browsable(true),
        RefreshProperties(RefreshProperties.Repaint),
        Category("Appearance"),        
        Description("Gets or sets the number of bytes that must be skipped on the source image when generating the image based on the SourceBinary property"),    
        DefaultValue(0)
        ]        	
        public int SourceBinaryOffset
        {
            // Read by GetBitmap and CalculateMultiPageCount only when Source is Binary;
            // GetBase64Src ignores it and encodes the whole array.
            get {return imgSourceBinaryOffset;}
            set {imgSourceBinaryOffset = value;}
        }

        /// <summary>
        /// Gets or sets the content of the image
        /// </summary>
        [
        Browsable(true),
        RefreshProperties(RefreshProperties.Repaint),
        Category("Appearance"),        
        Description("Gets or sets the content of the image"),    
        DefaultValue(null)
        ]   
        public Image SourceImage
        {
            get {return imgSourceImage;}

            set {
                    #pragma warning disable 0612

                    imgSourceImage = value;
                    
                    #pragma warning restore 0612
                }
        }
		
        /// <summary>
        /// Gets or sets the image file path or URL which will be displayed when the specified source image cannot be accessed or when the value of the field specified by any Data Binding properties are null references (Nothing in Visual Basic).
        /// </summary>        
        [
        DesignerProperty,
        RefreshProperties(RefreshProperties.Repaint),
        Category("Behavior"),   
        Description("Gets or sets the image file path or URL which will be displayed when the specified source image cannot be accessed or when the value of the field specified by any Data Binding properties are null references (Nothing in Visual Basic)."),    
        DefaultValue("")
        ]        	
        public string NullImageUrl
        {
            // Keep this non-null: GetBitmap reads NullImageUrl.Length directly in every source
            // branch.
            get {return imgNullImageUrl;}
            set {imgNullImageUrl = value;}
        }
	
        /// <summary>
        /// Gets or sets the name of the field from the data source that contains the values to bind to the SourceFile property of an ImageElement object.    
        /// </summary>        
        [
        DesignerProperty,
        Category("Data"),
        Description("Gets or sets the name of the field from the data source that contains the values to bind to the SourceFile property of an ImageElement object."),
        DefaultValue(""),
        TypeConverter(typeof(System.Web.UI.Design.DataSourceViewSchemaConverter))
        ]        
		public string DataImageFileField
		{   
			get {return dataImageFileField;}
			set {dataImageFileField = value;}
		}

        /// <summary>
        /// Gets or sets the string that specifies the format in which the URL or file path for an ImageElement object is rendered.       
        /// </summary>        
        [
        DesignerProperty,
        Category("Data"),
        Description("Gets or sets the string that specifies the format in which the URL or file path for an ImageElement object is rendered."),
        DefaultValue("")
        ]        
        public string DataImageFileFormatString
        {
            get {return dataImageFileFormatString;}
            set {dataImageFileFormatString = value;}
        }
    
        /// <summary>
        /// Gets or sets the name of the field from the data source that contains the values to bind to the SourceBase64 property of an ImageElement object.  
        /// </summary>        
        [
        DesignerProperty,
        Category("Data"),
        Description("Gets or sets the name of the field from the data source that contains the values to bind to the SourceBase64 property of an ImageElement object."),
        DefaultValue(""),
        TypeConverter(typeof(System.Web.UI.Design.DataSourceViewSchemaConverter))
        ]        
        public string DataImageBase64Field
        {
            get {return dataImageBase64Field;}
            set {dataImageBase64Field = value;}
        }

        /// <summary>
        /// Gets or sets the name of the field from the data source that contains the values to bind to the SourceBinary property of an ImageElement object.        
        /// </summary>        
        [
        DesignerProperty,
        Category("Data"),
        Description("Gets or sets the name of the field from the data source that contains the values to bind to the SourceBinary property of an ImageElement object."),
        DefaultValue(""),
        TypeConverter(typeof(System.Web.UI.Design.DataSourceViewSchemaConverter))
        ]        
        public string DataImageBinaryField
        {
            get {return dataImageBinaryField;}
            set {dataImageBinaryField = value;}
        }

        /// <summary>
        /// Gets or sets the name of the field from the data source that contains the values to bind to the SourceBinaryOffset property of an ImageElement object.    
        /// </summary>        
        [
        DesignerProperty,
        Category("Data"),
        Description("Gets or sets the name of the field from the data source that contains the values to bind to the SourceBinaryOffset property of an ImageElement object."),
        DefaultValue(""),
        TypeConverter(typeof(System.Web.UI.Design.DataSourceViewSchemaConverter))
        ]        
        public string DataImageBinaryOffsetField
        {
            get {return dataImageBinaryOffsetField;}
            set {dataImageBinaryOffsetField = value;}
        }


        /// <summary>
        /// Gets or sets the page/frame index (zero based) of a multi-page image to be used.        
        /// </summary>        
        [
        DesignerProperty,
        Browsable(true),
        RefreshProperties(RefreshProperties.Repaint),
        Category("Appearance"),        
        Description("Gets or sets the page/frame index (zero based) of a multi-page image to be used."),    
        DefaultValue(-1)
        ]        	
        public int MultiPageIndex
        {
            // Setting a page beyond the image's frame count makes the frame extraction throw
            // inside GetBitmap's try block, leaving no image and triggering the NullImageUrl
            // fallback.
            get {return multiPageIndex;}
            set {multiPageIndex = value;}
        }

        /// <summary>
        /// Gets the number of pages/frames contained in a multi-page image.        
        /// </summary>        
        [
        Browsable(false),
        Description("Gets the number of pages/frames contained in a multi-page image.")            
        ]
        [DefaultValue(0)]
        public int MultiPageCount
        {            
            get {
                    // Not cached: every read decodes the current source again, so its cost grows
                    // with the image size and it reflects the latest source settings.
                    return CalculateMultiPageCount();
                }            
        }

        /// <summary>
        /// Gets or sets whether the resolution of the source image (DPI) should be used for creating this ImageElement.        
        /// </summary>        
        [
        Browsable(true),
        RefreshProperties(RefreshProperties.Repaint),
        Category("Appearance"),        
        Description("Gets or sets whether the resolution of the source image (DPI) should be used for creating this ImageElement."),    
        DefaultValue(true)
        ]        	
        public bool UseSourceDpi
        {
            get {return useSourceDpi;}
            set {useSourceDpi = value;}
        }

        /// <summary>
        /// Gets the resolution of the source image; in dots per inch (DPI).       
        /// </summary>        
        [
        Browsable(false),
        Description("Gets the resolution of the source image; in dots per inch (DPI).")    
        ]
        [DefaultValue(0)]
        public int SourceDpi
        {
            // Holds 96 until GetBitmap has loaded an image or a saved state or XML has supplied a
            // value.
            get {return sourceDpi;}
        }

        /// <summary>
        /// Gets or sets whether the metadata (like EXIF) of the source image should be preserved for this ImageElement.        
        /// </summary>        
        [
        Browsable(true),
        RefreshProperties(RefreshProperties.Repaint),
        Category("Appearance"),        
        Description("Gets or sets whether the metadata (like EXIF) of the source image should be preserved for this ImageElement."),    
        DefaultValue(false)
        ]        	
        public bool PreserveMetaData
        {
            get { return preserveMetaData;}
            set { preserveMetaData = value;}
        }

        /// <summary>
        /// Builds the output bitmap in three stages. It loads an ARGB copy of the selected source,
        /// or of the fallback. It then applies the DPI and size rules. Finally it resamples or
        /// clones into a new bitmap and reapplies metadata if asked. It returns null only when
        /// neither the source nor NullImageUrl produced a bitmap.
        /// </summary>
        Bitmap IBitmapRenderer.GetBitmap()
        {
            // Stays null when the source is empty or decoding throws; the block after the source
            // branches uses that to decide on the fallback.
            Bitmap b = null;

            //Load the image according to the source type
            String src = String.Empty;
            if (Source == ImageSource.File)
            {
                // For a File source an empty or null path is replaced by NullImageUrl only when a
                // fallback is configured.
                src = SourceFile;
                if (src== null || src.Length == 0)
                {
                    if(NullImageUrl.Length > 0)
                        src = NullImageUrl;
                }

                // The test compares string values. It therefore also matches when SourceFile
                // already equals NullImageUrl, or when both are empty. In those cases the file is
                // read with page -1 instead of MultiPageIndex.
                if (src == NullImageUrl)
                {
                    b = ImageLoader.LoadBitmap(src, -1);
                }
                else
                {
                    b = ImageLoader.LoadBitmap(src, MultiPageIndex);
                }
            }
            else if (Source == ImageSource.Base64String)
            {
                String theBase64Str = SourceBase64;
                if (theBase64Str == null || theBase64Str.Length == 0)
                {
                    //try to load the NullImageUrl, only if defined
                    if (NullImageUrl.Length > 0)
                        b = ImageLoader.LoadBitmap(NullImageUrl, -1);
                }
                else
                {
                    try
                    {
                        // Malformed Base64 makes FromBase64String throw; the empty catch below
                        // turns that into a null result so the fallback can run.
                        byte[] imageBytes = Convert.FromBase64String(theBase64Str);
                        using(MemoryStream memIm = new MemoryStream(imageBytes))
                        {
                            memIm.Position = 0;
                            // Image.FromStream needs its stream open for the image's lifetime. The
                            // image is therefore copied to a new bitmap before both using blocks
                            // dispose the stream and the decoded image, and the result outlives
                            // them.
                            using (Image im = Image.FromStream(memIm))
                            {
                                //Load specific page
                                if (MultiPageIndex > -1)
                                {
                                    // The extracted frame is a temporary bitmap: it is copied and
                                    // then disposed, so only the copy is kept.
                                    using (Bitmap bm = ImageEffects.GetFrameAsBitmap(im, MultiPageIndex))
                                    {
                                        b = ImageEffects.CopyToArgb32(bm);
                                    }
                                }
                                else
                                {
                                    b = ImageEffects.CopyToArgb32(im);
                                }
                            }
                        }
                    }
                    catch {}
                }
            }
            else if (Source == ImageSource.Binary)
            {
                // A null or zero-length array counts as no content; an array shorter than
                // SourceBinaryOffset is not caught here and fails in Write instead.
                byte[] theBytes = SourceBinary;
                if (theBytes == null || theBytes.Length == 0)
                {
                    //try to load the NullImageUrl, only if defined
                    if (NullImageUrl.Length > 0)
                        b = ImageLoader.LoadBitmap(NullImageUrl, -1);
                }
                else
                {
                    try
                    {
                        using(MemoryStream memIm = new MemoryStream())
                        {
                            //if Binary Offset is specified, copy it as from there, otherwise copy it wholly
                            memIm.Write(theBytes, SourceBinaryOffset, theBytes.Length  - SourceBinaryOffset);
                            // Write leaves the position at the end of the stream, so it must be
                            // rewound before decoding. For example, offset 4 on a 104-byte array
                            // writes 100 bytes, the position is then 100, and it is reset to 0 so
                            // FromStream reads from the first copied byte.
                            memIm.Position = 0;
                            using (Image im = Image.FromStream(memIm))
                            {
                                //Load specific page
                                if (MultiPageIndex > -1)
                                {
                                    using (Bitmap bm = ImageEffects.GetFrameAsBitmap(im, MultiPageIndex))
                                    {
                                        b = ImageEffects.CopyToArgb32(bm);
                                    }
                                }
                                else
                                {
                                    b = ImageEffects.CopyToArgb32(im);
                                }
                            }
                        }
                    }
                    catch {}
                }
            }
            else if (Source == ImageSource.Image)
            {
                // For an Image source nothing is decoded; the caller's image is read in place and
                // never disposed here.
                if (SourceImage == null)
                {
                    //try to load the NullImageUrl, only if defined
                    if (NullImageUrl.Length > 0)
                        b = ImageLoader.LoadBitmap(NullImageUrl, -1);
                }
                else
                {
                    try
                    {
                        //Load specific page
                        if (MultiPageIndex > -1)
                        {
                            using (Bitmap frame = ImageEffects.GetFrameAsBitmap(SourceImage, MultiPageIndex))
                                b = ImageEffects.CopyToArgb32(frame);
                        }
                        else
                        {
                            // A copy is made even without page selection, so the returned bitmap
                            // never aliases SourceImage and disposing it leaves the element's
                            // image intact.
                            b = ImageEffects.CopyToArgb32(SourceImage);
                        }
                    }
                    catch {}
                }
            }

            //No image so far? Try to load the NullImageUrl
            if (b == null)
            {
                // Reached when the source was empty with no fallback, when a decode threw, or when
                // the first fallback load also returned null. In the last case NullImageUrl is
                // tried a second time here.
                if (NullImageUrl.Length > 0)
                {
                    src = NullImageUrl;
                    b = ImageLoader.LoadBitmap(src, -1);
                    if (b == null)
                        return null; //exit as there are no other option
                }
                else
                    return null; //exit
            }
            
            // The loaded bitmap b is disposed when the method leaves this block; the returned
            // bitmap is always a separate resample or clone of it.
            using (b)
            {
                //save the SourceDpi for informational purposes
                sourceDpi = (int)b.HorizontalResolution;

                // HorizontalResolution is a float truncated by the cast, so 299.9 becomes 299.
                // When UseSourceDpi is on, the element's Dpi is overwritten with that value and
                // stays changed after the call; view state and XML then record it.
                if (UseSourceDpi)
                {
                    //try to set the Dpi of the new ImageElement based on the source dpi
                    Dpi = sourceDpi;
                }

                // Width and Height are overwritten below with converted values for the resample,
                // so the originals are saved to be restored afterwards.
                int currWidth = Width;
                int currHeight = Height;

                // At 96 DPI Width and Height are used as they are; any other Dpi routes them
                // through ImageLoader.DpiToPixels before the resample.
                if (Dpi != 96)
                {
                    //Resize the image based on the Dpi specified
                    Height = ImageLoader.DpiToPixels(Height, Dpi);
                    Width = ImageLoader.DpiToPixels(Width, Dpi);

                    // This size fallback applies only when the caller chose the Dpi. With
                    // UseSourceDpi on, a zero size stays zero and the image is cloned at its own
                    // pixel size.
                    if (!UseSourceDpi)
                    {
                        //No size available: fall back to the image dimensions
                        if (Width == 0 || Height == 0)
                        {
                            //try to use again the image Dpi, but this only if the current dpi differs from the source dpi
                            if (Dpi != sourceDpi)
                            {
                                // Uses the bitmap's own pixel dimensions, converted with Dpi, as
                                // the target size. It is skipped when Dpi equals the source
                                // resolution, because then the bitmap already has the wanted size.
                                Height = ImageLoader.DpiToPixels(b.Height, Dpi);
                                Width = ImageLoader.DpiToPixels(b.Width, Dpi);

                            }
                        }
                    }
                }

                //get metadata
                PropertyItem[] piList = null;
                // Property items are read from the loaded bitmap before resampling, so they can be
                // written onto the new bitmap at the end.
                if (preserveMetaData)
                {
                    piList = ImageEffects.GetPropertyItemsSafe(b);
                }

                Bitmap bitmap = null;

                // Both dimensions must be positive to resample. A zero or negative Width or Height
                // falls through to a plain clone, keeping the source pixel size.
                if (Width > 0 && Height > 0)
                {
                    bitmap = ImageEffects.ResampleWithTiling(b, Width, Height, InterpolationMode.HighQualityBicubic);
                }
                else
                {
                    bitmap = ImageEffects.CloneBitmap(b);
                }

                //set resolution
                bitmap.SetResolution(Dpi, Dpi);

                // Undoes the conversion from above using the same Dpi test, so the element's Width
                // and Height are unchanged by the call and repeated calls do not compound the
                // conversion.
                if (Dpi != 96)
                {
                    Height = currHeight;
                    Width = currWidth;
                }

                //restore metadata
                if (piList != null)
                    ImageEffects.CopyPropertyItems(bitmap, piList);

                // The new bitmap carries Dpi as its resolution and, when requested, the source
                // metadata.
                return bitmap;
            }
        }

        /// <summary>
        /// Decodes the current source only to count its frames through
        /// ImageEffects.GetFrameCountSafe. It returns 0 for an empty source or on any error, and
        /// unlike GetBitmap it never consults NullImageUrl or MultiPageIndex.
        /// </summary>
        private int CalculateMultiPageCount()
        {   
            try
            {
                Image theImage = null;

                if (Source == ImageSource.File)
                {
                    string src = SourceFile;
                    if (src != null && src.Length > 0)
                    {
                        // The file is loaded with page index -1 so the whole multi-page image is
                        // available for counting; it is disposed once the count is taken.
                        theImage = ImageLoader.LoadImage(src, -1, false);                        
                        using(theImage)
                            return ImageEffects.GetFrameCountSafe(theImage);
                    }
                }
                else if (Source == ImageSource.Base64String)
                {
                    String theBase64Str = SourceBase64;
                    if (theBase64Str != null && theBase64Str.Length > 0)
                    {                                       
                        try
                        {
                            byte[] imageBytes = Convert.FromBase64String(theBase64Str);
                            // The stream stays open until the count is taken, because the decoded
                            // image may still read from it.
                            using(MemoryStream memIm = new MemoryStream(imageBytes))
                            {                     
                                theImage = Image.FromStream(memIm);
                                using (theImage)
                                {
                                    return ImageEffects.GetFrameCountSafe(theImage);
                                }
                            }
                        }
                        catch
                        {
                            return 0;
                        }
                    }
                }
                else if (Source == ImageSource.Binary)
                {            
                    byte[] theBytes = SourceBinary;

                    if (theBytes != null && theBytes.Length > 0)
                    {
                        try
                        {
                            using (MemoryStream memIm = new MemoryStream())
                            {
                                //if Binary Offset is specified, copy it as from there, otherwise copy it wholly
                                memIm.Write(theBytes, SourceBinaryOffset, theBytes.Length - SourceBinaryOffset);
                                // Rewinds after Write for the same reason as in GetBitmap:
                                // decoding must start at the first byte after the offset.
                                memIm.Position = 0;
                                theImage = Image.FromStream(memIm);
                                using (theImage)
                                {
                                    return ImageEffects.GetFrameCountSafe(theImage);
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                else if (Source == ImageSource.Image)
                {
                    if (SourceImage != null)
                    {
                        try
                        {
                            // The caller's image is counted in place and not disposed, because the
                            // element still holds it.
                            return ImageEffects.GetFrameCountSafe(SourceImage);
                        }
                        catch{}
                    }
                }

                // Reached when the selected source is empty or when a Binary or Image branch
                // swallowed an error.
                return 0;
            }
            catch 
            {
                // Catches failures not handled in the branches, such as a File source that cannot
                // be loaded.
                return 0;
            }
        }

        #region Protected/Private/Internal methods
		
        /// <summary>
        /// Stores each non-default setting as a Pair of an integer key and a value, in an
        /// ArrayList. The keys must match the cases in LoadViewState; their order in the list does
        /// not matter because the loader handles each pair on its own. Omitted settings rely on the
        /// loading element still holding its constructor defaults.
        /// </summary>
        internal override object SaveViewState()
        {
            ArrayList viewStateList = new ArrayList();

            if ( Name != String.Empty )
				viewStateList.Add(new Pair(-2,Name));

            if ( X != 0 )
                viewStateList.Add(new Pair(1,X));
            
            if ( Y != 0 )
                viewStateList.Add(new Pair(2, Y));
			
			if ( Width !=0 )
				viewStateList.Add(new Pair(-3, Width));
			
			if ( Height !=0 )
				viewStateList.Add(new Pair(-4, Height));

            // File is the constructor default, so only the other sources need a pair.
            if (Source != ImageSource.File)
				viewStateList.Add(new Pair(3, Source));

            if (SourceFile != String.Empty)
				viewStateList.Add(new Pair(4,SourceFile));

            if (SourceBase64 != String.Empty )
				viewStateList.Add(new Pair(5, SourceBase64));
            
            // Only null is treated as the default, so an empty array is still saved.
            if (SourceBinary != null)
				viewStateList.Add(new Pair(6, SourceBinary));
            
            if (SourceBinaryOffset != 0)
				viewStateList.Add(new Pair(7, SourceBinaryOffset));            
            
            // The Image object itself goes into the list, not an encoded copy.
            if(SourceImage != null)
                viewStateList.Add(new Pair(8, SourceImage));

            if(NullImageUrl != String.Empty)
                viewStateList.Add(new Pair(9, NullImageUrl));

            //Actions
            viewStateList.Add(new Pair(-1, Actions.SaveViewState()));

            // The actions state above is added unconditionally. The data-binding names that follow
            // are saved only when set, using keys 10 to 14.
            if (DataImageBase64Field != String.Empty)
                viewStateList.Add(new Pair(12, DataImageBase64Field));
            if (DataImageBinaryField != String.Empty)
                viewStateList.Add(new Pair(13, DataImageBinaryField));
            if (DataImageBinaryOffsetField != String.Empty)
                viewStateList.Add(new Pair(14, DataImageBinaryOffsetField));
            if (DataImageFileField != String.Empty)
                viewStateList.Add(new Pair(10, DataImageFileField));
            if (DataImageFileFormatString != String.Empty)
                viewStateList.Add(new Pair(11, DataImageFileFormatString));

            if (MultiPageIndex != -1)
                viewStateList.Add(new Pair(15, MultiPageIndex));            
            if (Dpi != 96)
                viewStateList.Add(new Pair(-5, Dpi));
            // Saved only when not 96; a loaded element otherwise keeps the constructor default of
            // 96.
            if (sourceDpi != 96)
                viewStateList.Add(new Pair(17, sourceDpi));
            // Saved only when false, since true is the constructor default.
            if (!useSourceDpi)
                viewStateList.Add(new Pair(16, useSourceDpi));            
            // This is saved only when true, since the constructor default is false.
            if (preserveMetaData)
                viewStateList.Add(new Pair(18, preserveMetaData));
            //general props
            if(!Visible)
                viewStateList.Add(new Pair(-6, Visible));

            return(viewStateList);
        }

        /// <summary>
        /// Reverses SaveViewState. A null state or a non-ArrayList is ignored, and list entries
        /// that are not Pairs or carry an unknown key are skipped. A value of the wrong type makes
        /// its cast throw InvalidCastException.
        /// </summary>
        internal override void LoadViewState(object savedState)
        {          
            if( savedState != null )
            {
                ArrayList viewStateList =  savedState as ArrayList;

                if ( viewStateList != null )
                {
                    Pair thePair;
                    for (int i=0; i < viewStateList.Count; i++)
                    {
                        thePair = viewStateList[i] as Pair;

                        if ( thePair != null )
                        {
                            // Keys match those written by SaveViewState; absent keys leave the
                            // element's current values in place.
                            switch ( (int)thePair.First  )
                            {
                                case -2:
                                    Name = (string)(thePair.Second);
                                    break;
								case 1:
                                    X = (int)(thePair.Second);
                                    break;
                                case 2:
                                    Y = (int)(thePair.Second);
                                    break;
								case -3:
                                    Width = (int)(thePair.Second);
                                    break;
                                case -4:
                                    Height = (int)(thePair.Second);
                                    break;
                                case -6:
                                    Visible = (bool)(thePair.Second);
                                    break;
                                case 3:
                                    Source = (ImageSource)(thePair.Second);
                                    break;                                
                                case 4:
                                    SourceFile = (string)(thePair.Second);
                                    break;
                                case 5:
                                    SourceBase64 = (string)(thePair.Second);
                                    break;
                                case 6:
                                    SourceBinary = (byte[])(thePair.Second);
                                    break;
                                case 7:
                                    SourceBinaryOffset = (int)(thePair.Second);
                                    break;
                                case -1:
								    Actions.LoadViewState(thePair.Second);
								    break;
                                case 8:
                                    SourceImage = (Image)thePair.Second;
                                    break;
                                case 9:
                                    NullImageUrl = (string)thePair.Second;
                                    break;
                                case 12:
                                    DataImageBase64Field = (string)thePair.Second;
                                    break;
                                case 13:
                                    DataImageBinaryField = (string)thePair.Second;
                                    break;
                                case 14:
                                    DataImageBinaryOffsetField = (string)thePair.Second;
                                    break;
                                case 10:
                                    DataImageFileField = (string)thePair.Second;
                                    break;
                                case 11:
                                    DataImageFileFormatString = (string)thePair.Second;
                                    break;
                                case 15:
                                    MultiPageIndex = (int)thePair.Second;
                                    break;                                                                                     
                                case -5:
                                    Dpi = (int)thePair.Second;
                                    break;
                                case 17:
                                    // Assigned through the field because SourceDpi has no setter.
                                    sourceDpi = (int)thePair.Second;
                                    break;
                                case 16:
                                    useSourceDpi = (bool)thePair.Second;
                                    break;                                    
                                case 18:
                                    preserveMetaData = (bool)thePair.Second;
                                    break;                      
                            }                            
                        }
                    }
                }
            }
        }        
        #endregion

        #region Static methods
        /// <summary>
        /// Constructs a new instance of <see cref="ImageElement"/> from a network URL.
        /// </summary>
        /// <param name="url">A valid URL.</param>
        /// <returns>An instance of <see cref="ImageElement"/> prepopulated with a network URL.</returns>
        public static ImageElement FromUrl(String url)
        {
            // Accepts the string as given, with no existence check, and stores it as a File
            // source.
            return FromUrlString(url);
        }

        /// <summary>
        /// Constructs a new instance of <see cref="ImageElement"/> from a local filepath.
        /// </summary>
        /// <param name="fileName">A valid file path.</param>
        /// <returns>An instance of <see cref="ImageElement"/> prepopulated with a local filepath.</returns>
        public static ImageElement FromFile(String fileName)
        {
            // Checks that the file exists on disk before creating the element, so the exception is
            // raised here rather than when the bitmap is built.
            if (System.IO.File.Exists(fileName))
                return FromUrlString(fileName);
            else
                throw new System.IO.FileNotFoundException(fileName);
        }

        /// <summary>
        /// Constructs a new instance of <see cref="ImageElement"/> using Base64 string.
        /// </summary>
        /// <param name="base64">The base64 string that holds the image.</param>
        /// <returns>An instance of <see cref="ImageElement"/> prepopulated with the specified base64 string.</returns>
        public static ImageElement FromBase64(String base64)
        {
            return FromBase64String(base64);
        }

        /// <summary>
        /// Constructs a new instance of <see cref="ImageElement"/> using the content of the specified binary.
        /// </summary>
        /// <param name="binaryContent">A bytre array containing the source file content.</param>        
        /// <returns>An instance of <see cref="ImageElement"/> prepopulated with the binary file content.</returns>
        public static ImageElement FromBinary(byte[] binaryContent)
        {
            // Offset 0 means the whole array is decoded.
            return FromBinary(binaryContent, 0);
        }

        /// <summary>
        /// Constructs a new instance of <see cref="ImageElement"/> using the content of the specified binary.
        /// </summary>
        /// <param name="binaryContent">A bytre array containing the source file content.</param>
        /// <param name="binaryContentOffset">An integer specifying the number of bytes that must be skipped on the binary content</param>
        /// <returns>An instance of <see cref="ImageElement"/> prepopulated with the binary file content.</returns>
        public static ImageElement FromBinary(byte[] binaryContent, int binaryContentOffset)
        {
            return FromBinaryContent(binaryContent, binaryContentOffset);
        }
        
        /// <summary>
        /// Constructs a new instance of <see cref="ImageElement"/> using the specified Image instance
        /// </summary>
        /// <param name="image">A valid instance of the <see cref="System.Drawing.Image"/> class.</param>
        /// <returns>An instance of <see cref="ImageElement"/> prepopulated with the specified image.</returns>
        public static ImageElement FromImage(Image image)
        {
            ImageElement imgElem = new ImageElement();
            imgElem.Source = ImageSource.Image;
            // The given image is stored by reference, so disposing it elsewhere also affects this
            // element.
            imgElem.SourceImage = image;            
            return imgElem;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Each private helper starts from a default element and sets only Source and its matching
        /// field or fields; every other setting keeps its constructor default.
        /// </summary>
        private static ImageElement FromUrlString(String strSourceFile)
        {
            ImageElement imgElem = new ImageElement();
            imgElem.Source = ImageSource.File;
            imgElem.SourceFile = strSourceFile;
            return imgElem;
        }
        
        private static ImageElement FromBase64String(String base64)
        {
            ImageElement imgElem = new ImageElement();
            imgElem.Source = ImageSource.Base64String;
            imgElem.SourceBase64 = base64;
            return imgElem;
        }

        private static ImageElement FromBinaryContent(byte[] binaryContent, int binaryContentOffset)
        {
            ImageElement imgElem = new ImageElement();
            imgElem.Source = ImageSource.Binary;
            imgElem.SourceBinary = binaryContent;
            imgElem.SourceBinaryOffset = binaryContentOffset;
            return imgElem;
        }
        #endregion

        /// <summary>
        /// Clone an instance of <see cref="ImageElement"/> class.
        /// </summary>
        /// <returns>An instance of <see cref="ImageElement"/> representing the source element.</returns>
        public override Element Clone()
        {
            // Builds a new element and copies every setting one by one. The SourceBinary array is
            // shared with the original because arrays are references, while SourceImage is
            // duplicated through Image.Clone. Actions are cloned individually, so changing them on
            // the copy leaves the original's actions alone.
            ImageElement elem = new ImageElement();
            elem.Name = this.Name;
            elem.X = this.X;
            elem.Y = this.Y;
            elem.Width = this.Width;
            elem.Height = this.Height;
            elem.Source = this.Source;
            elem.SourceBase64 = this.SourceBase64;
            elem.SourceBinary = this.SourceBinary;
            elem.SourceBinaryOffset = this.SourceBinaryOffset;
            elem.SourceFile = this.SourceFile;
            Image img = null;
            if (this.SourceImage != null)
                img = (Image)this.SourceImage.Clone();
            elem.SourceImage = img;
            elem.NullImageUrl = this.NullImageUrl;
            elem.DataImageBase64Field = this.DataImageBase64Field;
            elem.DataImageBinaryField = this.DataImageBinaryField;
            elem.DataImageBinaryOffsetField = this.DataImageBinaryOffsetField;
            elem.DataImageFileField = this.DataImageFileField;
            elem.DataImageFileFormatString = this.DataImageFileFormatString;
            elem.MultiPageIndex = this.MultiPageIndex;
            elem.Dpi = this.Dpi;
            elem.UseSourceDpi = this.UseSourceDpi;
            // Assigned through the field because SourceDpi is read-only.
            elem.sourceDpi = this.sourceDpi;
            elem.PreserveMetaData = this.PreserveMetaData;
            elem.Visible = this.Visible;
            //Actions
            for (int i = 0; i < this.Actions.Count; i++)
            {
                elem.Actions.Add(this.Actions[i].Clone());
            }
            return elem;
        }

        /// <summary>
        /// Produces the single string that ToXml stores for the image source. For File it is the
        /// path itself, not Base64. For Binary the whole array is encoded, including bytes before
        /// SourceBinaryOffset. For Image the picture is re-encoded in its RawFormat. An empty or
        /// null source gives an empty string.
        /// </summary>
        private string GetBase64Src()
        {
            string strImageSourceEncoded = string.Empty;
            if (Source == ImageSource.File)
            {
                strImageSourceEncoded = SourceFile;
            }
            else if (Source == ImageSource.Base64String)
            {
                strImageSourceEncoded = SourceBase64;
            }
            else if (Source == ImageSource.Binary)
            {
                if (SourceBinary != null && SourceBinary.Length > 0)
                {
                    // Encoding the full array keeps the XML round trip consistent: with 104 bytes
                    // and offset 4, all 104 bytes are written, and LoadXml restores them together
                    // with offset 4.
                    strImageSourceEncoded = Convert.ToBase64String(SourceBinary);
                }
            }
            else if (Source == ImageSource.Image)
            {
                if (SourceImage != null)
                {
                    using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                    {
                        // Saving in RawFormat writes the image in the format it was decoded from.
                        SourceImage.Save(ms, SourceImage.RawFormat);
                        strImageSourceEncoded = Convert.ToBase64String(ms.ToArray());
                    }
                }
            }

            return strImageSourceEncoded;
        }

        #region XML methods
        /// <summary>
        /// Writes the element into a new XmlDocument. Attribute and element names come from
        /// ResourceStrings. Name, position, size, Source, offset, page index, encoded source and
        /// NullImageUrl are always written. Resolution, UseSourceDpi, PreserveMetaData and Visible
        /// are written only when they differ from the defaults, and the data-binding settings are
        /// not written at all.
        /// </summary>
        internal override XmlElement ToXml()
        {
            XmlElement imgElem;
            int i;
            
            XmlDocument doc = new XmlDocument();
            imgElem = doc.CreateElement(ResourceStrings.GetString(-684614139));
            imgElem.SetAttribute(ResourceStrings.GetString(-684621200), this.Name.ToString());
            imgElem.SetAttribute(ResourceStrings.GetString(-684621301), this.X.ToString());
            imgElem.SetAttribute(ResourceStrings.GetString(-684621309), this.Y.ToString());
            imgElem.SetAttribute(ResourceStrings.GetString(-684621285), this.Width.ToString());
            imgElem.SetAttribute(ResourceStrings.GetString(-684621289), this.Height.ToString());
            imgElem.SetAttribute(ResourceStrings.GetString(-684612458), this.Source.ToString());
            imgElem.SetAttribute(ResourceStrings.GetString(-684612445), this.SourceBinaryOffset.ToString());
            imgElem.SetAttribute(ResourceStrings.GetString(-684612432), this.MultiPageIndex.ToString());                        
            // The source content goes into one attribute, in the form chosen by GetBase64Src for
            // the current Source.
            imgElem.SetAttribute(ResourceStrings.GetString(-684611771), GetBase64Src());
            imgElem.SetAttribute(ResourceStrings.GetString(-684611754), this.NullImageUrl);

            //store Bitmap.DPI for informational purposes
            if (sourceDpi != 96)
                imgElem.SetAttribute(ResourceStrings.GetString(-684611719), SourceDpi.ToString());
            
            //store the element Dpi
            if (Dpi != 96)
                imgElem.SetAttribute(ResourceStrings.GetString(-684620304), Dpi.ToString());

            // Written only when false; LoadXml tests only whether the attribute exists, not its
            // value.
            if (!useSourceDpi)
                imgElem.SetAttribute(ResourceStrings.GetString(-684611831), UseSourceDpi.ToString());

            if (preserveMetaData)
                imgElem.SetAttribute(ResourceStrings.GetString(-684614104), PreserveMetaData.ToString());
            
            if (!Visible)
                imgElem.SetAttribute(ResourceStrings.GetString(-684620388), this.Visible.ToString());

            //Actions
            if (Actions.Count > 0)
            {
                // The actions container is created only when there is at least one action, so an
                // element without actions has no child nodes.
                XmlElement actionsElem = doc.CreateElement(ResourceStrings.GetString(-684620718));                
                IXmlHolder drawingAction = null;

                for(i=0; i<Actions.Count; i++)
                {
                    drawingAction = Actions[i];
                    // Each action's XML belongs to another document, so it is deep-copied into
                    // this one with ImportNode before it can be appended.
                    actionsElem.AppendChild(doc.ImportNode(drawingAction.GetXml(), true));
                }
                
                imgElem.AppendChild(actionsElem);
            }

            return imgElem;
        }

        /// <summary>
        /// Reads an element produced by ToXml into this instance. Name, X, Y, Width, Height,
        /// NullImageUrl, offset, Source and the encoded source are required; a missing one makes
        /// reading .Value fail. Optional attributes change the element only when present, so their
        /// current values otherwise remain.
        /// </summary>
        internal override void LoadXml(XmlNode imgElem)
        {
            try
            {
                if (imgElem.Name == ResourceStrings.GetString(-684614139))
                {
                    this.Name = imgElem.Attributes[ResourceStrings.GetString(-684621200)].Value;
                    this.X = int.Parse(imgElem.Attributes[ResourceStrings.GetString(-684621301)].Value);
                    this.Y = int.Parse(imgElem.Attributes[ResourceStrings.GetString(-684621309)].Value);
                    this.Height = int.Parse(imgElem.Attributes[ResourceStrings.GetString(-684621289)].Value);
                    this.Width = int.Parse(imgElem.Attributes[ResourceStrings.GetString(-684621285)].Value);

                    if (imgElem.Attributes[ResourceStrings.GetString(-684612432)] != null)
                        this.MultiPageIndex = int.Parse(imgElem.Attributes[ResourceStrings.GetString(-684612432)].Value);

                    if (imgElem.Attributes[ResourceStrings.GetString(-684620304)] != null)
                        this.Dpi = int.Parse(imgElem.Attributes[ResourceStrings.GetString(-684620304)].Value);

                    if (imgElem.Attributes[ResourceStrings.GetString(-684611719)] != null)
                        this.sourceDpi = int.Parse(imgElem.Attributes[ResourceStrings.GetString(-684611719)].Value);

                    // The mere presence of the attribute turns the setting off, whatever value it
                    // holds.
                    if(imgElem.Attributes[ResourceStrings.GetString(-684611831)] != null)
                        this.useSourceDpi = false;

                    // As with UseSourceDpi, presence alone turns preservation on.
                    if (imgElem.Attributes[ResourceStrings.GetString(-684614104)] != null)
                        this.preserveMetaData = true;

                    if (imgElem.Attributes[ResourceStrings.GetString(-684620388)] != null)
                    {
                        TypeConverter tc = System.ComponentModel.TypeDescriptor.GetConverter(typeof(bool));
                        // The value is parsed with the standard boolean converter, so it accepts
                        // text such as True or False.
                        this.Visible = (bool)tc.ConvertFromString(imgElem.Attributes[ResourceStrings.GetString(-684620388)].Value);
                    }

                    this.NullImageUrl = imgElem.Attributes[ResourceStrings.GetString(-684611754)].Value;
                    this.SourceBinaryOffset = int.Parse(imgElem.Attributes[ResourceStrings.GetString(-684612445)].Value);

                    // The Source name is parsed as written by ToXml; an unknown name makes
                    // Enum.Parse throw.
                    this.Source = (ImageSource)Enum.Parse(typeof(ImageSource), imgElem.Attributes[ResourceStrings.GetString(-684612458)].Value); 
                    String strImageSourceEncoded = imgElem.Attributes[ResourceStrings.GetString(-684611771)].Value;

                    // Only File keeps its source type. Any other source comes back as Base64String
                    // when the offset is 0, or as Binary when it is not. So an Image source, or a
                    // Binary source with offset 0, reloads as a Base64String source holding the
                    // same content.
                    if (this.Source == ImageSource.File)
                    {
                        this.SourceFile = strImageSourceEncoded;
                    }
                    else
                    {
                        if (this.SourceBinaryOffset == 0)
                        {
                            this.Source = ImageSource.Base64String;
                            this.SourceBase64 = strImageSourceEncoded;
                        }
                        else
                        {
                            this.Source = ImageSource.Binary;
                            // The decoded bytes include the skipped prefix, matching what
                            // GetBase64Src encoded, so the stored offset still points at the image
                            // data.
                            this.SourceBinary = Convert.FromBase64String(strImageSourceEncoded);
                        }
                    }

                    //load actions
                    if (imgElem.HasChildNodes)
                    {
                            // Only the first child node is checked for the actions container.
                            // Actions whose names CreateByName does not recognise are skipped, and
                            // recognised ones are appended to any actions already present.
                            XmlNode actionsElem = imgElem.ChildNodes[0];
                            if (actionsElem.Name == ResourceStrings.GetString(-684620718))
                            {
                                XmlNode actionElem = null;
                                Action drawingAction = null;
                                for (int i = 0; i < actionsElem.ChildNodes.Count; i++ )
                                {
                                    actionElem = actionsElem.ChildNodes[i];
                                    drawingAction = Action.CreateByName(actionElem.Name);
                                    if (drawingAction != null)
                                    {
                                        ((IXmlHolder)drawingAction).SetXml(actionElem);
                                        this.Actions.Add(drawingAction);
                                    }
                                }
                            }
                    }                                       
                }
                else
                    throw new Exception(ResourceStrings.GetString(-684611812));
            }
            catch (Exception e)
            {
                // Every exception, including the name-mismatch exception raised above, is passed
                // on to the caller; the element may be left partly updated.
                throw e;
            }
        }

        #endregion
    }
}
