namespace Neodynamic.WebControls.ImageDraw {
    using System;
    using System.Drawing;
    using System.Web.UI;
    using System.Xml;

    ///<summary>
    ///Represents a transparency remove action for an Element. 
    ///</summary>
    public class RemoveTransparency : Action {
        ///<summary>
        ///Initializes a new instance of the RemoveTransparency class.
        ///</summary>
        public RemoveTransparency(){
        }

        /// <summary>
        /// Returning null is fine because every LoadViewState implementation shown here accepts
        /// null and does nothing.
        /// </summary>
        internal override object SaveViewState() {
            //no props to save
            return null;
        }

        internal override void LoadViewState(object savedState) {
            //no props to load
        }

        internal override Bitmap ApplyEffect(Bitmap bmp) {
            // The helper trims the bitmap down to its content, so the returned bitmap may be
            // smaller than the input.
            return ImageEffects.CropToContent(bmp);
        }

        /// <summary>
        /// Creates a new RemoveTransparency action that is a copy of the current Action.
        /// </summary>
        /// <returns>A new RemoveTransparency that is a copy of this Action.</returns>
        public override Action Clone() {
            return new RemoveTransparency();
        }

        internal override XmlElement ToXml() {
            XmlDocument doc = new XmlDocument();
            XmlElement el = doc.CreateElement("removetransparency");

            return el;
        }

        /// <summary>
        /// This action has no attributes, so loading only checks the element name.
        /// </summary>
        internal override void FromXml(XmlNode node) {
            try {                        
                if (node.Name != "removetransparency") {
                    throw new System.Exception("Invalid XmlNode");
                }
            }
            catch (Exception err) {
                throw err;
            }
        }
    }
}
