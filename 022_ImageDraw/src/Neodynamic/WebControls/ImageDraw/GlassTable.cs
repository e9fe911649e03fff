/*
 * Builds a reflection effect for an image action from five values: placement mode, X and Y
 * offsets, opacity and the share of the height to reflect. ApplyEffect passes them to ImageEffects
 * and returns the bitmap it produces. In Auto mode ImageEffects places the reflection below the
 * image and the offsets are ignored. Otherwise the offsets are converted from Dpi units to pixels
 * first. The same values round-trip through ASP.NET view state, which stores only non-default
 * values under numeric keys, and through an XML element that always carries all five as strings.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Web.UI;
using System.Xml;

namespace Neodynamic.WebControls.ImageDraw {
    /// <summary>
    /// The defaults Auto, 0, 0, 100 and 75 appear in the parameterless constructor, the
    /// DefaultValue attributes and the comparisons in SaveViewState. If one copy changes and the
    /// others do not, LoadViewState restores a wrong value for any property left at the old
    /// default.
    /// </summary>
    public sealed class GlassTable : Action {
        private ReflectionLocation reflectionLocation_;
        private int reflectionLocationX_;
        private int reflectionLocationY_;
        private int reflectionOpacity_ = 100;
        private int reflectionPercentage_ = 75;

        public GlassTable()
            : this(ReflectionLocation.Auto, 0, 0, 100, 75) {
        }

        /// <summary>
        /// Uses Auto placement, so the zero X and Y passed along are never read by ApplyEffect.
        /// </summary>
        public GlassTable(int reflectionOpacity, int reflectionPercentage)
            : this(ReflectionLocation.Auto, 0, 0, reflectionOpacity, reflectionPercentage) {
        }

        /// <summary>
        /// Supplying coordinates selects Custom placement. They are in the action's Dpi units and
        /// are converted in ApplyEffect.
        /// </summary>
        public GlassTable(int reflectionLocationX, int reflectionLocationY, int reflectionOpacity, int reflectionPercentage)
            : this(ReflectionLocation.Custom, reflectionLocationX, reflectionLocationY, reflectionOpacity, reflectionPercentage) {
        }

        /// <summary>
        /// Every public constructor chains here, so this is the one place where all five fields are
        /// set together.
        /// </summary>
        internal GlassTable(ReflectionLocation reflectionLocation, int reflectionLocationX, int reflectionLocationY, int reflectionOpacity, int reflectionPercentage) {
            reflectionLocation_ = reflectionLocation;
            reflectionLocationX_ = reflectionLocationX;

            reflectionLocationY_ = reflectionLocationY;
            reflectionOpacity_ = reflectionOpacity;
            reflectionPercentage_ = reflectionPercentage;

        }

        #region Properties

        /// <summary>
        /// ApplyEffect tests only for Auto, so any other value takes the path that uses
        /// ReflectionLocationX and ReflectionLocationY.
        /// </summary>
        [DefaultValue(typeof(ReflectionLocation), "Auto")]
        [Description("Gets or sets how the reflection of the image will be positioned. If it is Auto, then the reflection will be positioned just below of the image based on its dimensions; otherwise, the reflection position must be specified by ReflectionLocationX and ReflectionLocationY properties.")]
        [Category("Layout")]
        [ImageDrawProperty]
        public ReflectionLocation ReflectionLocation {
            get { return reflectionLocation_; }
            set { reflectionLocation_ = value; }
        }

        /// <summary>
        /// Read only when ReflectionLocation is not Auto, and then converted with DpiToPixels
        /// rather than used as raw pixels.
        /// </summary>
        [DefaultValue(0)]
        [Category("Layout")]
        [Description("Gets or sets the x-coordinate of the left side of the reflection image.")]
        [ImageDrawProperty]
        public int ReflectionLocationX {
            get { return reflectionLocationX_; }
            set { reflectionLocationX_ = value; }
        }

        /// <summary>
        /// Like ReflectionLocationX, ignored in Auto mode and converted from Dpi units before use.
        /// </summary>
        [DefaultValue(0)]
        [Category("Layout")]
        [Description("Gets or sets the y-coordinate of the top side of the reflection image.")]
        [ImageDrawProperty]
        public int ReflectionLocationY {
            get { return reflectionLocationY_; }
            set { reflectionLocationY_ = value; }
        }

        [DefaultValue(100)]
        [Category("Appearance")]
        [Description("Gets or sets the percentage of transparency in the reflection")]
        [ImageDrawProperty]
        public int ReflectionOpacity {
            get { return reflectionOpacity_; }
            set {
                // Both ends are inclusive: 0 and 100 are stored, while -1 or 101 throw before the
                // field changes.
                if (value < 0 || value > 100) {
                    throw new ArgumentOutOfRangeException("value", "ReflectionOpacity should be a value between 0 and 100");
                }
                reflectionOpacity_ = value;
            }
        }

        [DefaultValue(75)]
        [Category("Appearance")]
        [Description("Gets or sets the percentage of the image height that will be reflected")]
        [ImageDrawProperty]
        public int ReflectionPercentage {
            get { return reflectionPercentage_; }
            set {
                // Same inclusive 0 to 100 range as ReflectionOpacity. The value is passed
                // unchanged to ImageEffects as its percentage argument.
                if (value < 0 || value > 100) {
                    throw new ArgumentOutOfRangeException("value", "ReflectionPercentage should be a value between 0 and 100");
                }
                reflectionPercentage_ = value;
            }
        }
        #endregion

        #region Members
        internal override Bitmap ApplyEffect(Bitmap original) {

            // Both branches pass Color.Transparent as the last argument. Only the custom branch
            // supplies a position.
            if (ReflectionLocation == ReflectionLocation.Auto) {
                return ImageEffects.ApplyReflectionAtBottom(original, ReflectionOpacity, ReflectionPercentage, Color.Transparent);
            } else {
                // X and Y are scaled by the action's Dpi before use, so they are
                // not taken as raw pixels.
                return ImageEffects.ApplyReflection(original, new Point(ImageLoader.DpiToPixels(ReflectionLocationX, Dpi), ImageLoader.DpiToPixels(ReflectionLocationY, Dpi)), ReflectionOpacity, ReflectionPercentage, Color.Transparent);

            }

        }



        /// <summary>
        /// Each value is copied through the public setters onto a fresh default instance. All five
        /// are value types, so the clone shares no state with this object.
        /// </summary>
        public override Action Clone() {
            GlassTable action = new GlassTable();
            action.ReflectionLocation = ReflectionLocation;
            action.ReflectionLocationX = ReflectionLocationX;
            action.ReflectionLocationY= ReflectionLocationY;
            action.ReflectionOpacity = ReflectionOpacity;
            action.ReflectionPercentage= ReflectionPercentage;
            return action;
        }


        /// <summary>
        /// Returns pairs only for values that differ from the defaults, and keys 1 to 5 must match
        /// the cases in LoadViewState. For example, opacity 50 with everything else default gives a
        /// single Pair(4, 50). An all-default instance gives an empty list rather than null.
        /// </summary>
        internal override Object SaveViewState() {
            //Save customized properties
            ArrayList ps = new ArrayList();
            if (ReflectionLocation != ReflectionLocation.Auto) ps.Add(new Pair(1, ReflectionLocation));
            if (ReflectionLocationX != 0) ps.Add(new Pair(2, ReflectionLocationX));
            if (ReflectionLocationY != 0) ps.Add(new Pair(3, ReflectionLocationY));
            if (ReflectionOpacity != 100) ps.Add(new Pair(4, ReflectionOpacity));
            if (ReflectionPercentage != 75) ps.Add(new Pair(5, ReflectionPercentage));
            return ps;

        }

        internal override void LoadViewState(Object state) {
            //Load saved customized properties
            if (state != null) {
                ArrayList ps = state as ArrayList;
                if (ps != null) {
                    // Pairs are applied in list order through the setters, so a stored opacity or
                    // percentage outside 0 to 100 throws. Entries that are not Pair objects, and
                    // unknown keys, are skipped. Keys that are absent leave the current values in
                    // place.
                    for (int i = 0; i < ps.Count; i++) {
                        Pair p = ps[i] as Pair;
                        if (p != null) {
                            switch ((int)p.First) {
                                case 1:
                                    ReflectionLocation = ((ReflectionLocation)p.Second);
                                    break;
                                case 2:
                                    ReflectionLocationX = ((int)p.Second);
                                    break;
                                case 3:
                                    ReflectionLocationY = ((int)p.Second);
                                    break;
                                case 4:
                                    ReflectionOpacity = ((int)p.Second);
                                    break;
                                case 5:
                                    ReflectionPercentage = ((int)p.Second);
                                    break;

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The element is owned by a new XmlDocument, so a caller must import it before appending
        /// it into another document. Unlike view state, all five values are written even when they
        /// equal their defaults.
        /// </summary>
        internal override XmlElement ToXml() {
            XmlDocument doc = new XmlDocument();
            XmlElement glassTableElement = doc.CreateElement("GlassTable");
            // The enum is written by its name, which Enum.Parse in FromXml reads back.
            glassTableElement.SetAttribute("ReflectionLocation", ReflectionLocation.ToString());
            glassTableElement.SetAttribute("ReflectionLocationX", ReflectionLocationX.ToString());
            glassTableElement.SetAttribute("ReflectionLocationY", ReflectionLocationY.ToString());
            glassTableElement.SetAttribute("ReflectionOpacity", ReflectionOpacity.ToString());
            glassTableElement.SetAttribute("ReflectionPercentage", ReflectionPercentage.ToString());
            return glassTableElement;
        }

        internal override void FromXml(XmlNode glassTableElement) {
            try {
                // A missing attribute makes the indexer return null, and reading Value then
                // throws. Properties assigned before that point keep their new values.
                if (glassTableElement.Name == "GlassTable") {
                    ReflectionLocation = ((ReflectionLocation)Enum.Parse(typeof(ReflectionLocation), glassTableElement.Attributes["ReflectionLocation"].Value));
                    ReflectionLocationX = int.Parse(glassTableElement.Attributes["ReflectionLocationX"].Value);
                    ReflectionLocationY = int.Parse(glassTableElement.Attributes["ReflectionLocationY"].Value);
                    // These go through the range-checked setters, so out-of-range numbers in the
                    // XML raise ArgumentOutOfRangeException.
                    ReflectionOpacity = int.Parse(glassTableElement.Attributes["ReflectionOpacity"].Value);
                    ReflectionPercentage = int.Parse(glassTableElement.Attributes["ReflectionPercentage"].Value);


                } else {
                    throw new Exception("GlassText expected!");
                }
            } catch (Exception ex) {
                throw ex;
            }
        }
        #endregion Members
    }
}
