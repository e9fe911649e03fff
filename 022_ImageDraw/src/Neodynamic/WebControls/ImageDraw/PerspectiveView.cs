using System;
using System.Web.UI;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Web.UI.Design;
using System.Xml;
namespace Neodynamic.WebControls.ImageDraw
{
	/// <summary>
	/// Provides a Perspective View drop type.
	/// </summary>
	public class PerspectiveView : Action 
	{
		private PerspectiveOrientation _orientation;
		private int _angle;

		/// <summary>
		/// Initializes a new instance of the <see cref="PerspectiveView"></see> class 
		/// with the default Orientation value of <see cref="PerspectiveOrientation"></see> enumeration applied.
		/// </summary>
		public PerspectiveView():this(PerspectiveOrientation.LeftToRight, 0)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PerspectiveView"></see> class 
		/// with orientation and angle specified.
		/// </summary>
		/// <param name="orientation">Orientation of the perspective view. Possible values for this parameter are in <see cref="PerspectiveOrientation"></see> enumeration.</param>
		/// <param name="angle">Angle of the perspective view. Values range from 0 to 90.</param>
		public PerspectiveView(PerspectiveOrientation orientation, int angle)
		{
			// Angle goes through its setter, so the constructor throws for an angle outside 0..90,
			// unlike PerspectiveShadow's constructor.
			this.Orientation = orientation;
			this.Angle = angle;
		}
		
		/// <summary>
		/// Gets or sets the orientation of the perspective view.
		/// </summary>
		/// <value>Perspective orientation.</value>
		/// <seealso cref="PerspectiveOrientation"/>
		[DefaultValue(typeof(PerspectiveOrientation), "LeftToRight")]
		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.Description("Gets or sets the perspective view orientation.")]
		[ImageDrawProperty]
		public PerspectiveOrientation Orientation
		{
			get{return this._orientation;}
			set{this._orientation=value;}
		}

		/// <summary>
		/// Gets or sets the angle of the perspective view.
		/// </summary>
		/// <value>
		/// Angle of the perspective view. Used in conjunction with the <see cref="Orientation"></see> of the perspective view. Values range from 0 to 90.
		/// </value>
		/// <exception cref="System.ArgumentOutOfRangeException">value is not in the range 0 .. 90.</exception>
		[DefaultValue(0)]
		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.Description("Gets or sets the perspective view angle.")]
		[ImageDrawProperty]
		public int Angle
		{
			get{return this._angle;}
			set
            {
                if(value < 0 || value > 90) throw new System.ArgumentOutOfRangeException(StringTable.GetString(-684618512),
                    StringTable.GetString(-684607524));
                this._angle=value;
            }
		}

		internal override Bitmap ApplyEffect(Bitmap bitmap)
		{
			// No dpi scaling is applied here, because the effect takes only an orientation and an
			// angle, which do not depend on resolution.
			return ImageEffects.ApplyPerspective(bitmap, this.Orientation, this.Angle, true);
		}


		/// <summary>
		/// Makes a deep copy or duplicates the current instance.
		/// </summary>
		/// <returns>An exact copy of the current instance of <see cref="PerspectiveView"></see></returns>
		public override Action Clone()
		{
			// Going through the constructor repeats the angle check, which the current value has
			// already passed.
			return new PerspectiveView(this.Orientation, this.Angle);
		}
		
		//Returns an object that contains the current view state of the PerspectiveView
		internal override object SaveViewState() 
		{
			System.Collections.ArrayList vs = new System.Collections.ArrayList();
			
			// Only non-default values are stored; key 2 is Angle and key 1 is Orientation, and
			// these must match LoadViewState.
			if(this.Angle != 0)
				vs.Add(new Pair(2, this.Angle));

			if(this.Orientation!= PerspectiveOrientation.LeftToRight)
				vs.Add(new Pair(1, this.Orientation));
			
			return vs;
		}

		//Sets the view state of the PerspectiveView to a previously saved state stored in viewState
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
							// Keys not listed are ignored; the cast on Second throws if the stored
							// type does not match.
							switch((int)pair.First)
							{
								case 2:
									this.Angle = (int)pair.Second;			
									break;
								case 1:
									this.Orientation = (PerspectiveOrientation)pair.Second;			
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
			XmlElement e = d.CreateElement(StringTable.GetString(-684619008));
			e.SetAttribute(StringTable.GetString(-684621821), this.Angle.ToString());			
			// Orientation is written by enum name, so renaming an enum member breaks reading XML
			// saved before the rename.
			e.SetAttribute(StringTable.GetString(-684610770), this.Orientation.ToString());			
			return e;			
		}
		
		internal override void FromXml(XmlNode xmlnode)
		{
			try
			{
				if(xmlnode.Name == StringTable.GetString(-684619008))
				{
					this.Angle = int.Parse(xmlnode.Attributes[StringTable.GetString(-684621821)].Value);
					// Enum.Parse is case-sensitive here and throws ArgumentException for a name
					// that is not a member of the enum.
					this.Orientation = (PerspectiveOrientation)Enum.Parse(typeof(PerspectiveOrientation), xmlnode.Attributes[StringTable.GetString(-684610770)].Value);
				}
				else
				{
					throw new Exception(StringTable.GetString(-684607588));
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			
		}
	}
}
