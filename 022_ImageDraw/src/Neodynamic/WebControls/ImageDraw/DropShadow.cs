using System;
using System.Xml;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections;
using System.Web.UI;

namespace Neodynamic.WebControls.ImageDraw
{
    /// <summary>
	/// Represents blurring and shadiness into the boundary of the element and, if the element is transparent, its interior. 
    /// Use this class to add shadow effects to the boundary of the element and the interior if the element is transparent.
    /// </summary>
    public sealed partial class DropShadow : Action
	{
		/// <summary>
		/// Creates a new instance of the DropShadow class.
		/// </summary>
		public DropShadow() : this(5, Color.Black, 100, 5, 315) {}

		/// <summary>
		/// Creates a new instance of the DropShadow class.
		/// </summary>
		/// <param name="distance">Distance of the shadow from the object.</param>
		/// <param name="color">Shadow color.</param>
		/// <param name="opacity">Percentage of transparency - 0-100%.</param>
		/// <param name="softness">Softens the shadow's edges. Zero means unblurred shadow.</param>
		/// <param name="angle">Shadow's direction. It is measured counterclockwise from the x-axis.</param>
        public DropShadow(int distance, Color color, int opacity, int softness, int angle )
        {
            // The fields are set directly, so a negative distance or softness, or an opacity
            // outside 0 to 100, passed here skips the setter checks.
            _Distance = distance;
            _Color = color;
            _Opacity = opacity;
            _Softness = softness;
            _Angle = angle;
        }

		/// <summary>
		/// Gets and sets the distance of the shadow from the object.
		/// </summary>
        [ImageDrawProperty, Description("Gets or sets the distance of the shadow from the object"), DefaultValue(5), Category("Appearance")]
        public int Distance
		{
            get
            {
				return _Distance;
            }
            set
            {
                // Zero is allowed and means no offset. Negative values throw.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("Distance", Strings.Err_ShadowDistanceMustBeValidInt);
                }
                _Distance = value;
            }
		}
        
		/// <summary>
		/// Gets and sets the color of the shadow.
		/// </summary>
		[ImageDrawProperty, Description("Gets or sets the color of the shadow"), DefaultValue(typeof(Color), "Black"), Category("Appearance")]
        public Color Color
		{
            get
            {
				return _Color;
            }
            set
            {
                _Color = value;
            }
        }

		/// <summary>
		/// Gets and sets the percentage of transparency in the shadow..
		/// </summary>
		[ImageDrawProperty, Description("Gets or sets the percentage of transparency in the shadow"), DefaultValue(100), Category("Appearance")]
		public int Opacity
		{
			get
			{
				return _Opacity;
			}
			set
			{
				// The range is inclusive, so 0 and 100 are both accepted.
				if (value <0 || value > 100)
				{
					throw new ArgumentOutOfRangeException("Opacity", Strings.Err_ShadowOpacityMustBeValidInt);
				}
				_Opacity = value;
			}
		}

		/// <summary>
		/// Gets and sets the sharpness of the shadow.
		/// </summary>
		[ImageDrawProperty, Description("Gets or sets the sharpness of the shadow"), DefaultValue(5), Category("Appearance")]
        public int Softness
		{
            get
            {
				return _Softness;
            }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("Softness", Strings.Err_ShadowSoftnessMustBeValidInt);
                }
                _Softness = value;
            }
        }
        
		/// <summary>
		/// Gets and sets the shadow's direction. It is measured counterclockwise from the x-axis.
		/// </summary>
        [ImageDrawProperty, Description("Gets or sets the direction of the shadow. It is measured counterclockwise from the x-axis."), DefaultValue(315), Category("Appearance")]
        public int Angle
		{
            get
            {
				return _Angle;
            }
            set
            {
                _Angle = value;
            }
		}

		/// <summary>
		/// Draws the action. 
		/// </summary>
		/// <param name="image">Source bitmap.</param>
        internal override Bitmap ApplyEffect(Bitmap image)
        {
			// Distance and softness are converted to pixels at the element's resolution. The angle
			// is passed through InvertHueAngle before use, while opacity and colour are used as
			// given.
			return ImageEffects.ApplyOffsetShadow(image, ImageLoader.DpiToPixels(Distance, Dpi), ImageLoader.DpiToPixels(Softness, Dpi), Color, Opacity, ImageEffects.InvertHueAngle(Angle));
        }

		/// <summary>
		/// Clones DropShadow object.
		/// </summary>
		public override Action Clone()
        {
            DropShadow s = new DropShadow(this.Distance, this.Color,this.Opacity, this.Softness, this.Angle);
			return s;
        }

		/// <summary>
		/// Saves DropShadow view state. 
		/// </summary>
		internal override object SaveViewState()
		{
			ArrayList values = new ArrayList();
			
			if (Distance != 5)
			{
				values.Add(new Pair(DropShadowViewState.distance, Distance));
			}

			// The colour is compared with Color.Black using Color equality, which also compares
			// the name. A colour with the same ARGB value as black but built another way is still
			// saved.
			if (Color != Color.Black)
			{
				values.Add(new Pair(DropShadowViewState.color, Color));
			}

			if (Opacity != 100)
			{
				values.Add(new Pair(DropShadowViewState.opacity, Opacity));
			}

			if (Softness != 5)
			{
				values.Add(new Pair(DropShadowViewState.softness, Softness));
			}
			
			// The default of 315 matches the parameterless constructor. Only values that differ
			// from it are saved.
			if (Angle != 315)
			{
				values.Add(new Pair(DropShadowViewState.angle, Angle));
			}

			return values;
		}

		/// <summary>
		/// Loads DropShadow view state.
		/// </summary>
		internal override void LoadViewState(object savedState)
		{
			if (savedState != null)			
			{
				ArrayList values = savedState as ArrayList;

				if ( values != null)
				{
					Pair p;
					for (int i=0; i < values.Count; i++)
					{
						p = values[i] as Pair;

						if (p != null)
						{
							switch((DropShadowViewState)p.First)
							{
								case DropShadowViewState.distance:
									// This goes through the setter, so saved values outside the
									// allowed range throw during load.
									Distance = (int)p.Second;
									break;

								case DropShadowViewState.color:
									Color = (Color)p.Second;
									break;

								case DropShadowViewState.opacity:
									Opacity = (int)p.Second;
									break;

								case DropShadowViewState.softness:
									Softness = (int)p.Second;
									break;

								case DropShadowViewState.angle:
									Angle = (int)p.Second;
									break;
							}
						}
					}				
				}
			}
		}

		/// <summary>
		/// Returns DropShadow XML representation. 
		/// </summary>
		internal override XmlElement ToXml()
		{
			XmlDocument xmlDoc = new XmlDocument();
			XmlElement xelem = xmlDoc.CreateElement("DropShadow");

			xelem.SetAttribute("Angle", Angle.ToString());
			// The colour is written as its signed ARGB integer, so named and system colours lose
			// their names and come back as plain ARGB values.
			xelem.SetAttribute("Color", Color.ToArgb().ToString());
			xelem.SetAttribute("Distance", Distance.ToString());
			xelem.SetAttribute("Opacity", Opacity.ToString());
			xelem.SetAttribute("Softness", Softness.ToString());

			return xelem;
		}

		/// <summary>
		/// Loads values from DropShadow XML representation.
		/// </summary>
		internal override void FromXml(XmlNode xmlNode)
		{
			if (xmlNode.Name == "DropShadow")
			{
				// Angle is parsed first, and a failure on any later attribute leaves the earlier
				// assignments in place.
				Angle = int.Parse(xmlNode.Attributes["Angle"].Value);
				// FromArgb rebuilds the colour from the integer, so the colour read back no longer
				// equals Color.Black by name. A later SaveViewState will therefore store it even
				// if its value is black.
				Color = Color.FromArgb(int.Parse(xmlNode.Attributes["Color"].Value));
				Distance = int.Parse(xmlNode.Attributes["Distance"].Value);
				Opacity = int.Parse(xmlNode.Attributes["Opacity"].Value);
				Softness = int.Parse(xmlNode.Attributes["Softness"].Value);
			}
			else
			{
				throw new Exception(Strings.Err_IncompatibleXMLDropShadow);
			}
		}
    }
}
