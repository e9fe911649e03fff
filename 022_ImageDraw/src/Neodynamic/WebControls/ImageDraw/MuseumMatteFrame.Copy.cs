/*
 * Describes one action that draws a two-layer frame around an image, with an outer border and an
 * inner matte. Each layer has its own width, fill and shadow colour, and the drawing itself is
 * done by ImageHelper.MuseumMatteFrame. Widths are stored in ImageUnits and converted when
 * drawing. The fills are created on first read. Settings can be cloned, saved to view state
 * (widths and shadows only when not at their defaults, fills always) and written to or read from
 * an XML element.
 */
using System;
using System.Text;
using System.Drawing;
using System.Xml;
using System.ComponentModel;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Security;
using System.Security.Permissions;

namespace Neodynamic.WebControls.ImageDraw
{

	public sealed class MuseumMatteFrame : Action
	{
		/// <summary>
		/// The shadow colours are built with Color.FromArgb, the same way SaveViewState builds its
		/// comparison values, so the default shadows compare equal there and are left out of the
		/// saved state.
		/// </summary>
		public MuseumMatteFrame()
		{
			_outerBorderWidth = 10;
			_innerBorderWidth = 20;
			_outerBorerShadowColor = Color.FromArgb(172, 168, 163);
			_innerBorerShadowColor = Color.FromArgb(172, 168, 163);
		}


		[
		Category("Layout"),
		Description ("Gets or sets the outside border width."),
		DefaultValue(10),
		NotifyParentProperty(true),
		UniqueFigure
		]
		public int OuterBorderWidth
		{
			get
			{
				return _outerBorderWidth;
			}
			set
			{
				// Widths below 1 throw ArgumentException. Values loaded from view state or XML
				// also pass through this check.
				if (value < 1)
				{
					throw new ArgumentException("Outside border width must be greather than 0","value");
				}
				_outerBorderWidth = value;
			}
		}
		
		
		[
		Category("Appearance"),
		Description ("Gets the outside border's fill style."),
		DefaultValue(typeof(Fill), null),
		DesignerSerializationVisibility (DesignerSerializationVisibility.Content),
		NotifyParentProperty (true),
		UniqueFigure
		]
		public Fill OuterBorderFill
		{
			get
			{				
				// Created on first read with an opaque RGB(26,14,3) fill. OuterBorderFill has no
				// setter, so the only way to change it is through this instance, for example with
				// Load or Set.
				if (_outerBorderFill == null)
				{
					_outerBorderFill = new Fill(Color.FromArgb(26,14,3));
				}
				return _outerBorderFill;
			}
		}
		

		[
		Category("Appearance"),
		Description("Gets or sets the shadow color for the outside border."),
		DefaultValue(typeof(Color), "172, 168, 163"),
		UniqueFigure
		]	
		public Color OuterBorderShadowColor
		{
			get
			{
				return _outerBorerShadowColor;
			}
			set
			{
				_outerBorerShadowColor = value;
			}
		}		



		[
		Category("Layout"),
		Description ("Gets or sets the inside border width."),
		DefaultValue(20),
		NotifyParentProperty(true),
		UniqueFigure
		]
		public int InnerBorderWidth
		{
			get
			{
				return _innerBorderWidth;
			}
			set
			{
				if (value < 1)
				{
					throw new ArgumentException("Inside border width must be greather than 0","value");
				}
				_innerBorderWidth = value;
			}
		}


		[
		Category("Appearance"),
		Description ("Gets the inside border's fill style."),
		DefaultValue(typeof(Fill), null),
		DesignerSerializationVisibility (DesignerSerializationVisibility.Content),
		NotifyParentProperty (true),
		UniqueFigure
		]
		public Fill InnerBorderFill
		{
			get
			{
				if (_innerBorderFill == null)
				{
					// The inner fill defaults to RGB(240,234,228) in the same way as the outer
					// one.
					_innerBorderFill = new Fill(Color.FromArgb(240,234,228));
				}
				return _innerBorderFill;
			}
		}

		

		[
		Category("Appearance"),
		Description("Gets or sets the shadow color for the inside border."),
		DefaultValue(typeof(Color), "172, 168, 163"),
		UniqueFigure
		]	
		public Color InnerBorderShadowColor
		{
			get
			{
				return _innerBorerShadowColor;
			}
			set
			{
				_innerBorerShadowColor = value;
			}
		}		




		internal override Bitmap DrawAction (Bitmap img)
		{
			// The two widths are converted from ImageUnits. The Fill objects are handed over as
			// they are, and ImageHelper decides how to resolve them.
			return ImageHelper.MuseumMatteFrame(
				img,
				OuterBorderFill,
				GraphicsUnitConvertor.Convert(OuterBorderWidth, ImageUnits),
				OuterBorderShadowColor, 
				InnerBorderFill,
				GraphicsUnitConvertor.Convert(InnerBorderWidth, ImageUnits),
				InnerBorderShadowColor
				);
		}
		
		public override Action Clone()
		{
			MuseumMatteFrame action = new MuseumMatteFrame();
			// Fills are copied through their string form into the clone's own Fill instances, so
			// the two frames do not share fill objects.
			action.InnerBorderFill.Set(InnerBorderFill.ToString());
			action.InnerBorderShadowColor = InnerBorderShadowColor;
			action.InnerBorderWidth = InnerBorderWidth;
			action.OuterBorderFill.Set(OuterBorderFill.ToString());
			action.OuterBorderShadowColor = OuterBorderShadowColor;
			action.OuterBorderWidth = OuterBorderWidth;
			return action ;
		}
		

		internal override object SaveViewState()
		{
			ArrayList vs = new ArrayList();
			
			// The comparison values 20, 10 and (172,168,163) have to match the constructor's
			// defaults. If they differ, defaults get saved needlessly, or changed values can be
			// left out.
			if (InnerBorderWidth != 20)
			{
				vs.Add(new Pair(VSKeys.InnerBorderWidth, InnerBorderWidth));
			}

			if (OuterBorderWidth != 10)
			{
				vs.Add(new Pair(VSKeys.OuterBorderWidth, OuterBorderWidth));
			}

			if (InnerBorderShadowColor != Color.FromArgb(172, 168, 163))
			{
				vs.Add(new Pair(VSKeys.InnerBorderShadowColor, InnerBorderShadowColor));
			}

			if (OuterBorderShadowColor != Color.FromArgb(172, 168, 163))
			{
				vs.Add(new Pair(VSKeys.OuterBorderShadowColor, OuterBorderShadowColor));
			}

			// Both fills are always saved as nested state, whatever their values.
			vs.Add(new Pair(VSKeys.InnerBorderFill, InnerBorderFill.SaveViewState()));
			vs.Add(new Pair(VSKeys.OuterBorderFill, OuterBorderFill.SaveViewState()));

			return vs;
		}


		internal override void LoadViewState(object savedState)
		{
			if (savedState != null)
			{
				ArrayList vs = savedState as ArrayList;
				if (vs != null)
				{
					for (int i=0; i < vs.Count; i++)
					{
						Pair p = vs[i] as Pair;
						if (p != null)
						{
							// Each key sets one property, so the order of the pairs does not
							// matter. Unknown keys are ignored.
							switch ((int)p.First)
							{
								case VSKeys.InnerBorderWidth:
									InnerBorderWidth = (int) p.Second;
									break;
								case VSKeys.OuterBorderWidth:
									OuterBorderWidth = (int) p.Second;
									break;
									
								case VSKeys.InnerBorderFill:
									InnerBorderFill.Load((string) p.Second);
									break;
									
								case VSKeys.OuterBorderFill:
									OuterBorderFill.Load((string) p.Second);
									break;
									
								case VSKeys.InnerBorderShadowColor:
									InnerBorderShadowColor = (Color) p.Second;
									break;
								
								case VSKeys.OuterBorderShadowColor:
									OuterBorderShadowColor = (Color) p.Second;
									break;
							}
						}
					}
				}

			}

		}



		internal override XmlElement GetXmlNode()
		{
			XmlDocument doc = new XmlDocument();
			// Unlike view state, the XML form always writes all six settings, including defaults.
			// Colours are written as signed ARGB integers.
			XmlElement el = doc.CreateElement("MuseumMatteFrame");
			el.SetAttribute("OuterBorderWidth", OuterBorderWidth.ToString());			
			el.SetAttribute("OuterBorderFill", OuterBorderFill.ToString());			
			el.SetAttribute("OuterBorderShadowColor", OuterBorderShadowColor.ToArgb().ToString());
			el.SetAttribute("InnerBorderWidth", InnerBorderWidth.ToString());			
			el.SetAttribute("InnerBorderFill", InnerBorderFill.ToString());			
			el.SetAttribute("InnerBorderShadowColor", InnerBorderShadowColor.ToArgb().ToString());
			
			return el;
		}


		internal override void LoadFromXmlNode(XmlNode node)
		{
			try
			{
				if (node.Name == "MuseumMatteFrame")
				{
					// All six attributes are required. The widths are parsed first, so a width
					// below 1 throws before any fill or colour is changed.
					OuterBorderWidth = Int32.Parse(node.Attributes["OuterBorderWidth"].Value);
					InnerBorderWidth = Int32.Parse(node.Attributes["InnerBorderWidth"].Value);
					OuterBorderFill.Load(node.Attributes["OuterBorderFill"].Value);
					InnerBorderFill.Load(node.Attributes["InnerBorderFill"].Value);
					OuterBorderShadowColor = Color.FromArgb(Int32.Parse(node.Attributes["OuterBorderShadowColor"].Value));
					InnerBorderShadowColor = Color.FromArgb(Int32.Parse(node.Attributes["InnerBorderShadowColor"].Value));
				}
				else
				{
					throw new Exception("Invalid action XML element");
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}



		#region Members
		private int _outerBorderWidth;
		private Fill _outerBorderFill;
		private Color _outerBorerShadowColor;
		
		private int _innerBorderWidth;
		private Fill _innerBorderFill;
		private Color _innerBorerShadowColor;

		/// <summary>
		/// Keys that tag each saved pair; each value must be unique within this class.
		/// </summary>
		private static class VSKeys
		{
			public const int OuterBorderFill = 1;
			public const int OuterBorderWidth = 2;
			public const int OuterBorderShadowColor = 3;
			public const int InnerBorderFill = 4;
			public const int InnerBorderWidth = 5;
			public const int InnerBorderShadowColor = 6;
		}

		#endregion
	}
}
