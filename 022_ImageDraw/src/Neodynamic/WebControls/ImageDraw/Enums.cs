namespace Neodynamic.WebControls.ImageDraw {
    using System;

    public enum BitmapMaskLocation {
        Center = 0,
        Custom = 1,
    }

    public enum CachingMethod {
        /// <summary>
        /// None is -1, so it sits outside the 0-based values that select a store.
        /// </summary>
        None = -1,
        Memory = 0,
        Disk = 1,
        SQLServerDb = 2,
    }

    public enum CalloutType {
        Rectangle = 0,
        Oval = 1,
    }

    public enum CircleTextLayout {
        Rotate = 0,
        Vertical = 1,
        Perpendicular = 2,
    }

    public enum ColorDepth {
        Format16bpp = 0,
        Format24bpp = 1,
        Format32bpp = 2,
        Format32bppAlpha = 3,
    }

    /// <summary>
    /// All is 0, so it cannot be tested with a bitwise AND. Callers must compare it with ==
    /// separately from the single corner bits.
    /// </summary>
    [Flags]
    public enum Corners {
        All = 0,
        TopLeft = 1,
        TopRight = 2,
        BottomLeft = 4,
        BottomRight = 8,
    }

    public enum DitherMethod {
        Threshold = 0,
        PatternDiffusion = 1,
        FloydSteinberg = 2,
    }
}
