#pragma warning disable 1591 // Disable missing XML comment warnings in code

/// <summary>
/// Kind of a design-surface element, as returned by LabelElement.GetElementKind(). The selection
/// tracker (LabelCanvas.AddElement) draws one adorner per kind: Text is the full frame with
/// rotate and resize handles and position captions, Line the end-point indicator, Box the frame
/// without rotate handle, Table the table frame, Oval the bare frame. The element classes name
/// their own kind; each of those names stands for the adorner that fits what its item can do.
/// </summary>
internal enum ElementKind
{
    Text,
    Line,
    Box,
    Table,
    Oval,

    // Items with size and rotation angle get the full frame.
    Barcode = Text,
    Rectangle = Text,
    Ellipse = Text,
    Image = Text,
    RepeaterField = Text,
    TableShape = Table,
    // Items with no size of their own on the label (literal, RFID tag) get the bare frame.
    RFIDTag = Oval,
    Shape = Oval
}

#pragma warning restore 1591 // Restore missing XML comment warnings in code
