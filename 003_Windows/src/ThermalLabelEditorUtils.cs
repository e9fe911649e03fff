/*
 * Provides a WPF canvas that stacks a backdrop rectangle, a tiled grid layer, an overlay, a
 * surface holding label elements and two dashed pointer lines, and keeps their sizes, stroke
 * widths and grid pattern in step with the zoom factor, grid settings and unit. Each grid setter
 * stores its value and redraws only while the grid is visible, so turning visibility on later
 * redraws with the latest settings. A helper focuses an element after a delay using a pool thread.
 * The remaining classes hold strings fetched by numeric id and run a license check. That check
 * takes an owner and key from one of several sources and passes them, with three static byte
 * arrays, to a signature check whose outcome is returned as a bool.
 */
using Neodynamic.SDK.Printing;
using Neodynamic.Windows.ThermalLabelEditor;
using System;
using System.ComponentModel;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Color = System.Windows.Media.Color;
using System.Windows.Shapes;

internal sealed class LabelGridCanvas : Canvas
{
    /// <summary>
    /// The overlay sits above the grid but below the label elements, because the constructor adds
    /// it after the grid border and before the drawing canvas.
    /// </summary>
    private ColoredBorder _overlay = new ColoredBorder();
    private Canvas _worksheetDrawingCanvas = new Canvas();
    private Rectangle _worksheetBorder = new Rectangle();
    private Canvas _worksheetGridCanvas = new Canvas();

    private double _currentGridSize;
    private Color _currentGridColor = Colors.LightGray;
    /// <summary>
    /// Its background is the tiled grid VisualBrush. It is shown only while the grid is visible and
    /// the spacing is positive.
    /// </summary>
    private Border border = new Border();
    /// <summary>
    /// Stroke widths are divided by this zoom factor, so zoom 2 gives a 0.5 stroke. UpdateBorder
    /// and SetPointersStyle treat a negative value as 1.
    /// </summary>
    private double _currentDrawingScale2 = 1;
    private bool _isBorderVisible = false;
    /// <summary>
    /// This one rectangle serves both grid styles: a tiny square inside the one-cell dotgrid for
    /// dots, or a full cell-sized outline otherwise.
    /// </summary>
    private Rectangle dot = new Rectangle();
    private Canvas dotgrid = new Canvas();

    private GridType _currentGridType;
    private Line lineV = new Line();
    private Line lineH = new Line();

    private Color _pointerColor = Colors.Magenta;

    private UnitType _unitType = UnitType.Cm;

    public LabelGridCanvas()
    {
        // The add order sets the z-order: backdrop at the bottom, then grid canvas, grid border,
        // overlay and label surface, with the pointer lines on top.
        this.Children.Add(_worksheetBorder);
        this.Children.Add(_worksheetGridCanvas);

        this.Children.Add(border);

        this.Children.Add(_overlay);

        this.Children.Add(_worksheetDrawingCanvas);

        this.Children.Add(lineV);
        this.Children.Add(lineH);

        this.SizeChanged += new SizeChangedEventHandler(LabelGridCanvas_SizeChanged);
    }

    /// <summary>
    /// Copies the canvas's Width and Height (not ActualWidth) to the backdrop, grid border and grid
    /// canvas. It then rebuilds the grid so its clip matches the new size and reapplies the pointer
    /// stroke for the current zoom.
    /// </summary>
    private void LabelGridCanvas_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        _worksheetBorder.Width = base.Width;
        _worksheetBorder.Height = base.Height;

        border.Width = _worksheetBorder.Width;
        border.Height = _worksheetBorder.Height;

        _worksheetGridCanvas.Width = _worksheetBorder.Width;
        _worksheetGridCanvas.Height = _worksheetBorder.Height;

        if (this._isBorderVisible)
            UpdateBorder();

        SetPointersStyle();
    }

    public ColoredBorder GetOverlay()
    {
        return _overlay;
    }

    public UIElementCollection GetChildren()
    {
        // Label elements live in the inner drawing canvas, not in this canvas. SetZoom casts every
        // item here to LabelElement, so any other element type would make that loop throw.
        return _worksheetDrawingCanvas.Children;
    }

    //call this method to perform garbage collection
    //this helps in better resource utilization when creating/loading 
    //large labels with many ThermalLabelObjects
    public void ClearChildren()
    {
        _worksheetDrawingCanvas.Children.Clear();
        FlushLayoutAndMemory();
    }

    /// <summary>
    /// UpdateLayout runs first so the cleared children are detached. The empty Invoke at
    /// ContextIdle waits until queued dispatcher work at higher priority has run before the
    /// collections start.
    /// </summary>
    internal void FlushLayoutAndMemory()
    {
        _worksheetDrawingCanvas.UpdateLayout();

        //ask GC politely to do garbage collection...
        this.Dispatcher.Invoke(() => { { } }, System.Windows.Threading.DispatcherPriority.ContextIdle);
        System.GC.Collect();
        System.GC.WaitForPendingFinalizers();

        //after asking the GC politely, it's time to demand garbage collection...
        System.GC.Collect();
        System.GC.WaitForFullGCComplete();
    }

    public Rectangle GetBackdrop()
    {
        return _worksheetBorder;
    }

    public Canvas GetSurfaceCanvas()
    {
        return _worksheetGridCanvas;
    }

    /// <summary>
    /// Converts the spacing from the current unit to pixels and tiles a VisualBrush over cells of
    /// that size. Example: at zoom 2 the stroke is 0.5, and in dot style each cell shows a
    /// 0.5-pixel square at its top-left corner.
    /// </summary>
    private void UpdateBorder()
    {
        double dimension;
        double borderThickness = this._currentDrawingScale2 < 0 ? 1 : this._currentDrawingScale2;

        if (_currentGridSize > 0)
        {
            dimension = UnitUtils.ToPixels(GetUnit(), _currentGridSize);

            SolidColorBrush gridColorBrush = new SolidColorBrush(_currentGridColor);
            gridColorBrush.Freeze();

            Visual dotview;

            if (_currentGridType == GridType.Dots)
            {
                dotgrid.Background = System.Windows.Media.Brushes.Transparent;
                // The dot canvas is exactly one cell and transparent, so each tile shows only the
                // dot at its origin.
                dotgrid.Height = dotgrid.Width = dimension;

                dot.Width = dot.Height = 1 / borderThickness;
                dot.Stroke = gridColorBrush;
                dot.StrokeThickness = 1 / borderThickness;
                // The dot is added only once and is reused on every later redraw.
                if (dotgrid.Children.Count == 0)
                    dotgrid.Children.Add(dot);

                dotview = dotgrid;
            }
            else
            {
                // In line style the rectangle spans a whole cell, so the tiled outlines join into
                // grid lines.
                dot.Width = dot.Height = dimension;
                dot.Stroke = gridColorBrush;
                dot.StrokeThickness = 1 / borderThickness;

                dotview = dot;
            }

            VisualBrush gridVisualBrush = new VisualBrush(dotview);
            gridVisualBrush.TileMode = TileMode.Tile;
            gridVisualBrush.Viewport = new Rect(0.0, 0.0, dimension, dimension);
            gridVisualBrush.ViewportUnits = BrushMappingMode.Absolute;
            border.Background = gridVisualBrush;
            border.CornerRadius = new CornerRadius(0.0);

            // The clip copies the backdrop's size and corner radii so the grid does not extend
            // past rounded corners. When the size is zero the clip is removed.
            if (this._worksheetBorder.Width > 0 && this._worksheetBorder.Height > 0)
            {
                RectangleGeometry rg = new RectangleGeometry(new Rect(0, 0, this._worksheetBorder.Width, this._worksheetBorder.Height), this._worksheetBorder.RadiusX, this._worksheetBorder.RadiusY);
                rg.Freeze();
                border.Clip = rg;
            }
            else
                border.Clip = null;

            if (this._isBorderVisible)
            {
                border.Visibility = Visibility.Visible;
            }
            else
            {
                border.Visibility = Visibility.Collapsed;
            }
        }
        else
        {
            // A spacing of zero or less hides the grid even when the visible flag is set.
            border.Visibility = Visibility.Collapsed;
        }
    }

    public void RefreshGrid()
    {
        if (this._isBorderVisible)
            UpdateBorder();
    }

    internal double GetZoom()
    {
        return _currentDrawingScale2;
    }

    /// <summary>
    /// Acts only when the scale actually changes. It refreshes the grid and pointer strokes, then
    /// pushes the new scale to every element on the label surface.
    /// </summary>
    internal void SetZoom(double newScale)
    {
        //adjust the drawing scale for the grid and border too
        if (_currentDrawingScale2 != newScale)
        {
            _currentDrawingScale2 = newScale;

            if (this._isBorderVisible)
                UpdateBorder();

            SetPointersStyle();

            //adjust the drawing scale for all Label Obbjects in the worksheet...
            foreach (LabelElement lo in this.GetChildren())
            {
                lo.SetScaleFactor(newScale);
            }
        }
    }

    public double GetGridSpacing()
    {
        return this._currentGridSize;
    }

    public void SetGridSpacing(double newGridSize)
    {
        if (this._currentGridSize != newGridSize)
        {
            this._currentGridSize = newGridSize;

            if (this._isBorderVisible)
                UpdateBorder();
        }
    }


    public bool IsGridVisible()
    {
        return this._isBorderVisible;
    }

    /// <summary>
    /// Showing the grid also runs UpdateBorder, which collapses the grid again if the spacing is
    /// not positive.
    /// </summary>
    public void SetGridVisible(bool value)
    {
        if (this._isBorderVisible != value)
        {
            this._isBorderVisible = value;
            if (value)
            {
                border.Visibility = Visibility.Visible;
                UpdateBorder();
            }
            else
                border.Visibility = Visibility.Collapsed;
        }
    }

    public Color GetGridColor()
    {
        return this._currentGridColor;
    }

    public void SetGridColor(Color newGridColor)
    {
        if (this._currentGridColor != newGridColor)
        {
            this._currentGridColor = newGridColor;
            if (this._isBorderVisible)
                UpdateBorder();
        }
    }

    public GridType GetGridStyle()
    {
        return this._currentGridType;
    }

    public void SetGridStyle(GridType newGridType)
    {
        if (this._currentGridType != newGridType)
        {
            this._currentGridType = newGridType;

            if (this._isBorderVisible)
                UpdateBorder();
        }
    }

    public Line GetHorizontalLine()
    {
        return lineH;
    }

    public Line GetVerticalLine()
    {
        return lineV;
    }

    public Color GetLineColor()
    {
        return _pointerColor;
    }

    public void SetLineColor(Color value)
    {
        if (_pointerColor != value)
        {
            this._pointerColor = value;
            this.SetPointersStyle();
        }
    }

    /// <summary>
    /// The line spans the backdrop's ActualWidth at y = bound. Before the first layout pass
    /// ActualWidth is 0, so the line has no length.
    /// </summary>
    public void SetHorizontalLinePosition(double bound)
    {
        lineH.X1 = 0;
        lineH.X2 = _worksheetBorder.ActualWidth;
        lineH.Y1 = lineH.Y2 = bound;
    }

    public void SetVerticalLinePosition(double bound)
    {
        lineV.Y1 = 0;
        lineV.Y2 = _worksheetBorder.ActualHeight;
        lineV.X1 = lineV.X2 = bound;
    }

    /// <summary>
    /// Dash entries are multiples of the stroke thickness, so the 2-on, 2-off pattern scales
    /// together with the zoom-adjusted stroke.
    /// </summary>
    private void SetPointersStyle()
    {
        double borderThickness = this._currentDrawingScale2 < 0 ? 1 : this._currentDrawingScale2;

        SolidColorBrush pointerBrush = new SolidColorBrush(_pointerColor);
        pointerBrush.Freeze();

        //pointer lineH
        this.lineH.StrokeThickness = 1 / borderThickness;
        this.lineH.Stroke = pointerBrush;
        this.lineH.StrokeDashArray.Clear();
        this.lineH.StrokeDashArray.Add(2);
        this.lineH.StrokeDashArray.Add(2);

        //pointer lineV
        this.lineV.StrokeThickness = 1 / borderThickness;
        this.lineV.Stroke = pointerBrush;
        this.lineV.StrokeDashArray.Clear();
        this.lineV.StrokeDashArray.Add(2);
        this.lineV.StrokeDashArray.Add(2);
    }

    internal UnitType GetUnit()
    {
        return _unitType;
    }

    /// <summary>
    /// Changing the unit does not redraw the grid. RefreshGrid applies the new unit to the spacing.
    /// </summary>
    internal void SetUnit(UnitType unitType)
    {
        if (_unitType != unitType)
        {
            _unitType = unitType;
        }
    }

}/*class LabelGridCanvas*/



/// <summary>
/// Returns at once. A pool thread sleeps for the given milliseconds, then marshals Focus onto the
/// element's dispatcher and blocks until that call completes.
/// </summary>
internal static class UIElementExtensions
{
    // Force focus and wait
    public static void FocusAfterDelay(this UIElement item, int delay)
    {
        ThreadPool.QueueUserWorkItem(o =>
        {
            Thread.Sleep(delay);

            item.Dispatcher.Invoke(() => { item.Focus(); });
        });
    }
}


/// <summary>
/// Each string is fetched by id once, when the class is first used. Both prefix checks return false
/// for null or empty input and otherwise use the culture-sensitive StartsWith overload against a
/// fetched string.
/// </summary>
internal sealed class PrefixChecks
{
    internal static readonly string EncodedSettingOne = EmbeddedStringLoader.GetString(381636750);
    internal static readonly string EncodedSettingTwo = EmbeddedStringLoader.GetString(381636796);
    internal static readonly string EncodedSettingThree = EmbeddedStringLoader.GetString(381636825);
    internal static readonly string EncodedSettingFour = EmbeddedStringLoader.GetString(381636802);
    internal static readonly string EncodedSettingFive = EmbeddedStringLoader.GetString(381636846);
    internal static readonly string EncodedSettingSix = EmbeddedStringLoader.GetString(381636885);
    internal static readonly string EncodedSettingSeven = EmbeddedStringLoader.GetString(381636918);
    internal static readonly string EncodedSettingEight = EmbeddedStringLoader.GetString(381636956);
    internal static readonly string EncodedSettingNine = EmbeddedStringLoader.GetString(381636990);
    internal static readonly string EncodedSettingTen = EmbeddedStringLoader.GetString(381636966);
    internal static readonly string EncodedSettingEleven = EmbeddedStringLoader.GetString(381637002);
    internal static readonly string EncodedSettingTwelve = EmbeddedStringLoader.GetString(381637043);
    internal static readonly string EncodedSettingThirteen = EmbeddedStringLoader.GetString(381637030);
    internal static readonly string EncodedSettingFourteen = EmbeddedStringLoader.GetString(381637071);

    internal static bool HasExpectedPrefix(string currentLanguage)
    {
        if (string.IsNullOrEmpty(currentLanguage))
            return false;
        return currentLanguage.StartsWith(EmbeddedStringLoader.GetString(381637104));
    }

    internal static bool HasAlternatePrefix(string currentLanguage)
    {
        if (string.IsNullOrEmpty(currentLanguage))
            return false;
        return currentLanguage.StartsWith(EmbeddedStringLoader.GetString(381637092));
    }
}//class PrefixChecks


/// <summary>
/// EncodedConfigFour joins a fetched string with EncodedConfigThree. This relies on static
/// initializers running in textual order, which places EncodedConfigThree first.
/// </summary>
internal sealed class ConfigKeys
{
    internal static string LicenseNameSettingKey = EmbeddedStringLoader.GetString(381638324);
    internal static string LicenseValueSettingKey = EmbeddedStringLoader.GetString(381638348);
    internal static string EncodedConfigOne = EmbeddedStringLoader.GetString(381638374);
    internal static string EncodedConfigTwo = EmbeddedStringLoader.GetString(381638454);
    internal static string EncodedConfigThree = EmbeddedStringLoader.GetString(381638480);
    internal static string EncodedConfigFour = string.Concat(EmbeddedStringLoader.GetString(381638532), EncodedConfigThree);
    internal static readonly string MarkerText = EmbeddedStringLoader.GetString(381638568);
}//class ConfigKeys

internal sealed class LicenseChecker
{
    private static long LicenseTestDate = 0;
    internal static byte[] ValidationKeyOne;
    internal static byte[] ValidationKeyTwo;
    internal static byte[] ValidationKeyThree;

    /// <summary>
    /// Subtracts the argument from LicenseTestDate and divides by 864000000000, truncating toward
    /// zero before the cast to int. For example, a difference of 1,728,000,000,000 gives 2.
    /// </summary>
    internal static int DaysSince(long days)
    {
        long diff = LicenseChecker.LicenseTestDate - days;
        int diffDays = (int)(diff / 864000000000);
        return diffDays;
    }

    /// <summary>
    /// Joins every digit from pos to the end, skipping other characters, and parses the result;
    /// "ab12-3" read from 0 gives 123. It returns 0 when no digits are found or pos is past the
    /// end, and Int64.Parse throws once the digits exceed the long range.
    /// </summary>
    private static long GetDigitsFromString(string buffer, int pos)
    {
        long number = 0;
        StringBuilder lic = new StringBuilder();
        byte c = 0;
        for (int i = pos; i < buffer.Length; i++)
        {
            c = (byte)buffer[i];
            if (c >= '0' && c <= '9')
            {
                lic.Append(buffer[i]);
            }
        }
        if (lic.Length > 0)
            return Int64.Parse(lic.ToString());
        return number;
    }

    /// <summary>
    /// Returns true when either input is null or blank after trimming, or when anything inside
    /// throws. Otherwise the result is the negation of VerifySignature over the UTF-16 bytes of the
    /// owner text and the Base32-decoded key. When that result is false and the marker text appears
    /// after position 0, the digits starting 8 characters past the marker go to DaysSince. A count
    /// above 30, or a parsing exception, then turns the result to true.
    /// </summary>
    internal static bool IsLicenseValid(string gdiKey, string lpgdiKey, byte[] minid, byte[] maxid, byte[] minidaxl)
    {
        string content = gdiKey, key = lpgdiKey;
        if (content != null && key != null)
        {
            content = content.Trim();
            key = key.Trim();
            if (content.Length == 0 || key.Length == 0) return true;
            try
            {
                SignatureVerifier verifier = new SignatureVerifier(minid, maxid, minidaxl);
                bool valid = !verifier.VerifySignature(Encoding.Unicode.GetBytes(content), Base32Decoder.Decode(key));
                if (!valid)
                {
                    int index = content.IndexOf(ConfigKeys.MarkerText);
                    if (index > 0)
                    {
                        try
                        {
                            int days = LicenseChecker.DaysSince(LicenseChecker.GetDigitsFromString(content, index + 8));
                            if (days > 30)
                            {
                                valid = true;
                            }
                        }
                        catch
                        {
                            valid = true;
                        }
                    }
                }
                return valid;
            }
            catch
            {
                return true;
            }
        }
        return true;
    }

    /// <summary>
    /// In design mode it returns false without reading anything. Otherwise it reads the owner and
    /// key from the WPF editor's static fields, then the Forms editor's, then app settings. It
    /// moves to the next source only when the owner is empty, and the key always comes from the
    /// same source as the owner.
    /// </summary>
    internal static bool CheckLicense()
    {
        if (!DesignerProperties.GetIsInDesignMode(new System.Windows.DependencyObject()))
        {
            string licUser = Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor.LabelFileFilter;
            string licKey = Neodynamic.Windows.WPF.ThermalLabelEditor.ThermalLabelEditor.LabelFileExtension;

            if (String.IsNullOrEmpty(licUser))
            {
                licUser = Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor.LicenseOwnerValue;
                licKey = Neodynamic.Windows.Forms.ThermalLabelEditor.ThermalLabelEditor.LicenseKeyValue;
                if (String.IsNullOrEmpty(licUser))
                {
                    licUser = System.Configuration.ConfigurationManager.AppSettings[ConfigKeys.LicenseNameSettingKey];
                    licKey = System.Configuration.ConfigurationManager.AppSettings[ConfigKeys.LicenseValueSettingKey];
                }
            }
            byte[] minid = null;
            byte[] maxid = null;
            byte[] minidaxl = null;

            // The validation arrays are read as they stand at call time and passed through
            // unchanged.
            minid = ValidationKeyOne;
            maxid = ValidationKeyTwo;
            minidaxl = ValidationKeyThree;

            return IsLicenseValid(licUser, licKey, minid, maxid, minidaxl);
        }
        return false;

    }

}//class LicenseChecker
