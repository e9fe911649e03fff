using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Xml;
using System.Web.UI;
using System.Web;
using System.ComponentModel;


namespace Neodynamic.WebControls.ImageDraw
{
	/// <summary>
	/// A brief introduction about the action element <see cref="Skew"/>.
	/// </summary>
	/// 
	/// <example>The following is an example about how to use the <see cref="Skew"/> element:
	/// <code>
	///		cabCaptcha1.Actions.Add(new Neodynamic.WebControls.ImageDraw.Skew(SkewType.Parabolic, SkewOrientation.Vertical, 20));
	/// </code>
	///	</example>	
	public class Skew: Action
	{
		/// <summary>
		/// Numeric keys tag each saved value in view state; changing a number breaks state saved by
		/// earlier requests.
		/// </summary>
		private enum StateKey
		{
			SkewingType = 1,
			SkewingOrientation = 2,
			Angle = 3,
			ConstrainProportion = 4
		}

		private SkewType mType;
		private SkewOrientation mOrientation;
		private int mAngle;
		private bool mConstrainProportions;

		/// <summary>
		/// Creates an instance of the <see cref="Skew"/> action class. The default <see cref="SkewType"/> is Parallelogram, <see cref="SkewOrientation"/> is Horizontal and Angle 0.
		/// </summary>
		public Skew(): this(SkewType.Parallelogram, SkewOrientation.Horizontal, 0){}

		/// <summary>
		/// Creates an instance of the <see cref="Skew"/> action class.
		/// </summary>
		/// <param name="type">
		/// The type of skew. One of the <see cref="SkewType"/> enumerator members.
		/// </param>
		/// <param name="orientation">
		/// The orientation of skew. One of the <see cref="SkewOrientation"/> enumerator members.
		/// </param>
		/// <param name="angle">
		/// The skew angle as integer.
		/// </param>
		public Skew(SkewType type, SkewOrientation orientation, int angle)
		{
			this.Type = type;
			this.Orientation = orientation;
			this.Angle = angle;
		}

		/// <summary>
		/// Type of the skew.
		/// </summary>
		[Description("Gets or sets the skewing type."), Category("Appearance"), ImageDrawProperty, DefaultValue(typeof(SkewType),"Parallelogram")]
		public SkewType Type
		{
			get{return this.mType;}
			set{this.mType = value;}
		}

		/// <summary>
		/// Orientation of the skew.
		/// </summary>
		[Category("Appearance"), ImageDrawProperty, DefaultValue(typeof(SkewOrientation),"Horizontal"), Description("Gets or sets the skewing orientation.")]
		public SkewOrientation Orientation
		{
			get{return this.mOrientation;}
			set{this.mOrientation = value;}
		}

		/// <summary>
		/// The skewing angle.
		/// </summary>
		[Description("Gets or sets the skewing angle."), Category("Appearance"), DefaultValue(0), ImageDrawProperty]
		public int Angle
		{
			get{return this.mAngle;}
			set
			{
				// Only angles from -45 to 45 inclusive are accepted; this check also runs for
				// values loaded from view state or XML, so a bad stored angle throws there too.
				if (value < -45 || value > 45)
					throw new ArgumentOutOfRangeException("value", Errors.InvalidAngleRange);

				this.mAngle = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether maintaing the same proportions as the original.
		/// </summary>
		[ImageDrawProperty, Category("Behavior"), Description("Gets or sets whether maintaing the same proportions as the original."), DefaultValue(false)]
		public bool ConstrainProportions
		{
			get{return this.mConstrainProportions;}
			set{this.mConstrainProportions = value;}
		}


		internal override Bitmap ApplyEffect(Bitmap bmp)
		{
			// ConstrainProportions decides whether the skewed image is scaled to the angle; the
			// image is skewed without high-quality sampling.
			return ImageEffects.SkewImage(bmp, this.Type, this.Orientation, (double)this.Angle, this.ConstrainProportions, false);
		}

    public override Action Clone()
    {
      // The constructor copies type, orientation and angle; ConstrainProportions has no
      // constructor parameter and must be copied separately.
      Skew o = new Skew(this.Type, this.Orientation, this.Angle);
      o.ConstrainProportions = this.ConstrainProportions;
      return o;
    }
		
		#region Serialize to ViewState

		/// <summary>
		/// Only values that differ from the constructor defaults are saved, so a freshly built
		/// instance that loads this list ends up equal to the original.
		/// </summary>
		internal override object SaveViewState()
		{
			ArrayList states = new ArrayList();
			
			if (this.Angle != 0)
				states.Add(new Pair((int)StateKey.Angle, this.Angle));

			if (this.Type != SkewType.Parallelogram)
				states.Add(new Pair((int)StateKey.SkewingType, this.Type));

			if (this.Orientation != SkewOrientation.Horizontal)
				states.Add(new Pair((int)StateKey.SkewingOrientation, this.Orientation));

			if (this.ConstrainProportions)
				states.Add(new Pair((int)StateKey.ConstrainProportion, this.ConstrainProportions));
						
			// With every property at its default this returns an empty list, not null.
			return states;
				
		}

		/// <summary>
		/// Entries that are not Pairs and keys that are not known are skipped without error.
		/// </summary>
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
								case (int)StateKey.Angle:
									this.Angle = (int)dictProp.Second;
									break;
								
								case (int)StateKey.SkewingType:
									this.Type = (SkewType)dictProp.Second;
									break;
								
								case (int)StateKey.SkewingOrientation:
									this.Orientation = (SkewOrientation)dictProp.Second;
									break;

								case (int)StateKey.ConstrainProportion:
									this.ConstrainProportions = (bool)dictProp.Second;
									break;
							}
						}
					}
				}
			}
		}
		
		#endregion

		
		
		#region Serialize to Xml

		/// <summary>
		/// Unlike view state, every property is written here, so FromXml can require all four
		/// attributes.
		/// </summary>
		internal override XmlElement ToXml()
		{
			XmlDocument xml = new XmlDocument();
			XmlElement el = xml.CreateElement(Action.ActionTypes.SkewAction);
			el.SetAttribute(Action.ActionProperties.Angle, Angle.ToString());

			TypeConverter cnvBool = TypeDescriptor.GetConverter(typeof(bool));
			el.SetAttribute(Action.ActionProperties.ConstrainProportions, cnvBool.ConvertToString(this.ConstrainProportions));

			el.SetAttribute(Action.ActionProperties.SkewingOrientation, Orientation.ToString());
			el.SetAttribute(Action.ActionProperties.SkewingType, Type.ToString());
			return el;
		}

		/// <summary>
		/// All four attributes must be present; a missing one makes the indexer return null and the
		/// read throws.
		/// </summary>
		internal override void FromXml(XmlNode node)
		{
			try
			{
				if (node.Name == Action.ActionTypes.SkewAction)
				{
					Angle = Int32.Parse(node.Attributes[Action.ActionProperties.Angle].Value);

					TypeConverter cnvBool = TypeDescriptor.GetConverter(typeof(bool));
					ConstrainProportions = (bool) cnvBool.ConvertFromString(node.Attributes[Action.ActionProperties.ConstrainProportions].Value);

					// Enum.Parse is case-sensitive here and also accepts numeric strings, since
					// ToXml writes member names.
					Orientation = (SkewOrientation) Enum.Parse(typeof(SkewOrientation), node.Attributes[Action.ActionProperties.SkewingOrientation].Value);
					Type = (SkewType) Enum.Parse(typeof(SkewType), node.Attributes[Action.ActionProperties.SkewingType].Value);
				}
				else
					throw new Exception(Errors.InvalidNode);
			}
			catch(Exception ex)
			{
				// Rethrowing with "throw ex" resets the stack trace to this method.
				throw ex;
			}
		}

		#endregion		
		
	}
}
