/*
 * Holds per-item state as plain fields behind get/set pairs: the Item, a title, a Visibility, a
 * checked flag and an optional duplex side. No setter validates its value or raises a change
 * notification, so a reader sees exactly what was last stored.
 */
using System;
using Neodynamic.SDK.Printing;
using System.Windows;


sealed class PrintItemState
    {
    Item item;
    string idLabel;
    Visibility visibility;
    bool allowDragInDuplex;
    /// <summary>
    /// Null until SetDuplexSide stores a side. Visibility defaults to Visible and the checked flag
    /// to false.
    /// </summary>
    Nullable<Neodynamic.Windows.ThermalLabelEditor.DuplexSide> sideInTheLabel;

    public Item GetPrintItem()
    {
        return item;
    }

    public void SetPrintItem(Item value)
    {
        item = value;
    }

    public string GetTitle()
    {
        return idLabel;
    }

    public void SetTitle(string value)
    {
        idLabel = value;
    }

    public Visibility GetVisibility()
    {
        return visibility;
    }

    public void SetVisibility(Visibility value)
    {
        visibility = value;
    }

    public bool GetIsChecked()
    {
        return allowDragInDuplex;
    }

    public void SetIsChecked(bool value)
    {
        allowDragInDuplex = value;
    }

    public Nullable<Neodynamic.Windows.ThermalLabelEditor.DuplexSide> GetDuplexSide()
    {
        return sideInTheLabel;
    }

    public void SetDuplexSide(Nullable<Neodynamic.Windows.ThermalLabelEditor.DuplexSide> value)
    {
        sideInTheLabel = value;
    }
}
