/*
 * Applies a bitmap mask to a target bitmap, at a centered or explicit position. The mask comes
 * from one of four sources: a file path or URL, a Base64 string, a byte array read after a skip
 * offset, or an in-memory Image. GetMaskType sets a fixed priority among those sources, and
 * rendering and XML saving both follow it, so the non-empty source with the highest priority wins
 * and the others are ignored. ApplyAction turns the chosen source into a temporary Bitmap through
 * ImageElement, passes it to ImageProcessor and then disposes it. Settings round-trip through view
 * state as keyed pairs and through XML attributes, where every non-file source is written as
 * Base64 text.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.IO;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using System.Xml;
using System.Runtime.Serialization.Formatters;

namespace Neodynamic.WebControls.ImageDraw
{
    /// <summary>
    ///  Represent a Bitmap Mask object. 
    /// It is defined by a bitmap (represented as a File, a Base64 string, an Image or a Binary), 
    /// a location and a size.
    /// </summary>
    public sealed class BitmapMask : Action
    {
        /// <summary>
        /// Member names are written into XML by ToString and read back by Enum.Parse, so renaming a
        /// member makes previously saved XML fail to load.
        /// </summary>
        private enum MaskType
        {
            File,
            Base64,
            Binary,
            Image
        }

        private BitmapMaskLocation maskLocation;
        private int maskLocationX;
        private int maskLocationY;
        private string maskFile;
        private string maskBase64;
        private byte[] maskBinary;
        /// <summary>
        /// Used only when the mask comes from MaskBinary; it is passed to ImageElement.FromBinary
        /// together with the array.
        /// </summary>
        private int maskBinaryOffset;
        /// <summary>
        /// This class never disposes the image; Clone gives each copy its own clone instead of
        /// sharing this instance.
        /// </summary>
        private Image maskImage;

        /// <summary>
        /// Initializes a new instance of the BitmapMask class
        /// </summary>
        public BitmapMask()
            : this(BitmapMaskLocation.Center, 0, 0, string.Empty, string.Empty, null)
        {
        }


        /// <summary>
        /// The default constructor calls this with empty strings and a null array, so with no
        /// source set GetMaskType falls back to File.
        /// </summary>
        internal BitmapMask(BitmapMaskLocation maskLocation, int maskLocationX, int maskLocationY,
            string maskFile, string maskBase64, byte[] maskBinary)
        {
            this.maskFile = string.Empty;
            this.maskBase64 = string.Empty;

            this.maskLocation = maskLocation;
            this.maskLocationX = maskLocationX;
            this.maskLocationY = maskLocationY;

            this.maskFile = maskFile;
            this.maskBase64 = maskBase64;
            this.maskBinary = maskBinary;
        }



        /// <summary>
        /// Gets or sets how the bitmap mask object will be positioned on the target element. 
        /// If it is 'Center', then the bitmap mask object will be centered on the target 
        /// element; otherwise, the bitmap mask position must be specified by MaskLocationX and 
        /// MaskLocationY properties.
        /// </summary>
        [Description("Gets or sets how the bitmap mask object will be positioned on the target element. " +
        "If it is 'Center', then the bitmap mask object will be centered on the target element; otherwise, the bitmap mask position must be specified by MaskLocationX and MaskLocationY properties.")]
        [DefaultValue(BitmapMaskLocation.Center)]
        [Category("Layout")]
        [ActionProperty]
        public BitmapMaskLocation MaskLocation
        {
            get { return this.maskLocation; }
            set { this.maskLocation = value; }
        }



        /// <summary>
        /// Gets or sets the x-coordinate of the left side of the bitmap mask object.
        /// </summary>
        [Description("Gets or sets the x-coordinate of the left side of the bitmap mask object.")]
        [DefaultValue(0)]
        [Category("Layout")]
        [ActionProperty]
        public int MaskLocationX
        {
            get { return this.maskLocationX; }
            set { this.maskLocationX = value; }
        }


        /// <summary>
        /// Gets or sets the y-coordinate of the top side of the bitmap mask object.
        /// </summary>
        [Description("Gets or sets the y-coordinate of the top side of the bitmap mask object.")]
        [DefaultValue(0)]
        [Category("Layout")]
        [ActionProperty]
        public int MaskLocationY
        {
            get { return this.maskLocationY; }
            set { this.maskLocationY = value; }
        }


        /// <summary>
        /// Gets or sets the bitmap mask file path or URL
        /// </summary>
        [Description("Gets or sets the bitmap mask file path or URL")]
        [DefaultValue("")]
        [Category("Appearance")]
        [Editor(typeof(Neodynamic.WebControls.ImageDraw.UI.MaskFileUITypeEditor), typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.Repaint)]
        [ActionProperty]
        public string MaskFile
        {
            get { return this.maskFile; }
            set { this.maskFile = value; }
        }

        /// <summary>
        /// Gets or sets the Base64 string of the bitmap mask content
        /// </summary>
        [Description("Gets or sets the Base64 string of the bitmap mask content")]
        [DefaultValue("")]
        [Category("Appearance")]
        [Editor(typeof(Neodynamic.WebControls.ImageDraw.UI.MaskFileUITypeEditor), typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Browsable(true)]
        public string MaskBase64
        {
            get { return this.maskBase64; }
            set { this.maskBase64 = value; }
        }

        /// <summary>
        /// Gets or sets the binary content of the bitmap mask
        /// </summary>
        [Description("Gets or sets the binary content of the bitmap mask")]
        [DefaultValue(null)]
        [Category("Appearance")]
        [Editor(typeof(Neodynamic.WebControls.ImageDraw.UI.MaskFileUITypeEditor), typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Browsable(true)]
        public byte[] MaskBinary
        {
            get { return this.maskBinary; }
            set { this.maskBinary = value; }
        }

        /// <summary>
        /// Gets or sets the number of bytes that must be skipped on the source image when generating the bitmap mask based on the MaskBinary property
        /// </summary>
        [Description("Gets or sets the number of bytes that must be skipped on the source image when generating the bitmap mask based on the MaskBinary property")]
        [DefaultValue(0)]
        [Category("Appearance")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Browsable(true)]
        public int MaskBinaryOffset
        {
            get { return this.maskBinaryOffset; }
            set { this.maskBinaryOffset = value; }
        }


        /// <summary>
        /// Gets or sets the content of the bitmap mask
        /// </summary>
        [Description("Gets or sets the content of the bitmap mask")]
        [DefaultValue(null)]
        [Category("Appearance")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Browsable(true)]
        public Image MaskImage
        {
            get { return this.maskImage; }
            set { this.maskImage = value; }
        }




        /// <summary>
        /// Any exception while building or applying the mask is swallowed, and the bitmap passed in
        /// is still returned, so a bad mask source produces no error for the caller.
        /// </summary>
        internal override Bitmap ApplyAction(Bitmap bitmap)
        {
            try
            {
                // The mask bitmap is created fresh on each call and disposed by the using block
                // once ImageProcessor has applied it to the target.
                using (Bitmap mask = GetBitmapMaskFromCurrentSettings())
                    ImageProcessor.ApplyBitmapMask(bitmap, mask, this.MaskLocation, this.MaskLocationX, this.MaskLocationY);
            }
            catch
            {
                //just ignore
            }

            // The same Bitmap instance is returned; any change ImageProcessor makes is applied to
            // it in place, not to a copy.
            return bitmap;
        }


        /// <summary>
        /// Returns a copy of this Action
        /// </summary>
        /// <returns>and instance of an Action with the same settings</returns>
        public override Action Clone()
        {

            BitmapMask action = new BitmapMask();
            action.MaskLocation = this.MaskLocation;
            action.MaskLocationX = this.MaskLocationX;
            action.MaskLocationY = this.MaskLocationY;

            action.MaskBase64 = this.MaskBase64;
            // Arrays are copied by reference, so the clone shares this byte array, and changing
            // its contents affects both actions.
            action.MaskBinary = this.MaskBinary;
            action.MaskBinaryOffset = this.MaskBinaryOffset;
            action.MaskFile = this.MaskFile;

            Image img = null;
            if (this.MaskImage != null)
            {
                // Image.Clone gives the copy its own image, so disposing one action's image does
                // not invalidate the other's.
                img = (Image)this.MaskImage.Clone();
            }
            action.MaskImage = img;

            return action;
        }

        /// <summary>
        /// Only values that differ from the constructor defaults are stored, each tagged with a key
        /// from 1 to 8 that LoadViewState switches on. For example, MaskLocationX 10 with
        /// everything else default saves just the pair (2, 10).
        /// </summary>
        internal override object SaveViewState()
        {
            ArrayList state = new ArrayList();

            if (this.MaskLocation != BitmapMaskLocation.Center)
                state.Add(new Pair(1, this.MaskLocation));

            if (this.MaskLocationX != 0)
                state.Add(new Pair(2, this.MaskLocationX));

            if (this.MaskLocationY != 0)
                state.Add(new Pair(3, this.MaskLocationY));

            // The comparison is with string.Empty, so a null MaskFile is not equal to it and is
            // still stored under key 4.
            if (this.MaskFile != string.Empty)
                state.Add(new Pair(4, this.MaskFile));

            if (this.MaskBase64 != string.Empty)
                state.Add(new Pair(5, this.MaskBase64));

            if (this.MaskBinary != null)
                state.Add(new Pair(6, this.MaskBinary));

            if (this.MaskBinaryOffset != 0)
                state.Add(new Pair(7, this.MaskBinaryOffset));

            if (this.MaskImage != null)
                state.Add(new Pair(8, this.MaskImage));

            return state;
        }

        /// <summary>
        /// Properties whose keys are absent keep their current values instead of being reset to
        /// defaults, and entries that are not Pairs or carry unknown keys are skipped.
        /// </summary>
        internal override void LoadViewState(
        object savedState)
        {
            if (savedState == null)
                return;

            if (!(savedState is ArrayList))
                return;

            ArrayList state = (ArrayList)savedState;
            foreach (object item in state)
            {
                Pair p = item as Pair;
                if (p != null)
                {
                    // The keys must stay in step with SaveViewState; a changed number would assign
                    // a saved value to the wrong property or fail the cast.
                    switch ((int)p.First)
                    {
                        case 1:
                            this.MaskLocation = (BitmapMaskLocation)p.Second;
                            break;

                        case 2:
                            this.MaskLocationX = (int)p.Second;
                            break;

                        case 3:
                            this.MaskLocationY = (int)p.Second;
                            break;

                        case 4:
                            this.MaskFile = (string)p.Second;
                            break;

                        case 5:
                            this.MaskBase64 = (string)p.Second;
                            break;

                        case 6:
                            this.MaskBinary = (byte[])p.Second;
                            break;

                        case 7:
                            this.MaskBinaryOffset = (int)p.Second;
                            break;

                        case 8:
                            this.MaskImage = (Image)p.Second;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The saved MaskType and MaskData come from the same source. GetMaskData follows the
        /// priority of GetMaskType, so the data written always matches the type written.
        /// </summary>
        internal override XmlElement ToXmlNode()
        {
            XmlDocument xmlDoc = new XmlDocument();

            XmlElement actionNode = xmlDoc.CreateElement("Action_BitmapMask");

            actionNode.SetAttribute("MaskLocation", this.MaskLocation.ToString());
            actionNode.SetAttribute("MaskLocationX", this.MaskLocationX.ToString());
            actionNode.SetAttribute("MaskLocationY", this.MaskLocationY.ToString());
            actionNode.SetAttribute("MaskType", GetMaskType().ToString());
            actionNode.SetAttribute("MaskData", GetMaskData());
            // The offset is written for every mask type, and FromXmlNode reads it first to decide
            // how to decode the data.
            actionNode.SetAttribute("MaskBinaryOffset", this.MaskBinaryOffset.ToString());

            return actionNode;
        }

        internal override void FromXmlNode(XmlNode actionNode)
        {
            try
            {
                if (actionNode.Name == "Action_BitmapMask")
                {
                    // Every attribute read here must be present, because indexing a missing one
                    // yields null and dereferencing .Value throws, which the catch below rethrows.
                    this.MaskLocation = (BitmapMaskLocation)Enum.Parse(typeof(BitmapMaskLocation), actionNode.Attributes["MaskLocation"].Value);
                    this.MaskLocationX = int.Parse(actionNode.Attributes["MaskLocationX"].Value);
                    this.MaskLocationY = int.Parse(actionNode.Attributes["MaskLocationY"].Value);
                    this.MaskBinaryOffset = int.Parse(actionNode.Attributes["MaskBinaryOffset"].Value);

                    // Enum.Parse throws on a name that is not one of the four MaskType members, so
                    // XML carrying an unknown type fails to load.
                    MaskType type = (MaskType)Enum.Parse(typeof(MaskType), actionNode.Attributes["MaskType"].Value);
                    string data = actionNode.Attributes["MaskData"].Value;
                    switch (type)
                    {
                        case MaskType.File:
                            this.MaskFile = data;
                            break;

                        // Base64, Binary and Image data all arrive as Base64 text. With offset 0
                        // the text is kept as MaskBase64; otherwise it is decoded into MaskBinary
                        // so the offset can be applied to those bytes. For example, an Image saved
                        // with offset 0 reloads as a Base64 mask.
                        default:
                            // Only the one mask property matching the data is assigned here, and
                            // the others keep their current values; GetMaskType's priority then
                            // decides which source is actually used.
                            if (this.MaskBinaryOffset == 0)
                                this.MaskBase64 = data;
                            else
                                this.MaskBinary = Convert.FromBase64String(data);

                            break;
                    }
                }
                else
                    throw new Exception(FaultMessages.NotValidXmlBitmapMask);
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        //private methods
        private MaskType GetMaskType()
        {
            // Priority is Base64, then Binary, then Image, with File as the fallback. For example,
            // if both MaskFile and MaskBase64 are set, Base64 wins and the file is ignored; if
            // nothing is set, File is returned even when MaskFile is empty.
            MaskType type = MaskType.File;

            // Null and zero-length values are both treated as unset, so an empty array or string
            // never selects its source.
            if (this.MaskBase64 != null && this.MaskBase64.Length > 0)
                type = MaskType.Base64;

            else if (this.MaskBinary != null && this.MaskBinary.Length > 0)
                type = MaskType.Binary;

            else if (this.MaskImage != null)
                type = MaskType.Image;

            return type;
        }

        private string GetMaskData()
        {
            string data = string.Empty;
            // Checking File first keeps the returned data in line with the type; otherwise each
            // branch repeats GetMaskType's tests in the same order.
            if (this.GetMaskType() == MaskType.File)
                data = this.MaskFile ?? string.Empty;

            else if (this.MaskBase64 != null && this.MaskBase64.Length > 0)
                data = this.MaskBase64;

            else if (this.MaskBinary != null && this.MaskBinary.Length > 0)
                data = Convert.ToBase64String(this.MaskBinary);

            else if (this.MaskImage != null)
            {
                // The image is re-encoded in its RawFormat, so the saved bytes depend on the
                // format the Image was loaded from; in-memory bitmaps are encoded as PNG.
                using (MemoryStream ms = new MemoryStream())
                {
                    this.MaskImage.Save(ms, this.MaskImage.RawFormat.Guid == ImageFormat.MemoryBmp.Guid ? ImageFormat.Png : this.MaskImage.RawFormat);
                    data = Convert.ToBase64String(ms.ToArray());
                }
            }

            return data;
        }

        /// <summary>
        /// Every MaskType member has a case in the switch, so imgER is assigned before
        /// RenderToBitmap is called.
        /// </summary>
        private Bitmap GetBitmapMaskFromCurrentSettings()
        {
            ImageElement imgER = null;

            MaskType type = this.GetMaskType();
            switch (type)
            {
                case MaskType.File:
                    imgER = ImageElement.FromUrl(this.MaskFile);
                    break;

                case MaskType.Base64:
                    imgER = ImageElement.FromBase64(this.MaskBase64);
                    break;

                case MaskType.Binary:
                    // The offset applies only to this source; a mask given as a file, Base64
                    // string or Image ignores MaskBinaryOffset.
                    imgER = ImageElement.FromBinary(this.MaskBinary, this.MaskBinaryOffset);
                    break;

                case MaskType.Image:
                    imgER = ImageElement.FromImage(this.MaskImage);
                    break;
            }

            // The mask is rendered onto a transparent fill into a new Bitmap, and the caller owns
            // that bitmap and must dispose it, as ApplyAction does.
            return imgER.RenderToBitmap(new Fill(Color.Transparent), false);
        }

    }


}
