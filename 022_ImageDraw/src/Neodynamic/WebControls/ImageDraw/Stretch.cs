using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Xml;
using System.Web.UI;
using System.Web;
using System.ComponentModel;
using System.Security.Permissions;

namespace Neodynamic.WebControls.ImageDraw
{
	/// <summary>
	/// A brief introduction about the action element <see cref="Stretch"/>.
	/// </summary>
	/// 
	/// <example>The following is an example about how to use the <see cref="Stretch"/> element:
	/// <code>
	///		cabCaptcha1.Actions.Add(new Neodynamic.WebControls.ImageDraw.Stretch(120,80));
	/// </code>
	///	</example>	
	public sealed class Stretch: Action
	{
		private enum StateKey
		{
			ImageWidth = 1,
			ImageHeight = 2
		}

		private int mWidth;
		private int mHeight;

		/// <summary>
		/// Creates an instance of the <see cref="Stretch"/> action class. Width = 100, Height = 100.
		/// </summary>
		public Stretch(): this(100,100){}

		
		/// <summary>
		/// Creates an instance of the <see cref="Stretch"/> action class.
		/// </summary>
		/// <param name="newWidth">
		/// The new image width.
		/// </param>
		/// <param name="newHeight">
		/// The new image height.
		/// </param>
		public Stretch(int newWidth, int newHeight)
		{
			// The defaults set here are overwritten at once by the arguments, and the assignment
			// skips the setters, so values below 1 are stored unchecked.
			mWidth = 100;
			mHeight =100;
			mWidth = newWidth;
			mHeight =newHeight;
		}


		/// <summary>
		/// The new image width.
		/// </summary>
		[DefaultValue(100), Category("Layout"), Description("Gets or sets the new image width")]
		[ImageDrawProperty]
		public int Width
		{
			get{return mWidth;}
			set{
				// Width and height must be at least 1 when set through the properties.
				if (value < 1)
					throw new ArgumentOutOfRangeException("value", Errors.InvalidImageWidth);

				mWidth = value;
			}
		}

		/// <summary>
		/// The new image height.
		/// </summary>
		[Category("Layout"), DefaultValue(100), Description("Gets or sets the new image height")]
		[ImageDrawProperty]
		public int Height
		{
			get{return mHeight;}
			set
			{
				if (value < 1)
					throw new ArgumentOutOfRangeException("value", Errors.InvalidImageHeight);

				mHeight = value;
			}
		}


		internal override Bitmap ApplyEffect(Bitmap bmp)
		{
			// Sizes are in units at the action's Dpi and are converted to pixels before resizing.
			return ImageEffects.ResizeBitmap(bmp, ImageLoader.DpiToPixels(this.Width, base.Dpi), ImageLoader.DpiToPixels(this.Height, base.Dpi));
		}

    public override Action Clone()
    {
      Stretch o = new Stretch(this.Width, this.Height);
      return o;
    }
		
		#region Serialize to ViewState

		/// <summary>
		/// Each side is stored only when it differs from 100, the constructor default; an empty
		/// list means 100 by 100.
		/// </summary>
		internal override object SaveViewState()
		{
			ArrayList states = new ArrayList();

			if (this.Width != 100)
				states.Add(new Pair((int)StateKey.ImageWidth, this.Width));
			
			if (this.Height != 100)
				states.Add(new Pair((int)StateKey.ImageHeight, this.Height));

			return states;
				
		}

		internal override void LoadViewState(object savedState)
		{
			if (savedState != null)
			{
				ArrayList arrDictProps = savedState as ArrayList;
				if (arrDictProps != null)
				{
					for( int i=0; i < arrDictProps.Count; i++ )
					{
						Pair dictProp = arrDictProps[i] as Pair;
						if (dictProp != null)
						{
							switch((int)dictProp.First)
							{
								case (int)StateKey.ImageWidth:
									this.Width = (int)dictProp.Second;
									break;

								case (int)StateKey.ImageHeight:
									this.Height = (int)dictProp.Second;
									break;
							}
						}
					}
				}
			}
		}
		
		#endregion

		
		
		#region Serialize to Xml

		internal override XmlElement ToXml()
		{
			XmlDocument xml = new XmlDocument();
			XmlElement el = xml.CreateElement(ActionTypes.StretchAction);

			el.SetAttribute(ActionProperties.Height, Height.ToString());
			el.SetAttribute(ActionProperties.Width, Width.ToString());

			return el;
		}


		/// <summary>
		/// Both attributes are required; Height is read before Width, so an invalid height throws
		/// before any change to Width.
		/// </summary>
		internal override void FromXml(XmlNode node)
		{
			try
			{
				if (node.Name == ActionTypes.StretchAction)
				{
					Height = Int32.Parse(node.Attributes[ActionProperties.Height].Value);
					Width = Int32.Parse(node.Attributes[ActionProperties.Width].Value);
				}
				else
					throw new Exception(Errors.InvalidNode);
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}


		#endregion		
		
	}
}
