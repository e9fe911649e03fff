namespace Neodynamic.WebControls.ImageDraw
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Drawing;
	using System.Drawing.Printing;
	using System.Web.UI;
	using System.Xml;
	
	/// <summary>
	/// Adds museum mat frame effect to an image.
	/// </summary>
	public sealed class MuseumMatteFrame : Action
	{
		/// <summary>
		/// The defaults are set in the constructor. SaveViewState and the DefaultValue attributes
		/// compare against the same numbers (10, 20 and the gray 172,168,163), so these must be
		/// changed together.
		/// </summary>
		private int outerBorderWidth;
		private int innerBorderWidth;
		private Fill outerBorderFill;
		private Fill innerBorderFill;
		private Color outerBorderShadow;
		private Color innerBorderShadow;

		/// <summary>
		/// Default values initializer for <see cref="MuseumMatteFrame"/> class.
		/// </summary>
		public MuseumMatteFrame()
		{
			this.outerBorderWidth = 10;
			this.innerBorderWidth = 20;	
			this.innerBorderShadow = Color.FromArgb(172, 168, 163);
			this.outerBorderShadow = Color.FromArgb(172, 168, 163);
		}

		/// <summary>
		/// Gets or sets the outside border width.
		/// </summary>
		/// <value>Outside border width.</value>
		/// <remarks>
		/// The following apply to <see cref="MuseumMatteFrame"/> object
		/// <para>The default value is 10.</para>
		/// </remarks>
		[
		Category("Layout"),
		Description("Gets or sets the outside border width."),
		DefaultValue(10),
		NotifyParentProperty(true),
		DesignerProperty
		]
		public int OuterBorderWidth
		{
			get
			{
				return this.outerBorderWidth;
			}
			set
			{
				if(value < 1)
				{
					throw new ArgumentException("OuterBorderWidth invalid", "Width");
				}
				this.outerBorderWidth = value;
			}
		}

		/// <summary>
		/// Gets the outside border's fill style.
		/// </summary>
		/// <value>The outside border's background expressed as an instance of <see cref="Fill"/>.</value>
		/// <remarks>
		/// The following apply to <see cref="MuseumMatteFrame"/> object
		/// <para>The default value is 26, 14, 3.</para>
		///  </remarks>
		[
		Category("Appearance"),
		Description("Gets the outside border's fill style."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		NotifyParentProperty(true),
		DefaultValue(typeof(Fill), null),
		DesignerProperty
		]
		public Fill OuterBorderFill
		{
			// The fill is created on first read with the dark default color. A null field
			// therefore means the default, and this getter never returns null.
			get
			{
				if(this.outerBorderFill==null)
				{
					this.outerBorderFill = new Fill(System.Drawing.Color.FromArgb(26, 14, 3));
				}
				return this.outerBorderFill;
			}		
		}

		/// <summary>
		/// Gets or sets the shadow color for the outside border
		/// </summary>
		/// <value>
		/// The shadow color for the outside border expressed as <see cref="Color"/>.
		/// </value>
		/// <remarks>
		/// The following apply to <see cref="MuseumMatteFrame"/> object
		/// <para>The default value is gray (172,168,163).</para>
		///  </remarks>
		[
		Category("Appearance"),
		Description("Gets or sets the shadow color for the outside border."),
		DefaultValue(typeof(Color),"172, 168, 163"),
		DesignerProperty
		]
		public Color OuterBorderShadowColor
		{
			get
			{
				return this.outerBorderShadow;
			}
			set
			{
				this.outerBorderShadow = value;
			}
		}

		/// <summary>
		/// Gets or sets the inside border width.
		/// </summary>
		/// <value>Inside border width.</value>
		/// <remarks>
		/// The following apply to <see cref="MuseumMatteFrame"/> object
		/// <para>The default value is 20.</para>
		/// </remarks>
		[
		Category("Layout"),
		Description("Gets or sets the inside border width."),
		DefaultValue(20),
		NotifyParentProperty(true),
		DesignerProperty
		]
		public int InnerBorderWidth
		{
			get
			{
				return this.innerBorderWidth;
			}
			set
			{
				if(value < 1)
				{
					throw new ArgumentException("InnerBorderWidth invalid", "Width");
				}
				this.innerBorderWidth = value;
			}
		}

		/// <summary>
		/// Gets the inside border's fill style.
		/// </summary>
		/// <value>The inside border's background expressed as an instance of <see cref="Fill"/>.</value>
		/// <remarks>
		/// The following apply to <see cref="MuseumMatteFrame"/> object
		/// <para>The default value is 240, 234, 228.</para>
		/// </remarks>
		[
		Category("Appearance"),
		Description("Gets the inside border's fill style."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		NotifyParentProperty(true),
		DefaultValue(typeof(Fill), null),
		DesignerProperty
		]
		public Fill InnerBorderFill
		{
			get
			{
				if(this.innerBorderFill==null)
				{
					this.innerBorderFill = new Fill(System.Drawing.Color.FromArgb(240, 234, 228));
				}
				return this.innerBorderFill;
			}		
		}

		/// <summary>
		/// Gets or sets the shadow color for the inside border
		/// </summary>
		/// <value>
		/// The shadow color for the inside border expressed as <see cref="Color"/>.
		/// </value>
		/// <remarks>
		/// The following apply to <see cref="MuseumMatteFrame"/> object
		/// <para>The default value is gray (172,168,163).</para>
		///  </remarks>
		[
		Category("Appearance"),
		Description("Gets or sets the shadow color for the inside border."),
		DefaultValue(typeof(Color),"172, 168, 163"),
		DesignerProperty
		]
		public Color InnerBorderShadowColor
		{
			get
			{
				return this.innerBorderShadow;
			}
			set
			{
				this.innerBorderShadow = value;
			}
		}
        
		internal override Bitmap ApplyEffect(Bitmap img)
		{
			// Both border widths are scaled by the action's Dpi. The shadow colors are passed
			// unchanged.
			return ImageEffects.AddTexturedFrame(img, this.OuterBorderFill, ImageLoader.DpiToPixels(this.OuterBorderWidth, this.Dpi),
                this.OuterBorderShadowColor, this.InnerBorderFill, ImageLoader.DpiToPixels(this.InnerBorderWidth, this.Dpi), this.InnerBorderShadowColor);
		}

		/// <summary>
		/// Returns a clone of the current <see cref="MuseumMatteFrame"/> action.
		/// </summary>
		/// <returns>
		/// A deep copy of the current <see cref="MuseumMatteFrame"/> object.
		/// </returns>
		public override Action Clone()
		{
			MuseumMatteFrame clon = new MuseumMatteFrame();
			// Fills are copied through their string form, so the clone owns separate Fill
			// instances.
			clon.InnerBorderFill.AssignFromString(this.InnerBorderFill.ToString());
			clon.InnerBorderShadowColor = this.InnerBorderShadowColor;
			clon.InnerBorderWidth = this.InnerBorderWidth;
			clon.OuterBorderFill.AssignFromString(this.OuterBorderFill.ToString());
			clon.OuterBorderShadowColor = this.OuterBorderShadowColor;
			clon.OuterBorderWidth = this.OuterBorderWidth;
			return clon;
		}
        
		/// <summary>
		/// Keys 1 to 6 here must match the switch in LoadViewState. Both fills are always stored
		/// because they have no simple default to compare against.
		/// </summary>
		internal override object SaveViewState()
		{
			ArrayList vsList = new ArrayList();

			if(this.InnerBorderWidth!=20)
			{
				vsList.Add(new Pair(5, this.InnerBorderWidth));
			}
			if(this.OuterBorderWidth!=10)
			{
				vsList.Add(new Pair(2, this.OuterBorderWidth));
			}
			if(this.InnerBorderShadowColor!=Color.FromArgb(172, 168, 163))
			{
				vsList.Add(new Pair(6, this.InnerBorderShadowColor));
			}
			if(this.OuterBorderShadowColor!=Color.FromArgb(172, 168, 163))
			{
				vsList.Add(new Pair(3, this.OuterBorderShadowColor));
			}
			vsList.Add(new Pair(4, this.InnerBorderFill.ToInvariantString()));
			vsList.Add(new Pair(1, this.OuterBorderFill.ToInvariantString()));		
			
			return vsList;
		}

		internal override void LoadViewState(object savedState)
		{

			if (savedState != null)
			{
				ArrayList vsSaved = savedState as ArrayList;
				if (vsSaved != null)
				{
					Pair pair;
					for (int i=0; i<vsSaved.Count; i++)
					{
						pair = vsSaved[i] as Pair;
						if(pair != null)
						{
							switch((int)pair.First)
							{
								case 5:
									this.InnerBorderWidth = (int)pair.Second;
									break;
								case 2:
									this.OuterBorderWidth = (int)pair.Second;
									break;
								case 4:
									this.InnerBorderFill.AssignFromString((string)pair.Second);
									break;
								case 1:
									this.OuterBorderFill.AssignFromString((string)pair.Second);
									break;
								case 6:
									this.InnerBorderShadowColor = (Color)pair.Second;
									break;
								case 3:
									this.OuterBorderShadowColor = (Color)pair.Second;
									break;
							}
						}
					}
				}
			}
		}

		internal override XmlElement ToXml()
		{
			XmlDocument xmlDoc = new XmlDocument();
			XmlElement xmlElem = xmlDoc.CreateElement(ResourceStrings.GetString(-684619232));			
			
			xmlElem.SetAttribute(ResourceStrings.GetString(-684609504), this.OuterBorderWidth.ToString());
			xmlElem.SetAttribute(ResourceStrings.GetString(-684609481), this.OuterBorderFill.ToString());
			xmlElem.SetAttribute(ResourceStrings.GetString(-684609315), this.OuterBorderShadowColor.ToArgb().ToString());
			xmlElem.SetAttribute(ResourceStrings.GetString(-684609286), this.InnerBorderWidth.ToString());
			xmlElem.SetAttribute(ResourceStrings.GetString(-684609407), this.InnerBorderFill.ToString());
			xmlElem.SetAttribute(ResourceStrings.GetString(-684609385), this.InnerBorderShadowColor.ToArgb().ToString());
			
			return xmlElem;
		}

		internal override void FromXml(XmlNode xmlNode)
		{
			try
			{
				if(xmlNode.Name == ResourceStrings.GetString(-684619232))
				{
					//Load properties
					this.OuterBorderWidth = int.Parse(xmlNode.Attributes[ResourceStrings.GetString(-684609504)].Value);
					this.InnerBorderWidth = int.Parse(xmlNode.Attributes[ResourceStrings.GetString(-684609286)].Value);
					this.OuterBorderFill.AssignFromString(xmlNode.Attributes[ResourceStrings.GetString(-684609481)].Value);
					this.InnerBorderFill.AssignFromString(xmlNode.Attributes[ResourceStrings.GetString(-684609407)].Value);
					this.OuterBorderShadowColor = System.Drawing.Color.FromArgb(int.Parse(xmlNode.Attributes[ResourceStrings.GetString(-684609315)].Value));
					this.InnerBorderShadowColor = System.Drawing.Color.FromArgb(int.Parse(xmlNode.Attributes[ResourceStrings.GetString(-684609385)].Value));
				}
				else
				{
					throw(new Exception("XmlNode invalid"));
				}
			}
			catch(Exception ex)
			{
				throw(ex);
			}
		}
	}
}
