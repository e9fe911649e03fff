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
    /// Represents an Action that adjust the Opacity of an Image
    /// </summary>
    public sealed class AdjustOpacity : Action
    {
        private int opacity;

        /// <summary>
        /// Initializes a new instance of the AdjustOpacity class
        /// </summary>
        public AdjustOpacity()
            : this(100)
        {
        }

        /// <summary>
        /// Initializes a new instance of the AdjustOpacity class with given opacity level.
        /// </summary>
        /// <param name="opacity">Value ranging from 0 to 100 that represents the opacity level</param>
        public AdjustOpacity(int opacity)
        {
            // The value is overwritten on the next line without any range check, so a constructor
            // argument outside 0 to 100 is kept as it is.
            this.opacity = 100;
            this.opacity = opacity;
        }


        /// <summary>
        /// Gets or sets the Opacity Level. Values range from 0 to 100.
        /// </summary>
        [Description("Gets or sets the Opacity Level. Values range from 0 to 100.")]
        [DefaultValue(100)]
        [Category("Opacity")]
        [Editor(typeof(Neodynamic.WebControls.ImageDraw.UI.SliderUITypeEditor), typeof(UITypeEditor))]
        [ActionProperty]
        public int Opacity
        {
            get { return this.opacity; }
            set
            {
                if (value < 0 || value > 100)
                    throw new ArgumentOutOfRangeException("value", FaultMessages.OpacityOutOfRange);

                this.opacity = value;
            }
        }



        /// <summary>
        /// Unlike the other adjust actions, this returns what ImageProcessor hands back, which may
        /// be a different bitmap from the argument.
        /// </summary>
        internal override Bitmap ApplyAction(Bitmap bitmap)
        {
            return ImageProcessor.AdjustOpacity(bitmap, this.Opacity);
        }

        /// <summary>
        /// Returns a copy of this Action
        /// </summary>
        /// <returns>and instance of an Action with the same settings</returns>
        public override Action Clone()
        {
            AdjustOpacity action = new AdjustOpacity(this.Opacity);

            return action;
        }

        /// <summary>
        /// The default is 100 here, not 0, so only opacities other than 100 are stored. A null
        /// state leaves Opacity at its current value.
        /// </summary>
        internal override object SaveViewState()
        {
            // if the level is the same as the default (100), 
            // then just return null 
            // to avoid the Control.ViewState to write it 
            if (this.Opacity != 100)
                return this.Opacity;
            else
                return null;
        }

        internal override void LoadViewState(
        object savedState)
        {
            if (savedState != null)
            {
                // Re-validates the range through the setter; a saved value outside 0 to 100
                // throws.
                this.Opacity = (int)savedState;
            }
        }

        internal override XmlElement ToXmlNode()
        {
            XmlDocument xmlDoc = new XmlDocument();

            XmlElement actionNode = xmlDoc.CreateElement("Action_AdjustOpacity");

            actionNode.SetAttribute("Opacity", this.Opacity.ToString());

            return actionNode;
        }

        /// <summary>
        /// A missing Opacity attribute gives a NullReferenceException, and a non-integer value
        /// gives a FormatException.
        /// </summary>
        internal override void FromXmlNode(XmlNode actionNode)
        {
            try
            {
                if (actionNode.Name == "Action_AdjustOpacity")
                {
                    this.Opacity = int.Parse(actionNode.Attributes["Opacity"].Value);
                }
                else
                    throw new Exception(FaultMessages.NotValidXmlAdjustOpacity);
            }
            catch (Exception e)
            {
                // Rethrowing with "throw e" resets the stack trace to this method.
                throw e;
            }
        }

    }
}
