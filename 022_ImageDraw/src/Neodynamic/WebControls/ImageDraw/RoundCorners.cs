/*
 * Rounds the corners of a bitmap and draws a border along them, using a roundness, border color,
 * border width and a Corners selection. Roundness and border width are converted with the
 * inherited Dpi value through ImageLoader.DpiToPixels before ImageEffects.AddRoundedBorderCorners
 * draws them. All four settings round-trip through view state as Pairs keyed by number, storing
 * only values that differ from the defaults. They also round-trip through a RoundCornersAction XML
 * element, where the color is kept as an ARGB integer.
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
    /// Represents an action to round the corners of an image.
    /// </summary>
    public sealed class RoundCorners : Action
    {
        public RoundCorners()
            : this(10, Color.White, 1)
        {
        }

        /// <summary>
        /// Corners is not a parameter; it keeps its field default of All and has to be set
        /// separately, which Clone does.
        /// </summary>
        public RoundCorners(int roundness, Color borderColor, int borderWidth)
        {
            this._Roundness = roundness;
            this._BorderColor = borderColor;
            this._BorderWidth = borderWidth;
        }

        /// <summary>
        /// Gets or sets the corner roundness
        /// </summary>
        [DefaultValue(10), DesignerProperty, Category("Appearance"), Description("Gets or sets the corner roundness")]
        public int Roundness
        {
            get { return _Roundness; }
            set
            {
                if (value < 0)
                    throw new System.ArgumentOutOfRangeException("value", "Roundness must be greater than or equal to zero");

                this._Roundness = value;
                
            }
        }

        /// <summary>
        /// Gets or sets the border color
        /// </summary>
        [DefaultValue(typeof(Color), "White"), DesignerProperty, Category("Appearance"), Description("Gets or sets the border color")]
        public System.Drawing.Color BorderColor
        {
            get { return this._BorderColor; }
            set { this._BorderColor = value; }
        }

        /// <summary>
        /// Gets or sets the border width
        /// </summary>
        [DefaultValue(1), DesignerProperty, Category("Appearance"), Description("Gets or sets the border width")]
        public int BorderWidth
        {
            get { return _BorderWidth; }
            set
            {
                if (value < 0)
                    throw new System.ArgumentOutOfRangeException("value", "Roundness must be greater than or equal to zero");

                this._BorderWidth = value;
                
            }
        }


        /// <summary>
        /// Gets or sets what corners will be rounded.
        /// </summary>
        [DefaultValue(typeof(Corners),"All"), DesignerProperty, Category("Appearance"), Description("Gets or sets what corners will be rounded.")]
        public Corners Corners
        {
            get { return this._Corners; }
            set { this._Corners = value; }
        }

        internal override Bitmap ApplyEffect(Bitmap source)
        {
            // Roundness and BorderWidth are converted with this.Dpi through
            // ImageLoader.DpiToPixels, and the converted width is cast to float before drawing.
            return ImageEffects.AddRoundedBorderCorners(source, ImageLoader.DpiToPixels(this.Roundness, this.Dpi), this.BorderColor, (float)ImageLoader.DpiToPixels(this.BorderWidth, this.Dpi), this.Corners);
        }

        public override Action Clone()
        {
            RoundCorners retValue = new RoundCorners(this.Roundness, this.BorderColor, this.BorderWidth);
            // Corners has no constructor parameter, so it is copied after construction; without
            // this line the clone would fall back to All.
            retValue.Corners = this.Corners;

            return retValue;
        }


        internal override object SaveViewState()
        {
            // Each property is stored only when it differs from its default, as a Pair keyed 1
            // Roundness, 2 BorderColor, 3 BorderWidth, 4 Corners; the order of adding does not
            // matter because LoadViewState dispatches on the key.
            System.Collections.ArrayList arrLstState = new System.Collections.ArrayList();

            //BorderWidth
			if (this.BorderWidth != 1)
                arrLstState.Add(new System.Web.UI.Pair(3, this.BorderWidth));


            //BorderColor
			if (this.BorderColor != System.Drawing.Color.White)
                arrLstState.Add(new System.Web.UI.Pair(2, this.BorderColor));


            //Roundness
			if (this.Roundness != 10)
                arrLstState.Add(new System.Web.UI.Pair(1, this.Roundness));


            //Corners
			if (this.Corners != Corners.All)
                arrLstState.Add(new System.Web.UI.Pair(4, this.Corners));


            return arrLstState;
        }


        internal override void LoadViewState(object state)
        {
            if (state != null)
            {
                // Non-ArrayList state, non-Pair entries and unknown keys are ignored; values pass
                // through the setters, so a negative Roundness or BorderWidth throws.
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
                                case 1: //Roundness:
                                    this.Roundness = (Int32)pState.Second;
                                    break;
							    case 2: //BorderColor:
							        this.BorderColor = (System.Drawing.Color)pState.Second;
							        break;
							    case 3: //BorderWidth:
							        this.BorderWidth = (Int32)pState.Second;
							        break;
							    case 4: //Corners:
							        this.Corners = (Corners)pState.Second;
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
            XmlElement elmAction = xmlDoc.CreateElement("RoundCornersAction");
            // The color is written as its signed ARGB integer, so opaque white becomes -1; FromXml
            // turns it back with Color.FromArgb.
            elmAction.SetAttribute("BorderColor",  this.BorderColor.ToArgb().ToString());
            elmAction.SetAttribute("BorderWidth",  this.BorderWidth.ToString());
            elmAction.SetAttribute("Roundness",  this.Roundness.ToString());
            elmAction.SetAttribute("Corners",  this.Corners.ToString());
  
            return elmAction;
        }


        internal override void FromXml(XmlNode elmAction)
        {
            
            try
            {
                if (elmAction.Name == "RoundCornersAction")
                {
                    // The BorderColor, BorderWidth and Roundness attributes are required: a
                    // missing one makes .Value throw on null, and a bad number makes int.Parse
                    // throw, possibly after earlier properties were already set.
                    this.BorderColor = Color.FromArgb(int.Parse(elmAction.Attributes["BorderColor"].Value));
                    this.BorderWidth = int.Parse(elmAction.Attributes["BorderWidth"].Value);
                    this.Roundness = int.Parse(elmAction.Attributes["Roundness"].Value);

                    // Corners is optional, so elements without it keep the current Corners value.
                    if (elmAction.Attributes["Corners"] != null)
                        this.Corners = (Corners)Enum.Parse(typeof(Corners), elmAction.Attributes["Corners"].Value);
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

        private int _Roundness = 10;
        private Color _BorderColor = Color.White;
        private int _BorderWidth = 1;
        private Corners _Corners = Corners.All; 

        #endregion
    }
}
