namespace Neodynamic.WebControls.ImageDraw {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Web.UI;
    using System.Xml;

    ///<summary>
    ///Represents a red-eye removal action for an Element.
    ///</summary>
    public sealed partial class RedEyeRemoval: Action {
        ///<summary>
        ///Initializes a new instance of the RedEyeRemoval class
        ///with the specified action to apply.
        ///</summary>
        public RedEyeRemoval(){
            // The backing field is set directly, skipping the 0 to 100 check in the setter.
            this.threshold = 50;
        }

        #region public properties
        /// <summary>
        /// Gets or sets the rectangular areas for applying red-eye correction.
        /// </summary>
        [TypeConverter(typeof(RedEyeAreasConverter))]
        [Category("Layout")]
        [ImageDrawProperty]
        [Description("Gets or sets the rectangular areas for applying red-eye correction.")]
        [DefaultValue(null)]
        public RedEyeArea[] RedEyeAreas {
            get { return redEyeAreas; }
            set { redEyeAreas = value; }
        }

        /// <summary>
        /// Gets or sets the threshold for detecting red pixels in the red-eye areas. It takes place if and only if all threshold values in each red-eye area is set up to zero.
        /// </summary>
        [ImageDrawProperty]
        [Category("Behavior")]
        [Description("Gets or sets the threshold for detecting red pixels in the red-eye areas. It takes place if and only if all threshold values in each red-eye area is set up to zero.")]
        [DefaultValue(50)]
        public int Threshold {
            get { return this.threshold; }
            set { 
                // Only values from 0 to 100 inclusive are accepted. The check also applies when
                // loading from state or XML, so out-of-range saved data throws.
                if (value < 0 || value > 100)
                    throw new ArgumentOutOfRangeException("Threshold", "Threshold value has to be between 0 and 100");

                this.threshold = value; 
            }
        }
        #endregion

        internal override Bitmap ApplyEffect(Bitmap bmp) {
            // The bitmap is changed in place and then returned, unlike RemovePixel, which returns
            // the result of a copying call.
            ImageEffects.RemoveRedEye(bmp, RedEyeAreas, Threshold);
            return bmp;
        }

        /// <summary>
        /// Creates a new RedEyeRemoval that is a copy of the current RedEyeRemoval.
        /// </summary>
        /// <returns>A new RedEyeRemoval that is a copy of this RedEyeRemoval.</returns>
        public override Action Clone() {
            RedEyeRemoval clone = new RedEyeRemoval();

            // The areas array is shared, not copied, so editing an area through the clone also
            // changes this action.
            clone.RedEyeAreas = this.RedEyeAreas;
            clone.Threshold = this.Threshold;

            return clone;
        }

        internal override object SaveViewState() {
            System.Collections.ArrayList al = new System.Collections.ArrayList();

            if (this.RedEyeAreas != null) 
                al.Add(new Pair((int)ActionSerializationPropIndex.RedEyeAreas, this.RedEyeAreas));

            // The threshold is stored when it differs from the default, 50.
            if (this.Threshold != 50)
                al.Add(new Pair((int)ActionSerializationPropIndex.Threshold, this.Threshold));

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
                    case ((int)ActionSerializationPropIndex.RedEyeAreas):
                        this.RedEyeAreas =  (RedEyeArea[])p.Second;
                        break;

                    case ((int)ActionSerializationPropIndex.Threshold):
                        this.Threshold = (int)p.Second;
                        break;
                }
            }
        }

        internal override XmlElement ToXml() {
            XmlDocument doc = new XmlDocument();
            XmlElement el = doc.CreateElement("redeyeremoval");
            RedEyeAreasConverter conv = new RedEyeAreasConverter();

            // A null RedEyeAreas is still written, as whatever the converter produces for null.
            el.SetAttribute("redeyeareas", conv.ConvertToString(this.RedEyeAreas));
            el.SetAttribute("threshold", this.Threshold.ToString());

            return el;
        }

        internal override void FromXml(XmlNode node) {
            try {                        
                if (node.Name == "redeyeremoval") {
                    // Both attributes are required; a missing one ends in an exception.
                    this.Threshold = int.Parse(node.Attributes["threshold"].Value);

                    RedEyeAreasConverter conv = new RedEyeAreasConverter();
                    this.RedEyeAreas =  (RedEyeArea[])conv.ConvertFromString(node.Attributes["redeyeareas"].Value);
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
