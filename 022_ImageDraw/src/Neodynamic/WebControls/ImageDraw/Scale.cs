/*
 * Resizes a bitmap by separate width and height percentages with a chosen interpolation mode,
 * passing all three straight to ImageEffects.ResizeByPercent. The settings round-trip through view
 * state as Pairs keyed by number, holding only non-default values. They also round-trip through
 * XML under the element name ResizeAction. Both load paths assign through the setters, so the
 * percentage range checks apply on reload.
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
    /// Represents an action to scale an image.
    /// </summary>
    public sealed class Scale : Action
    {
        public Scale()
            : this(100, 100, InterpolationMode.HighQualityBicubic)
        {
        }

        /// <summary>
        /// Assigns the fields directly, so the setter range checks are not run for constructor
        /// arguments.
        /// </summary>
        public Scale(int widthPercentage, int heightPercentage, InterpolationMode interpolationMode)
        {
            this._WidthPercentage = widthPercentage;
            this._HeightPercentage = heightPercentage;
            this._InterpolationMode = interpolationMode;
        }

        /// <summary>
        /// Gets or sets the new image width based on a percentage of the original width
        /// </summary>
        [DefaultValue(100), DesignerProperty, Category("Layout"), Description("Gets or sets the new image width based on a percentage of the original width")]
        public int WidthPercentage
        {
            get { return _WidthPercentage; }
            set
            {
                // Zero is accepted for width; negative values throw.
                if (value < 0)
                    throw new System.ArgumentOutOfRangeException("value", "WidthPercentage must be greater than or equal to zero");
                _WidthPercentage = value;

            }
        }

        /// <summary>
        /// Gets or sets the new image height based on a percentage of the original height
        /// </summary>
        [DefaultValue(100), DesignerProperty, Category("Layout"), Description("Gets or sets the new image height based on a percentage of the original height")]
        public int HeightPercentage
        {
            get { return _HeightPercentage; }
            set
            {
                // Height is checked more strictly than width: 0 throws here, so the smallest valid
                // value is 1.
                if (value < 1)
                    throw new System.ArgumentOutOfRangeException("value", "HeightPercentage must be greater than zero");
                _HeightPercentage = value;


            }
        }


        /// <summary>
        /// Gets or sets the interpolation mode to use
        /// </summary>
        [DefaultValue(typeof(InterpolationMode), "HighQualityBicubic"), DesignerProperty, Category("Appearance"), Description("Gets or sets the interpolation mode to use")]
        public InterpolationMode InterpolationMode
        {
            get { return this._InterpolationMode; }
            set { this._InterpolationMode = value;}
        }

        internal override Bitmap ApplyEffect(Bitmap source)
        {
            // The percentages are passed as stored, with no Dpi conversion as RoundCorners does
            // for its sizes.
            return ImageEffects.ResizeByPercent(source, this.WidthPercentage, this.HeightPercentage, this.InterpolationMode);
            
        }

        public override Action Clone()
        {
            Scale retValue = new Scale(this.WidthPercentage, this.HeightPercentage, this.InterpolationMode);
            return retValue;
        }
        
        
        internal override object SaveViewState()
        {
            // Stores only non-default values as Pairs keyed 1 WidthPercentage, 2 HeightPercentage,
            // 3 InterpolationMode; for example width 50 with height 100 and the default mode saves
            // just Pair(1, 50), and an all-default instance saves an empty list.
            System.Collections.ArrayList arrLstState = new System.Collections.ArrayList();

            //WidthPercentage
			if (this.WidthPercentage != 100)
                arrLstState.Add(new System.Web.UI.Pair(1, this.WidthPercentage));
            
            //HeightPercentage
			if (this.HeightPercentage != 100)
                arrLstState.Add(new System.Web.UI.Pair(2, this.HeightPercentage));
            
            //InterpolationMode
			if (this.InterpolationMode != System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic)
                arrLstState.Add(new System.Web.UI.Pair(3, this.InterpolationMode));
            
            return arrLstState;
   		}
        
        
        internal override void LoadViewState(object state)
        {
            if (state != null)
            {
                // State that is not an ArrayList, entries that are not Pairs and keys other than 1
                // to 3 are skipped; values go through the setters, so a saved height of 0 throws.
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
							    case 1: //WidthPercentage:
							        this.WidthPercentage = (Int32)pState.Second;
							        break;
							    case 2: //HeightPercentage:
							        this.HeightPercentage = (Int32)pState.Second;
							        break;
							    case 3: //InterpolationMode:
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
            XmlDocument xmlDoc = new XmlDocument();
            // The element is named ResizeAction, the name FromXml checks for, and it belongs to a
            // new XmlDocument, so adding it to another document needs an import.
            XmlElement elmAction = xmlDoc.CreateElement("ResizeAction");
            elmAction.SetAttribute("HeightPercentage", HeightPercentage.ToString());
            elmAction.SetAttribute("WidthPercentage",  WidthPercentage.ToString());
            elmAction.SetAttribute("InterpolationMode",  InterpolationMode.ToString());
            return elmAction;
        }


        internal override void FromXml(XmlNode elmAction)
        {
            
            try
            {
                // Only an element named ResizeAction is accepted; any other name throws.
                if (elmAction.Name == "ResizeAction")
                {
                    // Height is set before width, so if the width or mode attribute is missing or
                    // unparsable, the exception leaves the height already changed; a missing
                    // attribute throws on .Value of null.
                    this.HeightPercentage = int.Parse(elmAction.Attributes["HeightPercentage"].Value);
                    this.WidthPercentage = int.Parse(elmAction.Attributes["WidthPercentage"].Value);
                    // Enum.Parse takes the enum name written by ToXml and matches it
                    // case-sensitively.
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
        
        private int _WidthPercentage = 100;
        private int _HeightPercentage = 100;
        private InterpolationMode _InterpolationMode = InterpolationMode.HighQualityBicubic; 
        
        #endregion    
    }
  
}
