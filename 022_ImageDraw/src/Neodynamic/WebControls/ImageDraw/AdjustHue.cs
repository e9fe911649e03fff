namespace Neodynamic.WebControls.ImageDraw
{
    using System;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.ComponentModel;
    using System.Xml;
    using System.Runtime.Serialization.Formatters;

    /// <summary>
    /// Represents an Action that adjust the Hue of an Image
    /// </summary>
    public sealed class AdjustHue : Action
    {
        private int angle;

        /// <summary>
        /// Initializes a new instance of the AdjustHue class
        /// </summary>
        public AdjustHue()
            : this(0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the AdjustHue class with given angle.
        /// </summary>
        /// <param name="angle">Value that represents the angle to be used to adjust the Hue in the Color Wheel</param>
        public AdjustHue(int angle)
        {
            // Unlike the Angle property, the constructor writes the field directly, so no range
            // check runs here.
            this.angle = angle;
        }


        /// <summary>
        /// Gets or sets the Hue angle. Values range from -180 to 180.
        /// </summary>
        [Description("Gets or sets the Hue angle. Values range from -180 to 180.")]
        [DefaultValue(0)]
        [Category("Hue")]
        [Editor(typeof(Neodynamic.WebControls.ImageDraw.UI.SliderUITypeEditor), typeof(UITypeEditor))]
        [ActionProperty]
        public int Angle
        {
            get { return this.angle; }
            set
            {
                if (value < -180 || value > 180)
                    throw new ArgumentOutOfRangeException("value", FaultMessages.HueOutOfRange);

                this.angle = value;
            }
        }


        /// <summary>
        /// Adjusts the bitmap in place and returns the same instance.
        /// </summary>
        internal override Bitmap ApplyAction(Bitmap bitmap)
        {
            ImageProcessor.AdjustHue(bitmap, this.Angle);
            return bitmap;
        }

        /// <summary>
        /// Returns a copy of this Action
        /// </summary>
        /// <returns>and instance of an Action with the same settings</returns>
        public override Action Clone()
        {
            // A copy made through the constructor keeps an angle the setter would reject.
            AdjustHue action = new AdjustHue(this.Angle);

            return action;
        }

        /// <summary>
        /// Keeps ViewState small: the default 0 becomes null, and LoadViewState treats null as
        /// "keep the current value".
        /// </summary>
        internal override object SaveViewState()
        {
            // if the angle is the same as the default (0), 
            // then just return null 
            // to avoid the Control.ViewState to write it 
            if (this.Angle != 0)
                return this.Angle;
            else
                return null;
        }

        /// <summary>
        /// A saved angle outside -180 to 180 throws here, because it goes through the validating
        /// setter.
        /// </summary>
        internal override void LoadViewState(
        object savedState)
        {
            if (savedState != null)
            {
                this.Angle = (int)savedState;
            }
        }

        internal override XmlElement ToXmlNode()
        {
            XmlDocument xmlDoc = new XmlDocument();

            XmlElement actionNode = xmlDoc.CreateElement("Action_AdjustHue");

            actionNode.SetAttribute("Angle", this.Angle.ToString());

            return actionNode;
        }

        /// <summary>
        /// A missing Angle attribute gives a NullReferenceException, and a non-integer value gives
        /// a FormatException.
        /// </summary>
        internal override void FromXmlNode(XmlNode actionNode)
        {
            try
            {
                if (actionNode.Name == "Action_AdjustHue")
                {
                    this.Angle = int.Parse(actionNode.Attributes["Angle"].Value);
                }
                else
                    throw new Exception(FaultMessages.NotValidXmlAdjustHue);
            }
            catch (Exception e)
            {
                // Rethrowing with "throw e" resets the stack trace to this method.
                throw e;
            }
        }

    }
}
