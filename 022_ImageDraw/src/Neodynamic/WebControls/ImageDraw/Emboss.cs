/*
 * Embosses a bitmap by handing four settings to EmbossFilter: light angle (0 to 360 degrees),
 * light elevation (0 to 90), bump height (2 to 100) and whether the relief keeps the image's
 * colors. The setters reject values outside those ranges, and both loading paths go through the
 * setters, so out-of-range saved data throws. View state stores only the settings that differ from
 * the defaults 0, 45, 100 and false, as Pairs keyed 1 to 4. XML always writes all four as
 * attributes.
 */
using System;
using System.Web.UI;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Xml;

namespace Neodynamic.WebControls.ImageDraw {
    public sealed class Emboss: Action {

        /// <summary>
        /// Left at 0 by the constructor, which matches its DefaultValue.
        /// </summary>
        private int _lightAngle;
        private int _lightElevation;
        private int _bumpHeight;
        /// <summary>
        /// Starts as false, which matches its DefaultValue.
        /// </summary>
        private bool _reliefTexture;

        public Emboss () {
            this._lightElevation = 45; // 45 degrees
            this._bumpHeight = 100 ;
        }

		[Category("Appearance")]
		[DefaultValue(0)]
		[ImageDrawProperty]
		[Description("Gets or sets the light angle. It is measured counterclockwise from the x-axis.")]
		public int LightAngle {
			get {
				return _lightAngle;
			}
			set {
				if ( value < 0 || value > 360 )
					throw new ArgumentOutOfRangeException("LightAngle","Valid range is [0..360].");

				this._lightAngle = value;
			}
		}

		[Category("Appearance")]
		[DefaultValue(45)]
		[ImageDrawProperty]
		[Description("Gets or sets the light elevation.")]
		public int LightElevation {
			get {
				return _lightElevation;
			}
			set {
				if ( value < 0 || value > 90 )
					throw new ArgumentOutOfRangeException("LightElevation","Valid range is [0..90].");
				
				this._lightElevation = value;
			}
		}

		[Category("Appearance")]
		[DefaultValue(100)]
		[ImageDrawProperty]
		[Description("Gets or sets the bump height for embossing.")]
		public int BumpHeight {
			get {
				return _bumpHeight;
			}
			set {
				if ( value < 2 || value > 100 )
					throw new ArgumentOutOfRangeException("BumpHeight","Valid range is [2..100].");

				this._bumpHeight = value;
			}
		}

		[Category("Appearance")]
		[DefaultValue(false)]
		[ImageDrawProperty]
		[Description("Gets or sets whether a colored relief of the target element should be displayed.")]
		public bool ReliefTexture {
			get {
				return _reliefTexture;
			}
			set {
				this._reliefTexture = value;
			}
		}

		internal override System.Drawing.Bitmap ApplyEffect (System.Drawing.Bitmap img) {
			// The filter gets a fresh instance on every call, so no settings carry over between
			// calls.
			EmbossFilter eg = new EmbossFilter();
			// The filter takes the light angle and elevation in radians, so the degrees are
			// converted: 45 becomes about 0.785. The bump height is divided by 100, so 100
			// becomes 1.0.
			eg.SetAzimuth((float)(LightAngle * Math.PI / 180));
			eg.SetAltitude((float)(LightElevation * Math.PI / 180));
			eg.SetDepth(((float)BumpHeight) / 100f);
			eg.SetKeepColor(ReliefTexture);
			
			return eg.Apply(img);
		}

        /// <summary>
        /// Copies through the setters; the values come from an instance that already passed the
        /// same range checks.
        /// </summary>
        public override Action Clone () {
            Emboss that;
            that = new Emboss();
            that.BumpHeight = this.BumpHeight;
            that.LightAngle = this.LightAngle;
            that.LightElevation = this.LightElevation;
            that.ReliefTexture = this.ReliefTexture;
            return that;
        }

		#region SaveViewState

		/// <summary>
		/// The key numbers must match the switch in LoadViewState. An Emboss with all defaults
		/// gives an empty list; with only LightAngle set to 90 it gives the single Pair (1, 90).
		/// </summary>
		internal override object SaveViewState () {
			System.Collections.ArrayList viewState = new System.Collections.ArrayList();
            if ( LightAngle != 0 )
            	viewState.Add(new Pair(1, LightAngle));
            if ( LightElevation != 45 )
            	viewState.Add(new Pair(2, LightElevation));
            if ( BumpHeight != 100 )
            	viewState.Add(new Pair(3, BumpHeight));
            if ( ReliefTexture != false )
            	viewState.Add(new Pair(4, ReliefTexture));
			return viewState;
		}
        
        /// <summary>
        /// Applies each Pair by its key. Non-Pair items and unknown keys are skipped, and a key
        /// that is absent leaves that property at its current value.
        /// </summary>
        internal override void LoadViewState (object savedState) {
            if ( savedState != null ) {
                System.Collections.ArrayList state = savedState as System.Collections.ArrayList;
                if ( state != null ) {
                    for ( int i = 0; i < state.Count; i ++ ) {
                        Pair p = state[i] as Pair;
                        if ( p != null ) {
                            int val;
                            switch ( (int)p.First ) {
							  case 1:
                                  val = (int) p.Second;
                                  this.LightAngle = val;
                                  break;
							  case 2:
                                  val = (int) p.Second;
                                  this.LightElevation = val;
                                  break;
							  case 3:
                                  val = (int) p.Second;
                                  this.BumpHeight = val;
                                  break;
							  case 4:
                                  bool bVal = (bool) p.Second;
                                  this.ReliefTexture = bVal;
                                  break;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region SaveToXml
        internal override XmlElement ToXml () {
			XmlDocument xmlDoc = new XmlDocument();
			System.Xml.XmlElement xmlEmboss = xmlDoc.CreateElement(ET_EMBOSS);
			xmlEmboss.SetAttribute(AP_LIGHTANGLE,LightAngle.ToString());
			xmlEmboss.SetAttribute(AP_LIGHTELEVATION,LightElevation.ToString());			
			xmlEmboss.SetAttribute(AP_BUMPHEIGHT,BumpHeight.ToString());

			// The bool TypeConverter writes "True" or "False", which FromXml reads back with the
			// same converter.
			System.ComponentModel.TypeConverter converter = System.ComponentModel.TypeDescriptor.GetConverter(typeof(bool));
			xmlEmboss.SetAttribute(AP_RELIEFTEXTURE,converter.ConvertToString(ReliefTexture));

			return xmlEmboss;			
        }
        #endregion

        #region LoadFromXml
        /// <summary>
        /// Each of the four attributes must be present: a missing one is null in Attributes, so
        /// reading Value throws. A node with any other name also throws, and every exception is
        /// rethrown to the caller.
        /// </summary>
        internal override void FromXml (XmlNode node) {
            try {
				if (node.Name == ET_EMBOSS) {
					// Values pass through the setters, so an angle such as 400 in the XML throws
					// ArgumentOutOfRangeException.
					LightAngle = int.Parse(node.Attributes[AP_LIGHTANGLE].Value);
					LightElevation = int.Parse(node.Attributes[AP_LIGHTELEVATION].Value);
					BumpHeight = int.Parse(node.Attributes[AP_BUMPHEIGHT].Value);

					System.ComponentModel.TypeConverter converter = System.ComponentModel.TypeDescriptor.GetConverter(typeof(bool));
					ReliefTexture = (bool) converter.ConvertFromString(node.Attributes[AP_RELIEFTEXTURE].Value);
				}
				else {
					throw new Exception("Node is not an Emboss Element");
				}
            }
            catch (Exception ex) {
                throw ex;
            }
		}
        #endregion
	}
}
