using System;
using System.ComponentModel;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;

namespace Neodynamic.WebControls.ImageDraw
{
    /// <summary>
    /// CircleHotSpot class defines a circular hot spot region.
    /// </summary>
    public sealed class CircleHotSpot : HotSpot, IXmlHolder, ICloneable
    {
        /// <summary>
        /// CircleHotSpot constructor
        /// </summary>
        public CircleHotSpot()
        {

        }

        protected override string MarkupName
        {
            get
            {
                return ResourceStrings.GetString(-684620276);
            }
        }



        /// <summary>   
        /// CircleHotSpot.Radius is an int that defines the radius of the circular region defined by this CircleHotSpot class. This property can be set and retrieved.
        /// </summary>
        [
        Category("Appearance"),
        DefaultValue(0),
        Description("Gets or sets the distance from the center to the edge of the circular region defined by this CircleHotSpot object.")
        ]
        public int Radius
        {
            get
            {
                // ViewState holds nothing for Radius until it is first set, so an unset radius
                // reads as 0, matching the DefaultValue attribute.
                object o = ViewState[ResourceStrings.GetString(-684620263)];
                if (o != null)
                    return (int)o;
                else
                    return 0;
            }
            set
            {
                // A negative radius is rejected here, so every stored radius is 0 or more; a zero
                // radius is accepted and yields a circle with no area.
                if (value < 0)
                    throw new ArgumentOutOfRangeException(ResourceStrings.GetString(-684618512));
                else
                    ViewState[ResourceStrings.GetString(-684620263)] = value;
            }
        }



        /// <summary>
        /// CircleHotSpot.X is an int that defines the x-coordinate of the center of the circular region defined by this CircleHotSpot class. This property can be set and retrieved.
        /// </summary>
        [
        Category("Appearance"),
        DefaultValue(0),
        Description("Gets or sets the x-coordinate of the center of the circular region defined by this CircleHotSpot object.")
        ]
        public int X
        {
            get
            {
                // X has no range check, so negative values are stored and written to the
                // coordinates string as they are.
                object o = ViewState[ResourceStrings.GetString(-684621301)];
                if (o == null)
                    return 0;
                else
                    return (int)o;

            }
            set
            {
                ViewState[ResourceStrings.GetString(-684621301)] = value;
            }
        }


        /// <summary>
        /// CircleHotSpot.Y is an int that defines the y-coordinate of the center of the circular region defined by this CircleHotSpot class. This property can be set and retrieved.
        /// </summary>
        [
        Category("Appearance"),
        DefaultValue(0),
        Description("Gets or sets the y-coordinate of the center of the circular region defined by this CircleHotSpot object.")
        ]
        public int Y
        {
            get
            {
                // Y has no range check either; an unset value reads as 0, matching the
                // DefaultValue attribute.
                object o = ViewState[ResourceStrings.GetString(-684621309)];
                if (o == null)
                    return 0;
                else
                    return (int)o;
            }
            set
            {
                ViewState[ResourceStrings.GetString(-684621309)] = value;
            }
        }



        /// <summary>
        /// CircleHotSpot.GetCoordinates returns a string that specifies the coordinates of the CircleHotSpot for the HTML area element: the x, y and radius values joined by a separator.
        /// </summary>
        public override string GetCoordinates()
        {
            // The order is x, y, radius, as the HTML area element expects for a circle; a center
            // of 10,20 with radius 5 gives "10", separator, "20", separator, "5".
            return (this.X.ToString() + ResourceStrings.GetString(-684620172) + this.Y.ToString() + ResourceStrings.GetString(-684620172) + this.Radius.ToString());
        }


        #region IXmlHolder Implementation

        /// <summary>
        /// IXmlHolder.GetXml returns an XmlElement that defines the XML representation of this CircleHotSpot object.
        /// </summary>
        XmlElement IXmlHolder.GetXml()
        {
            // A scratch document is used only as a factory for the element; the returned element
            // still belongs to it, so a caller must import it before appending it to another
            // document.
            XmlDocument objTmpDoc = new XmlDocument();
            XmlElement objEl = objTmpDoc.CreateElement(ResourceStrings.GetString(-684620266));

            // Shared hot spot attributes are written first, and the circle's own radius, x and y
            // attributes are added after them on the same element.
            HotSpotXmlHelper.WriteHotSpot(objEl, this);

            objEl.SetAttribute(ResourceStrings.GetString(-684620263), this.Radius.ToString());
            objEl.SetAttribute(ResourceStrings.GetString(-684621301), this.X.ToString());
            objEl.SetAttribute(ResourceStrings.GetString(-684621309), this.Y.ToString());
            return objEl;
        }


        /// <summary>
        /// IXmlHolder.SetXml loads a XmlNode that represents an CircleHotSpot object.
        /// </summary>
        void IXmlHolder.SetXml(XmlNode node)
        {
            try
            {
                // Only an element whose name matches the one GetXml writes is accepted; any other
                // node fails before any property is changed.
                if (node.Name == ResourceStrings.GetString(-684620266))
                {
                    // Shared attributes are read before the circle's own, so if parsing fails
                    // partway the object keeps the values already assigned.
                    HotSpotXmlHelper.ReadHotSpot(node, this);
                    // A missing attribute gives a NullReferenceException and a non-integer gives a
                    // FormatException; a negative radius is rejected by the Radius setter.
                    this.Radius = int.Parse(node.Attributes[ResourceStrings.GetString(-684620263)].Value);
                    this.X = int.Parse(node.Attributes[ResourceStrings.GetString(-684621301)].Value);
                    this.Y = int.Parse(node.Attributes[ResourceStrings.GetString(-684621309)].Value);
                }
                else
                    throw new Exception(ResourceStrings.GetString(-684620230));
            }
            catch (Exception e)
            {
                // Rethrowing with "throw e" resets the stack trace to this method.
                throw e;
            }
        }

        #endregion //IXmlHolder members

        #region ICloneable Members

        public object Clone()
        {
            // Each property is copied through its setter, so the clone has its own ViewState and
            // later changes to one object do not affect the other.
            CircleHotSpot cloned = new CircleHotSpot();
            cloned.AccessKey = this.AccessKey;
            cloned.AlternateText = this.AlternateText;
            cloned.HotSpotMode = this.HotSpotMode;
            cloned.NavigateUrl = this.NavigateUrl;
            cloned.PostBackValue = this.PostBackValue;
            // Radius is copied from a value that already passed its setter, so this assignment
            // cannot throw.
            cloned.Radius = this.Radius;            
            cloned.TabIndex = this.TabIndex;
            cloned.Target = this.Target;
            cloned.X = this.X;
            cloned.Y = this.Y;

            return cloned;
        }

        #endregion
    }
}
