/*
 * Builds a tooltip whose look comes entirely from a template made in code: a rounded Border
 * holding a MarkupTextBlock that shows the tooltip's Content. The constructor fills the two
 * element factories and links them to the tooltip with TemplatedParent bindings, then installs the
 * template. Because of those bindings, later changes to Background, BorderBrush, Foreground or the
 * highlight brush property reach the border and the text. The setter methods only assign those
 * properties, so they can be called at any time after construction.
 */
#pragma warning disable CS0618
#pragma warning disable CS0612

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;

/// <summary>
/// ToolTip showing markup text inside a rounded border
/// </summary>
internal sealed class BrushToolTip : ToolTip
{
    /// <summary>
    /// The template and factories are per instance, so each tooltip owns its own visual tree
    /// recipe. The constructor configures the factories before assigning the template, because WPF
    /// seals a template and its factories once it is used.
    /// </summary>
    readonly ControlTemplate _TT_Template = new ControlTemplate(typeof(ToolTip));
    readonly FrameworkElementFactory _border = new FrameworkElementFactory(typeof(Border));
    readonly FrameworkElementFactory _txbMSG = new FrameworkElementFactory(typeof(MarkupTextBlock));

    /// <summary>
    /// These are only starting values, copied into Background and BorderBrush at the end of the
    /// constructor. Later changes go through the setters, not these fields.
    /// </summary>
    private Brush _ttBackground = Brushes.WhiteSmoke;
    private Brush _ttBorderBrush = Brushes.Gray;

    /// <summary>
    /// Feeds the text block's accent brush and defaults to OrangeRed until SetHighlightBrush or
    /// ApplyHighlightBrush changes it.
    /// </summary>
    public static readonly DependencyProperty HighlightBrushProperty = DependencyProperty.Register(
        nameof(Foreground), typeof(Brush), typeof(BrushToolTip), new PropertyMetadata(Brushes.OrangeRed));

    /// <summary>
    /// Constructor
    /// </summary>
    public BrushToolTip(double maxWidth = 0)
    {
        // Radius 5 on every corner except bottom-left, which stays square.
        this._border.SetValue(Border.CornerRadiusProperty,
                             new CornerRadius(5, 5, 5, 0));
        this._border.SetValue(Border.BorderThicknessProperty,
                             new Thickness(1));
        this._border.SetValue(Border.PaddingProperty,
                             new Thickness(5, 5, 5, 5));
        this._border.SetValue(UIElement.SnapsToDevicePixelsProperty,
                             true);

        this._border.SetBinding(Border.BackgroundProperty,
                               new Binding
                               {
                                   RelativeSource = RelativeSource.TemplatedParent,
                                   Path = new PropertyPath(nameof(this.Background))
                               });

        this._border.SetBinding(Border.BorderBrushProperty,
                               new Binding
                               {
                                   RelativeSource = RelativeSource.TemplatedParent,
                                   Path = new PropertyPath(nameof(this.BorderBrush))
                               });

        // Wrapping and the width cap are set only for a positive maxWidth; the default 0, or a
        // negative value, leaves the text width unbounded.
        if (maxWidth > 0)
        {
            this._txbMSG.SetValue(System.Windows.Controls.TextBlock.TextWrappingProperty,
                             TextWrapping.Wrap);

            this._txbMSG.SetValue(System.Windows.Controls.TextBlock.MaxWidthProperty,
                             maxWidth);
        }

        // Content goes to MarkupTextProperty rather than through a ContentPresenter.
        this._txbMSG.SetBinding(MarkupTextBlock.MarkupTextProperty,
                               new Binding
                               {
                                   RelativeSource = RelativeSource.TemplatedParent,
                                   Path = new PropertyPath(nameof(this.Content))
                               });

        this._txbMSG.SetBinding(System.Windows.Controls.TextBlock.ForegroundProperty,
                               new Binding
                               {
                                   RelativeSource = RelativeSource.TemplatedParent,
                                   Path = new PropertyPath(nameof(this.Foreground))
                               });

        // The accent brush is bound to HighlightBrushProperty, apart from the text colour.
        this._txbMSG.SetBinding(MarkupTextBlock.AccentBrushProperty,
                               new Binding
                               {
                                   RelativeSource = RelativeSource.TemplatedParent,
                                   Path = new PropertyPath(HighlightBrushProperty)
                               });

        this._border.AppendChild(this._txbMSG);

        _TT_Template.VisualTree = this._border;
        this.Template = this._TT_Template;

        // Keeps the theme's ToolTip style from being applied, so its setters cannot replace the
        // brushes assigned here.
        this.OverridesDefaultStyle = true;
        // The popup opens above its placement target.
        this.Placement = PlacementMode.Top;
        this.Foreground = Brushes.Black;
        this.Background = _ttBackground;
        this.BorderBrush = _ttBorderBrush;

    }


    public Brush GetHighlightBrush()
    {
        return (Brush)this.GetValue(HighlightBrushProperty);
    }

    public void SetHighlightBrush(Brush value)
    {
        this.SetValue(HighlightBrushProperty, value);
    }


    public void SetAllBrushes(Brush bg, Brush borderBrush, Brush fg)
    {
        this.Foreground = fg;
        this.Background = bg;
        this.BorderBrush = borderBrush;
    }

    public void SetBackground(Brush bg)
    {
        this.Background = bg;
    }

    public void SetBorderBrush(Brush border)
    {
        this.BorderBrush = border;
    }

    public void SetForeground(Brush fg)
    {
        this.Foreground = fg;
    }

    public void ApplyHighlightBrush(Brush content)
    {
        this.SetHighlightBrush(content);
    }

}
