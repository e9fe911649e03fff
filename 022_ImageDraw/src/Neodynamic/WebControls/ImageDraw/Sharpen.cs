/*
 * Wraps a SharpenFilter as an image action with no settings: ApplyEffect builds a new filter on
 * each call and returns what its Apply gives back. With nothing to store, view state is always
 * null, loading ignores it, and the XML form is an empty SharpenAction element that FromXml only
 * checks by name.
 */
using System;
using System.Web.UI.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Xml;

namespace Neodynamic.WebControls.ImageDraw
{
    /// <summary>
    /// Represents an action to sharpen an image.
    /// </summary>
    public sealed class Sharpen : Action
    {
        public Sharpen()
        {
        }

        internal override Bitmap ApplyEffect(Bitmap source)
        {
            SharpenFilter s = new SharpenFilter();
            return s.Apply(source);
        }

        public override Action Clone()
        {
            return new Sharpen();
        }

        internal override object SaveViewState()
        {
            // There is nothing to save, so null is returned; LoadViewState accepts any state and
            // does nothing with it.
            return null;
        }


        internal override void LoadViewState(object state)
        {
           
        }

        internal override XmlElement ToXml()
        {
            XmlDocument xmlDoc = new XmlDocument();
            return xmlDoc.CreateElement("SharpenAction");
        }


        internal override void FromXml(XmlNode elmAction)
        {
            
            try
            {
                if (elmAction.Name != "SharpenAction")
                    throw new System.Exception("Invalid XmlElement format");
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }


    }
   
}
