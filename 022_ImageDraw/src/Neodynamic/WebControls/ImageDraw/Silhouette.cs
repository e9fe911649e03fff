/*
 * Turns a bitmap into a silhouette by calling ImageEffects.FillWithColorSafely with a single
 * stored color that defaults to gray. Unlike the other actions, its view state is the Color itself
 * rather than a list of Pairs, and it is null when the color equals Color.Gray. XML keeps the
 * color as its signed ARGB integer in a SilhouetteAction element.
 */
using System;
using System.ComponentModel;
using System.Web.UI.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Xml;



namespace Neodynamic.WebControls.ImageDraw
{
    /// <summary>
    /// Represents an action to turn an image into a silhouette.
    /// </summary>
    public sealed class Silhouette : Action
    {
        public Silhouette()
            : this(Color.Gray)
        {
            
        }


        public Silhouette(Color color)
        {
            this._Color = color;
        }

        /// <summary>
        /// Gets or sets the Silhouette color
        /// </summary>
        [DefaultValue(typeof(Color), "Gray"), DesignerProperty, Category("Appearance"), Description("Gets or sets the Silhouette color")]
        public Color Color
        {
            get { return _Color; }
            set { _Color = value; }
        }

        internal override Bitmap ApplyEffect(Bitmap source)
        {
            // Returns the source instance itself, not a new bitmap.
            ImageEffects.FillWithColorSafely(source, Color);
            return source;
        }

        public override Action Clone()
        {
            Silhouette retValue = new Silhouette(Color);
            return retValue;
        }

        internal override object SaveViewState()
        {
            // Color equality also compares how a color was created, so a gray read back by FromXml
            // through Color.FromArgb differs from Color.Gray and is saved.
            if (this.Color != Color.Gray)
                return Color;

            return null;


        }


        internal override void LoadViewState(object state)
        {
            if (state != null)
            {
                // Any non-null state must be a boxed Color, or the cast throws.
                this.Color  = (Color)state;
                
            }
        }

        internal override XmlElement ToXml()
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement elmAction = xmlDoc.CreateElement("SilhouetteAction");
            elmAction.SetAttribute("Color", this.Color.ToArgb().ToString());
            return elmAction;
        }


        internal override void FromXml(XmlNode elmAction)
        {
            
            try
            {
                if (elmAction.Name == "SilhouetteAction")
                    this.Color = Color.FromArgb(int.Parse(elmAction.Attributes["Color"].Value));
                else
                    throw new System.Exception("Invalid XmlElement format");
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        private Color _Color = Color.Gray;
    }
  
}
