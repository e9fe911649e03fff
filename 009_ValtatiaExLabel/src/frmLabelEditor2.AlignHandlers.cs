using System.Linq;
using Microsoft.VisualBasic.CompilerServices;

namespace Valtatia.ExLabel
{
    public partial class frmLabelEditor2 : System.Windows.Forms.Form
    {
        private void tsmiAlignRightEdges_Click(object sender, System.EventArgs e)
        {
            if (this.m_lcLabelContainer.ThermalLabel != null && this.m_LabelEditor.CurrentSelection != null && this.m_LabelEditor.CurrentSelection is Neodynamic.SDK.Printing.MultipleSelectionItem)
            {
                Neodynamic.SDK.Printing.MultipleSelectionItem msi = (Neodynamic.SDK.Printing.MultipleSelectionItem)this.m_LabelEditor.CurrentSelection;
                object itm;
                double maxX = default;
                var loopTo = msi.Items.Count - 1;
                for (int i = 0, loopTo1 = loopTo; i <= loopTo1; i++)
                {
                    if (i == 0)
                    {
                        itm = msi.Items[i];
                        System.Drawing.RectangleF itemBounds = this.GetItemBounds((Neodynamic.SDK.Printing.Item)itm);
                        float width = itemBounds.Width;
                        if (NewLateBinding.LateGet(itm, null, "RotationAngle", new object[0], null, null, null).ToString() == "90" | NewLateBinding.LateGet(itm, null, "RotationAngle", new object[0], null, null, null).ToString() == "270")
                        {
                            width = itemBounds.Height;
                        }

                        maxX = Conversions.ToDouble(Operators.AddObject(NewLateBinding.LateGet(itm, null, "X", new object[0], null, null, null), width));
                    }
                    else
                    {
                        object msItem = msi.Items[i];
                        System.Drawing.RectangleF itemBounds = this.GetItemBounds((Neodynamic.SDK.Printing.Item)msItem);
                        float width = itemBounds.Width;
                        if (NewLateBinding.LateGet(msItem, null, "RotationAngle", new object[0], null, null, null).ToString() == "90" | NewLateBinding.LateGet(msItem, null, "RotationAngle", new object[0], null, null, null).ToString() == "270")
                        {
                            width = itemBounds.Height;
                        }

                        NewLateBinding.LateSet(msItem, null, "X", new object[] { maxX - width }, null, null);
                    }
                }

                this.m_LabelEditor.CurrentSelection.UpdateFrom(this.m_LabelEditor.CurrentSelection);
                this.m_LabelEditor.UpdateSelectionItemsProperties();
            }
        }

        private void tsmiAlignTopEdges_Click(object sender, System.EventArgs e)
        {
            if (this.m_lcLabelContainer.ThermalLabel != null && this.m_LabelEditor.CurrentSelection != null && this.m_LabelEditor.CurrentSelection is Neodynamic.SDK.Printing.MultipleSelectionItem)
            {
                Neodynamic.SDK.Printing.MultipleSelectionItem msi = (Neodynamic.SDK.Printing.MultipleSelectionItem)this.m_LabelEditor.CurrentSelection;
                Neodynamic.SDK.Printing.Item baseItem = default;
                var loopTo = msi.Items.Count - 1;
                for (int i = 0, loopTo1 = loopTo; i <= loopTo1; i++)
                {
                    if (i == 0)
                        baseItem = msi.Items[i];
                    else
                    {
                        Neodynamic.SDK.Printing.Item msItem = msi.Items[i];
                        msItem.Y = baseItem.Y;
                    }
                }

                this.m_LabelEditor.CurrentSelection.UpdateFrom(this.m_LabelEditor.CurrentSelection);
                this.m_LabelEditor.UpdateSelectionItemsProperties();
            }
        }

        private void tsmiAlignBottomEdges_Click(object sender, System.EventArgs e)
        {
            if (this.m_lcLabelContainer.ThermalLabel != null && this.m_LabelEditor.CurrentSelection != null && this.m_LabelEditor.CurrentSelection is Neodynamic.SDK.Printing.MultipleSelectionItem)
            {
                Neodynamic.SDK.Printing.MultipleSelectionItem msi = (Neodynamic.SDK.Printing.MultipleSelectionItem)this.m_LabelEditor.CurrentSelection;
                object itm;
                double maxY = default;
                var loopTo = msi.Items.Count - 1;
                for (int i = 0, loopTo1 = loopTo; i <= loopTo1; i++)
                {
                    if (i == 0)
                    {
                        itm = msi.Items[i];
                        System.Drawing.RectangleF itemBounds = this.GetItemBounds((Neodynamic.SDK.Printing.Item)itm);
                        float height = itemBounds.Height;
                        if (NewLateBinding.LateGet(itm, null, "RotationAngle", new object[0], null, null, null).ToString() == "90" | NewLateBinding.LateGet(itm, null, "RotationAngle", new object[0], null, null, null).ToString() == "270")
                        {
                            height = itemBounds.Width;
                        }

                        maxY = Conversions.ToDouble(Operators.AddObject(NewLateBinding.LateGet(itm, null, "Y", new object[0], null, null, null), height));
                    }
                    else
                    {
                        var msItem = msi.Items[i];
                        System.Drawing.RectangleF itemBounds = this.GetItemBounds((Neodynamic.SDK.Printing.Item)msItem);
                        float height = itemBounds.Height;
                        if (NewLateBinding.LateGet(msItem, null, "RotationAngle", new object[0], null, null, null).ToString() == "90" | NewLateBinding.LateGet(msItem, null, "RotationAngle", new object[0], null, null, null).ToString() == "270")
                        {
                            height = itemBounds.Width;
                        }

                        NewLateBinding.LateSet(msItem, null, "Y", new object[] { maxY - height }, null, null);
                    }
                }

                this.m_LabelEditor.CurrentSelection.UpdateFrom(this.m_LabelEditor.CurrentSelection);
                this.m_LabelEditor.UpdateSelectionItemsProperties();
            }
        }

        private void tsmiAlignCentersVertically_Click(object sender, System.EventArgs e)
        {
            if (this.m_lcLabelContainer.ThermalLabel != null && this.m_LabelEditor.CurrentSelection != null)
            {
                if (this.m_LabelEditor.CurrentSelection is Neodynamic.SDK.Printing.MultipleSelectionItem)
                {
                    {
                        var withBlock = (Neodynamic.SDK.Printing.MultipleSelectionItem)this.m_LabelEditor.CurrentSelection;
                        double lbPosition = this.m_lcLabelContainer.ThermalLabel.Height / 2d;
                        System.Drawing.RectangleF itemBounds = this.GetItemBounds(withBlock.Items.ElementAt(0));
                        object med = withBlock.Items.ElementAt(0);
                        object minY = NewLateBinding.LateGet(med, null, "Y", new object[0], null, null, null), maxY = Operators.AddObject(NewLateBinding.LateGet(med, null, "Y", new object[0], null, null, null), itemBounds.Height);
                        if (NewLateBinding.LateGet(med, null, "RotationAngle", new object[0], null, null, null).ToString() == "90" | NewLateBinding.LateGet(med, null, "RotationAngle", new object[0], null, null, null).ToString() == "270")
                        {
                            maxY = Operators.AddObject(NewLateBinding.LateGet(med, null, "Y", new object[0], null, null, null), itemBounds.Width);
                        }

                        foreach (var itm in withBlock.Items)
                        {
                            itemBounds = this.GetItemBounds((Neodynamic.SDK.Printing.Item)itm);
                            float height = itemBounds.Height;
                            if (NewLateBinding.LateGet(itm, null, "RotationAngle", new object[0], null, null, null).ToString() == "90" | NewLateBinding.LateGet(itm, null, "RotationAngle", new object[0], null, null, null).ToString() == "270")
                            {
                                height = itemBounds.Width;
                            }

                            if (Operators.ConditionalCompareObjectLess(NewLateBinding.LateGet(itm, null, "Y", new object[0], null, null, null), minY, false))
                            {
                                minY = NewLateBinding.LateGet(itm, null, "Y", new object[0], null, null, null);
                            }

                            if (Operators.ConditionalCompareObjectGreater(Operators.AddObject(NewLateBinding.LateGet(itm, null, "Y", new object[0], null, null, null), height), maxY, false))
                            {
                                maxY = Operators.AddObject(NewLateBinding.LateGet(itm, null, "Y", new object[0], null, null, null), height);
                            }
                        }

                        var posCenter = Conversions.ToDouble(Operators.DivideObject(Operators.AddObject(maxY, minY), 2));
                        var tranlateBy = lbPosition - posCenter;
                        foreach (var itm in withBlock.Items)
                        {
                            itm.Y += tranlateBy;
                        }
                    }
                }
                else
                {
                    {
                        object itm = this.m_LabelEditor.CurrentSelection;
                        double lbPosition = this.m_lcLabelContainer.ThermalLabel.Height / 2d;
                        System.Drawing.RectangleF itemBounds = this.GetItemBounds((Neodynamic.SDK.Printing.Item)itm);
                        double height = itemBounds.Height;
                        if (NewLateBinding.LateGet(itm, null, "RotationAngle", new object[0], null, null, null).ToString() == "90" | NewLateBinding.LateGet(itm, null, "RotationAngle", new object[0], null, null, null).ToString() == "270")
                        {
                            height = itemBounds.Width;
                        }

                        double posCenter = Conversions.ToDouble(Operators.DivideObject(Operators.AddObject(NewLateBinding.LateGet(itm, null, "Y", new object[0], null, null, null), Operators.AddObject(NewLateBinding.LateGet(itm, null, "Y", new object[0], null, null, null), height)), 2));
                        var tranlateBy = lbPosition - posCenter;
                        object obj = itm;
                        NewLateBinding.LateSet(obj, null, "Y", new object[] { Operators.AddObject(NewLateBinding.LateGet(obj, null, "Y", new object[0], null, null, null), tranlateBy) }, null, null);
                    }
                }

                this.m_LabelEditor.CurrentSelection.UpdateFrom(this.m_LabelEditor.CurrentSelection);
                this.m_LabelEditor.UpdateSelectionItemsProperties();
            }
        }

        private void tsmiAlignCentersHorizontally_Click(object sender, System.EventArgs e)
        {
            if (this.m_lcLabelContainer.ThermalLabel != null && this.m_LabelEditor.CurrentSelection != null)
            {
                if (this.m_LabelEditor.CurrentSelection is Neodynamic.SDK.Printing.MultipleSelectionItem)
                {
                    {
                        var withBlock = (Neodynamic.SDK.Printing.MultipleSelectionItem)this.m_LabelEditor.CurrentSelection;
                        double lbPosition = this.m_lcLabelContainer.ThermalLabel.Width / 2d;
                        object med = withBlock.Items.ElementAt(0);
                        System.Drawing.RectangleF itemBounds = this.GetItemBounds(withBlock.Items.ElementAt(0));
                        object minX = NewLateBinding.LateGet(med, null, "X", new object[0], null, null, null), maxX = Operators.AddObject(NewLateBinding.LateGet(med, null, "X", new object[0], null, null, null), itemBounds.Width);
                        if (NewLateBinding.LateGet(med, null, "RotationAngle", new object[0], null, null, null).ToString() == "90" | NewLateBinding.LateGet(med, null, "RotationAngle", new object[0], null, null, null).ToString() == "270")
                        {
                            maxX = Operators.AddObject(NewLateBinding.LateGet(med, null, "X", new object[0], null, null, null), itemBounds.Height);
                        }

                        foreach (var itm in withBlock.Items)
                        {
                            itemBounds = this.GetItemBounds((Neodynamic.SDK.Printing.Item)itm);
                            float width = itemBounds.Width;
                            if (NewLateBinding.LateGet(itm, null, "RotationAngle", new object[0], null, null, null).ToString() == "90" | NewLateBinding.LateGet(itm, null, "RotationAngle", new object[0], null, null, null).ToString() == "270")
                            {
                                width = itemBounds.Height;
                            }

                            if (Operators.ConditionalCompareObjectLess(NewLateBinding.LateGet(itm, null, "X", new object[0], null, null, null), minX, false))
                            {
                                minX = NewLateBinding.LateGet(itm, null, "X", new object[0], null, null, null);
                            }

                            if (Operators.ConditionalCompareObjectGreater(Operators.AddObject(NewLateBinding.LateGet(itm, null, "X", new object[0], null, null, null), width), maxX, false))
                            {
                                maxX = Operators.AddObject(NewLateBinding.LateGet(itm, null, "X", new object[0], null, null, null), width);
                            }
                        }

                        var posCenter = Conversions.ToDouble(Operators.DivideObject(Operators.AddObject(maxX, minX), 2));
                        var tranlateBy = lbPosition - posCenter;
                        foreach (var itm in withBlock.Items)
                        {
                            itm.X += tranlateBy;
                        }
                    }
                }
                else
                {
                    {
                        object itm = this.m_LabelEditor.CurrentSelection;
                        double lbPosition = this.m_lcLabelContainer.ThermalLabel.Width / 2d;
                        System.Drawing.RectangleF itemBounds = this.GetItemBounds((Neodynamic.SDK.Printing.Item)itm);
                        double width = itemBounds.Width;
                        if (NewLateBinding.LateGet(itm, null, "RotationAngle", new object[0], null, null, null).ToString() == "90" | NewLateBinding.LateGet(itm, null, "RotationAngle", new object[0], null, null, null).ToString() == "270")
                        {
                            width = itemBounds.Height;
                        }

                        double posCenter = Conversions.ToDouble(Operators.DivideObject(Operators.AddObject(NewLateBinding.LateGet(itm, null, "X", new object[0], null, null, null), Operators.AddObject(NewLateBinding.LateGet(itm, null, "X", new object[0], null, null, null), width)), 2));
                        var tranlateBy = lbPosition - posCenter;
                        object obj = itm;
                        NewLateBinding.LateSet(obj, null, "X", new object[] { Operators.AddObject(NewLateBinding.LateGet(obj, null, "X", new object[0], null, null, null), tranlateBy) }, null, null);
                    }
                }

                this.m_LabelEditor.CurrentSelection.UpdateFrom(this.m_LabelEditor.CurrentSelection);
                this.m_LabelEditor.UpdateSelectionItemsProperties();
            }
        }

        private void tsmiSpaceHorizontally_Click(object sender, System.EventArgs e)
        {
            if (this.m_lcLabelContainer.ThermalLabel != null && this.m_LabelEditor.CurrentSelection != null && this.m_LabelEditor.CurrentSelection is Neodynamic.SDK.Printing.MultipleSelectionItem)
            {
                {
                    var withBlock = (Neodynamic.SDK.Printing.MultipleSelectionItem)this.m_LabelEditor.CurrentSelection;
                    double minX = default, maxX = default, sumWidths = default;
                    bool bFirst = false;
                    int iCount = 0;
                    foreach (var msItem in withBlock.Items)
                    {
                        System.Drawing.RectangleF itemBounds = this.GetItemBounds((Neodynamic.SDK.Printing.Item)msItem);
                        float width = itemBounds.Width;
                        if (NewLateBinding.LateGet(msItem, null, "RotationAngle", new object[0], null, null, null).ToString() == "90" | NewLateBinding.LateGet(msItem, null, "RotationAngle", new object[0], null, null, null).ToString() == "270")
                        {
                            width = itemBounds.Height;
                        }

                        if (!bFirst)
                        {
                            minX = Conversions.ToDouble(NewLateBinding.LateGet(msItem, null, "X", new object[0], null, null, null));
                            maxX = Conversions.ToDouble(Operators.AddObject(NewLateBinding.LateGet(msItem, null, "X", new object[0], null, null, null), width));
                            bFirst = true;
                        }
                        else
                        {
                            if (Operators.ConditionalCompareObjectLess(NewLateBinding.LateGet(msItem, null, "X", new object[0], null, null, null), minX, false))
                                minX = Conversions.ToDouble(NewLateBinding.LateGet(msItem, null, "X", new object[0], null, null, null));
                            if (Operators.ConditionalCompareObjectGreater(Operators.AddObject(NewLateBinding.LateGet(msItem, null, "X", new object[0], null, null, null), width), maxX, false))
                                maxX = Conversions.ToDouble(Operators.AddObject(NewLateBinding.LateGet(msItem, null, "X", new object[0], null, null, null), width));
                        }

                        sumWidths = Conversions.ToDouble(Operators.AddObject(sumWidths, width));
                        iCount = checked(iCount + 1);
                    }

                    if (bFirst)
                    {
                        // calculate the Hozirontal space between each item
                        double hSpace = (maxX - minX - sumWidths) / checked(iCount - 1);
                        foreach (var msItem in withBlock.Items.OrderBy(it => it.X).ToList())
                        {
                            System.Drawing.RectangleF itemBounds = this.GetItemBounds((Neodynamic.SDK.Printing.Item)msItem);
                            float width = itemBounds.Width;
                            if (NewLateBinding.LateGet(msItem, null, "RotationAngle", new object[0], null, null, null).ToString() == "90" | NewLateBinding.LateGet(msItem, null, "RotationAngle", new object[0], null, null, null).ToString() == "270")
                            {
                                width = itemBounds.Height;
                            }

                            NewLateBinding.LateSet(msItem, null, "X", new object[] { minX }, null, null);
                            minX = minX + width + hSpace;
                        }

                        this.m_LabelEditor.CurrentSelection.UpdateFrom(this.m_LabelEditor.CurrentSelection);
                        this.m_LabelEditor.UpdateSelectionItemsProperties();
                    }
                }
            }
        }
    }
}
