/*
 * Describes a projected reflection effect as an Action: five integer settings, range-checked in
 * their setters, that ApplyEffect passes to ImageEffects.ApplyProjectedReflection to produce the
 * processed bitmap. Length and OffsetY are converted from the action's Dpi to pixels at apply
 * time, and the angle goes through ImageEffects.InvertHueAngle first. The settings persist as
 * view-state pairs written only for non-default values, and as an XML element that always carries
 * all five attributes. Clone copies them through the same validated setters.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Web;
using System.Web.UI;
using ImageDraw = Neodynamic.WebControls.ImageDraw;

namespace Neodynamic.WebControls.ImageDraw
{
    /// <summary>
    /// Represents a perspective reflection.
    /// </summary>
    public sealed class PerspectiveReflection : Action
    {
        /// <summary>
        /// Reflection length in Dpi units, converted to pixels only when the effect is applied. It
        /// is never negative.
        /// </summary>
        private int mLength;
        /// <summary>
        /// Percentage of the element's width. It must not be negative, and no upper bound is
        /// checked.
        /// </summary>
        private int mWidthPercentage;
        /// <summary>
        /// Direction in degrees, from 0 through 360 inclusive.
        /// </summary>
        private int mAngle;
        /// <summary>
        /// Vertical offset in Dpi units. Any value, negative included, is accepted.
        /// </summary>
        private int mOffsetY;
        /// <summary>
        /// Opacity percentage from 0 to 100. No constructor sets it other than to its default of
        /// 100.
        /// </summary>
        private int mOpacity;

        ///<summary>
        /// Constructor.
        /// </summary>
        public PerspectiveReflection()
            :
            this(10, 150, 270)
        { }

        /// <summary>
        /// Constructor where specified the length, width and angle of perspective reflection. 
        /// </summary>
        /// <param name="length">The length of the perspective reflection.</param>
        /// <param name="widthPercentage">The width percentage of the perspective reflection based on the element's width.</param>
        /// <param name="angle">The direction of the reflection. It is measured counterclockwise from the x-axis.</param>
        public PerspectiveReflection(int length, int widthPercentage, int angle)
            :
            base()
        {
            // Defaults are assigned first, including Opacity, which has no parameter; OffsetY
            // stays at 0. The three arguments then go through the property setters, so
            // out-of-range values throw here as well.
            mLength = 10;
            mWidthPercentage = 150;
            mAngle = 270;
            mOpacity = 100;
            this.Length = length;
            this.WidthPercentage = widthPercentage;
            this.Angle = angle;
        }

        /// <summary>
        /// Gets or sets the length of the perspective reflection.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets the length of the perspective reflection")]
        [ImageDrawProperty]
        [DefaultValue(10)]
        public int Length
        {
            get
            {
                return mLength;
            }
            set
            {
                // Zero is allowed; only negative values are rejected.
                if (value < 0)
                    throw new ArgumentOutOfRangeException(StringTable.GetString(-684618512), StringTable.GetString(-684608059));
                mLength = value;
            }
        }

        /// <summary>
        /// Gets or sets the width percentage of the perspective reflection based on the element's width.
        /// </summary>
        [ImageDrawProperty]
        [DefaultValue(150)]
        [Category("Appearance")]
        [Description("Gets or sets the width percentage of the perspective reflection based on the element's width")]
        public int WidthPercentage
        {
            get
            {
                return mWidthPercentage;
            }
            set
            {
                // Only negative values are rejected; values above 100 are accepted.
                if (value < 0)
                    throw new ArgumentOutOfRangeException(StringTable.GetString(-684618512), StringTable.GetString(-684608085));
                mWidthPercentage = value;
            }
        }

        /// <summary>
        /// Gets or sets the direction of the perspective reflection. It is measured counterclockwise from the x-axis.
        /// </summary>
        [ImageDrawProperty]
        [DefaultValue(270)]
        [Category("Appearance")]
        [Description("Gets or sets the direction of the perspective reflection. " +
            "It is measured counterclockwise from the x-axis.")]
        public int Angle
        {
            get
            {
                return mAngle;
            }
            set
            {
                // Both ends are inclusive, so 0 and 360 are each accepted.
                if (value < 0 || value > 360)
                    throw new ArgumentOutOfRangeException(StringTable.GetString(-684618512), StringTable.GetString(-684617289));
                mAngle = value;
            }
        }

        /// <summary>
        /// Gets or sets the Y-axis offset value for the perspective reflection.
        /// </summary>
        [DefaultValue(0)]
        [ImageDrawProperty]
        [Category("Layout")]
        [Description("Gets or sets the Y-axis offset value for the perspective reflection.")]
        public int OffsetY
        {
            get
            {
                return mOffsetY;
            }
            set
            {
                // No range check is applied, unlike the other settings.
                mOffsetY = value;
            }
        }

        /// <summary>
        /// Gets or sets a percentage of the transparency for the reflection.
        /// </summary>
        [ImageDrawProperty]
        [Category("Appearance")]
        [DefaultValue(100)]
        [Description("Gets or sets the percentage of transparency in the reflection")]
        public int Opacity
        {
            get
            {
                return mOpacity;
            }
            set
            {
                // Values from 0 to 100 inclusive are accepted.
                if (value < 0 || value > 100)
                    throw new ArgumentOutOfRangeException(StringTable.GetString(-684618512), StringTable.GetString(-684613214));
                mOpacity = value;
            }
        }

        #region Protected Members
        /// <summary>
        /// Converts Length and OffsetY from the action's Dpi to pixels and passes the angle through
        /// InvertHueAngle. WidthPercentage and Opacity are percentages and are passed unconverted.
        /// The method returns whatever bitmap ApplyProjectedReflection produces.
        /// </summary>
        internal override Bitmap ApplyEffect(Bitmap bitmap)
        {
            return ImageEffects.ApplyProjectedReflection(bitmap, ImageEffects.InvertHueAngle(this.Angle), 
                ImageLoader.DpiToPixels(this.Length, this.Dpi), 
                this.WidthPercentage, this.Opacity, 
                ImageLoader.DpiToPixels(this.OffsetY, this.Dpi));
        }

        #endregion Protected Members

        #region IActionElement Members

        /// <summary>
        /// View-state keys for the five settings. They only need to stay distinct and unchanged
        /// between saving and loading.
        /// </summary>
        private static class eIndex
        {
            public const int IndexLength = 1;
            public const int IndexWidthPercentage = 2;
            public const int IndexAngle = 3;
            public const int IndexOffsetY = 4;
            public const int IndexOpacity = 5;
        }

        /// <summary>
        /// Method to clone this object. It returns an exact copy of an instance of PerspectiveReflection.
        /// </summary>        
        /// <returns>PerspectiveReflection object.</returns>
        public override Action Clone()
        {
            // Starts from a default instance and copies all five settings through the setters, so
            // the copy passes the same range checks.
            PerspectiveReflection o = new PerspectiveReflection();
            o.Angle = this.Angle;
            o.Length = this.Length;
            o.WidthPercentage = this.WidthPercentage;
            o.OffsetY = this.OffsetY;
            o.Opacity = this.Opacity;

            return o;
        }

        /// <summary>
        /// Method used to support ASP.NET designer.
        /// For internal use only...
        /// </summary>
        internal override object SaveViewState()
        {
            ArrayList vState = new ArrayList();

            // Only values that differ from the constructor defaults (270, 10, 150, 100 and 0) are
            // saved, so a default reflection saves an empty list.
            if (this.Angle != 270) vState.Add(new Pair(eIndex.IndexAngle, this.Angle));
            if (this.Length != 10) vState.Add(new Pair(eIndex.IndexLength, this.Length));
            if (this.WidthPercentage != 150) vState.Add(new Pair(eIndex.IndexWidthPercentage, this.WidthPercentage));
            if (this.Opacity != 100) vState.Add(new Pair(eIndex.IndexOpacity, this.Opacity));
            if (this.OffsetY != 0) vState.Add(new Pair(eIndex.IndexOffsetY, this.OffsetY));

            return vState;
        }

        /// <summary>
        /// Method used to support ASP.NET designer.
        /// For internal use only...
        /// </summary>
        internal override void LoadViewState(object vState)
        {
            // State that is not an ArrayList, and items that are not Pairs, are ignored. Keys that
            // are missing leave the current values unchanged.
            if (vState != null)
            {
                ArrayList iState = vState as ArrayList;
                if (iState != null)
                {
                    for (int i = 0; i < iState.Count; i++)
                    {
                        Pair vPair = iState[i] as Pair;
                        if (vPair != null)
                        {
                            switch ((int)vPair.First)
                            {
                                case eIndex.IndexAngle:
                                    // Values go through the setters, so an out-of-range value in
                                    // the state throws ArgumentOutOfRangeException, and a value
                                    // that is not an int throws on the cast.
                                    this.Angle = (int)vPair.Second;
                                    continue;
                                case eIndex.IndexLength:
                                    this.Length = (int)vPair.Second;
                                    continue;
                                case eIndex.IndexWidthPercentage:
                                    this.WidthPercentage = (int)vPair.Second;
                                    continue;
                                case eIndex.IndexOffsetY:
                                    this.OffsetY = (int)vPair.Second;
                                    continue;
                                case eIndex.IndexOpacity:
                                    this.Opacity = (int)vPair.Second;
                                    continue;
                                // Unknown keys are skipped.
                                default:
                                    continue;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike view state, every setting is written whether or not it holds its default, using
        /// attribute names from StringTable.
        /// </summary>
        internal override System.Xml.XmlElement ToXml()
        {
            System.Xml.XmlDocument mXml = new System.Xml.XmlDocument();

            System.Xml.XmlElement xmlE  = mXml.CreateElement(StringTable.GetString(-684618916));
            
            xmlE.SetAttribute(StringTable.GetString(-684621821), this.Angle.ToString());
            xmlE.SetAttribute(StringTable.GetString(-684608501), this.Length.ToString());
            xmlE.SetAttribute(StringTable.GetString(-684608488), this.OffsetY.ToString());
            xmlE.SetAttribute(StringTable.GetString(-684621581), this.Opacity.ToString());
            xmlE.SetAttribute(StringTable.GetString(-684608490), this.WidthPercentage.ToString());

            return xmlE;
        }

        /// <summary>
        /// All five attributes are required. A missing one makes the .Value access throw, and a bad
        /// number makes int.Parse throw; both reach the caller. Settings applied before the failure
        /// stay changed.
        /// </summary>
        internal override void FromXml(System.Xml.XmlNode xmlNode)
        {
            try
            {
                if (xmlNode.Name == StringTable.GetString(-684618916))
                {
                    // The setters validate as they go, so an Angle of 500 in the XML throws before
                    // Length is read.
                    this.Angle = int.Parse(xmlNode.Attributes[StringTable.GetString(-684621821)].Value);
                    this.Length = int.Parse(xmlNode.Attributes[StringTable.GetString(-684608501)].Value);
                    this.OffsetY = int.Parse(xmlNode.Attributes[StringTable.GetString(-684608488)].Value);
                    this.Opacity = int.Parse(xmlNode.Attributes[StringTable.GetString(-684621581)].Value);
                    this.WidthPercentage = int.Parse(xmlNode.Attributes[StringTable.GetString(-684608490)].Value);
                }
                else
                {
                    // Rejects a node whose name differs from the element name ToXml writes.
                    throw new System.Exception(StringTable.GetString(-684608452));
                }                
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        #endregion
    }
}
