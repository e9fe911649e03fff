/*
 * Copies the look of a WPF or a Windows Forms ThermalLabelEditor into a
 * ThermalLabelEditorAppearanceSettings object and back, and from there to a file or a JSON string.
 * GetAppearanceSettings reads the editor's properties and turns each color into a string with
 * ColorCodec. ApplyAppearanceSettings does the reverse: it parses those strings back and writes
 * only the settings that are non-null. The Save, Load and Json helpers each chain one of these two
 * methods with a serialization call on the settings object. The icon values are static members of
 * each editor class, so reading them, or applying them, works on state shared by every editor of
 * that kind and not only the instance passed in.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Neodynamic.Windows.ThermalLabelEditor
{
    /// <summary>
    /// Holds two parallel sets of extension methods, one for each UI framework, that share the
    /// private color conversion helpers at the bottom. The two sets differ mainly in how each
    /// editor represents colors, brushes and fonts.
    /// </summary>
    public static class ThermalLabelEditorAppearanceExtensions
    {
        #region WPF 

        /// <summary>
        /// Builds a new settings object from the WPF editor's current state and throws
        /// ArgumentNullException when editor is null; the Save and Json wrappers get their null
        /// check from this call. Brush-valued properties go through the Brush overload of
        /// ColorToHtml, so the ruler background is recorded only when it is a SolidColorBrush and
        /// is null otherwise, as with a gradient brush.
        /// </summary>
        public static ThermalLabelEditorAppearanceSettings GetAppearanceSettings(this Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor editor)
        {
            if (editor == null)
                throw new ArgumentNullException(nameof(editor));

            // The Icon values are read from static members of the WPF editor type, not from this
            // instance, so every WPF editor yields the same icon values here. The font is stored
            // as its FontFamily Source string, and numeric values such as TrayIconSize and
            // RefIconsOpacity are copied without conversion.
            var settings = new ThermalLabelEditorAppearanceSettings
            {
                RulerBackColor = ColorToHtml(editor.RulerBackground),
                RulerLinesColor = ColorToHtml(editor.RulerLinesColor),
                RulerForeColor = ColorToHtml(editor.RulerForeColor),
                RulerSelectionColor = ColorToHtml(editor.RulerSelectionColor),
                
                LabelDocumentFrameBorderColor = ColorToHtml(editor.LabelDocumentFrameBorderColor),
                LabelDocumentMarginColor = ColorToHtml(editor.LabelDocumentMarginColor),

                TrayBackColor = ColorToHtml(editor.TrayBackColor),
                TrayBorderColor = ColorToHtml(editor.TrayBorderColor),
                TrayIconSize = editor.TrayIconSize,
                TrayFrameGap = editor.TrayFrameGap,
                
                NoImageFileName = editor.NoImageFileName,
                RFIDTagImageFileName = editor.RFIDTagImageFileName,
                LiteralImageFileName = editor.LiteralImageFileName,

                RFIDTagVectorIconData = editor.RFIDTagVectorIconData,
                RFIDTagVectorIconColor = ColorToHtml(editor.RFIDTagVectorIconColor),

                LiteralVectorIconData = editor.LiteralVectorIconData,
                LiteralVectorIconColor = ColorToHtml(editor.LiteralVectorIconColor),

                AdornerHandlerBackColor = ColorToHtml(editor.AdornerHandlerBackColor),
                AdornerHandlerHoverBackColor = ColorToHtml(editor.AdornerHandlerHoverBackColor),
                AdornerHandlerBorderColor = ColorToHtml(editor.AdornerHandlerBorderColor),
                AdornerFrameBorderColor = ColorToHtml(editor.AdornerFrameBorderColor),
                AdornerSelectionBorderColor = ColorToHtml(editor.AdornerSelectionBorderColor),
                AdornerSelectionBackColor = ColorToHtml(editor.AdornerSelectionBackColor),
                AdornerOutOfLabelColor = ColorToHtml(editor.AdornerOutOfLabelColor),
                RepeaterItemColor = ColorToHtml(editor.RepeaterItemColor),
                AdornerLegendsFontName = editor.AdornerLegendsFontFamily.Source,
                AdornerLegendsFontSize = editor.AdornerLegendsFontSize,
                AdornerLegendsForeColor = ColorToHtml(editor.AdornerLegendsForeColor),
                
                DuplexFlipColor = ColorToHtml(editor.DuplexFlipColor),
                DuplexFlipHoverColor = ColorToHtml(editor.DuplexFlipHoverColor),
                DuplexLegendsForeColor = ColorToHtml(editor.DuplexLegendsForeColor),
                
                ItemToolTipBackColor = ColorToHtml(editor.ItemToolTipBackColor),
                ItemToolTipBorderColor = ColorToHtml(editor.ItemToolTipBorderColor),
                ItemToolTipForeColor = ColorToHtml(editor.ItemToolTipForeColor),
                ItemIndexToolTipForeColor = ColorToHtml(editor.ItemIndexToolTipForeColor),

                GuidelineColor = ColorToHtml(editor.GuidelineColor),
                GridColor = ColorToHtml(editor.GridColor),
                RefIconsOpacity = editor.RefIconsOpacity,

                IconDataBound = Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor.IconDataBound,
                IconLocked = Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor.IconLocked,
                IconNonEditable = Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor.IconNonEditable,
                IconExpression = Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor.IconExpression,
                IconNotVisible = Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor.IconNotVisible,
                IconComment = Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor.IconComment,
                IconReadOnly = Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor.IconReadOnly,
                IconPrintAsResidentElement = Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor.IconPrintAsResidentElement,
                IconPrintAsResidentElementError = Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor.IconPrintAsResidentElementError
            };

            // The frame background is stored as either an image location or a color, never both.
            // The image form is used only when the brush is an ImageBrush whose source is a
            // BitmapImage created from a URI, because only then is there a string that can later
            // rebuild the brush.
            var imageBrush = editor.LabelDocumentFrameBackground as ImageBrush;
            var bitmap = (imageBrush == null) ? null : imageBrush.ImageSource as BitmapImage;

            // Any other brush falls through to the color branch, where the Brush overload returns
            // null for anything that is not a SolidColorBrush. An ImageBrush over a bitmap with no
            // UriSource, or a gradient, therefore leaves both frame background fields null, and
            // applying those settings later keeps whatever background the editor has at that time.
            if (bitmap != null && bitmap.UriSource != null)
                settings.LabelDocumentFrameBackgroundImage = bitmap.UriSource.ToString();
            else
                settings.LabelDocumentFrameBackColor = ColorToHtml(editor.LabelDocumentFrameBackground);

            return settings;
        }

        /// <summary>
        /// Writes the settings onto the WPF editor and skips every setting that is null, so a
        /// partly filled settings object changes only the values it carries. For example, settings
        /// with only GridColor set change the grid color and nothing else. Brush properties get
        /// their parsed color wrapped in a new SolidColorBrush. For the ruler background and the
        /// frame back color, a string that ColorFromHtml cannot parse produces a white brush and
        /// does not keep the current background.
        /// </summary>
        public static void ApplyAppearanceSettings(this Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor editor, ThermalLabelEditorAppearanceSettings settings)
        {
            if (editor == null)
                throw new ArgumentNullException(nameof(editor));

            if (settings == null)
                throw new ArgumentNullException(nameof(settings));

            //LabelEditor
            if (settings.RulerBackColor != null)
                editor.RulerBackground = new SolidColorBrush(ColorFromHtml(settings.RulerBackColor, Colors.White));

            // Passing the property's own current value as the default means a color string that
            // ColorCodec cannot parse leaves the property as it was, without throwing. Every plain
            // color below uses the same pattern.
            if (settings.RulerLinesColor != null)
                editor.RulerLinesColor = ColorFromHtml(settings.RulerLinesColor, editor.RulerLinesColor);

            if (settings.RulerForeColor != null)
                editor.RulerForeColor = ColorFromHtml(settings.RulerForeColor, editor.RulerForeColor);

            if (settings.RulerSelectionColor != null)
                editor.RulerSelectionColor = ColorFromHtml(settings.RulerSelectionColor, editor.RulerSelectionColor);


            // An image location takes precedence over a back color when both are present. An empty
            // string counts as no image, so the color branch runs instead. The string becomes a
            // Uri that may be relative or absolute, is loaded into a new BitmapImage inside an
            // ImageBrush, and that brush replaces any earlier frame background.
            if (!string.IsNullOrEmpty(settings.LabelDocumentFrameBackgroundImage))
                editor.LabelDocumentFrameBackground = new ImageBrush(new BitmapImage(new Uri(settings.LabelDocumentFrameBackgroundImage, UriKind.RelativeOrAbsolute)));
            
            else if (settings.LabelDocumentFrameBackColor != null)
                editor.LabelDocumentFrameBackground = new SolidColorBrush(ColorFromHtml(settings.LabelDocumentFrameBackColor, Colors.White));

            if (settings.LabelDocumentFrameBorderColor != null)
                editor.LabelDocumentFrameBorderColor = ColorFromHtml(settings.LabelDocumentFrameBorderColor, editor.LabelDocumentFrameBorderColor);

            if (settings.LabelDocumentMarginColor != null)
                editor.LabelDocumentMarginColor = ColorFromHtml(settings.LabelDocumentMarginColor, editor.LabelDocumentMarginColor);

            
            //Tray
            if (settings.TrayBackColor != null)
                editor.TrayBackColor = ColorFromHtml(settings.TrayBackColor, editor.TrayBackColor);

            if (settings.TrayBorderColor != null)
                editor.TrayBorderColor = ColorFromHtml(settings.TrayBorderColor, editor.TrayBorderColor);


            // Nullable numeric settings are applied only when they have a value. Unlike the legend
            // font size below, they are written as given, with no range check here.
            if (settings.TrayIconSize != null)
                editor.TrayIconSize = settings.TrayIconSize.Value;

            if (settings.TrayFrameGap != null)
                editor.TrayFrameGap = settings.TrayFrameGap.Value;


            //Elements
            if (settings.NoImageFileName != null)
                editor.NoImageFileName = settings.NoImageFileName;


            // Image file names and vector icon data are plain strings copied as they stand. Only
            // null skips them, so an empty string does replace the editor's current value.
            if (settings.RFIDTagImageFileName != null)
                editor.RFIDTagImageFileName = settings.RFIDTagImageFileName;


            if (settings.LiteralImageFileName != null)
                editor.LiteralImageFileName = settings.LiteralImageFileName;


            if (settings.RFIDTagVectorIconData != null)
                editor.RFIDTagVectorIconData = settings.RFIDTagVectorIconData;

            if (settings.RFIDTagVectorIconColor != null)
                editor.RFIDTagVectorIconColor = ColorFromHtml(settings.RFIDTagVectorIconColor, editor.RFIDTagVectorIconColor);


            if (settings.LiteralVectorIconData != null)
                editor.LiteralVectorIconData = settings.LiteralVectorIconData;

            if (settings.LiteralVectorIconColor != null)
                editor.LiteralVectorIconColor = ColorFromHtml(settings.LiteralVectorIconColor, editor.LiteralVectorIconColor);


            if (settings.AdornerHandlerBackColor != null)
                editor.AdornerHandlerBackColor = ColorFromHtml(settings.AdornerHandlerBackColor, editor.AdornerHandlerBackColor);

            if (settings.AdornerHandlerHoverBackColor != null)
                editor.AdornerHandlerHoverBackColor = ColorFromHtml(settings.AdornerHandlerHoverBackColor, editor.AdornerHandlerHoverBackColor);

            if (settings.AdornerHandlerBorderColor != null)
                editor.AdornerHandlerBorderColor = ColorFromHtml(settings.AdornerHandlerBorderColor, editor.AdornerHandlerBorderColor);

            if (settings.AdornerFrameBorderColor != null)
                editor.AdornerFrameBorderColor = ColorFromHtml(settings.AdornerFrameBorderColor, editor.AdornerFrameBorderColor);

            if (settings.AdornerSelectionBorderColor != null)
                editor.AdornerSelectionBorderColor = ColorFromHtml(settings.AdornerSelectionBorderColor, editor.AdornerSelectionBorderColor);

            if (settings.AdornerSelectionBackColor != null)
                editor.AdornerSelectionBackColor = ColorFromHtml(settings.AdornerSelectionBackColor, editor.AdornerSelectionBackColor);

            if (settings.AdornerOutOfLabelColor != null)
                editor.AdornerOutOfLabelColor = ColorFromHtml(settings.AdornerOutOfLabelColor, editor.AdornerOutOfLabelColor);

            if (settings.RepeaterItemColor != null)
                editor.RepeaterItemColor = ColorFromHtml(settings.RepeaterItemColor, editor.RepeaterItemColor);

            // A null, empty or whitespace-only font name is ignored. Any other name becomes a new
            // FontFamily object for the WPF editor, while the settings object keeps only the name
            // string.
            if (!string.IsNullOrWhiteSpace(settings.AdornerLegendsFontName))
                editor.AdornerLegendsFontFamily = new FontFamily(settings.AdornerLegendsFontName);

            // The font size is applied only when it is present and greater than zero, so a stored
            // 0 or a negative size leaves the current legend size unchanged. A size of 8, for
            // instance, is written through as 8.
            if (settings.AdornerLegendsFontSize != null && settings.AdornerLegendsFontSize.Value > 0)
                editor.AdornerLegendsFontSize = settings.AdornerLegendsFontSize.Value;

            if (settings.AdornerLegendsForeColor != null)
                editor.AdornerLegendsForeColor = ColorFromHtml(settings.AdornerLegendsForeColor, editor.AdornerLegendsForeColor);


            if (settings.DuplexFlipColor != null)
                editor.DuplexFlipColor = ColorFromHtml(settings.DuplexFlipColor, editor.DuplexFlipColor);

            if (settings.DuplexFlipHoverColor != null)
                editor.DuplexFlipHoverColor = ColorFromHtml(settings.DuplexFlipHoverColor, editor.DuplexFlipHoverColor);

            if (settings.DuplexLegendsForeColor != null)
                editor.DuplexLegendsForeColor = ColorFromHtml(settings.DuplexLegendsForeColor, editor.DuplexLegendsForeColor);


            if (settings.ItemToolTipBackColor != null)
                editor.ItemToolTipBackColor = ColorFromHtml(settings.ItemToolTipBackColor, editor.ItemToolTipBackColor);

            if (settings.ItemToolTipBorderColor != null)
                editor.ItemToolTipBorderColor = ColorFromHtml(settings.ItemToolTipBorderColor, editor.ItemToolTipBorderColor);

            if (settings.ItemToolTipForeColor != null)
                editor.ItemToolTipForeColor = ColorFromHtml(settings.ItemToolTipForeColor, editor.ItemToolTipForeColor);

            if (settings.ItemIndexToolTipForeColor != null)
                editor.ItemIndexToolTipForeColor = ColorFromHtml(settings.ItemIndexToolTipForeColor, editor.ItemIndexToolTipForeColor);
        

            if (settings.GuidelineColor != null)
                editor.GuidelineColor = ColorFromHtml(settings.GuidelineColor, editor.GuidelineColor);

            if (settings.GridColor != null)
                editor.GridColor = ColorFromHtml(settings.GridColor, editor.GridColor);

            // Opacity is written as given, with no clamping in this method.
            if (settings.RefIconsOpacity != null)
                editor.RefIconsOpacity = settings.RefIconsOpacity.Value;

            // From here on the values go to static members of the WPF editor type. They therefore
            // affect every WPF editor that reads them, not only the editor argument, and they stay
            // in place after this call returns.
            if (settings.IconDataBound != null)
                Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor.IconDataBound = settings.IconDataBound;

            if (settings.IconLocked != null)
                Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor.IconLocked = settings.IconLocked;

            if (settings.IconNonEditable != null)
                Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor.IconNonEditable = settings.IconNonEditable;

            if (settings.IconExpression != null)
                Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor.IconExpression = settings.IconExpression;

            if (settings.IconNotVisible != null)
                Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor.IconNotVisible = settings.IconNotVisible;

            if (settings.IconComment != null)
                Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor.IconComment = settings.IconComment;

            if (settings.IconReadOnly != null)
                Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor.IconReadOnly = settings.IconReadOnly;

            if (settings.IconPrintAsResidentElement != null)
                Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor.IconPrintAsResidentElement = settings.IconPrintAsResidentElement;

            if (settings.IconPrintAsResidentElementError != null)
                Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor.IconPrintAsResidentElementError = settings.IconPrintAsResidentElementError;
        }


        /// <summary>
        /// Captures the editor's current appearance and passes it to SaveToFile. A null editor is
        /// rejected by GetAppearanceSettings before any file is touched.
        /// </summary>
        public static void SaveAppearanceSettings(this Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor editor, string filePath)
        {
            editor.GetAppearanceSettings()
                .SaveToFile(filePath);
        }

        /// <summary>
        /// Reads the settings from the file first and applies them afterwards, so nothing on the
        /// editor changes if loading throws. A null result from LoadFromFile would be rejected by
        /// the settings null check in ApplyAppearanceSettings.
        /// </summary>
        public static void LoadAppearanceSettings(this Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor editor, string filePath)
        {
            editor.ApplyAppearanceSettings(ThermalLabelEditorAppearanceSettings.LoadFromFile(filePath));
        }

        /// <summary>
        /// Returns the same data that SaveAppearanceSettings writes, but as the string produced by
        /// ToJson and not as a file.
        /// </summary>
        public static string GetAppearanceSettingsJson(this Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor editor)
        {
            return editor.GetAppearanceSettings()
                .ToJson();
        }


        /// <summary>
        /// Parses the JSON into a settings object and applies it. As on every apply path, only
        /// properties that come out non-null after parsing affect the editor.
        /// </summary>
        public static void ApplyAppearanceSettingsJson(this Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor editor, string json)
        {
            editor.ApplyAppearanceSettings(ThermalLabelEditorAppearanceSettings.FromJson(json));
        }
        #endregion

        #region Forms 

        /// <summary>
        /// Windows Forms counterpart of the WPF reader. Here every color is a System.Drawing.Color,
        /// so all colors go through that overload of ColorToHtml and none is dropped as a non-solid
        /// brush.
        /// </summary>
        public static ThermalLabelEditorAppearanceSettings GetAppearanceSettings(this Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor editor)
        {
            if (editor == null)
                throw new ArgumentNullException(nameof(editor));

            // Unlike the WPF version, this records both the frame back color and the background
            // image. An empty image string is stored as null. The font is kept as a name string,
            // and the Icon values again come from static members shared by every Forms editor.
            return new ThermalLabelEditorAppearanceSettings
            {
                RulerBackColor = ColorToHtml(editor.RulerBackColor),
                RulerLinesColor = ColorToHtml(editor.RulerLinesColor),
                RulerForeColor = ColorToHtml(editor.RulerForeColor),
                RulerSelectionColor = ColorToHtml(editor.RulerSelectionColor),
             
                LabelDocumentFrameBackColor = ColorToHtml(editor.LabelDocumentFrameBackColor),
                LabelDocumentFrameBackgroundImage = string.IsNullOrEmpty(editor.LabelDocumentFrameBackgroundImage) ? null : editor.LabelDocumentFrameBackgroundImage,
                LabelDocumentFrameBorderColor = ColorToHtml(editor.LabelDocumentFrameBorderColor),
                LabelDocumentMarginColor = ColorToHtml(editor.LabelDocumentMarginColor),

                TrayBackColor = ColorToHtml(editor.TrayBackColor),
                TrayBorderColor = ColorToHtml(editor.TrayBorderColor),
                TrayIconSize = editor.TrayIconSize,
                TrayFrameGap = editor.TrayFrameGap,

                NoImageFileName = editor.NoImageFileName,
                RFIDTagImageFileName = editor.RFIDTagImageFileName,
                
                LiteralImageFileName = editor.LiteralImageFileName,
                RFIDTagVectorIconData = editor.RFIDTagVectorIconData,
                RFIDTagVectorIconColor = ColorToHtml(editor.RFIDTagVectorIconColor),

                LiteralVectorIconData = editor.LiteralVectorIconData,
                LiteralVectorIconColor = ColorToHtml(editor.LiteralVectorIconColor),

                AdornerHandlerBackColor = ColorToHtml(editor.AdornerHandlerBackColor),
                AdornerHandlerHoverBackColor = ColorToHtml(editor.AdornerHandlerHoverBackColor),
                AdornerHandlerBorderColor = ColorToHtml(editor.AdornerHandlerBorderColor),
                AdornerFrameBorderColor = ColorToHtml(editor.AdornerFrameBorderColor),
                AdornerSelectionBorderColor = ColorToHtml(editor.AdornerSelectionBorderColor),
                AdornerSelectionBackColor = ColorToHtml(editor.AdornerSelectionBackColor),
                AdornerOutOfLabelColor = ColorToHtml(editor.AdornerOutOfLabelColor),
                RepeaterItemColor = ColorToHtml(editor.RepeaterItemColor),
                AdornerLegendsFontName = editor.AdornerLegendsFontName,
                AdornerLegendsFontSize = editor.AdornerLegendsFontSize,
                AdornerLegendsForeColor = ColorToHtml(editor.AdornerLegendsForeColor),

                DuplexFlipColor = ColorToHtml(editor.DuplexFlipColor),
                DuplexFlipHoverColor = ColorToHtml(editor.DuplexFlipHoverColor),
                DuplexLegendsForeColor = ColorToHtml(editor.DuplexLegendsForeColor),

                ItemToolTipBackColor = ColorToHtml(editor.ItemToolTipBackColor),
                ItemToolTipBorderColor = ColorToHtml(editor.ItemToolTipBorderColor),
                ItemToolTipForeColor = ColorToHtml(editor.ItemToolTipForeColor),
                ItemIndexToolTipForeColor = ColorToHtml(editor.ItemIndexToolTipForeColor),

                GuidelineColor = ColorToHtml(editor.GuidelineColor),
                GridColor = ColorToHtml(editor.GridColor),
                RefIconsOpacity = editor.RefIconsOpacity,

                IconDataBound = Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor.IconDataBound,
                IconLocked = Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor.IconLocked,
                IconNonEditable = Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor.IconNonEditable,
                IconExpression = Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor.IconExpression,
                IconNotVisible = Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor.IconNotVisible,
                IconComment = Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor.IconComment,
                IconReadOnly = Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor.IconReadOnly,
                IconPrintAsResidentElement = Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor.IconPrintAsResidentElement,
                IconPrintAsResidentElementError = Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor.IconPrintAsResidentElementError,
            };
        }


        /// <summary>
        /// Writes the settings onto the Windows Forms editor and skips every null setting, so
        /// partial settings change only what they contain. Here every color property, the ruler
        /// background included, holds a plain color, so the current value serves as the fallback in
        /// every case.
        /// </summary>
        public static void ApplyAppearanceSettings(this Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor editor, ThermalLabelEditorAppearanceSettings settings)
        {
            if (editor == null)
                throw new ArgumentNullException(nameof(editor));

            if (settings == null)
                throw new ArgumentNullException(nameof(settings));

            //LabelEditor
            if (settings.RulerBackColor != null)
                editor.RulerBackColor = ColorFromHtml(settings.RulerBackColor, editor.RulerBackColor);

            // As on the WPF path, an unparseable string returns the current value, and the
            // assignment then leaves the property unchanged.
            if (settings.RulerLinesColor != null)
                editor.RulerLinesColor = ColorFromHtml(settings.RulerLinesColor, editor.RulerLinesColor);

            if (settings.RulerForeColor != null)
                editor.RulerForeColor = ColorFromHtml(settings.RulerForeColor, editor.RulerForeColor);

            if (settings.RulerSelectionColor != null)
                editor.RulerSelectionColor = ColorFromHtml(settings.RulerSelectionColor, editor.RulerSelectionColor);


            // A non-empty image string takes precedence over the back color and is handed to the
            // editor as it stands, without being parsed into a Uri here. When the image is used,
            // the back color in the same settings is ignored even if it is set.
            if (!string.IsNullOrEmpty(settings.LabelDocumentFrameBackgroundImage))
                editor.LabelDocumentFrameBackgroundImage = settings.LabelDocumentFrameBackgroundImage;

            else if (settings.LabelDocumentFrameBackColor != null)
                editor.LabelDocumentFrameBackColor = ColorFromHtml(settings.LabelDocumentFrameBackColor, editor.LabelDocumentFrameBackColor);

            if (settings.LabelDocumentFrameBorderColor != null)
                editor.LabelDocumentFrameBorderColor = ColorFromHtml(settings.LabelDocumentFrameBorderColor, editor.LabelDocumentFrameBorderColor);

            if (settings.LabelDocumentMarginColor != null)
                editor.LabelDocumentMarginColor = ColorFromHtml(settings.LabelDocumentMarginColor, editor.LabelDocumentMarginColor);

           
            //Tray
            if (settings.TrayBackColor != null)
                editor.TrayBackColor = ColorFromHtml(settings.TrayBackColor, editor.TrayBackColor);

            if (settings.TrayBorderColor != null)
                editor.TrayBorderColor = ColorFromHtml(settings.TrayBorderColor, editor.TrayBorderColor);


            // Tray sizes are applied without range checks, the same as on the WPF path.
            if (settings.TrayIconSize != null)
                editor.TrayIconSize = settings.TrayIconSize.Value;

            if (settings.TrayFrameGap != null)
                editor.TrayFrameGap = settings.TrayFrameGap.Value;

         
            //Elements
            if (settings.NoImageFileName != null)
                editor.NoImageFileName = settings.NoImageFileName;

           
            // Any non-null string, empty ones included, replaces the editor's current value.
            if (settings.RFIDTagImageFileName != null)
                editor.RFIDTagImageFileName = settings.RFIDTagImageFileName;


            if (settings.LiteralImageFileName != null)
                editor.LiteralImageFileName = settings.LiteralImageFileName;


            if (settings.RFIDTagVectorIconData != null)
                editor.RFIDTagVectorIconData = settings.RFIDTagVectorIconData;

            if (settings.RFIDTagVectorIconColor != null)
                editor.RFIDTagVectorIconColor = ColorFromHtml(settings.RFIDTagVectorIconColor, editor.RFIDTagVectorIconColor);


            if (settings.LiteralVectorIconData != null)
                editor.LiteralVectorIconData = settings.LiteralVectorIconData;

            if (settings.LiteralVectorIconColor != null)
                editor.LiteralVectorIconColor = ColorFromHtml(settings.LiteralVectorIconColor, editor.LiteralVectorIconColor);

            
            if (settings.AdornerHandlerBackColor != null)
                editor.AdornerHandlerBackColor = ColorFromHtml(settings.AdornerHandlerBackColor, editor.AdornerHandlerBackColor);

            if (settings.AdornerHandlerHoverBackColor != null)
                editor.AdornerHandlerHoverBackColor = ColorFromHtml(settings.AdornerHandlerHoverBackColor, editor.AdornerHandlerHoverBackColor);

            if (settings.AdornerHandlerBorderColor != null)
                editor.AdornerHandlerBorderColor = ColorFromHtml(settings.AdornerHandlerBorderColor, editor.AdornerHandlerBorderColor);

            if (settings.AdornerFrameBorderColor != null)
                editor.AdornerFrameBorderColor = ColorFromHtml(settings.AdornerFrameBorderColor, editor.AdornerFrameBorderColor);

            if (settings.AdornerSelectionBorderColor != null)
                editor.AdornerSelectionBorderColor = ColorFromHtml(settings.AdornerSelectionBorderColor, editor.AdornerSelectionBorderColor);

            if (settings.AdornerSelectionBackColor != null)
                editor.AdornerSelectionBackColor = ColorFromHtml(settings.AdornerSelectionBackColor, editor.AdornerSelectionBackColor);

            if (settings.AdornerOutOfLabelColor != null)
                editor.AdornerOutOfLabelColor = ColorFromHtml(settings.AdornerOutOfLabelColor, editor.AdornerOutOfLabelColor);

            if (settings.RepeaterItemColor != null)
                editor.RepeaterItemColor = ColorFromHtml(settings.RepeaterItemColor, editor.RepeaterItemColor);

            // The Forms editor takes the font by name, so a non-blank name is assigned directly. A
            // null, empty or whitespace name keeps the current font.
            if (!string.IsNullOrWhiteSpace(settings.AdornerLegendsFontName))
                editor.AdornerLegendsFontName = settings.AdornerLegendsFontName;

            // Same rule as on the WPF path: a missing, zero or negative size is ignored.
            if (settings.AdornerLegendsFontSize != null && settings.AdornerLegendsFontSize.Value > 0)
                editor.AdornerLegendsFontSize = settings.AdornerLegendsFontSize.Value;

            if (settings.AdornerLegendsForeColor != null)
                editor.AdornerLegendsForeColor = ColorFromHtml(settings.AdornerLegendsForeColor, editor.AdornerLegendsForeColor);


            if (settings.DuplexFlipColor != null)
                editor.DuplexFlipColor = ColorFromHtml(settings.DuplexFlipColor, editor.DuplexFlipColor);

            if (settings.DuplexFlipHoverColor != null)
                editor.DuplexFlipHoverColor = ColorFromHtml(settings.DuplexFlipHoverColor, editor.DuplexFlipHoverColor);

            if (settings.DuplexLegendsForeColor != null)
                editor.DuplexLegendsForeColor = ColorFromHtml(settings.DuplexLegendsForeColor, editor.DuplexLegendsForeColor);


            if (settings.ItemToolTipBackColor != null)
                editor.ItemToolTipBackColor = ColorFromHtml(settings.ItemToolTipBackColor, editor.ItemToolTipBackColor);

            if (settings.ItemToolTipBorderColor != null)
                editor.ItemToolTipBorderColor = ColorFromHtml(settings.ItemToolTipBorderColor, editor.ItemToolTipBorderColor);

            if (settings.ItemToolTipForeColor != null)
                editor.ItemToolTipForeColor = ColorFromHtml(settings.ItemToolTipForeColor, editor.ItemToolTipForeColor);

            if (settings.ItemIndexToolTipForeColor != null)
                editor.ItemIndexToolTipForeColor = ColorFromHtml(settings.ItemIndexToolTipForeColor, editor.ItemIndexToolTipForeColor);
        

            if (settings.GuidelineColor != null)
                editor.GuidelineColor = ColorFromHtml(settings.GuidelineColor, editor.GuidelineColor);

            if (settings.GridColor != null)
                editor.GridColor = ColorFromHtml(settings.GridColor, editor.GridColor);

            // Opacity is passed through unchanged, with no clamping in this method.
            if (settings.RefIconsOpacity != null)
                editor.RefIconsOpacity = settings.RefIconsOpacity.Value;

            // These assignments change static members of the Forms editor type. They affect every
            // Forms editor, not just this one, and they leave the WPF editor's separate static
            // icons untouched.
            if (settings.IconDataBound != null)
                Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor.IconDataBound = settings.IconDataBound;

            if (settings.IconLocked != null)
                Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor.IconLocked = settings.IconLocked;

            if (settings.IconNonEditable != null)
                Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor.IconNonEditable = settings.IconNonEditable;

            if (settings.IconExpression != null)
                Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor.IconExpression = settings.IconExpression;

            if (settings.IconNotVisible != null)
                Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor.IconNotVisible = settings.IconNotVisible;

            if (settings.IconComment != null)
                Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor.IconComment = settings.IconComment;

            if (settings.IconReadOnly != null)
                Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor.IconReadOnly = settings.IconReadOnly;

            if (settings.IconPrintAsResidentElement != null)
                Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor.IconPrintAsResidentElement = settings.IconPrintAsResidentElement;

            if (settings.IconPrintAsResidentElementError != null)
                Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor.IconPrintAsResidentElementError = settings.IconPrintAsResidentElementError;
        }


        /// <summary>
        /// Same as the WPF wrapper: takes a snapshot of the Forms editor's appearance, then writes
        /// it with SaveToFile.
        /// </summary>
        public static void SaveAppearanceSettings(this Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor editor, string filePath)
        {
            editor.GetAppearanceSettings()
                .SaveToFile(filePath);
        }


        /// <summary>
        /// Loads the settings file before touching the editor, so a failure while loading leaves
        /// the editor unchanged.
        /// </summary>
        public static void LoadAppearanceSettings(this Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor editor, string filePath)
        {
            editor.ApplyAppearanceSettings(ThermalLabelEditorAppearanceSettings.LoadFromFile(filePath));
        }

        /// <summary>
        /// Returns the Forms editor's appearance serialized by ToJson. GetAppearanceSettings
        /// supplies the null check on editor.
        /// </summary>
        public static string GetAppearanceSettingsJson(this Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor editor)
        {
            return editor.GetAppearanceSettings()
                .ToJson();
        }

        /// <summary>
        /// Parses, then applies. A null settings object from FromJson would be rejected by
        /// ApplyAppearanceSettings with ArgumentNullException.
        /// </summary>
        public static void ApplyAppearanceSettingsJson(this Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor editor, string json)
        {
            editor.ApplyAppearanceSettings(ThermalLabelEditorAppearanceSettings.FromJson(json));
        }


        #endregion
            
        /// <summary>
        /// Both color overloads pass the alpha, red, green and blue bytes, in that order, to
        /// ColorCodec.FormatColor. A WPF color and a System.Drawing color with equal channels
        /// therefore produce the same string; for example, A=255, R=0, G=128, B=0 gives one
        /// identical string from either type. This means settings taken from one kind of editor can
        /// be applied to the other.
        /// </summary>
        private static string ColorToHtml(System.Windows.Media.Color c)
        {
            return ColorCodec.FormatColor(c.A, c.R, c.G, c.B);
        }

        /// <summary>
        /// System.Drawing counterpart of the overload above, used for every color in the Forms
        /// reader.
        /// </summary>
        private static string ColorToHtml(System.Drawing.Color c)
        {
            return ColorCodec.FormatColor(c.A, c.R, c.G, c.B);
        }

        /// <summary>
        /// Only a SolidColorBrush has a single color to record. Any other brush, and a null brush,
        /// gives null, which the apply methods treat as "leave unchanged".
        /// </summary>
        private static string ColorToHtml(System.Windows.Media.Brush c)
        {
            var scb = c as System.Windows.Media.SolidColorBrush;

            return (scb == null) ? null : ColorToHtml(scb.Color);
        }


        private static System.Windows.Media.Color ColorFromHtml(string c, System.Windows.Media.Color defaultColor)
        {
            // ColorCodec.TryParseColor reports whether it succeeded and fills the four channel
            // bytes. On success the color is rebuilt in the same alpha, red, green, blue order
            // that formatting uses.
            if (ColorCodec.TryParseColor(c, out byte a, out byte r, out byte g, out byte b))
                return System.Windows.Media.Color.FromArgb(a, r, g, b);

            // Any string the codec rejects returns the caller's default instead of throwing.
            // Callers pass the current property value, or white for the WPF brush backgrounds.
            return defaultColor;
        }

        /// <summary>
        /// System.Drawing counterpart with the same fallback rule, used for every color on the
        /// Forms apply path.
        /// </summary>
        private static System.Drawing.Color ColorFromHtml(string c, System.Drawing.Color defaultColor)
        {
            if (ColorCodec.TryParseColor(c, out byte a, out byte r, out byte g, out byte b))
                return System.Drawing.Color.FromArgb(a, r, g, b);

            return defaultColor;
        }
    }
}
