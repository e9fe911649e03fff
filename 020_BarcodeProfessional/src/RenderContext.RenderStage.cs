internal sealed partial class RenderContext
{
    /// <summary>What a glyph outline entry draws (BarcodePainter): a straight line or a quarter arc.</summary>
    internal enum RenderStage
    {
        Line,
        Arc
    }
}
