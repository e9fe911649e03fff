using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Web.UI;
using System.Xml;

namespace Neodynamic.WebControls.ImageDraw
{
	/// <summary>
	/// Represents the flip action that creates a mirror effect.
	/// </summary>
	public sealed class Flip: Neodynamic.WebControls.ImageDraw.Action
	{
		private FlipType flipType;

		/// <summary>
		/// Initializes an instance of Flip class.
		/// </summary>
		public Flip(): this(FlipType.Horizontal)
		{
		}

		/// <summary>
		/// Initializes an instance of Flip class (extended).
		/// </summary>
		/// <param name="type" type="Neodynamic.WebControls.ImageDraw.FlipType">
		///     <para>
		///         Direction used to flip an image.
		///     </para>
		///     <para>
		///         See the FlipType enumerator for acceptable values.
		///     </para>
		/// </param>
		public Flip(FlipType type)
		{
			flipType = type;
		}


		/// <summary>
		/// Gets or sets direction used to flip an image
		/// </summary>
		[DefaultValue(typeof(FlipType), "Horizontal")]
		[Description("Gets or sets direction used to flip an image")]
		[DesignerProperty]
		[Category("Flip")]
		public FlipType Type
		{
			get
			{
				return flipType;
			}
			set
			{
				flipType = value;
			}
		}


		internal override Bitmap ApplyEffect(Bitmap bitmap)
		{
			return ImageEffects.ApplyRotateFlip(bitmap, GetRotateFlipType(Type));
		}

		/// <summary>
		/// Rotating by 180° and then flipping on the X axis gives a vertical mirror (top to
		/// bottom). Any FlipType other than Vertical falls through to a horizontal mirror.
		/// </summary>
		RotateFlipType GetRotateFlipType(FlipType fType)
		{
			if ((fType == FlipType.Vertical))
			{
				return RotateFlipType.Rotate180FlipX;
			}
			else
			{
				return RotateFlipType.RotateNoneFlipX;
			}
		}

		/// <summary>
		/// Creates a copy of current Action and all its properties.
		/// </summary>
		public override Neodynamic.WebControls.ImageDraw.Action Clone()
		{
			Flip copy = new Flip(this.Type);
			return copy;
		}

		/// <summary>
		/// Only the FlipType itself is stored, not a list of pairs, and null stands for the zero
		/// value. LoadViewState relies on that: a null state leaves Type unchanged.
		/// </summary>
		internal override object SaveViewState()
		{
			if ((Type != 0))
			{
				return Type;
			}
			else
			{
				return null;
			}
		}

		internal override void LoadViewState(object csb)
		{
			if ((csb != null))
			{
				Type = (FlipType)csb;
			}
		}

		internal override XmlElement ToXml()
		{
			XmlDocument doc = new XmlDocument();
			XmlElement action = doc.CreateElement(ResourceStrings.GetString(-684619581));

			// adding attributes
			action.SetAttribute(ResourceStrings.GetString(-684610659), this.Type.ToString());

			return action;
		}

		/// <summary>
		/// The Type attribute is required and must be a FlipType name or number. If it is absent,
		/// the null attribute makes reading Value throw.
		/// </summary>
		internal override void FromXml(XmlNode csb)
		{
			try
			{
				if ((csb.Name == ResourceStrings.GetString(-684619581)))
				{
					this.Type = (FlipType)Enum.Parse(typeof(FlipType), csb.Attributes[ResourceStrings.GetString(-684610659)].Value);
				}
				else
				{
					throw new Exception(ResourceStrings.GetString(-684610648));
				}
			}
			catch (Exception e)
			{
				throw e;
			}
		}
	}
}
