using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using System.Web.UI;
using System.Web;

namespace Neodynamic.WebControls.ImageDraw
{
	/// <summary>
	/// A brief introduction about the action element <see cref="Solarize"/>.
	/// </summary>
	/// 
	/// <example>The following is an example about how to use the <see cref="Solarize"/> element:
	/// <code>
	///		cabCaptcha1.Actions.Add(new Neodynamic.WebControls.ImageDraw.Solarize());
	/// </code>
	///	</example>	
	public sealed class Solarize: Action
	{
		/// <summary>
		/// Creates an instance of the <see cref="Solarize"/> action class.
		/// </summary>
		public Solarize(){}

		/// <summary>
		/// A new filter is created on every call, so no state carries over between images.
		/// </summary>
		internal override Bitmap ApplyEffect(Bitmap bmp)
		{
			SolarizeFilter sol = new SolarizeFilter();
			return sol.Transform(bmp);
		}

    public override Action Clone()
    {
      return new Solarize();
    }
		
		#region Serialize to ViewState

		/// <summary>
		/// Solarize has no settings, so there is nothing to save and LoadViewState ignores its
		/// input.
		/// </summary>
		internal override object SaveViewState()
		{
			return null;
		}

		internal override void LoadViewState(object savedState)
		{
		}
		
		#endregion

		
		
		#region Serialize to Xml

		internal override XmlElement ToXml()
		{
			XmlDocument xml = new XmlDocument();
			return xml.CreateElement(Action.ActionTypes.SolarizeAction);
		}


		/// <summary>
		/// Only the element name is checked; any attributes or children on the node are ignored.
		/// </summary>
		internal override void FromXml(XmlNode node)
		{
			try
			{
				if (node.Name != Action.ActionTypes.SolarizeAction)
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
