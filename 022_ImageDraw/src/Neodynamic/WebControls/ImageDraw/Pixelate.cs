using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections;
using System.Web.UI;
using System.Web.UI.Design;
using System.Xml;
namespace Neodynamic.WebControls.ImageDraw
{
	/// <summary>
	/// Provides a Pixelate drop.
	/// </summary>
	public class Pixelate : Action
	{
		private int _pixelSize;
		private int _fade;

		/// <summary>
		/// Initializes a new instance of the <see cref="Pixelate"></see> class.
		/// </summary>
		public Pixelate():this(10, 0)
		{

		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Pixelate"></see> class 
		/// with pixel size and fade percentage specified.
		/// </summary>
		/// <param name="pixelSize">Size of the pixel for this Pixelate drop.</param>
		/// <param name="fade">Percentage of fading in the Pixelate effect, the fade is applied against the original element's picture.</param>

		public Pixelate(int pixelSize, int fade)
		{
			// This starts the pixel size at 10, the value SaveViewState treats as the default and
			// the parameterless constructor passes.
			this._pixelSize = 10;
			// The setters reject a pixel size below 1 and a fade outside 0..100, so the
			// constructor throws on invalid input.
			this.PixelSize = pixelSize;
			this.Fade = fade;
		}
		/// <summary>
		/// Gets or sets the pixel size.
		/// </summary>
		/// <value>Pixel size.</value>
		/// <exception cref="System.ArgumentException">value is zero or negative.</exception>
		[DefaultValue(10)]
		[ImageDrawProperty]
		[System.ComponentModel.Category("Pixelate")]
		[System.ComponentModel.Description("Gets or sets the pixel size.")]
		public int PixelSize
		{
			get{return this._pixelSize;}
			set
            {
                if(value < 1) throw new System.ArgumentException(StringTable.GetString(-684610143),
                    StringTable.GetString(-684618512));
                this._pixelSize=value;
            }
		}

		
		/// <summary>
		/// Gets or sets the fade percentage.
		/// </summary>
		/// <value>Fade percentage. Values range from 0 to 100.</value>
		/// <exception cref="System.ArgumentOutOfRangeException">value is a negative number or greater than <b>100</b>.</exception>
		[DefaultValue(0)]
		[ImageDrawProperty]
		[System.ComponentModel.Category("Pixelate")]
		[System.ComponentModel.Description("Gets or sets the fade percentage. Values range from 0 to 100.")]
		public int Fade
		{
			get{return this._fade;}
			set
            {
                if(value < 0 || value > 100) throw new System.ArgumentOutOfRangeException(StringTable.GetString(-684618512),
                    StringTable.GetString(-684607935));
                this._fade=value;
            }
		}

		internal override Bitmap ApplyEffect(Bitmap bitmap)
		{
			// Only the pixel size is scaled from dpi to pixels; fade is a percentage and passes
			// through unscaled.
			return ImageEffects.ApplyDisplacedBlend(bitmap, ImageLoader.DpiToPixels(_pixelSize, base.Dpi), this._fade);
		}

		
		/// <summary>
		/// Makes a deep copy or duplicates the current instance.
		/// </summary>
		/// <returns>An exact copy of the current instance of <see cref="Pixelate"></see></returns>
		public override Action Clone()
		{
			return new Pixelate(this._pixelSize, this.Fade);
		}
		
		//Returns an object that contains the current view state of the Pixelate
		internal override object SaveViewState() 
		{
			System.Collections.ArrayList vs = new System.Collections.ArrayList();

			// Only non-default values are stored; keys 1 and 2 must match the cases in
			// LoadViewState.
			if(this._pixelSize!=10)
				vs.Add(new Pair(1, this._pixelSize));

			if(this._fade!=0)
				vs.Add(new Pair(2, this._fade));

			return vs;
		}
		
		
		//Sets the view state of the Pixelate to a previously saved state stored in viewState
		internal override void LoadViewState(Object viewState)
		{
			if(viewState!=null)
			{
				ArrayList list = viewState as ArrayList;
				if(list!=null)
				{
					for(int i=0; i<list.Count; i++)
					{
						Pair pair = list[i] as Pair;
						if(pair!=null)
						{
							switch((int)pair.First)
							{
								case 1:
									// A stored pixel size below 1 throws ArgumentException through
									// the setter.
									this.PixelSize = (int)pair.Second;
									break;
								case 2:
									this.Fade = (int)pair.Second;			
									break;
							}
						}
					}
				}
			}
		}

		internal override XmlElement ToXml()
		{
			XmlDocument d = new XmlDocument();
			XmlElement e = d.CreateElement(StringTable.GetString(-684619137));
			e.SetAttribute(StringTable.GetString(-684609668), this._pixelSize.ToString());			
			e.SetAttribute(StringTable.GetString(-684619734), this.Fade.ToString());			
			return e;			
		}
		
		internal override void FromXml(XmlNode xmlnode)
		{
			try
			{
				if(xmlnode.Name == StringTable.GetString(-684619137))
				{
					// PixelSize is applied before Fade, so if Fade fails the new pixel size has
					// already been set.
					this.PixelSize = int.Parse(xmlnode.Attributes[StringTable.GetString(-684609668)].Value);
					this.Fade = int.Parse(xmlnode.Attributes[StringTable.GetString(-684619734)].Value);
				}
				else
				{
					throw new Exception(StringTable.GetString(-684607875));
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			
		}

	}
}
