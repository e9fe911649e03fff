/*
 * Resizes a bitmap to a stored width and height, each passed through ScaleSize with the inherited
 * ScaleFactor when the action is applied. The size is kept in view state as Pairs keyed by
 * ViewStateLoad, skipping the 100 defaults, and in an XML element whose name and attributes come
 * from StringTable. Clone copies both values into a new Stretch.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Web.UI;
using System.Xml;

namespace Neodynamic.WebControls.ImageDraw {
    public sealed class Stretch : Action {

        /// <summary>
        /// Keys that SaveViewState writes into Pair.First and LoadViewState matches against.
        /// </summary>
        private enum ViewStateLoad {
            Width = 1,
            Height = 2
        }

        private int _Width;
        private int _Height;

        public Stretch()
            : this(100, 100)
            {
        }

        public Stretch(int newWidth, int newHeight) {
            this._Width = 100;
            this._Height = 100;
            this._Width = newWidth;
            this._Height = newHeight;
        }

        #region Public Properties

        [Category("Layout"), Description("Gets or sets the new image width"), DefaultValue(100), DesignProperty]
        public int Width {
            get { return _Width; }
            set
            {
            // Sizes below 1 throw, so 1 is the smallest accepted width.
            if (value < 1)
                throw new ArgumentOutOfRangeException(StringTable.Get(749740732), StringTable.Get(749753118));
            
            this._Width = value;
            }
            }

        [Description("Gets or sets the new image height"), DesignProperty, Category("Layout"), DefaultValue(100)]
        public int Height {
            get { return _Height; }
            set
            {
            // Same lower bound as Width: values below 1 throw.
            if (value < 1)
                throw new ArgumentOutOfRangeException(StringTable.Get(749740732), StringTable.Get(749753182));
       
            this._Height = value;
            }
            }

        #endregion Public Properties

        /// <summary>
        /// Returns whatever ResizeBitmap produces for the scaled size, so what becomes of the input
        /// bitmap depends on ResizeBitmap.
        /// </summary>
        internal override Bitmap Apply(Bitmap bmp) {
        return ElementHooks.ResizeBitmap(bmp,
                                      Util.DrawingHelper.ScaleSize(Width, ScaleFactor),
                                     Util.DrawingHelper.ScaleSize(Height, ScaleFactor)
                                    );
        }

        public override Action Clone() {
            var actClone = new Stretch(this.Width, this.Height);
           
            return actClone;
        }

        internal override object SaveViewState() {
        ArrayList st = new ArrayList();
        // Only sizes other than 100 are saved. Stretch(100, 250) writes only the Height pair, and
        // loading that into a fresh Stretch keeps Width at the constructor's 100.
        if (Width != 100)
            st.Add(new Pair((int)ViewStateLoad.Width, Width));
        if (Height != 100)
            st.Add(new Pair((int)ViewStateLoad.Height, Height));
        
	return st;
        }

        /// <summary>
        /// State that is not a list, items that are not Pairs and unknown keys are ignored. Values
        /// pass through the setters, so a saved size under 1 throws.
        /// </summary>
        internal override void LoadViewState(object savedState) {
        if (savedState != null) {
            //i made it to be sure about an invalid type of obj that probably could throw an error
            //if using cast.
            ArrayList o = savedState as ArrayList;
            if (o != null) {
                Pair pair;
                for (int i = 0; i < o.Count; i++) {
                    pair = o[i] as Pair;
                    if (pair != null) {

                        switch ((int)pair.First) {

                            case (int)ViewStateLoad.Width:
                            Width = (int)pair.Second;
                            break;
                            case (int)ViewStateLoad.Height:
                            Height = (int)pair.Second;
                            break;
                            }//end switch
                        }//end if pair != null
                    }//end for
                }//end if is ArrayList
            }//end if savedState != null
        }

    
        /// <summary>
        /// The element is created in its own XmlDocument and returned unattached; StarShapeElement
        /// imports each action's element this way.
        /// </summary>
        internal override XmlElement ToXmlElement() {
        var doc = new XmlDocument();
        XmlElement xelem = doc.CreateElement(StringTable.Get(749741076));
       
        xelem.SetAttribute(StringTable.Get(749743072), this.Height.ToString());
        xelem.SetAttribute(StringTable.Get(749743068), this.Width.ToString());
      
        return xelem;
        }

        internal override void LoadXmlNode(XmlNode node) {
        try {
        // A node with any other name throws. Both attributes are required and are parsed as
        // integers, then set through the setters.
        if (node.Name == StringTable.Get(749741076)) {
            Height = int.Parse(node.Attributes[StringTable.Get(749743072)].Value);
            Width = int.Parse(node.Attributes[StringTable.Get(749743068)].Value);
            }//end if is Stretch node
	else
	    throw new Exception(StringTable.Get(749755991));
	
        }//end try
        catch (Exception ex) {
        throw ex;
        }
        }//end LoadXmlNode

    } //end Stretch
}
