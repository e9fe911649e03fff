namespace Neodynamic.WebControls.ImageDraw {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Web.UI;
    using System.Xml;

    ///<summary>
    ///Represents a pixel remove action for an Element.
    ///</summary>
    public sealed partial class RemovePixel: Action {
        ///<summary>
        ///Initializes a new instance of the RemovePixel class. Default color to remove is White.
        ///</summary>
        public RemovePixel():this(Color.White){
        }

        ///<summary>
        ///Initializes a new instance of the RemovePixel class.
        ///</summary>
        ///<param name="color">The starting color to be removed.</param>
        public RemovePixel(Color color) {
            // Tolerance starts at 0, the exact-match case, and scanning starts in all directions,
            // matching the declared defaults.
            this.color = color;
        }


        #region public properties
        /// <summary>
        /// Gets or sets the color to be removed from the target element.
        /// </summary>
        [ImageDrawProperty]
        [Category("Pixel Info")]
        [DefaultValue(typeof(Color), "White")]
        [Description("Gets or sets the color to be removed from the target element.")]
        public Color Color {
            get { return color; }
            set { color = value; }
        }

        /// <summary>
        /// Gets or sets the color tolerance for removing pixels. Color Tolerance represents the tonal range of colors that will be removed taking the specified color as starting point. If you enter 0, only adjacent pixels of exactly the same tone as the specified color will be removed; otherwise, a wider range of tones will be removed.
        /// </summary>
        [ImageDrawProperty]
        [Category("Pixel Info")]
        [Description("Gets or sets the color tolerance for removing pixels. Color Tolerance represents the tonal range of colors that will be removed taking the specified color as starting point. If you enter 0, only adjacent pixels of exactly the same tone as the specified color will be removed; otherwise, a wider range of tones will be removed.")]
        [DefaultValue(0)]
        public byte ColorTolerance {
            get { return colorTolerance; }
            // As a byte, the tolerance is limited to the range 0 to 255 by its type, with no
            // further check.
            set { colorTolerance = value; }
        }

        /// <summary>
        /// Gets or sets the direction of the pixel scanning process.
        /// </summary>
        [ImageDrawProperty]
        [Category("Behavior")]
        [Description("Gets or sets the direction of the pixel scanning process.")]
        [DefaultValue(typeof(ScanDirection), "All")]
        public ScanDirection ScanDirection {
            get { return scanDirection; }
            set { scanDirection = value; }
        }
        #endregion

        internal override Bitmap ApplyEffect(Bitmap bmp) {
            Color color = this.Color;
            // The alpha, red, green and blue parts of the colour are passed separately, with the
            // scan direction as its integer value. The helper returns a new bitmap rather than
            // changing the input.
            return ImageEffects.ApplyChromaKeyCopy(bmp, color.A, color.R, color.G, color.B, this.ColorTolerance, (int)this.ScanDirection);
        }


        /// <summary>
        /// Creates a new RemovePixel that is a copy of the current RemovePixel.
        /// </summary>
        /// <returns>A new RemovePixel that is a copy of this RemovePixel.</returns>
        public override Action Clone() {
            RemovePixel clone = new RemovePixel();

            clone.Color = this.Color;
            clone.ColorTolerance = this.ColorTolerance;
            clone.ScanDirection = this.ScanDirection;

            return clone;
        }

        internal override object SaveViewState() {
            System.Collections.ArrayList al = new System.Collections.ArrayList();

            // Only values that differ from the defaults are stored. Absent entries leave the
            // constructor's White, 0 and All in place.
            if (this.Color != Color.White) 
                al.Add(new Pair((int)ActionSerializationPropIndex.Color, this.Color));

            if (this.ColorTolerance != 0)
                al.Add(new Pair((int)ActionSerializationPropIndex.ColorTolerance, this.ColorTolerance));

            if (this.ScanDirection != ScanDirection.All)
                al.Add(new Pair((int)ActionSerializationPropIndex.ScanDirection, this.ScanDirection));

            return al;
        }

        internal override void LoadViewState(object savedState) {
            if (savedState == null) return;

            System.Collections.ArrayList l = savedState as System.Collections.ArrayList;
            if (l == null) return;

            Pair p;
            for (int i = 0; i < l.Count; i++) {
                p = l[i] as Pair;
                if (p == null) continue;    

                switch ((int)p.First) { 
                    case ((int)ActionSerializationPropIndex.Color):
                        this.Color =  (Color)p.Second;
                        break;

                    case ((int)ActionSerializationPropIndex.ColorTolerance):
                        // This cast unboxes to byte, so the stored value must have been saved as a
                        // byte, which SaveViewState does.
                        this.ColorTolerance = (byte)p.Second;
                        break;

                    case ((int)ActionSerializationPropIndex.ScanDirection):
                        this.ScanDirection = (ScanDirection)p.Second;
                        break;
                }
            }
        }

        internal override XmlElement ToXml() {
            XmlDocument doc = new XmlDocument();
            XmlElement el = doc.CreateElement("removepixel");

            el.SetAttribute("color", this.Color.ToArgb().ToString());
            el.SetAttribute("colortolerance", this.ColorTolerance.ToString());
            el.SetAttribute("scandirection", ((ScanDirection) this.ScanDirection).ToString());

            return el;
        }

        internal override void FromXml(XmlNode node) {
            try {                        
                if (node.Name == "removepixel") {
                    // Color and colortolerance are required. The tolerance must parse as a byte, 0
                    // to 255.
                    this.Color = Color.FromArgb(int.Parse(node.Attributes["color"].Value));
                    this.ColorTolerance = byte.Parse(node.Attributes["colortolerance"].Value);

                    // The scandirection attribute is optional so that older XML without it loads
                    // with All.
                    if (node.Attributes["scandirection"] != null) {
                        this.ScanDirection = (ScanDirection)Enum.Parse(typeof(ScanDirection), node.Attributes["scandirection"].Value);
                    }
                }
                else {
                    throw new System.Exception("Invalid XmlNode");
                }
            }
            catch (Exception err) {
                throw err;
            }
        }
    }
}
