/*
 * Turns a bitmap by a stored angle with a chosen interpolation mode; ApplyEffect first passes the
 * angle through ImageEffects.InvertHueAngle and then hands it to ImageEffects.RotateBitmap. The
 * two settings round-trip through ASP.NET view state as numbered Pair entries holding only
 * non-default values, and through XML as attributes of a RotateAction element. Both load paths
 * assign through the property setters, so the 0 to 360 angle check also applies on reload.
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
    /// Represents an Action to Rotate an image.
    /// </summary>
    public sealed class Rotate : Action
    {

        public Rotate()
            : this(0, InterpolationMode.HighQualityBicubic)
        {
        }

        /// <summary>
        /// Writes the fields directly, so the 0 to 360 check in the Angle setter is not run for
        /// values given here.
        /// </summary>
        public Rotate(int angle, InterpolationMode interpolationMode)
        {
            _Angle = angle;
            _InterpolationMode = interpolationMode;
        }

        /// <summary>
        /// Gets or sets the rotation angle in degrees.
        /// </summary>
        [DefaultValue(0), DesignerProperty, Category("Appearance"), Description("Gets or sets the rotation angle. It is measured counterclockwise from the x-axis.")]
        public int Angle
        {
            get { return _Angle; }
            set
            {
                // Both ends are inclusive: 0 and 360 are accepted, while -1 or 361 throw.
                if (value < 0 || value > 360)
                    throw new System.ArgumentOutOfRangeException("value", "Angle must be in the range 0 - 360");
                _Angle = value;
            }
        }

        /// <summary>
        /// Gets or sets the interpolation mode to use
        /// </summary>
        [DefaultValue(typeof(InterpolationMode), "HighQualityBicubic"), DesignerProperty, Category("Appearance"), Description("Gets or sets the interpolation mode to use")]
        public InterpolationMode InterpolationMode
        {
            get { return this._InterpolationMode; }
            set { this._InterpolationMode = value; }
        }

        internal override Bitmap ApplyEffect(Bitmap source)
        {
            // The rotation uses the InvertHueAngle result cast to float, not the stored angle
            // itself; the bitmap returned is whatever RotateBitmap returns.
            return ImageEffects.RotateBitmap(source, (float)ImageEffects.InvertHueAngle(Angle), InterpolationMode);
        }

        public override Action Clone()
        {
            // Both values are value types, so the copy shares nothing with the original.
            Rotate retValue = new Rotate(this.Angle, this.InterpolationMode);
            return retValue;
        }
        
        
        internal override object SaveViewState()
        {
            // Only values that differ from the defaults are stored, keyed 1 for Angle and 2 for
            // InterpolationMode; for example Angle 90 with the default mode saves a single Pair(1,
            // 90), and an all-default instance saves an empty list rather than null.
            System.Collections.ArrayList arrLstState = new System.Collections.ArrayList();

            //Angle
            if (this.Angle != 0)
                arrLstState.Add(new System.Web.UI.Pair(1, this.Angle));
            
            //InterpolationMode
			if (this.InterpolationMode != System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic)
                arrLstState.Add(new System.Web.UI.Pair(2, this.InterpolationMode));
            
            return arrLstState;
   		}
        
        
        internal override void LoadViewState(object state)
        {
            if (state != null)
            {
                // State that is not an ArrayList is ignored, as are entries that are not Pairs and
                // keys other than 1 or 2, leaving the current values in place.
                System.Collections.ArrayList savedState = state as System.Collections.ArrayList;
                if(savedState != null)
                {
                    System.Web.UI.Pair pState;

                    for(int i = 0; i < savedState.Count; i++)
                    {
                        pState = savedState[i] as System.Web.UI.Pair;
                        
                        if (pState != null)
                        {
                            switch ((Int32)pState.First)
                            {
                                case 1: //Angle:
                                    // Goes through the setter, so a saved angle outside 0 to 360
                                    // throws here.
                                    this.Angle = (Int32)pState.Second;
                                    break;
                                case 2: //InterpolationMode:
							        this.InterpolationMode = (InterpolationMode)pState.Second;
							        break;
                            }
                        }
                    }
                }               
            }
        }

        internal override XmlElement ToXml()
        {
            // The element belongs to this new XmlDocument, so a caller adding it to another
            // document has to import it first.
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement elmAction = xmlDoc.CreateElement("RotateAction");
            elmAction.SetAttribute("Angle",  this.Angle.ToString());
            elmAction.SetAttribute("InterpolationMode",  this.InterpolationMode.ToString());
            return elmAction;
        }


        internal override void FromXml(XmlNode elmAction)
        {
            
            try
            {
                if (elmAction.Name == "RotateAction")
                {
                    // A missing Angle or InterpolationMode attribute makes the indexer return null
                    // and the .Value access throw; non-numeric text makes int.Parse throw, and the
                    // parsed angle still passes the setter's range check.
                    this.Angle = int.Parse(elmAction.Attributes["Angle"].Value);
                    this.InterpolationMode = (InterpolationMode)Enum.Parse(typeof(InterpolationMode), elmAction.Attributes["InterpolationMode"].Value);
                }
                else
                    throw new System.Exception("Invalid XmlElement format");
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }


        #region Private Members

        private int _Angle = 0;
        private InterpolationMode _InterpolationMode = InterpolationMode.HighQualityBicubic; 

        #endregion

    }
}
