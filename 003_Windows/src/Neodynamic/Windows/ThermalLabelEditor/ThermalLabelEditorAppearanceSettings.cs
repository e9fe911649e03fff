/*
 * Holds optional appearance values for the label editor, mostly strings for colors, file names,
 * font names and icon data plus a few nullable numbers, and converts them to and from JSON. Every
 * value is a data contract member whose unset value is left out of the output, so a saved document
 * carries only the settings that were assigned. ToJson serializes the instance to UTF-8 text and
 * SaveToFile writes that text to a file. LoadFromFile reads a file and hands its text to FromJson,
 * which rebuilds an instance. Nothing here validates or interprets the values; they pass through
 * unchanged in both directions.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Neodynamic.Windows.ThermalLabelEditor
{
    /// <summary>
    /// With DataContract only members marked DataMember are serialized, so the private backing
    /// fields are never written and the JSON keys are the property names, such as "RulerBackColor".
    /// No member sets a Name, so renaming a property changes its key, and values saved under the
    /// old key then load as null.
    /// </summary>
    [DataContract]
    public class ThermalLabelEditorAppearanceSettings
    {
        #region Ribbon
        #region Home Ribbon
        string rulerBackColor;
        /// <summary>
        /// EmitDefaultValue = false drops a member whose value equals its type's default, so a null
        /// string property is omitted from the JSON rather than written as null, and loading it
        /// back leaves it null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string RulerBackColor { get=>rulerBackColor; set=>rulerBackColor=value; }

        string rulerLinesColor;
        [DataMember(EmitDefaultValue = false)]
        public string RulerLinesColor { get=>rulerLinesColor; set=>rulerLinesColor=value; }

        string rulerForeColor;
        [DataMember(EmitDefaultValue = false)]
        public string RulerForeColor { get=>rulerForeColor; set=>rulerForeColor=value; }

        string rulerSelectionColor;
        [DataMember(EmitDefaultValue = false)]
        public string RulerSelectionColor { get=>rulerSelectionColor; set=>rulerSelectionColor=value; }

        String labelDocumentFrameBackColor;
        [DataMember(EmitDefaultValue = false)]
        public string LabelDocumentFrameBackColor { get=>labelDocumentFrameBackColor; set=>labelDocumentFrameBackColor=value; }

        String labelDocumentFrameBackgroundImage;
        [DataMember(EmitDefaultValue = false)]
        public string LabelDocumentFrameBackgroundImage { get=>labelDocumentFrameBackgroundImage; set=>labelDocumentFrameBackgroundImage=value; }

        String labelDocumentFrameBorderColor;
        [DataMember(EmitDefaultValue = false)]
        public string LabelDocumentFrameBorderColor { get=>labelDocumentFrameBorderColor; set=>labelDocumentFrameBorderColor=value; }

        String labelDocumentMarginColor;
        [DataMember(EmitDefaultValue = false)]
        public string LabelDocumentMarginColor { get=>labelDocumentMarginColor; set=>labelDocumentMarginColor=value; }

        string trayBackColor;
        [DataMember(EmitDefaultValue = false)]
        public string TrayBackColor { get=>trayBackColor; set=>trayBackColor=value; }

        string trayBorderColor;
        [DataMember(EmitDefaultValue = false)]
        public string TrayBorderColor { get=>trayBorderColor; set=>trayBorderColor=value; }

        /// <summary>
        /// For the Double? members the default is null, not zero, so a TrayIconSize of 0 is still
        /// written as 0 and only an unset size is omitted.
        /// </summary>
        double? trayIconSize;
        [DataMember(EmitDefaultValue = false)]
        public Double? TrayIconSize { get=>trayIconSize; set=>trayIconSize=value; }

        double? trayFrameGap;
        [DataMember(EmitDefaultValue = false)]
        public Double? TrayFrameGap { get=>trayFrameGap; set=>trayFrameGap=value; }

        #endregion

        #region Insert Ribbon

        /// <summary>
        /// File names are stored exactly as given; this class neither resolves nor checks them, and
        /// loading settings does not open the files they name.
        /// </summary>
        string noImageFileName;
        [DataMember(EmitDefaultValue = false)]
        public string NoImageFileName { get=>noImageFileName; set=>noImageFileName=value; }

        string rfidTagImageFileName;
        [DataMember(EmitDefaultValue = false)]
        public string RFIDTagImageFileName { get=>rfidTagImageFileName; set=>rfidTagImageFileName=value; }
        
        string literalImageFileName;
        [DataMember(EmitDefaultValue = false)]
        public string LiteralImageFileName { get=>literalImageFileName; set=>literalImageFileName=value; }

        /// <summary>
        /// Vector icon data and its color are opaque strings here and are copied into and out of
        /// JSON without parsing.
        /// </summary>
        string rfidTagVectorIconData;
        [DataMember(EmitDefaultValue = false)]
        public string RFIDTagVectorIconData { get=>rfidTagVectorIconData; set=>rfidTagVectorIconData=value; }

        string rfidTagVectorIconColor;
        [DataMember(EmitDefaultValue = false)]
        public string RFIDTagVectorIconColor { get=>rfidTagVectorIconColor; set=>rfidTagVectorIconColor=value; }

        string literalVectorIconData;
        [DataMember(EmitDefaultValue = false)]
        public string LiteralVectorIconData { get=>literalVectorIconData; set=>literalVectorIconData=value; }

        string literalVectorIconColor;
        [DataMember(EmitDefaultValue = false)]
        public string LiteralVectorIconColor { get=>literalVectorIconColor; set=>literalVectorIconColor=value; }
        #endregion

        #region View Ribbon
        string adornerHandlerBackColor;
        [DataMember(EmitDefaultValue = false)]
        public string AdornerHandlerBackColor { get=>adornerHandlerBackColor; set=>adornerHandlerBackColor=value; }

        string adornerHandlerHoverBackColor;
        [DataMember(EmitDefaultValue = false)]
        public string AdornerHandlerHoverBackColor { get=>adornerHandlerHoverBackColor; set=>adornerHandlerHoverBackColor=value; }

        string adornerHandlerBorderColor;
        [DataMember(EmitDefaultValue = false)]
        public string AdornerHandlerBorderColor { get=>adornerHandlerBorderColor; set=>adornerHandlerBorderColor=value; }

        string adornerFrameBorderColor;
        [DataMember(EmitDefaultValue = false)]
        public string AdornerFrameBorderColor { get=>adornerFrameBorderColor; set=>adornerFrameBorderColor=value; }

        string adornerSelectionBorderColor;
        [DataMember(EmitDefaultValue = false)]
        public string AdornerSelectionBorderColor { get=>adornerSelectionBorderColor; set=>adornerSelectionBorderColor=value; }

        string adornerSelectionBackColor;
        [DataMember(EmitDefaultValue = false)]
        public string AdornerSelectionBackColor { get=>adornerSelectionBackColor; set=>adornerSelectionBackColor=value; }

        string adornerOutOfLabelColor;
        [DataMember(EmitDefaultValue = false)]
        public string AdornerOutOfLabelColor { get=>adornerOutOfLabelColor; set=>adornerOutOfLabelColor=value; }

        string adornerLegendsFontName;
        [DataMember(EmitDefaultValue = false)]
        public string AdornerLegendsFontName { get=>adornerLegendsFontName; set=>adornerLegendsFontName=value; }

        /// <summary>
        /// No range is enforced on the numeric settings; a zero or negative font size round-trips
        /// exactly as it was set.
        /// </summary>
        double? adornerLegendsFontSize;
        [DataMember(EmitDefaultValue = false)]
        public Double? AdornerLegendsFontSize { get=>adornerLegendsFontSize; set=>adornerLegendsFontSize=value; }

        string adornerLegendsForeColor;
        [DataMember(EmitDefaultValue = false)]
        public string AdornerLegendsForeColor { get=>adornerLegendsForeColor; set=>adornerLegendsForeColor=value; }
        #endregion
        #endregion        

        #region Tag Properties
        /// <summary>
        /// Each tag property follows the same rule as the ribbon members: null means absent from
        /// the JSON and null again after loading.
        /// </summary>
        string repeaterItemColor;

        [DataMember(EmitDefaultValue = false)]
        public string RepeaterItemColor { get=>repeaterItemColor; set=>repeaterItemColor=value; }

        string duplexFlipColor;

        [DataMember(EmitDefaultValue = false)]
        public string DuplexFlipColor { get=>duplexFlipColor; set=>duplexFlipColor=value; }

        string duplexFlipHoverColor;

        [DataMember(EmitDefaultValue = false)]
        public string DuplexFlipHoverColor { get=>duplexFlipHoverColor; set=>duplexFlipHoverColor=value; }

        string duplexLegendsForeColor;

        [DataMember(EmitDefaultValue = false)]
        public string DuplexLegendsForeColor { get=>duplexLegendsForeColor; set=>duplexLegendsForeColor=value; }
        #endregion

        #region Item Tool Tip

        /// <summary>
        /// The tool tip colors are independent of one another; setting one does not fill in or
        /// change the others.
        /// </summary>
        string itemToolTipBackColor;

        [DataMember(EmitDefaultValue = false)]
        public string ItemToolTipBackColor { get=>itemToolTipBackColor; set=>itemToolTipBackColor=value; }

        string itemToolTipBorderColor;

        [DataMember(EmitDefaultValue = false)]
        public string ItemToolTipBorderColor { get=>itemToolTipBorderColor; set=>itemToolTipBorderColor=value; }

        string itemToolTipForeColor;

        [DataMember(EmitDefaultValue = false)]
        public string ItemToolTipForeColor { get=>itemToolTipForeColor; set=>itemToolTipForeColor=value; }

        string itemIndexToolTipForeColor;

        [DataMember(EmitDefaultValue = false)]
        public string ItemIndexToolTipForeColor { get=>itemIndexToolTipForeColor; set=>itemIndexToolTipForeColor=value; }

        #endregion

        #region Tag Items
        string guidelineColor;

        [DataMember(EmitDefaultValue = false)]
        public string GuidelineColor { get=>guidelineColor; set=>guidelineColor=value; }

        string gridColor;

        [DataMember(EmitDefaultValue = false)]
        public string GridColor { get=>gridColor; set=>gridColor=value; }

        /// <summary>
        /// No clamping is applied, so any double stored here is serialized and read back as is.
        /// </summary>
        double? refIconsOpacity;

        [DataMember(EmitDefaultValue = false)]
        public Double? RefIconsOpacity { get=>refIconsOpacity; set=>refIconsOpacity=value; }

        /// <summary>
        /// The Icon members are plain strings, carried through serialization without any check of
        /// their contents.
        /// </summary>
        string iconDataBound;

        [DataMember(EmitDefaultValue = false)]
        public string IconDataBound { get=>iconDataBound; set=>iconDataBound=value; }

        string iconLocked;

        [DataMember(EmitDefaultValue = false)]
        public string IconLocked { get=>iconLocked; set=>iconLocked=value; }

        string iconNonEditable;

        [DataMember(EmitDefaultValue = false)]
        public string IconNonEditable { get=>iconNonEditable; set=>iconNonEditable=value; }

        string iconExpression;

        [DataMember(EmitDefaultValue = false)]
        public string IconExpression { get=>iconExpression; set=>iconExpression=value; }

        string iconNotVisible;

        [DataMember(EmitDefaultValue = false)]
        public string IconNotVisible { get=>iconNotVisible; set=>iconNotVisible=value; }

        string iconComment;

        [DataMember(EmitDefaultValue = false)]
        public string IconComment { get=>iconComment; set=>iconComment=value; }

        string iconReadOnly;

        [DataMember(EmitDefaultValue = false)]
        public string IconReadOnly { get=>iconReadOnly; set=>iconReadOnly=value; }

        string iconPrintAsResidentElement;

        [DataMember(EmitDefaultValue = false)]
        public string IconPrintAsResidentElement { get=>iconPrintAsResidentElement; set=>iconPrintAsResidentElement=value; }

        string iconPrintAsResidentElementError;

        [DataMember(EmitDefaultValue = false)]
        public string IconPrintAsResidentElementError { get=>iconPrintAsResidentElementError; set=>iconPrintAsResidentElementError=value; }

        #endregion

        #region Serialization
        /// <summary>
        /// Returns "{}" for an instance with nothing set, because every member is omitted when
        /// null.
        /// </summary>
        public string ToJson()
        {
            string json;

            // ToArray copies only the bytes actually written, unlike the stream's internal buffer,
            // which can hold unused trailing capacity that would corrupt the decoded text.
            using (var ms = new MemoryStream())
            {
                // A new serializer is built on each call, so calls share no state.
                new DataContractJsonSerializer(typeof(ThermalLabelEditorAppearanceSettings)).WriteObject(ms, this);
                // The serializer writes UTF-8 to a stream, so decoding with UTF-8 gives back the
                // same characters.
                json = Encoding.UTF8.GetString(ms.ToArray());
            }

            return json;
        }

        /// <summary>
        /// Overwrites any existing file at the path. Encoding.UTF8 writes a byte order mark, which
        /// File.ReadAllText in LoadFromFile recognizes and strips.
        /// </summary>
        public void SaveToFile(string filePath)
        {
            // Null, empty and whitespace paths all throw ArgumentNullException before any file is
            // touched; other bad paths fail inside File.WriteAllText with its own exceptions.
            if (String.IsNullOrWhiteSpace(filePath))
                throw new ArgumentNullException("filePath");

            File.WriteAllText(filePath, this.ToJson(), Encoding.UTF8);
        }

        /// <summary>
        /// Members missing from the JSON are left null, so a partial document is accepted; for
        /// example {"TrayIconSize":0} gives TrayIconSize 0 and every other property null.
        /// </summary>
        public static ThermalLabelEditorAppearanceSettings FromJson(string json)
        {
            ThermalLabelEditorAppearanceSettings sett;

            // Null, empty or whitespace input is replaced with "{}" so it yields an all-null
            // settings object instead of a deserialization error.
            using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(string.IsNullOrWhiteSpace(json)? "{}": json)))
            {
                // ReadObject returns object, hence the cast; malformed JSON is not caught here and
                // its exception reaches the caller.
                sett = (ThermalLabelEditorAppearanceSettings)new DataContractJsonSerializer(typeof(ThermalLabelEditorAppearanceSettings)).ReadObject(ms);
            }

            return sett;
        }

        /// <summary>
        /// An empty or whitespace-only file loads as an all-null settings object through FromJson's
        /// "{}" substitution.
        /// </summary>
        public static ThermalLabelEditorAppearanceSettings LoadFromFile(string filePath)
        {
            if (String.IsNullOrWhiteSpace(filePath))
                throw new ArgumentNullException("filePath");

            // Reading with Encoding.UTF8 matches how SaveToFile writes, so a saved file loads back
            // with the same values.
            return ThermalLabelEditorAppearanceSettings.FromJson(File.ReadAllText(filePath, Encoding.UTF8));
        }
        #endregion
    }
}
