/*
 * Defines image-adjustment actions for gamma, combined hue/saturation/lightness, hue, opacity and
 * saturation, plus a bitmap mask action. Each action derives from Action and does three things: it
 * changes a Bitmap through ImageEffects in ApplyEffect, it makes an independent copy in Clone, and
 * it persists its settings in two ways. The first is compact view state, where default values are
 * left out; the second is an XML element whose element and attribute names come from StringTable.
 * The five adjustment actions hold integer settings that their property setters check against
 * inclusive ranges. BitmapMask can take its mask from a file path or URL, a Base64 string, a byte
 * array with an offset, or an Image. Its GetMaskType picks one source by a fixed priority, and XML
 * output and rendering both follow that choice.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Xml;

namespace Neodynamic.WebControls.ImageDraw {
    /// <summary>
    /// Gamma correction driven by one integer in -100..100, where 0 is both the designer default
    /// and the value that view state leaves out.
    /// </summary>
    public sealed class AdjustGamma : Action {
        int _gamma;

        /// <summary>
        /// Delegates with 0, which matches the DefaultValue attribute and the value SaveViewState
        /// skips, so a new instance stores no state.
        /// </summary>
        public AdjustGamma () : this (0) {}
        /// <summary>
        /// Writes the field directly, so the -100..100 check in the Gamma setter does not run here;
        /// Clone passes through this constructor, while LoadViewState and FromXml go through the
        /// setter.
        /// </summary>
        public AdjustGamma (int gamma) {
            _gamma = gamma;
        }

        [
        DefaultValue (0),
        Category ("Gamma"),
        Description ("Gets or sets the Gamma correction value. Values range from -100 to 100."),
        ImageDrawProperty
        ]
        public int Gamma {
            get {
                return _gamma;
            }
            set {
                // The bounds are inclusive: -100 and 100 are accepted, -101 throws before the
                // field is touched, and the previous gamma stays in place.
                if (value < -100 || value > 100) {
                    throw new ArgumentOutOfRangeException (StringTable.GetString (-684618512), StringTable.GetString (-684618148));
                }
                _gamma = value;
            }
        }

        /// <summary>
        /// Passes b to ImageEffects.ApplyGamma without keeping any result and returns the same
        /// instance, so the caller goes on using the bitmap it passed in.
        /// </summary>
        internal override Bitmap ApplyEffect(Bitmap b) {
            // adjust gamma correction
            ImageEffects.ApplyGamma(b, Gamma);
			return b;
        }

        public override Action Clone () {
            AdjustGamma clone = new AdjustGamma (Gamma);
            return clone;
        }

        /// <summary>
        /// Returns null for the default 0 and the boxed int otherwise. LoadViewState treats null as
        /// "keep the current value", so a gamma of 0 round-trips through a fresh instance without
        /// storing anything. For example, a gamma of 25 is saved as boxed 25 and restored through
        /// the setter.
        /// </summary>
        internal override object SaveViewState() {
            if (Gamma != 0) {
                return Gamma;
            } else {
                return null;
            }
        }

        internal override void LoadViewState(object state) {
            if (state != null) {
                // Restores through the setter, so a stored value outside -100..100 throws
                // ArgumentOutOfRangeException, and a state that is not a boxed int fails the cast.
                Gamma = (int) state;
            }
        }

        /// <summary>
        /// The element belongs to a throwaway XmlDocument, so a caller must import it into its own
        /// document, for example with ImportNode, before appending it there.
        /// </summary>
        internal override XmlElement ToXml() {
            XmlDocument doc = new XmlDocument ();

            XmlElement actionNode = doc.CreateElement (StringTable.GetString (-684619400));

            // Both ToString here and int.Parse in FromXml use the current culture, so the
            // attribute reads back correctly under the same culture.
            actionNode.SetAttribute (StringTable.GetString (-684618037), Gamma.ToString ());

            return actionNode;
        }

        /// <summary>
        /// Accepts only a node whose name matches the element name written by ToXml. If the
        /// attribute is missing, the indexer returns null and reading .Value throws. Text that is
        /// not a number makes int.Parse throw, and a number outside the range makes the setter
        /// throw.
        /// </summary>
        internal override void FromXml (XmlNode node) {
            try {
                if (node.Name == StringTable.GetString (-684619400)) {
                    Gamma = int.Parse (node.Attributes[StringTable.GetString (-684618037)].Value);
                } else {
                    throw new Exception (StringTable.GetString (-684618041));
                }
            } catch (Exception ex) {
                throw ex;
            }
        }
    }

    /// <summary>
    /// Applies hue, saturation and lightness together in one ImageEffects call; hue ranges over
    /// -180..180, and saturation and lightness over -100..100.
    /// </summary>
    public sealed class AdjustHSL : Action {
        int _hue;
        int _saturation;
        int _lightness;

        public AdjustHSL () : this (0, 0, 0) {}

        /// <summary>
        /// Unlike the single-value actions, this constructor assigns through the property setters,
        /// so out-of-range arguments throw at construction, and so does a Clone of a valid
        /// instance.
        /// </summary>
        public AdjustHSL (int hue, int saturation, int lightness) {
            Hue = hue;
            Saturation = saturation;
            Lightness = lightness;
        }

        [
        DefaultValue (0),
        Category ("Hue"),
        Description ("Gets or sets the Hue angle. Values range from -180 to 180."),
        ImageDrawProperty
        ]
        public int Hue {
            get {
                return _hue;
            }
            set {
                if (value < -180 || value > 180) {
                    throw new ArgumentOutOfRangeException (StringTable.GetString (-684618512), StringTable.GetString (-684618104));
                }
                _hue = value;
            }
        }

        [
        DefaultValue (0),
        Category ("Saturation"),
        Description ("Gets or sets the Saturation Level. Values range from -100 to 100."),
        ImageDrawProperty
        ]
        public int Saturation {
            get {
                return _saturation;
            }
            set {
                if (value < -100 || value > 100) {
                    throw new ArgumentOutOfRangeException (StringTable.GetString (-684618512), StringTable.GetString (-684621475));
                }
                _saturation = value;
            }
        }

        [
        DefaultValue (0),
        Category ("Lightness"),
        Description ("Gets or sets the Lightness Level. Values range from -100 to 100."),
        ImageDrawProperty
        ]
        public int Lightness {
            get {
                return _lightness;
            }
            set {
                if (value < -100 || value > 100) {
                    throw new ArgumentOutOfRangeException (StringTable.GetString (-684618512), StringTable.GetString (-684621364));
                }
                _lightness = value;
            }
        }

        internal override Bitmap ApplyEffect(Bitmap b) {
            // adjust lightness, saturation and hue
            ImageEffects.ApplyColorAdjustments(b, (float)Hue, Saturation, Lightness);
			return b;
        }

        public override Action Clone () {
            AdjustHSL clone = new AdjustHSL (Hue, Saturation, Lightness);
            return clone;
        }

        /// <summary>
        /// Each non-default value becomes a Pair of a tag (1 for hue, 2 for saturation, 3 for
        /// lightness) and the value. For example, Hue 30 and Lightness -10 give [(1,30),(3,-10)].
        /// When all three values are 0, an empty list is returned, not null.
        /// </summary>
        internal override object SaveViewState() {
			
            System.Collections.ArrayList lstState = new System.Collections.ArrayList();

            if (Hue != 0) {
                lstState.Add(new System.Web.UI.Pair(1, Hue));
            }
            if (Saturation != 0) {
                lstState.Add(new System.Web.UI.Pair(2, Saturation));
            }
            if (Lightness != 0) {
                lstState.Add(new System.Web.UI.Pair(3, Lightness));
            }

            return lstState;
        }

        /// <summary>
        /// Restores only the tags present in the list; a missing tag keeps its current value, which
        /// for a new instance is the 0 that SaveViewState left out. Entries that are not Pairs, and
        /// unknown tags, are skipped. Values pass through the range-checked setters.
        /// </summary>
        internal override void LoadViewState(object state)
        {
            if (state != null)
            {
                System.Collections.ArrayList list = state as System.Collections.ArrayList;
                if (list != null)
                {
                    for (int i = 0; i < list.Count; i++) {
						System.Web.UI.Pair current = list[i] as System.Web.UI.Pair;
                        if (current != null) {
                            switch ((int)current.First)
                            {
								case 1:
                                    Hue = (int)current.Second;
                                    // Because the switch is the last statement in the loop body,
                                    // continue here acts like break and moves on to the next list
                                    // entry.
                                    continue;
								case 2:
                                    Saturation = (int)current.Second;
                                    continue;
								case 3:
                                    Lightness = (int)current.Second;				
                                    continue;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The attributes are written as hue, lightness and saturation; FromXml looks each one up
        /// by name, so their order in the element does not matter.
        /// </summary>
        internal override XmlElement ToXml() {
            XmlDocument doc = new XmlDocument ();

            XmlElement actionNode = doc.CreateElement (StringTable.GetString (-684619494));

            actionNode.SetAttribute (StringTable.GetString (-684621383), Hue.ToString ());
            actionNode.SetAttribute (StringTable.GetString (-684621389), Lightness.ToString ());
            actionNode.SetAttribute (StringTable.GetString (-684621757), Saturation.ToString ());

            return actionNode;
        }

        /// <summary>
        /// All three attributes must be present. They are assigned one at a time, so if a later
        /// attribute fails to parse or is out of range, the values read before it have already
        /// changed.
        /// </summary>
        internal override void FromXml (XmlNode node) {
            try {
                if (node.Name == StringTable.GetString (-684619494)) {
                    Hue = int.Parse (node.Attributes[StringTable.GetString (-684621383)].Value);
                    Lightness = int.Parse (node.Attributes[StringTable.GetString (-684621389)].Value);
                    Saturation = int.Parse (node.Attributes[StringTable.GetString (-684621757)].Value);
                } else {
                    throw new Exception (StringTable.GetString (-684621740));
                }
            } catch (Exception ex) {
                throw ex;
            }
        }

    }

    /// <summary>
    /// Hue rotation by a single Angle in -180..180. It shares its error message key with
    /// AdjustHSL.Hue, and 0 is left out of view state.
    /// </summary>
    public sealed class AdjustHue : Action {
        int _angle;

        public AdjustHue () : this (0) {}

        /// <summary>
        /// Like AdjustGamma's constructor, this stores the angle without the setter's range check.
        /// </summary>
        public AdjustHue (int angle) {
            _angle = angle;
        }

        [
        DefaultValue (0),
        Category ("Hue"),
        Description ("Gets or sets the Hue angle. Values range from -180 to 180."),
        ImageDrawProperty
        ]
        public int Angle {
            get {
                return _angle;
            }
            set {
                if (value < -180 || value > 180) {
                    throw new ArgumentOutOfRangeException (StringTable.GetString (-684618512), StringTable.GetString (-684618104));
                }
                _angle = value;
            }
        }

        internal override Bitmap ApplyEffect(Bitmap b) {
            // adjust Hue
            ImageEffects.ApplyHueRotation(b, (float)Angle);
			return b;
        }

        public override Action Clone () {
            AdjustHue clone = new AdjustHue (Angle);
            return clone;
        }

        /// <summary>
        /// Null for the default 0, otherwise the boxed angle. LoadViewState then keeps 0 for null
        /// or restores the value through the setter.
        /// </summary>
        internal override object SaveViewState() {
            if (Angle != 0) {
                return Angle;
            } else {
                return null;
            }
        }

        internal override void LoadViewState(object state) {
            if (state != null) {
                Angle = (int) state;
            }
        }

        internal override XmlElement ToXml() {
            XmlDocument doc = new XmlDocument ();

            XmlElement actionNode = doc.CreateElement (StringTable.GetString (-684619510));

            actionNode.SetAttribute (StringTable.GetString (-684621821), Angle.ToString ());

            return actionNode;
        }

        internal override void FromXml (XmlNode node) {
            try {
                if (node.Name == StringTable.GetString (-684619510)) {
                    Angle = int.Parse (node.Attributes[StringTable.GetString (-684621821)].Value);
                } else {
                    throw new Exception (StringTable.GetString (-684621793));
                }
            } catch (Exception ex) {
                throw ex;
            }
        }

    }

    /// <summary>
    /// Opacity in 0..100 with a default of 100, not 0. Unlike the other actions here, its
    /// ApplyEffect returns whatever ImageEffects.ApplyOpacity returns rather than the bitmap it was
    /// given.
    /// </summary>
    public sealed class AdjustOpacity : Action {
        int _opacity;

        /// <summary>
        /// Defaults to 100 to match DefaultValue(100) and the value that SaveViewState leaves out.
        /// </summary>
        public AdjustOpacity () : this (100) {}

        /// <summary>
        /// The value ends up stored without the 0..100 check that the Opacity setter performs.
        /// </summary>
        public AdjustOpacity (int opacity) {
            _opacity = 100;
            _opacity = opacity;
        }

        [
        DefaultValue (100),
        Category ("Opacity"),
        Description ("Gets or sets the Opacity Level. Values range from 0 to 100."),
        ImageDrawProperty
        ]
        public int Opacity {
            get {
                return _opacity;
            }
            set {
                if (value < 0 || value > 100) {
                    throw new ArgumentOutOfRangeException (StringTable.GetString (-684618512), StringTable.GetString (-684621618));
                }
                _opacity = value;
            }
        }

        /// <summary>
        /// The caller must use the returned bitmap and not assume b was changed, because the result
        /// comes from ApplyOpacity rather than being b itself.
        /// </summary>
        internal override Bitmap ApplyEffect(Bitmap b) {
            // adjust opacity
            Bitmap resizedBitmap = b;

            return ImageEffects.ApplyOpacity(resizedBitmap, Opacity);
        }

        public override Action Clone () {
            AdjustOpacity clone = new AdjustOpacity (Opacity);
            return clone;
        }

        /// <summary>
        /// Leaves out 100, the default, instead of 0. For example, opacity 40 is saved as 40, while
        /// opacity 100 is saved as null and a fresh instance's 100 is kept on load.
        /// </summary>
        internal override object SaveViewState() {
            if (Opacity != 100) {
                return Opacity;
            } else {
                return null;
            }
        }

        internal override void LoadViewState(object state) {
            if (state != null) {
                // The value goes through the setter, so a stored value below 0 or above 100
                // throws.
                Opacity = (int) state;
            }
        }

        internal override XmlElement ToXml() {
            XmlDocument doc = new XmlDocument ();

            XmlElement actionNode = doc.CreateElement (StringTable.GetString (-684619478));

            actionNode.SetAttribute (StringTable.GetString (-684621581), Opacity.ToString ());

            return actionNode;
        }

        internal override void FromXml (XmlNode node) {
            try {
                if (node.Name == StringTable.GetString (-684619478)) {
                    // The value is parsed with the current culture and range-checked by the
                    // setter; a missing attribute or a different element name fails as in the
                    // other actions.
                    Opacity = int.Parse (node.Attributes[StringTable.GetString (-684621581)].Value);
                } else {
                    throw new Exception (StringTable.GetString (-684621695));
                }
            } catch (Exception ex) {
                throw ex;
            }
        }

    }

    /// <summary>
    /// Saturation-only adjustment exposed as Level, with the same -100..100 range and error message
    /// key as AdjustHSL.Saturation.
    /// </summary>
    public sealed class AdjustSaturation : Action {
        int _saturation;

        public AdjustSaturation () : this (0) {}

        /// <summary>
        /// Stores the level directly, so the range check in the Level setter does not run here.
        /// </summary>
        public AdjustSaturation (int level) {
            _saturation = level;
        }

        [
        DefaultValue (0),
        Category ("Saturation"),
        Description ("Gets or sets the Saturation Level. Values range from -100 to 100."),
        ImageDrawProperty
        ]
        public int Level {
            get {
                return _saturation;
            }
            set {
                if (value < -100 || value > 100) {
                    throw new ArgumentOutOfRangeException (StringTable.GetString (-684618512), StringTable.GetString (-684621475));
                }
                _saturation = value;
            }
        }

        internal override Bitmap ApplyEffect(Bitmap b) {
            // adjust saturation
            ImageEffects.ApplySaturation(b, Level);
			return b;
        }

        public override Action Clone () {
            AdjustSaturation clone = new AdjustSaturation (Level);
            return clone;
        }

        /// <summary>
        /// Returns null for the default 0 so nothing is stored, otherwise the boxed level.
        /// </summary>
        internal override object SaveViewState() {
            if (Level != 0) {
                return Level;
            } else {
                return null;
            }
        }

        internal override void LoadViewState(object state) {
            if (state != null) {
                Level = (int) state;
            }
        }

        internal override XmlElement ToXml() {
            XmlDocument doc = new XmlDocument ();

            XmlElement actionNode = doc.CreateElement (StringTable.GetString (-684619458));

            actionNode.SetAttribute (StringTable.GetString (-684617861), Level.ToString ());

            return actionNode;
        }

        internal override void FromXml (XmlNode node) {
            try {
                if (node.Name == StringTable.GetString (-684619458)) {
                    Level = int.Parse (node.Attributes[StringTable.GetString (-684617861)].Value);
                } else {
                    throw new Exception (StringTable.GetString (-684621644));
                }
            } catch (Exception ex) {
                throw ex;
            }
        }
    }

    public sealed partial class BitmapMask : Action {
        /// <summary>
        /// Placement of the mask: MaskLocation plus the X and Y coordinates, which are passed to
        /// ImageEffects.ApplyBitmapMask together.
        /// </summary>
        BitmapMaskLocation _maskLocation;
        int _maskLocationX;
        int _maskLocationY;
        /// <summary>
        /// The four possible mask sources follow. GetMaskType chooses among them in the order
        /// Base64, binary, image, file.
        /// </summary>
        string _maskFile;
        string _maskBase64;
        byte[] _maskBinary;
        /// <summary>
        /// Used only when the source is MaskBinary, where it is passed to ImageElement.FromBinary;
        /// FromXml also uses its value to decide how to store the content it reads.
        /// </summary>
        int _maskBinaryOffset;
        Image _maskImage;

        /// <summary>
        /// Starts centered at 0,0, with empty file and Base64 strings and no binary; the offset and
        /// the image keep their field defaults of 0 and null.
        /// </summary>
        public BitmapMask () : this (BitmapMaskLocation.Center, 0,0, String.Empty, String.Empty, null) {}

        /// <summary>
        /// Takes no offset or image, so those stay 0 and null after construction.
        /// </summary>
        internal BitmapMask (BitmapMaskLocation maskLocation, int maskLocationX, int maskLocationY, string maskFilePath, string maskBase64, byte[] maskBinary) {
            _maskFile = String.Empty;
            _maskBase64 = String.Empty;

            _maskLocation = maskLocation;
            _maskLocationX = maskLocationX;
            _maskLocationY = maskLocationY;
            _maskFile = maskFilePath;
            _maskBase64 = maskBase64;
            _maskBinary = maskBinary;
        }

        [
        Category ("Layout"),
        Description ("Gets or sets how the bitmap mask object will be positioned on the target element. If it is 'Center', then the bitmap mask object will be centered on the target element; otherwise, the bitmap mask position must be specified by MaskLocationX and MaskLocationY properties."),
        DefaultValue (BitmapMaskLocation.Center),
        ImageDrawProperty
        ]
        public BitmapMaskLocation MaskLocation {
            get {
                return _maskLocation;
            }
            set {
                _maskLocation = value;
            }
        }

        [
        Category ("Layout"),
        Description ("Gets or sets the x-coordinate of the left side of the bitmap mask object."),
        DefaultValue (0),
        ImageDrawProperty
        ]
        public int MaskLocationX {
            get {
                return _maskLocationX;
            }
            set {
                _maskLocationX = value;
            }
        }

        [
        Category ("Layout"),
        Description ("Gets or sets the y-coordinate of the top side of the bitmap mask object."),
        DefaultValue (0),
        ImageDrawProperty
        ]
        public int MaskLocationY {
            get {
                return _maskLocationY;
            }
            set {
                _maskLocationY = value;
            }
        }

        [
        Category ("Appearance"),
        Description ("Gets or sets the bitmap mask file path or URL"),
        DefaultValue (""),
        RefreshProperties (RefreshProperties.Repaint),
        ImageDrawProperty
        ]
        public string MaskFile {
            get {
                return _maskFile;
            }
            set {
                _maskFile = value;
            }
        }

        [
        Category ("Appearance"),
        Description ("Gets or sets the Base64 string of the bitmap mask content"),
        DefaultValue (""),
        RefreshProperties (RefreshProperties.Repaint),
        Browsable (true)
        ]
        public string MaskBase64 {
            get {
                return _maskBase64;
            }
            set {
                _maskBase64 = value;
            }
        }

        [
        Category ("Appearance"),
        Description ("Gets or sets the binary content of the bitmap mask"),
        DefaultValue (null),
        RefreshProperties (RefreshProperties.Repaint),
        Browsable (true)
        ]
        public byte[] MaskBinary {
            get {
                return _maskBinary;
            }
            set {
                _maskBinary = value;
            }
        }

        [
        Category ("Appearance"),
        Description ("Gets or sets the number of bytes that must be skipped on the source image when generating the bitmap mask based on the MaskBinary property"),
        DefaultValue (0),
        RefreshProperties (RefreshProperties.Repaint),
        Browsable (true)
        ]
        public int MaskBinaryOffset {
            get {
                return _maskBinaryOffset;
            }
            set {
                _maskBinaryOffset = value;
            }
        }

        [
        Category ("Appearance"),
        Description ("Gets or sets the content of the bitmap mask"),
        DefaultValue ((string)null),
        RefreshProperties (RefreshProperties.Repaint),
        Browsable (true)
        ]
        public Image MaskImage {
            get {
                return _maskImage;
            }
            set {
                _maskImage = value;
            }
        }

        /// <summary>
        /// Builds the mask bitmap from the selected source and applies it to b, and the using block
        /// disposes the mask bitmap afterwards. If building or applying the mask throws, the
        /// exception is discarded and b is returned in whatever state it has reached.
        /// </summary>
        internal override Bitmap ApplyEffect(Bitmap b) { 

            try {
                using (Bitmap maskBitmap = GetMaskImageBitmap()) {
                    ImageEffects.ApplyBitmapMask(b, maskBitmap, MaskLocation, MaskLocationX, MaskLocationY);
                }

            } catch {}

            return b;
        }

        /// <summary>
        /// Copies every property. MaskBinary is a reference assignment, so the clone and the
        /// original share one byte array; MaskImage is cloned, so disposing one image leaves the
        /// other usable.
        /// </summary>
        public override Action Clone () {
            BitmapMask clone = new BitmapMask ();

            clone.MaskLocation = MaskLocation;
            clone.MaskLocationX = MaskLocationX;
            clone.MaskLocationY = MaskLocationY;

            clone.MaskBase64 = MaskBase64;
            clone.MaskBinary = MaskBinary;
            clone.MaskBinaryOffset = MaskBinaryOffset;
            clone.MaskFile = MaskFile;
            Image img = null;
            if (MaskImage != null) {
                img = (Image) MaskImage.Clone ();
            }
            clone.MaskImage = img;

            return clone;
        }

        /// <summary>
        /// Stores tagged Pairs from 1 to 8 for the non-default values. The string checks compare
        /// only with String.Empty, so a null MaskFile or MaskBase64 is still added with a null
        /// value and restored as null. When everything is at its default, an empty list is
        /// returned.
        /// </summary>
        internal override object SaveViewState() {
			
            System.Collections.ArrayList lstState = new System.Collections.ArrayList();

            if (MaskLocation != BitmapMaskLocation.Center) {
                lstState.Add(new System.Web.UI.Pair(1, MaskLocation));
            }
            if (MaskLocationX != 0) {
                lstState.Add(new System.Web.UI.Pair(2, MaskLocationX));
            }
            if (MaskLocationY != 0) {
                lstState.Add(new System.Web.UI.Pair(3, MaskLocationY));
            }
            if (MaskFile != String.Empty) {
                lstState.Add(new System.Web.UI.Pair(4, MaskFile));
            }
            if (MaskBase64 != String.Empty) {
                lstState.Add(new System.Web.UI.Pair(5, MaskBase64));
            }
            if (MaskBinary != null) {
                lstState.Add(new System.Web.UI.Pair(6, MaskBinary));
            }
            if (MaskBinaryOffset != 0) {
                lstState.Add(new System.Web.UI.Pair(7, MaskBinaryOffset));
            }
            if (MaskImage != null) {
                lstState.Add(new System.Web.UI.Pair(8, MaskImage));
            }

            return lstState;
        }

        /// <summary>
        /// Same tag scheme as SaveViewState. Each tag casts its value to the property's type, and
        /// unknown tags and entries that are not Pairs are skipped.
        /// </summary>
        internal override void LoadViewState(object state) {
            if (state != null) {
                System.Collections.ArrayList list = state as System.Collections.ArrayList;
                if (list != null) {
                    for (int i = 0; i < list.Count; i++) {
						System.Web.UI.Pair current = list[i] as System.Web.UI.Pair;
                        if (current != null) {
                            switch ((int)current.First)
                            {
								case 1:
                                    MaskLocation = (BitmapMaskLocation)current.Second;
                                    continue;
								case 2:
                                    MaskLocationX = (int)current.Second;
                                    continue;
								case 3:
                                    MaskLocationY = (int)current.Second;
                                    continue;
								case 4:
                                    MaskFile = (string)current.Second;
                                    continue;
								case 5:
                                    MaskBase64 = (string)current.Second;
                                    continue;
								case 6:
                                    MaskBinary = (byte[])current.Second;
                                    continue;
								case 7:
                                    MaskBinaryOffset = (int)current.Second;
                                    continue;
								case 8:
                                    MaskImage = (Image)current.Second;				
                                    continue;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes only the single source that GetMaskType selects. For example, if both MaskFile
        /// and MaskBase64 are set, the type is Base64, the content is the Base64 string, and the
        /// file path is not written at all.
        /// </summary>
        internal override XmlElement ToXml() {
            XmlDocument doc = new XmlDocument ();

            XmlElement actionNode = doc.CreateElement (StringTable.GetString (-684619323));

            actionNode.SetAttribute (StringTable.GetString (-684621039), MaskLocation.ToString ());
            actionNode.SetAttribute (StringTable.GetString (-684621020), MaskLocationX.ToString ());
            actionNode.SetAttribute (StringTable.GetString (-684620856), MaskLocationY.ToString ());
            // The enum name is written here and read back with Enum.Parse in FromXml.
            actionNode.SetAttribute (StringTable.GetString (-684620836), GetMaskType().ToString ());
            actionNode.SetAttribute (StringTable.GetString (-684620819), GetMaskSerializedContent());
            actionNode.SetAttribute (StringTable.GetString (-684620804), MaskBinaryOffset.ToString());

            return actionNode;
        }

        /// <summary>
        /// Every attribute is required. A missing attribute, an unknown enum name, text that is not
        /// a number or invalid Base64 throws, and properties assigned before that point keep their
        /// new values.
        /// </summary>
        internal override void FromXml (XmlNode node) {
            try {
                if (node.Name == StringTable.GetString (-684619323)) {
                    MaskLocation = (BitmapMaskLocation) Enum.Parse (typeof (BitmapMaskLocation), node.Attributes [StringTable.GetString (-684621039)].Value);
                    MaskLocationX = int.Parse (node.Attributes [StringTable.GetString (-684621020)].Value);
                    MaskLocationY = int.Parse (node.Attributes [StringTable.GetString (-684620856)].Value);
                    // The offset must be read before the content, because the branch below uses it
                    // to decide where the content goes.
                    MaskBinaryOffset = int.Parse (node.Attributes[StringTable.GetString (-684620804)].Value);
                    MaskType maskType = (MaskType) Enum.Parse (typeof (MaskType), node.Attributes [StringTable.GetString (-684620836)].Value);
                    string maskContent = node.Attributes [StringTable.GetString (-684620819)].Value;
                    
                    // A File type restores MaskFile. Any other type is routed by the offset alone:
                    // an offset of 0 puts the text into MaskBase64, and any other offset decodes
                    // it into MaskBinary. So an Image mask, saved as Base64 with offset 0, reads
                    // back as a Base64 mask, while a binary mask with offset 12 reads back as
                    // binary with offset 12.
                    if (maskType == MaskType.File) {
                        MaskFile = maskContent;
                    } else {
						if (MaskBinaryOffset == 0) {
							MaskBase64 = maskContent;
						} else {
							MaskBinary = Convert.FromBase64String(maskContent);
						}
                    }

                } else {
                    throw new Exception (StringTable.GetString (-684620913));
                }
            } catch (Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// Falls back to File when no other source is set, even if MaskFile is empty. For example,
        /// with MaskBase64 "" and MaskBinary of length 0 but MaskImage set, the result is Image.
        /// </summary>
        MaskType GetMaskType () {
            MaskType maskType = MaskType.File;

            if (MaskBase64 != null && MaskBase64.Length > 0) {
                maskType = MaskType.Base64;
            } else if (MaskBinary != null && MaskBinary.Length > 0) {
                maskType = MaskType.Binary;
            } else if (MaskImage != null) {
                maskType = MaskType.Image;
            }

            return maskType;
        }

        string GetMaskSerializedContent () {

            string maskContent = string.Empty;

            // The checks follow GetMaskType, so the content always matches the type written.
            if (GetMaskType () == MaskType.File) {
                // The null-coalescing operator keeps the attribute an empty string when MaskFile
                // is null.
                maskContent = MaskFile ?? string.Empty;
            } else if (MaskBase64 != null && MaskBase64.Length > 0) {
                maskContent = MaskBase64;
            } else if (MaskBinary != null && MaskBinary.Length > 0) {
                maskContent = Convert.ToBase64String(MaskBinary);
            } else if (MaskImage != null) {
                System.IO.MemoryStream ms = new System.IO.MemoryStream ();
                try {
                    // The image is saved in its own RawFormat so the Base64 content round-trips as
                    // the same encoding; an in-memory bitmap has no encoder and is saved as PNG.
                    MaskImage.Save (ms, MaskImage.RawFormat.Guid == System.Drawing.Imaging.ImageFormat.MemoryBmp.Guid ? System.Drawing.Imaging.ImageFormat.Png : MaskImage.RawFormat);
                    maskContent = Convert.ToBase64String (ms.ToArray ());
                } finally {
                    ms.Dispose ();
                }
            }

            return maskContent;
        }

        /// <summary>
        /// Maps the chosen source to the matching ImageElement factory; only the binary source uses
        /// MaskBinaryOffset. The rendered bitmap belongs to the caller, and ApplyEffect disposes
        /// it.
        /// </summary>
        Bitmap GetMaskImageBitmap () {
            ImageElement maskImage = null;

            MaskType maskType = GetMaskType ();

            switch (maskType) {
                case MaskType.File:
                    maskImage = ImageElement.FromUrl(MaskFile);
                    break;
                case MaskType.Base64:
                    maskImage = ImageElement.FromBase64 (MaskBase64);
                    break;
                case MaskType.Binary:
                    maskImage = ImageElement.FromBinary(MaskBinary, MaskBinaryOffset);
                    break;
                case MaskType.Image:
                    maskImage = ImageElement.FromImage (MaskImage);
                    break;
            }

            // GetMaskType returns one of exactly the four values handled above, so one case has
            // always run before maskImage is used here.
            return maskImage.RenderOutput (new Fill (System.Drawing.Color.Transparent), false);

        }

    }

}
