using System;
using System.Data;
using Neodynamic.SDK.Printing;
using Xunit;

// Label expressions: ExpressionEngine evaluates through the code's interpreter (ExpressionInterpreter),
// whose parser is DynamicExpresso's.
public class ExpressionTests
{
    private static ExpressionEngine Engine()
    {
        DataTable table = new DataTable();
        table.Columns.Add("qty", typeof(int));
        table.Columns.Add("name", typeof(string));
        table.Rows.Add(3, "abc");
        ExpressionEngine engine = ExpressionBuilder.DefaultExpressionEngine;
        engine.SetDataFields(table.Columns, table.Rows[0]);
        engine.SetCustomVariable("labelNumber", 2, typeof(int));
        return engine;
    }

    [Fact]
    public void ItemExpressionsTakeDataFieldsVariablesArithmeticAndCalls()
    {
        ThermalLabel label = new ThermalLabel(UnitType.Inch, 4, 3);
        label.Items.Add(new TextItem(0, 0, 2, 0.5, "") { Name = "Title", Expression = "\"Lot \" + [DataFields!name].ToUpper() + \"-\" + labelNumber" });
        label.Items.Add(new TextItem(0, 1, 2, 0.5, "") { Name = "Total", Expression = "[qty] * 2 + qty" });
        label.Items.Add(new TextItem(0, 2, 2, 0.5, "") { Expression = "[Items!Title].Length" });
        // An item's Expressionable properties are offered as [Items!Name.Property].
        label.Items.Add(new TextItem(0, 3, 2, 0.5, "") { Expression = "[Items!Title.Width] * 2" });
        ExpressionEngine engine = Engine();
        LabelRenderer.ApplyExpressions(ref label, engine);
        Assert.Equal("Lot ABC-2", ((TextItem)label.Items[0]).Text);
        Assert.Equal("9", ((TextItem)label.Items[1]).Text);
        // Item values are taken before the item expressions run.
        Assert.Equal("0", ((TextItem)label.Items[2]).Text);
        Assert.Equal("4", ((TextItem)label.Items[3]).Text);
        // Enums marked Expressionable are registered by their names.
        Assert.Equal(BarcodeSizing.Fill, engine.Evaluate("BarcodeSizing.Fill"));
    }

    [Fact]
    public void UnknownNamesGiveTheInterpretersError()
    {
        ExpressionEngine engine = Engine();
        DynamicExpresso.Exceptions.UnknownIdentifierException error = Assert.Throws<DynamicExpresso.Exceptions.UnknownIdentifierException>(() => engine.Evaluate("qty + price"));
        Assert.Equal("price", error.Identifier);
        // A bracketed name that is no field is left to the parser, which refuses it.
        Assert.ThrowsAny<DynamicExpresso.Exceptions.ParseException>(() => engine.Evaluate("[price] * 2"));
    }
}
