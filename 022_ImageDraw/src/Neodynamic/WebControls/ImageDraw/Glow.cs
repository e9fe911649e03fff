/*
 * Describes a glow as a colour, an opacity and a softness, and applies it by having
 * ImageEffects.AddBorderKeepingSize draw a border of that colour. Softness, converted from Dpi
 * units, is the border width. The values persist to view state as numbered pairs, one per
 * non-default value, and to XML with the colour stored as its ARGB integer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Web.UI;
using System.Drawing.Imaging;
using System.Xml;
namespace Neodynamic.WebControls.ImageDraw {
    public sealed class Glow : Action {
        private Color color_ = Color.Black;
        private int opacity_ = 100;
        private int softness_ = 5;

        /// <summary>
        /// These defaults must stay equal to the ones tested in SaveViewState, or restored state
        /// comes back wrong.
        /// </summary>
        public Glow() : this(Color.Black, 100, 5) { }
        public Glow(
            Color color, int opacity, int softness)
        {
            color_ = color;
            opacity_ = opacity;
            softness_ = softness;
        }

        [DefaultValue(typeof(Color), "Black")]
        [Category("Appearance")]
        [Description("Gets or sets the color of the glow")]
        [ImageDrawProperty]
        public Color Color {
            get { return color_; }
            set { color_ = value; }
        }

        [DefaultValue(100)]
        [Category("Appearance")]
        [Description("Gets or sets the percentage of transparency in the glow")]
        [ImageDrawProperty]
        public int Opacity {
            get { return opacity_; }
            set {
                // Inclusive range: 0 and 100 are accepted, and anything outside throws before the
                // field changes.
                if (value < 0 || value > 100) {
                    throw new ArgumentOutOfRangeException("value", "Opacity should be a value between 0 and 100");
                }
                opacity_ = value;
            }
        }

        [DefaultValue(5)]
        [Category("Appearance")]
        [Description("Gets or sets the sharpness of the glow")]
        [ImageDrawProperty]
        public int Softness {
            get { return softness_; }
            set {
                // Only negative values are rejected; there is no upper limit.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("value", "Softness should be a value between 0 and max");
                }
                softness_ = value;
            }
        }



        internal override Bitmap ApplyEffect(Bitmap original) {
            // Softness is scaled by the action's Dpi before it is used as the
            // border width.
            return ImageEffects.AddBorderKeepingSize(original, ImageLoader.DpiToPixels(Softness, Dpi), Color, Opacity);
        }

        /// <summary>
        /// Builds the copy through the three-argument constructor. Color is a struct, so the copy
        /// shares nothing with this instance.
        /// </summary>
        public override Action Clone() {
            return new Glow(Color, Opacity, Softness);
        }

        /// <summary>
        /// For example, a red glow with default opacity and softness saves only Pair(1, Color.Red).
        /// Color equality also compares whether a colour is named, so Color.FromArgb with black's
        /// value differs from Color.Black and is saved.
        /// </summary>
        internal override Object SaveViewState() {
            //Save customized properties
            ArrayList ps = new ArrayList();
            if (Color != Color.Black) ps.Add(new Pair(1, Color));
            if (Opacity != 100) ps.Add(new Pair(2, Opacity));
            if (Softness != 5) ps.Add(new Pair(3, Softness));
            return ps;
        }

        internal override void LoadViewState(Object state) {
            //Load saved customized properties
            if (state != null) {
                ArrayList ps = state as ArrayList;
                if (ps != null) {
                    for (int i = 0; i < ps.Count; i++) {
                        Pair p = ps[i] as Pair;
                        if (p != null) {
                            // Keys 1 to 3 must match those written in SaveViewState. Unknown keys
                            // are ignored.
                            switch ((int)p.First) {
                            case 1:
                                Color = ((Color)p.Second);
                                break;
                            case 2:
                                Opacity = ((int)p.Second);
                                break;
                            case 3:
                                Softness = ((int)p.Second);
                                break;

                            }
                        }
                    }
                }
            }
        }

        internal override XmlElement ToXml() {
            XmlDocument doc = new XmlDocument();
            XmlElement element = doc.CreateElement("Glow");
            // The colour is written as its signed ARGB integer, for example -16777216 for opaque
            // black. FromXml rebuilds it with Color.FromArgb, so a named colour comes back
            // unnamed.
            element.SetAttribute("Color", Color.ToArgb().ToString());
            element.SetAttribute("Opacity", Opacity.ToString());
            element.SetAttribute("Softness", Softness.ToString());
            return element;
        }

        internal override void FromXml(XmlNode element) {
            try {
                // A missing attribute makes the indexer return null and reading Value throws.
                // Properties assigned before that point keep their new values.
                if (element.Name == "Glow") {
                    Color = Color.FromArgb(int.Parse(element.Attributes["Color"].Value));
                    Opacity = int.Parse(element.Attributes["Opacity"].Value);
                    Softness = int.Parse(element.Attributes["Softness"].Value);

                } else {
                    throw new Exception("Glow expected!");
                }
            } catch (Exception ex) {
                throw ex;
            }
        }
    }
}
