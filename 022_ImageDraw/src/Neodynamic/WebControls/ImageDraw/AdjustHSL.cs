namespace Neodynamic.WebControls.ImageDraw
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.ComponentModel;
    using System.Xml;
    using System.Runtime.Serialization.Formatters;

    /// <summary>
    /// Represents an Action that adjust Hue, Saturation and Lightness on the content of an Image.
    /// </summary>
    public sealed class AdjustHSL : Action
    {
        private int hue;
        private int saturation;
        private int lightness;

        /// <summary>
        /// Initializes a new instance of the AdjustHSL class
        /// </summary>
        public AdjustHSL() : this(0, 0, 0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the AdjustHSL class with given hue, saturation and lightness.
        /// </summary>
        /// <param name="hue">Value that represents the hue angle. 
        /// This member can be a value between -180 and 180</param>
        /// <param name="saturation">Value that represents the saturation level. 
        /// This member can be a value between -100 and 100</param>
        /// <param name="lightness">Value that represents the lightness level. 
        /// This member can be a value between -100 and 100</param>
        public AdjustHSL(int hue, int saturation, int lightness)
        {
            // Assigns through the properties, not the fields, so out-of-range arguments throw
            // ArgumentOutOfRangeException here rather than being stored.
            this.Hue = hue;
            this.Saturation = saturation;
            this.Lightness = lightness;
        }


        /// <summary>
        /// Gets or sets the Hue angle. Values range from -180 to 180.
        /// </summary>
        [Description("Gets or sets the Hue angle. Values range from -180 to 180.")]
        [DefaultValue(0)]
        [Category("Hue")]
        [Editor(typeof(Neodynamic.WebControls.ImageDraw.UI.SliderUITypeEditor), typeof(UITypeEditor))]
        [ActionProperty]
        public int Hue
        {
            get { return hue; }
            set
            {
                if (value < -180 || value > 180)
                    throw new ArgumentOutOfRangeException("value", FaultMessages.HueOutOfRange);

                this.hue = value;
            }
        }

        /// <summary>
        /// Gets or sets the Saturation Level. Values range from -100 to 100.
        /// </summary>
        [Description("Gets or sets the Saturation Level. Values range from -100 to 100.")]
        [DefaultValue(0)]
        [Category("Saturation")]
        [Editor(typeof(Neodynamic.WebControls.ImageDraw.UI.SliderUITypeEditor), typeof(UITypeEditor))]
        [ActionProperty]
        public int Saturation
        {
            get { return saturation; }
            set
            {
                if (value < -100 || value > 100)
                    throw new ArgumentOutOfRangeException("value", FaultMessages.SaturationOutOfRange);

                this.saturation = value;
            }
        }

        /// <summary>
        /// Gets or sets the Lightness Level. Values range from -100 to 100.
        /// </summary>
        [Description("Gets or sets the Lightness Level. Values range from -100 to 100.")]
        [DefaultValue(0)]
        [Category("Lightness")]
        [Editor(typeof(Neodynamic.WebControls.ImageDraw.UI.SliderUITypeEditor), typeof(UITypeEditor))]
        [ActionProperty]
        public int Lightness
        {
            get { return lightness; }
            set
            {
                if (value < -100 || value > 100)
                    throw new ArgumentOutOfRangeException("value", FaultMessages.LightnessOutOfRange);

                this.lightness = value;
            }
        }

        /// <summary>
        /// Works on the given bitmap in place and returns that same instance, so the caller's
        /// reference stays valid after the action runs.
        /// </summary>
        internal override Bitmap ApplyAction(Bitmap bitmap)
        {
            ImageProcessor.AdjustHSL(bitmap, this.hue, this.saturation, this.lightness);
            return bitmap;
        }

        /// <summary>
        /// Returns a copy of this Action
        /// </summary>
        /// <returns>and instance of an Action with the same settings</returns>
        public override Action Clone()
        {
            // Goes through the validating constructor, so a copy always holds values within the
            // same ranges as the source.
            AdjustHSL action = new AdjustHSL(this.Hue, this.Saturation, this.Lightness);

            return action;
        }

        /// <summary>
        /// Only values other than the default 0 are stored, each tagged 1 for Hue, 2 for Saturation
        /// and 3 for Lightness; an all-zero action yields an empty list.
        /// </summary>
        internal override object SaveViewState()
        {
            ArrayList state = new ArrayList();

            if (this.Hue != 0)
                state.Add(new Pair(1, this.Hue));

            if (this.Saturation != 0)
                state.Add(new Pair(2, this.Saturation));

            if (this.Lightness != 0)
                state.Add(new Pair(3, this.Lightness));

            return state;
        }

        /// <summary>
        /// Null or non-list state leaves the current values alone. Unknown tags and items that are
        /// not Pair are skipped, so only tags 1 to 3 change anything.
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
                    switch ((int)p.First)
                    {
                        case 1:
                            // Setting through the property re-checks the range, so a saved value
                            // outside -180 to 180 throws instead of being applied.
                            this.Hue = (int)p.Second;
                            break;

                        case 2:
                            this.Saturation = (int)p.Second;
                            break;

                        case 3:
                            this.Lightness = (int)p.Second;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The element belongs to a throwaway XmlDocument; a caller adding it to another document
        /// has to import it first.
        /// </summary>
        internal override XmlElement ToXmlNode()
        {
            XmlDocument xmlDoc = new XmlDocument();

            XmlElement actionNode = xmlDoc.CreateElement("Action_AdjustHSL");

            actionNode.SetAttribute("Hue", this.Hue.ToString());
            actionNode.SetAttribute("Lightness", this.Lightness.ToString());
            actionNode.SetAttribute("Saturation", this.Saturation.ToString());

            return actionNode;
        }

        /// <summary>
        /// All three attributes must be present and parse as integers, or a NullReferenceException
        /// or FormatException comes out of here.
        /// </summary>
        internal override void FromXmlNode(XmlNode actionNode)
        {
            try
            {
                if (actionNode.Name == "Action_AdjustHSL")
                {

                    // Values are assigned one at a time, so if a later attribute fails, the
                    // earlier ones have already changed this instance.
                    this.Hue = int.Parse(actionNode.Attributes["Hue"].Value);
                    this.Lightness = int.Parse(actionNode.Attributes["Lightness"].Value);
                    this.Saturation = int.Parse(actionNode.Attributes["Saturation"].Value);
                }
                else
                    throw new Exception(FaultMessages.NotValidXmlAdjustHSL);
            }
            catch (Exception e)
            {
                // Rethrowing with "throw e" resets the stack trace to this method.
                throw e;
            }
        }

    }
}
