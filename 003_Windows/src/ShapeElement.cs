/*
 * A rotation dial variant that hides its rotate handle as soon as it is constructed.
 */
#pragma warning disable 1591 // Disable missing XML comment warnings in code

internal sealed class ShapeElement : RotationDial
{
    public ShapeElement()
    {
        SetRotateHandleVisible(false);
    }
}

#pragma warning restore 1591 // Restore missing XML comment warnings in code
