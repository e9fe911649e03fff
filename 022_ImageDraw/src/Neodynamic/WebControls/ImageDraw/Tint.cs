using System;
using System.Text;
using System.Xml;
using System.ComponentModel;
using System.Drawing;

namespace Neodynamic.WebControls.ImageDraw{
    /// <summary>
	/// This action applies a tint over all image pixels.
	/// </summary>
	public sealed class Tint: Action{
        private Color _color;

		//Default constructor
        /// <summary>
        /// Initializes a new instance of the Tint action class using default values.
        /// </summary>
        public Tint()
            : this(Color.Blue)
        {
        }

        /// <summary>
        /// Initializes a new instance of the Tint action class using the color value passed in the color parameter.
        /// </summary>
        /// <param name="color">The Tint color</param>
        public Tint(Color color)
            :base()
        {
            _color = Color.Blue;

            _color = color;
        }
        
        /// <summary>
        /// Gets or sets the tint color
        /// </summary>
        [DefaultValueAttribute(typeof(Color), "Blue")]
        [DescriptionAttribute("Gets or sets the color used for tinting.")]
        [CategoryAttribute("Tint")]
        [ImageDrawProperty]
        public Color Color{
            get{
                return _color;
            }

            set{
                _color = value;
            }
        }

        /// <summary>
        /// Tints the passed bitmap in place and hands back that same instance, so the caller must
        /// not dispose the source expecting a separate result.
        /// </summary>
        internal override Bitmap ApplyEffect(Bitmap imgSource)
        {
            ImageEffects.ApplyTintColor(imgSource, Color);
            return (imgSource);
        }


        public override Action Clone()
        {
            return new Tint(Color);
        }


        /// <summary>
        /// Blue is the default, so only a non-default color is stored. Null means "keep Blue",
        /// which keeps view state small.
        /// </summary>
        internal override object SaveViewState()
        {
            if (Color != Color.Blue)
            {
                return Color;
            }
            else
            {
                return null;
            }
        }


       
        /// <summary>
        /// A null state leaves the color the constructor set, so the default here must match the
        /// one SaveViewState omits.
        /// </summary>
        internal override void LoadViewState(object savedState)
        {
            if (savedState != null)
            {
                Color = (Color)savedState;
            }
        }

       

        internal override XmlElement ToXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement el;
            el = doc.CreateElement(StringTable.GetString(-684619178));
            // The color is written as a signed ARGB integer, for example opaque white is -1.
            // LoadFromXml parses it back with Color.FromArgb.
            el.SetAttribute(StringTable.GetString(-684613842), Color.ToArgb().ToString());

            return el;
        }

        internal override void FromXml(XmlNode xmlNode)
        {
            try
            {
                //assign properties from XmlNode attributes' values...
                if (xmlNode.Name == StringTable.GetString(-684619178))
                {
                    // If the attribute is missing, Attributes[...] returns null and .Value throws.
                    // Non-numeric text makes Int32.Parse throw. Both escape the catch below.
                    Color = Color.FromArgb(Int32.Parse(xmlNode.Attributes[StringTable.GetString(-684613842)].Value));
                }
                else
                    throw new Exception(StringTable.GetString(-684604172));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        

	}
}
