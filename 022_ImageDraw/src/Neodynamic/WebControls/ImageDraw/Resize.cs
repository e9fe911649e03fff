namespace Neodynamic.WebControls.ImageDraw
{
	using System;
	using System.Text;
    using System.Xml;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.ComponentModel;

	/// <summary>
	/// Resizes an image
	/// </summary>
	public sealed class Resize: Action
	{
		/// <summary>
		/// Initializes a new instance of the Resize class using a new width of 100px, a new height of 100px and a 
        /// High Quality Bicubic interpolation mode.
		/// </summary>
		public Resize(): this(100, 100, LockAspectRatio.None, InterpolationMode.HighQualityBicubic) 
		{
		}

		/// <summary>
		/// Initializes a new instance of the Resize class
		/// </summary>
		/// <param name="newWidth">Sets the new image width</param>
		/// <param name="newHeight">Sets the new image height</param>
		/// <param name="lockAspectRatio">Sets how the new size will be maintained into original aspect ratio.</param>
		/// <param name="interpolationMode">Sets the interpolation mode to use.</param>
		public Resize(int newWidth, int newHeight, LockAspectRatio lockAspectRatio, InterpolationMode interpolationMode)
		{
			// The constructor writes the fields directly, bypassing the Width/Height setters, so
			// values below 1 are accepted here and only rejected when set through the properties.
			this.targetWidth = newWidth;
			this.targetHeight = newHeight;
			this.interpolationMode = interpolationMode;
			this.aspectLock = lockAspectRatio;
		}
		
		private int targetWidth = 100;
        /// <summary>
        /// Gets or sets the new image width
        /// </summary>
        [DefaultValue(100), Description("Gets or sets the new image width"), ImageDrawProperty,
        Category("Layout")]
        public int Width
		{
			get { return targetWidth; }
            set 
			{
				if (value < 1)
				{
					throw new ArgumentOutOfRangeException("newWidth", "Value must be greater than 0.");
				}

				this.targetWidth = value; 
			}

		}

        private int targetHeight = 100;
        /// <summary>
        /// Gets or sets the new image height
        /// </summary>
        [ImageDrawProperty, DefaultValue(100), Description("Gets or sets the new image height"),
        Category("Layout")]
        public int Height
        {
            get { return targetHeight; }
			set 
			{
				if (value < 1)
				{
					throw new ArgumentOutOfRangeException("newHeight", "Value must be greater than 0.");
				}

				this.targetHeight = value; 
			}
        }

		private InterpolationMode interpolationMode = InterpolationMode.HighQualityBicubic;
        /// <summary>
        /// Gets or sets the interpolation mode to use
        /// </summary>
        [DefaultValue(typeof(InterpolationMode), "HighQualityBicubic"), Description("Gets or sets the interpolation mode to use"),
        Category("Appearance"), ImageDrawProperty]
        public InterpolationMode InterpolationMode
		{
			get { return interpolationMode; }
			set { this.interpolationMode = value; }
		}

		private LockAspectRatio aspectLock;
        /// <summary>
        /// Gets or sets how an image is resized when the width and/or height are set explicitly
        /// </summary>
        [DefaultValue(typeof(LockAspectRatio), "None"), ImageDrawProperty,
        Description("Gets or sets how element's proportions are maintained"), Category("Behavior")]
        public LockAspectRatio LockAspectRatio
		{
			get { return aspectLock; }
			set { this.aspectLock = value; }
		}

		internal override Bitmap ApplyEffect(Bitmap inputImg)
		{
			///resize based into lockAspectRatio property..
			int resizedWidth = ImageLoader.DpiToPixels(this.Width, Dpi);
			int resizedHeight = ImageLoader.DpiToPixels(this.Height, Dpi);

			if (this.LockAspectRatio != LockAspectRatio.None)
			{
				float ratio = 1;
                
				if (this.LockAspectRatio == LockAspectRatio.WidthBased)
				{
					// Width-based: height follows width. E.g. a 400x300 source with target width
					// 200 gives ratio 0.5 and height 150; the requested Height is ignored.
					ratio = (float)resizedWidth / (float)inputImg.Width;
					resizedHeight = (int)(inputImg.Height * ratio);
				}
				else if (this.LockAspectRatio == LockAspectRatio.HeightBased)
				{
					// Height-based: width follows height. E.g. a 400x300 source with target height
					// 150 gives ratio 0.5 and width 200; the requested Width is ignored.
					ratio = (float)resizedHeight / (float)inputImg.Height;
					resizedWidth = (int)(inputImg.Width * ratio);
				}
				else if (this.LockAspectRatio == LockAspectRatio.Fit ||
					this.LockAspectRatio == LockAspectRatio.FitIfMax)
				{
					///if LockAspectRatio.FitIfMax, check if the new size will resize the image to a bigger one, so
					///there is no need to resize it. Instead we'll return the original image;
					if (this.LockAspectRatio == LockAspectRatio.FitIfMax &&
						resizedWidth >= inputImg.Width && resizedHeight >= inputImg.Height)
					{
						// FitIfMax returns a copy rather than the input itself, so callers receive
						// a new bitmap in every branch.
						return ImageEffects.CloneBitmap(inputImg);
					}

                    float ratio1 = (float)resizedWidth / (float)inputImg.Width;
					float ratio2 = (float)resizedHeight / (float)inputImg.Height;
					// Fit uses the smaller of the two ratios so the result stays inside the box.
					// E.g. a 400x300 source into 200x200: ratio1 0.5, ratio2 0.667, so the height
					// becomes 150 and the result is 200x150.
					if (ratio2 <= ratio1)
					{
						// Truncating the scaled side can yield 0 for very thin sources, such as a
						// 1000x1 image fitted into 100x100.
						resizedWidth = (int)(inputImg.Width * ratio2);
					}
					else
					{
						resizedHeight = (int)(inputImg.Height * ratio1);
					}
				}
			}

			// The None mode reaches here with both target sizes unchanged, so the image may be
			// distorted.
			return ImageEffects.ResampleWithTiling(inputImg, resizedWidth, resizedHeight, this.InterpolationMode);
		}

		/// <summary>
		/// This method provides a way to clone a Resize object.
		/// </summary>
		/// <returns>A Resize object</returns>
		public override Action Clone()
		{
			Resize resize = new Resize(this.Width, this.Height, this.LockAspectRatio, this.InterpolationMode);
			return resize;
		}

		internal override object SaveViewState()
		{
			System.Collections.ArrayList objectState = new System.Collections.ArrayList();
    
			///default values are not saved..
			if (this.Width != 100)
				objectState.Add(new Pair(1, this.Width));
			// Only non-default values are written, so LoadViewState leaves defaults in place for
			// any missing key. The default checks here must match the field initializers.
			if (this.Height != 100)
				objectState.Add(new Pair(2, this.Height));
			if (this.InterpolationMode != InterpolationMode.HighQualityBicubic)
				objectState.Add(new Pair(3, this.InterpolationMode));
			if (this.LockAspectRatio != LockAspectRatio.None)
				objectState.Add(new Pair(4, this.LockAspectRatio));

			return objectState;
		}

		internal override void LoadViewState(object savedState)
		{
			if (savedState != null)
			{
				System.Collections.ArrayList objectState = savedState as System.Collections.ArrayList;
				if (objectState != null)
				{
					for (int i=0; i < objectState.Count; i++)
					{
						Pair valuePair = objectState[i] as Pair;
						if (valuePair != null)
						{
							// Keys 1 to 4 must match those written by SaveViewState. Unknown keys
							// are ignored.
							switch ((int)valuePair.First)
							{
								// Restoring through the setters re-applies the check that the
								// value is at least 1.
								case 1: this.Width = (int)valuePair.Second; break;
								case 2: this.Height = (int)valuePair.Second; break;
								case 3: this.InterpolationMode = (InterpolationMode)valuePair.Second; break;
								case 4: this.LockAspectRatio = (LockAspectRatio)valuePair.Second; break;
							}						
						}
					}
				}
			}
		}

		internal override XmlElement ToXml()
		{
			XmlDocument doc = new XmlDocument();
			
			// The element and attribute names must match those read in FromXml.
			XmlElement e = doc.CreateElement(StringTable.GetString(-684618807));
			e.SetAttribute(StringTable.GetString(-684621289), this.Height.ToString());
			e.SetAttribute(StringTable.GetString(-684621285), this.Width.ToString());
			e.SetAttribute(StringTable.GetString(-684601895), this.LockAspectRatio.ToString());
			e.SetAttribute(StringTable.GetString(-684601873), this.InterpolationMode.ToString());
			
			return e;
		}

		internal override void FromXml(XmlNode node)
		{
			try
			{
				if (node.Name == StringTable.GetString(-684618807))
				{
					// A missing attribute throws when Value is read from a null entry. A
					// non-positive size throws from the setter. Properties assigned before a
					// failure keep their new values.
					this.Height = int.Parse(node.Attributes[StringTable.GetString(-684621289)].Value);
					this.Width = int.Parse(node.Attributes[StringTable.GetString(-684621285)].Value);
					this.LockAspectRatio = (LockAspectRatio)Enum.Parse(typeof(LockAspectRatio), node.Attributes[StringTable.GetString(-684601895)].Value);
					this.InterpolationMode = (InterpolationMode)Enum.Parse(typeof(InterpolationMode), node.Attributes[StringTable.GetString(-684601873)].Value);
				}
				else
				{
					throw new Exception("The Xml Node could not be read.");
				}
			}
			catch (Exception ex)
			{
				// Rethrowing with "throw ex" resets the stack trace to this method.
				throw ex;
			}



		}
	}
}
