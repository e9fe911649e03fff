/*
 * Smart-tag action list for a BarcodeProfessional placed on a design surface. GetSortedActionItems
 * publishes three method entries, and the designer resolves their member names by reflection to
 * methods of this class when the user picks one. The builder action opens BarcodeBuilderDialog on
 * the component. On OK it copies back only the properties named in a fixed allowlist, reading each
 * from the dialog's result and writing it through its PropertyDescriptor. The other two actions
 * each pass a looked-up string to Process.Start.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

internal sealed class BarcodeDesignerActionList : DesignerActionList
{
    /// <summary>
    /// The component this list serves; the builder action reads it and writes into it. It is set
    /// once in the constructor and stays null when the component passed in is not a
    /// BarcodeProfessional.
    /// </summary>
    private Neodynamic.WinControls.BarcodeProfessional.BarcodeProfessional barcodeProfessional1;

    public BarcodeDesignerActionList(IComponent component) : base(component)
    {
        // AutoShow asks the designer to display this smart-tag panel automatically when it is
        // created, instead of waiting for the user to open it.
        base.AutoShow = true;
        // For any other component type the as-cast yields null and the constructor still succeeds;
        // the builder action would then pass that null to the dialog, whose constructor calls
        // Clone on it and throws.
        this.barcodeProfessional1 = component as Neodynamic.WinControls.BarcodeProfessional.BarcodeProfessional;
    }

    /// <summary>
    /// All edits happen on the dialog's private copy, so the live component changes only when the
    /// user confirms with OK. Closing the dialog any other way returns a different DialogResult,
    /// and nothing is written back.
    /// </summary>
    private void OpenBarcodeBuilder()
    {
        BarcodeBuilderDialog dialog = new BarcodeBuilderDialog(this.barcodeProfessional1);
        if (dialog.ShowDialog() == DialogResult.OK)
        {
            // Allowlist of property names to copy back. A property not named here keeps its
            // current value on the component even if the user changed it in the builder. Matching
            // against PropertyDescriptor.Name is exact and case-sensitive, so each entry must
            // equal the name the type descriptor reports. Duplicate entries are harmless.
            List<string> list = new List<string>
            {
                ResourceStrings.LookupString(-1963405924),
                ResourceStrings.LookupString(-1963405942),
                ResourceStrings.LookupString(-1963405830),
                ResourceStrings.LookupString(-1963405845),
                ResourceStrings.LookupString(-1963405883),
                ResourceStrings.LookupString(-1963406042),
                ResourceStrings.LookupString(-1963406052),
                ResourceStrings.LookupString(-1963406072),
                ResourceStrings.LookupString(-1963405976),
                ResourceStrings.LookupString(-1963405992),
                ResourceStrings.LookupString(-1963405645),
                ResourceStrings.LookupString(-1963405663),
                ResourceStrings.LookupString(-1963405678),
                ResourceStrings.LookupString(-1963405694),
                ResourceStrings.LookupString(-1963405581),
                ResourceStrings.LookupString(-1963405596),
                ResourceStrings.LookupString(-1963405605),
                ResourceStrings.LookupString(-1963405770),
                ResourceStrings.LookupString(-1963405791),
                ResourceStrings.LookupString(-1963405793),
                ResourceStrings.LookupString(-1963405811),
                ResourceStrings.LookupString(-1963405702),
                ResourceStrings.LookupString(-1963405741),
                ResourceStrings.LookupString(-1963405747),
                ResourceStrings.LookupString(-1963405390),
                ResourceStrings.LookupString(-1963405395),
                ResourceStrings.LookupString(-1963405413),
                ResourceStrings.LookupString(-1963405321),
                ResourceStrings.LookupString(-1963405330),
                ResourceStrings.LookupString(-1963405369),
                ResourceStrings.LookupString(-1963405508),
                ResourceStrings.LookupString(-1963405537),
                ResourceStrings.LookupString(-1963405559),
                ResourceStrings.LookupString(-1963405465),
                ResourceStrings.LookupString(-1963405499),
                ResourceStrings.LookupString(-1963409222),
                ResourceStrings.LookupString(-1963409261),
                ResourceStrings.LookupString(-1963409272),
                ResourceStrings.LookupString(-1963409193),
                ResourceStrings.LookupString(-1963409353),
                ResourceStrings.LookupString(-1963409352),
                ResourceStrings.LookupString(-1963409363),
                ResourceStrings.LookupString(-1963409379),
                ResourceStrings.LookupString(-1963409394),
                ResourceStrings.LookupString(-1963409287),
                ResourceStrings.LookupString(-1963409337),
                ResourceStrings.LookupString(-1963408961),
                ResourceStrings.LookupString(-1963409004),
                ResourceStrings.LookupString(-1963409013),
                ResourceStrings.LookupString(-1963408904),
                ResourceStrings.LookupString(-1963408931),
                ResourceStrings.LookupString(-1963409101),
                ResourceStrings.LookupString(-1963409111),
                ResourceStrings.LookupString(-1963409152),
                ResourceStrings.LookupString(-1963409049),
                ResourceStrings.LookupString(-1963409066),
                ResourceStrings.LookupString(-1963409084),
                ResourceStrings.LookupString(-1963408719),
                ResourceStrings.LookupString(-1963408728),
                ResourceStrings.LookupString(-1963408753),
                ResourceStrings.LookupString(-1963408665),
                ResourceStrings.LookupString(-1963408685),
                ResourceStrings.LookupString(-1963408696),
                ResourceStrings.LookupString(-1963408873),
                ResourceStrings.LookupString(-1963408890),
                ResourceStrings.LookupString(-1963408784),
                ResourceStrings.LookupString(-1963408813),
                ResourceStrings.LookupString(-1963408457),
                ResourceStrings.LookupString(-1963408471),
                ResourceStrings.LookupString(-1963408500),
                ResourceStrings.LookupString(-1963408415),
                ResourceStrings.LookupString(-1963408441),
                ResourceStrings.LookupString(-1963408581),
                ResourceStrings.LookupString(-1963408624),
                ResourceStrings.LookupString(-1963408526),
                ResourceStrings.LookupString(-1963408545),
                ResourceStrings.LookupString(-1963408195),
                ResourceStrings.LookupString(-1963408230),
                ResourceStrings.LookupString(-1963408131),
                ResourceStrings.LookupString(-1963408152),
                ResourceStrings.LookupString(-1963408329),
                ResourceStrings.LookupString(-1963408349),
                ResourceStrings.LookupString(-1963408356),
                ResourceStrings.LookupString(-1963408265),
                ResourceStrings.LookupString(-1963408262),
                ResourceStrings.LookupString(-1963408299),
                ResourceStrings.LookupString(-1963408315),
                ResourceStrings.LookupString(-1963407937),
                ResourceStrings.LookupString(-1963407964),
                ResourceStrings.LookupString(-1963407984),
                ResourceStrings.LookupString(-1963407999),
                ResourceStrings.LookupString(-1963407887),
                ResourceStrings.LookupString(-1963407904),
                ResourceStrings.LookupString(-1963407930),
                ResourceStrings.LookupString(-1963408079),
                ResourceStrings.LookupString(-1963408109),
                ResourceStrings.LookupString(-1963408009),
                ResourceStrings.LookupString(-1963408018),
                ResourceStrings.LookupString(-1963408057),
                ResourceStrings.LookupString(-1963407685),
                ResourceStrings.LookupString(-1963407713),
                ResourceStrings.LookupString(-1963407734),
                ResourceStrings.LookupString(-1963407643),
                ResourceStrings.LookupString(-1963407649),
                ResourceStrings.LookupString(-1963407810),
                ResourceStrings.LookupString(-1963407866),
                ResourceStrings.LookupString(-1963407770),
                ResourceStrings.LookupString(-1963407803),
                ResourceStrings.LookupString(-1963407429),
                ResourceStrings.LookupString(-1963407462),
                ResourceStrings.LookupString(-1963407375),
                ResourceStrings.LookupString(-1963407396),
                ResourceStrings.LookupString(-1963407564),
                ResourceStrings.LookupString(-1963407575),
                ResourceStrings.LookupString(-1963407604),
                ResourceStrings.LookupString(-1963407513),
                ResourceStrings.LookupString(-1963407535),
                ResourceStrings.LookupString(-1963407544),
                ResourceStrings.LookupString(-1963403099),
                ResourceStrings.LookupString(-1963403109),
                ResourceStrings.LookupString(-1963403010),
                ResourceStrings.LookupString(-1963403053),
                ResourceStrings.LookupString(-1963403061),
                ResourceStrings.LookupString(-1963403231),
                ResourceStrings.LookupString(-1963403236),
                ResourceStrings.LookupString(-1963403254),
                ResourceStrings.LookupString(-1963403167),
                ResourceStrings.LookupString(-1963403176),
                ResourceStrings.LookupString(-1963402830),
                ResourceStrings.LookupString(-1963402833),
                ResourceStrings.LookupString(-1963402861),
                ResourceStrings.LookupString(-1963402874),
                ResourceStrings.LookupString(-1963402760),
                ResourceStrings.LookupString(-1963402790),
                ResourceStrings.LookupString(-1963402948),
                ResourceStrings.LookupString(-1963402978),
                ResourceStrings.LookupString(-1963402896),
                ResourceStrings.LookupString(-1963402926),
                ResourceStrings.LookupString(-1963402572),
                ResourceStrings.LookupString(-1963402602),
                ResourceStrings.LookupString(-1963402616),
                ResourceStrings.LookupString(-1963402518),
                ResourceStrings.LookupString(-1963402536),
                ResourceStrings.LookupString(-1963402700),
                ResourceStrings.LookupString(-1963402708),
                ResourceStrings.LookupString(-1963402749),
                ResourceStrings.LookupString(-1963402649),
                ResourceStrings.LookupString(-1963402661),
                ResourceStrings.LookupString(-1963402320),
                ResourceStrings.LookupString(-1963402350),
                ResourceStrings.LookupString(-1963402253),
                ResourceStrings.LookupString(-1963402288),
                ResourceStrings.LookupString(-1963402445),
                ResourceStrings.LookupString(-1963402476),
                ResourceStrings.LookupString(-1963402486),
                ResourceStrings.LookupString(-1963402375),
                ResourceStrings.LookupString(-1963402412)
            };
            // The descriptors come from the live component, and the same descriptors are used to
            // read from dialog.Barcode. This relies on that object exposing the same properties,
            // which holds when Clone returns an instance of the component's type.
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(this.barcodeProfessional1);
            // Properties are copied in descriptor order, not list order. If one setter adjusts
            // another property, a later copy in this loop may overwrite that adjustment.
            foreach (PropertyDescriptor property in properties)
            {
                // This is a linear membership test; only whether a name is present matters, not
                // where it sits in the list.
                if (list.Contains(property.Name))
                {
                    // Setting the value through the PropertyDescriptor, rather than by direct
                    // assignment, routes the change through the type descriptor. For a sited
                    // component, that is how the designer's component-change notifications are
                    // raised, so the edit is tracked like one made in the property grid.
                    property.SetValue(this.barcodeProfessional1, property.GetValue(dialog.Barcode));
                }
            }
        }
    }

    /// <summary>
    /// Parameterless and returning nothing, which is the shape DesignerActionMethodItem needs in a
    /// method it invokes.
    /// </summary>
    private void OnlineDemosAndGuides()
    {
        // Process.Start receives the looked-up string as its file name. An exception from starting
        // it is not caught here, so it propagates to the designer that invoked the action.
        System.Diagnostics.Process.Start(ResourceStrings.LookupString(-1963402417));
    }

    private void ContactSupport()
    {
        // Follows the same pattern as OnlineDemosAndGuides with a different looked-up string; the
        // returned Process is discarded, and nothing waits on it.
        System.Diagnostics.Process.Start(ResourceStrings.LookupString(-1963401995));
    }

    /// <summary>
    /// A fresh collection is built on every call, and its order is the order the designer lists the
    /// actions. Each DesignerActionMethodItem pairs a member name, resolved by reflection on this
    /// list when invoked, with display text. The final true also exposes the item as a designer
    /// verb, for example on the component's context menu.
    /// </summary>
    public override DesignerActionItemCollection GetSortedActionItems()
    {
        return new DesignerActionItemCollection
        {
            new DesignerActionMethodItem(this, ResourceStrings.LookupString(-1963402021), ResourceStrings.LookupString(-1963402190), true),
            new DesignerActionMethodItem(this, ResourceStrings.LookupString(-1963402199), ResourceStrings.LookupString(-1963402226), true),
            new DesignerActionMethodItem(this, ResourceStrings.LookupString(-1963402159), ResourceStrings.LookupString(-1963402164), true)
        };
    }
}
