using System.ComponentModel;
using System.Web.UI.Design;
using System.Web.UI;
using System;
using System.Drawing;
using System.Collections;
using System.Data;
using System.Xml;
namespace Neodynamic.WebControls.ImageDraw
{
	/// <summary>
	/// Provides a Perspective Shadow drop type.
	/// </summary>
	public sealed class PerspectiveShadow : Action
	{
		private int _length;
		private Color _color;
		private int _widthPercentage;
		private int _angle;
		private int _offsetY;
		private int _opacity;
		private int _softness;

		/// <summary>
		/// Initializes a new instance of the <see cref="PerspectiveShadow"></see> class.
		/// </summary>
		public PerspectiveShadow()
		:this(10,Color.Black,150,270)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PerspectiveShadow"></see> class 
		/// with shadow length, shadow color, width percentage and shadow direction specified.
		/// </summary>
		/// <param name="length">Length of the perspective shadow.</param>
		/// <param name="color">Color of the perspective shadow.</param>
		/// <param name="widthPercentage">Percentage of width of the perspective shadow based on the element's width.</param>
		/// <param name="angle">Angle of the perspective shadow. It is measured counterclockwise from the x-axis. Values range from 0 to 360.</param>

		public PerspectiveShadow(int length, Color color, int widthPercentage, int angle)
		{	
			// These field defaults are overwritten just below by the arguments; only _opacity
			// keeps its value, so a new shadow starts at Opacity 100 and OffsetY and Softness at
			// 0.
			this._length=10;
            this._color = Color.Black;
            this._widthPercentage=150;
            this._angle=270;
            this._opacity=100;

			// Fields are assigned directly, not through the properties, so a negative length or
			// width percentage or an angle outside 0..360 passed here is not rejected.
			this._length = length;
			this._color = color;
			this._widthPercentage = widthPercentage;
			this._angle = angle;
		}

		/// <summary>
		/// Gets or sets the length of the perspective shadow.
		/// </summary>
		/// <value>Length of the perspective shadow.</value>
		/// <exception cref="System.ArgumentOutOfRangeException">value is a negative number.</exception>
		[DefaultValue(10)]
		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.Description("Gets or sets the length of the perspective shadow")]
		[ImageDrawProperty]
		public int Length
		{
			get{return this._length;}
			set
            {
                if(value < 0) throw new System.ArgumentOutOfRangeException(StringTable.GetString(-684618512),
                    StringTable.GetString(-684608281));
                this._length=value;
            }
		}

		/// <summary>
		/// Gets or sets the color of the perspective shadow.
		/// </summary>
		/// <value>Color of the perspective shadow.</value>
		[ImageDrawProperty]
		[DefaultValue(typeof(Color), "Black")]
		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.Description("Gets or sets the color of the perspective shadow")]
		public Color Color
		{
			get{return this._color;}
			set{this._color=value;}
		}


		/// <summary>
		/// Gets or sets the width percentage of the perspective shadow based on the element's width.
		/// </summary>
		/// <value>
		/// Percentage of width of the perspective shadow based on the element's width.
		/// </value>
		/// <exception cref="System.ArgumentOutOfRangeException">value is a negative number.</exception>
		[DefaultValue(150)]
		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.Description("Gets or sets the width percentage of the perspective shadow based on the element's width")]
		[ImageDrawProperty]
		public int WidthPercentage
		{
			get{return this._widthPercentage;}
			set
            {
                if(value < 0) throw new System.ArgumentOutOfRangeException(StringTable.GetString(-684618512),
                    StringTable.GetString(-684607671));
                this._widthPercentage=value;
            }
		}
		
		/// <summary>
		/// Gets or sets the angle of the perspective shadow i.e., sets a direction of the perspective shadow.
		/// </summary>
		/// <value>
		/// Angle direction of the perspective shadow. It is measured counterclockwise from the x-axis. Values range from 0 to 360.
		/// </value>		
		/// <exception cref="System.ArgumentOutOfRangeException">value is not in the range 0..360.</exception>
		[DefaultValue(270)]
		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.Description("Gets or sets the direction of the perspective shadow. It is measured counterclockwise from the x-axis.")]
		[ImageDrawProperty]
		public int Angle
		{
			get{return _angle;}
			set
            {
                if(value <0 || value > 360) throw new System.ArgumentOutOfRangeException(StringTable.GetString(-684618512),
                    StringTable.GetString(-684617289));
                _angle=value;
            }
		}

		/// <summary>
		/// Gets or sets the Y-axis offset amount applied to the perspective shadow.
		/// </summary>
		/// <value>The Y-axis offset amount applied to the perspective shadow.</value>
		[DefaultValue(0)]
		[System.ComponentModel.Category("Layout")]
		[System.ComponentModel.Description("Gets or sets the Y-axis offset value for the perspective shadow.")]
		[ImageDrawProperty]
		public int OffsetY
		{
			get{return this._offsetY;}
			set{this._offsetY=value;}
		}

		/// <summary>
		/// Gets or sets the percentage of transparency in the perspective shadow.
		/// </summary>
		/// <value>The percentage of transparency in the perspective shadow.</value>
		/// <exception cref="System.ArgumentOutOfRangeException">value is a negative number or greater than 100.</exception>
		[DefaultValue(100)]
		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.Description("Gets or sets the percentage of transparency in the shadow")]
		[ImageDrawProperty]
		public int Opacity
		{
			get{return this._opacity;}
			set
            {
                if(value < 0 || value >  100) throw new System.ArgumentOutOfRangeException(StringTable.GetString(-684618512),
                    StringTable.GetString(-684614487));
                this._opacity=value;
            }
		}

		/// <summary>
		/// Gets or sets the sharpness of the perspective shadow.
		/// </summary>
		/// <value>Sharpness of the perspective shadow.</value>
		/// <exception cref="System.ArgumentOutOfRangeException">value is a negative number.</exception>
		[DefaultValue(0)]
		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.Description("Gets or sets the sharpness of the shadow")]
		[ImageDrawProperty]
		public int Softness
		{
			get{return this._softness;}
			set
            {
                if(value < 0) throw new System.ArgumentOutOfRangeException(StringTable.GetString(-684618512),
                    StringTable.GetString(-684613802));
                this._softness=value;
            }
		}

		internal override Bitmap ApplyEffect(Bitmap bitmap)
		{
			// Length, Softness and OffsetY are scaled from dpi units to pixels with the output
			// ratio, but WidthPercentage and Opacity pass through unscaled because they are
			// relative values.
			return ImageEffects.ApplyShadowByPercent(bitmap, ImageEffects.InvertHueAngle(this.Angle), ImageLoader.DpiToPixels(this.Length, base.Dpi), this.WidthPercentage, this.Color, ImageLoader.DpiToPixels(this.Softness, base.Dpi), this.Opacity, ImageLoader.DpiToPixels(this.OffsetY,base.Dpi));
		}


		/// <summary>
		/// Makes a deep copy or duplicates the current instance.
		/// </summary>
		/// <returns>An exact copy of the current instance of <see cref="PerspectiveShadow"></see></returns>
		public override Action Clone()
		{
			// Each copy goes through the property setters, which repeat the range checks; the
			// values already passed them, so no copy throws.
			PerspectiveShadow cloned = new PerspectiveShadow();
			cloned.Angle = this.Angle;
			cloned.Color = this.Color;
			cloned.Length = this.Length;
			cloned.WidthPercentage = this.WidthPercentage;
			cloned.OffsetY = this.OffsetY;
			cloned.Softness = this.Softness;
			cloned.Opacity = this.Opacity;
			return cloned;
		}
		
		//Returns an object that contains the current view state of the PerspectiveShadow
		internal override object SaveViewState() 
		{
			System.Collections.ArrayList vs = new System.Collections.ArrayList();
			
			// Only values that differ from the defaults are stored, to keep view state small; any
			// default changed here must also change in the constructor and Opacity, or a restored
			// instance will drift.
			if(this.Color != Color.Black)
				vs.Add(new Pair(2, this.Color));

			if(this.Angle != 270)
				vs.Add(new Pair(4, this.Angle));

			if(this.Length != 10)
				vs.Add(new Pair(1, this.Length));

			if(this.WidthPercentage != 150)
				vs.Add(new Pair(3, this.WidthPercentage));
			
			if(this.Opacity!=100)
				vs.Add(new Pair(6, this.Opacity));

			if(this.Softness!=0)
				vs.Add(new Pair(7, this.Softness));

			if(this.OffsetY!=0)
				vs.Add(new Pair(5, this.OffsetY));

			return vs;
		}
		
		
		//Sets the view state of the PerspectiveShadow to a previously saved state stored in viewState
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
							// An unknown key is ignored, and a Second of the wrong type makes the
							// cast throw InvalidCastException.
							switch((int)pair.First)
							{
								case 2:
									// Values are assigned through the properties, so an
									// out-of-range stored value throws ArgumentOutOfRangeException
									// here.
									this.Color = (Color)pair.Second;
									break;
								case 4:
									this.Angle = (int)pair.Second;			
									break;
								case 1:
									this.Length = (int)pair.Second;			
									break;
								case 3:
									this.WidthPercentage = (int)pair.Second;			
									break;
								case 5:
									this.OffsetY = (int)pair.Second;			
									break;
								case 6:
									this.Opacity = (int)pair.Second;			
									break;
								case 7:
									this.Softness = (int)pair.Second;			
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
			XmlElement e = d.CreateElement(StringTable.GetString(-684618888));
			e.SetAttribute(StringTable.GetString(-684621821), this.Angle.ToString());						
			// Color is written as its ARGB integer so that LoadFromXml can rebuild it with
			// Color.FromArgb, alpha included.
			e.SetAttribute(StringTable.GetString(-684613842), this.Color.ToArgb().ToString());									
			e.SetAttribute(StringTable.GetString(-684608501), this.Length.ToString());			
			e.SetAttribute(StringTable.GetString(-684608488), this.OffsetY.ToString());			
			e.SetAttribute(StringTable.GetString(-684621581), this.Opacity.ToString());			
			e.SetAttribute(StringTable.GetString(-684613687), this.Softness.ToString());			
			e.SetAttribute(StringTable.GetString(-684608490), this.WidthPercentage.ToString());			
			return e;			
		}
		
		internal override void FromXml(XmlNode xmlnode)
		{
			try
			{
				// Every attribute must be present: a missing one gives a null attribute and a
				// NullReferenceException, and a non-numeric one a FormatException.
				if(xmlnode.Name == StringTable.GetString(-684618888))
				{
					// Attributes are applied one at a time, so a failure part way leaves the
					// earlier properties already changed.
					this.Angle = int.Parse(xmlnode.Attributes[StringTable.GetString(-684621821)].Value);
					this.Color = Color.FromArgb(int.Parse(xmlnode.Attributes[StringTable.GetString(-684613842)].Value));
					this.Length = int.Parse(xmlnode.Attributes[StringTable.GetString(-684608501)].Value);
					this.OffsetY = int.Parse(xmlnode.Attributes[StringTable.GetString(-684608488)].Value);
					this.Opacity = int.Parse(xmlnode.Attributes[StringTable.GetString(-684621581)].Value);
					this.Softness = int.Parse(xmlnode.Attributes[StringTable.GetString(-684613687)].Value);
					this.WidthPercentage = int.Parse(xmlnode.Attributes[StringTable.GetString(-684608490)].Value);
				}
				else
				{
					throw new Exception(StringTable.GetString(-684607723));
				}
			}
			catch(Exception ex)
			{
				// Rethrowing with "throw ex" resets the stack trace to this method.
				throw ex;
			}
			
		}
		
	}
}
