/*
 * Supplies design-time metadata that attaches SymbologyEditor as the value editor for the
 * Symbology property of BarcodeProfessional, building a new attribute table each time one is
 * requested.
 */
using System;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.PropertyEditing;

namespace Neodynamic.WPF
{
    class RegisterMetadata : IProvideAttributeTable
    {
        AttributeTable IProvideAttributeTable.AttributeTable
        {
            get
            {
                var builder = new AttributeTableBuilder();
                builder.AddCustomAttributes(typeof(BarcodeProfessional), "Symbology", new Attribute[] { 
                    PropertyValueEditor.CreateEditorAttribute(typeof(SymbologyEditor))}); 

                return builder.CreateTable();
            }
        }
    }
}
