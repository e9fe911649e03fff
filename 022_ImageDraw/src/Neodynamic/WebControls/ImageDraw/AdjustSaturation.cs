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
    /// Represents an Action that adjusts the Saturation level of an Image
    /// </summary>
    public sealed class AdjustSaturation : Action
    {
        private int level;

        /// <summary>
        /// Initializes a new instance of the AdjustSaturation class
        /// </summary>
        public AdjustSaturation()
            : this(0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the AdjustSaturation class with given saturation level.
        /// </summary>
        /// <param name="level">Value that represents the saturation level. 
        /// This member can be a value between -100 and 100</param>
        public AdjustSaturation(int level)
        {
            // The field is set directly, so no range check runs here; only the Level setter
            // enforces -100 to 100.
            this.level = level;
        }


        /// <summary>
        /// Gets or sets the Saturation Level. Values range from -100 to 100.
        /// </summary>
        [Description("Gets or sets the Saturation Level. Values range from -100 to 100.")]
        [DefaultValue(0)]
        [Category("Saturation")]
        [Editor(typeof(Neodynamic.WebControls.ImageDraw.UI.SliderUITypeEditor), typeof(UITypeEditor))]
        [ActionProperty]
        public int Level
        {
            get { return this.level; }
            set
            {
                if (value < -100 || value > 100)
                    throw new ArgumentOutOfRangeException("value", FaultMessages.SaturationOutOfRange);

                this.level = value;
            }
        }


        /// <summary>
        /// Adjusts the bitmap in place and returns the same instance.
        /// </summary>
        internal override Bitmap ApplyAction(Bitmap bitmap)
        {
            ImageProcessor.AdjustSaturation(bitmap, this.level);
            return bitmap;
        }

        /// <summary>
        /// Returns a copy of this Action
        /// </summary>
        /// <returns>and instance of an Action with the same settings</returns>
        public override Action Clone()
        {
            AdjustSaturation action = new AdjustSaturation(this.Level);

            return action;
        }

        /// <summary>
        /// The default level 0 becomes null, and LoadViewState leaves Level unchanged when it gets
        /// null.
        /// </summary>
        internal override object SaveViewState()
        {
            // if the level is the same as the default (0), 
            // then just return null 
            // to avoid the Control.ViewState to write it 
            if (this.Level != 0)
                return this.Level;
            else
                return null;
        }

        internal override void LoadViewState(
        object savedState)
        {
            if (savedState != null)
            {
                // A saved level outside -100 to 100 throws, because it goes through the validating
                // setter.
                this.Level = (int)savedState;
            }
        }

        internal override XmlElement ToXmlNode()
        {
            XmlDocument xmlDoc = new XmlDocument();

            XmlElement actionNode = xmlDoc.CreateElement("Action_AdjustSaturation");

            actionNode.SetAttribute("Level", this.Level.ToString());

            return actionNode;
        }

        internal override void FromXmlNode(XmlNode actionNode)
        {
            try
            {
                // The element name must match exactly; any other name raises
                // NotValidXmlAdjustSaturation.
                if (actionNode.Name == "Action_AdjustSaturation")
                {
                    this.Level = int.Parse(actionNode.Attributes["Level"].Value);
                }
                else
                    throw new Exception(FaultMessages.NotValidXmlAdjustSaturation);
            }
            catch (Exception e)
            {
                // Rethrowing with "throw e" resets the stack trace to this method.
                throw e;
            }
        }

    }
}
