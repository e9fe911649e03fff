/*
 * Draws a small round "?" button whose colour follows mouse hover and press state, and on
 * left-button release opens a help file at a page chosen from the Symbology value. Mouse handlers
 * set two flags and call InvalidateVisual, so each change leads to a new OnRender that picks the
 * brush from those flags. The help file comes from HelpDocPath, and the page path is built from
 * the symbology's enum name.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Neodynamic.WPF
{
    internal class HelpButton : Control
    {
        public static readonly DependencyProperty SymbologyProperty = DependencyProperty.Register("Symbology", typeof(Symbology), typeof(HelpButton), new FrameworkPropertyMetadata());
        public static readonly DependencyProperty HelpDocPathProperty = DependencyProperty.Register("HelpDocPath", typeof(string), typeof(HelpButton), new FrameworkPropertyMetadata());

        private SolidColorBrush _normalBrush = new SolidColorBrush(Colors.LightGray);
        private SolidColorBrush _hoverBrush = new SolidColorBrush(Colors.RoyalBlue);
        private SolidColorBrush _pressedBrush = new SolidColorBrush(Colors.LightBlue);

        /// <summary>
        /// Read by DoRendering; the pressed colour shows only while the pointer is also over the
        /// control.
        /// </summary>
        private bool _isHover;
        private bool _isPressed;

        private System.Windows.Forms.HelpProvider _helpProv = new System.Windows.Forms.HelpProvider();

        public Symbology Symbology
        {
            get { return (Symbology)GetValue(SymbologyProperty); }
            set { SetValue(SymbologyProperty, value); }
        }

        public string HelpDocPath
        {
            get { return (string)GetValue(HelpDocPathProperty); }
            set { SetValue(HelpDocPathProperty, value); }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            DoRendering(drawingContext);
        }

        private void DoRendering(DrawingContext drawingContext)
        {
            SolidColorBrush brush = null;

            if (_isHover)
            {
                if (_isPressed)
                {
                    brush = _pressedBrush;
                }
                else
                {
                    brush = _hoverBrush;
                }
            }
            else
            {
                brush = _normalBrush;
            }

            // Ring and disc share a centre at half of Width and Height: for a 20×20 button the
            // ring has radius 10 with a 2-pixel stroke and the disc has radius 8.
            Pen pen = new Pen(brush, 2);
            double radiusX = Convert.ToDouble(Width) / 2;
            double radiusY = Convert.ToDouble(Height) / 2;
            drawingContext.DrawEllipse(Brushes.Transparent, pen, new System.Windows.Point(radiusX, radiusY), radiusX, radiusY);
            double margin = 2;
            drawingContext.DrawEllipse(brush, null, new System.Windows.Point(radiusX, radiusY), radiusX - margin, radiusY - margin);

            Typeface tf = new Typeface(new FontFamily("Arial"), FontStyles.Normal, FontWeights.ExtraBlack, FontStretches.Normal);
            FormattedText ft = new FormattedText("?", System.Globalization.CultureInfo.InvariantCulture, FlowDirection.LeftToRight, tf, 12, Brushes.White);
            ft.TextAlignment = TextAlignment.Center;

            // With centre alignment the text's x origin is its horizontal middle, so drawing at
            // radiusX centres the glyph; the y origin is its top, so half of Height minus the text
            // height centres it vertically.
            radiusY = (Height - ft.Height) / 2;
            drawingContext.DrawText(ft, new System.Windows.Point(radiusX, radiusY));
        }

        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseEnter(e);

            _isHover = true;
            InvalidateVisual();

        }

        /// <summary>
        /// Clears pressed as well as hover, so after dragging off and back the pressed colour
        /// returns only with a new press.
        /// </summary>
        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            _isHover = false;
            _isPressed = false;
            InvalidateVisual();
        }

        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            _isPressed = true;
            InvalidateVisual();

        }

        /// <summary>
        /// Help opens on every left release over the control, after the pressed look is reset.
        /// </summary>
        protected override void OnMouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);

            _isPressed = false;
            InvalidateVisual();

            ShowHelpTopic();
        }

        private void ShowHelpTopic()
        {
            // The path is passed through the HelpProvider and read back; a null or empty result
            // skips opening help.
            _helpProv.HelpNamespace = HelpDocPath;
            string helpFile = _helpProv.HelpNamespace;

            if (helpFile != null && helpFile.Length > 0)
            {
                string symbology = Symbology.ToString();
                string helpTopic;

                // Composite GS1-128, EAN-128 and UPC-A variants share one page; other names ending
                // in CCA or CCB lose those three letters and gain -CCA-CCB, so a value named X_CCB
                // would open X_-CCA-CCB; any other name is used unchanged.
                if (Symbology == Symbology.GS1128_CCA || Symbology == Symbology.GS1128_CCB
                    || Symbology == Symbology.EAN128_CCA || Symbology == Symbology.EAN128_CCB
                    || Symbology == Symbology.UPCA_CCA || Symbology == Symbology.UPCA_CCB)
                {
                    helpTopic = "GS1-128-CCA-CCB-CCC";
                }
                else if (symbology.EndsWith("CCA") || symbology.EndsWith("CCB"))
                {
                    helpTopic = symbology.Substring(0, symbology.Length - 3) + "-CCA-CCB";
                }
                else
                {
                    helpTopic = symbology;
                }

                System.Windows.Forms.Help.ShowHelp(null, helpFile, System.Windows.Forms.HelpNavigator.Topic, "/barcodes/" + helpTopic + ".htm");
            }
        }
    }
}
