using System.ComponentModel;

namespace Valtatia.ExLabel.SDK
{
    /// <summary>
    /// Where a label takes its records from. The first three are the choices of the connection
    /// type list; a server source is read through its SQL statement.
    /// </summary>
    public enum DatabaseConnectionType
    {
        [Description("None")]
        None = 0,
        [Description("Text File")]
        TextFile = 1,
        [Description("Microsoft SQL Server")]
        MsSqlServer = 2,
        [Browsable(false), Description("Excel File")]
        ExcelSheet = 3,
        [Browsable(false), Description("Database Table")]
        Database = 4
    }

    /// <summary>
    /// Kind of one piece of an item's value.
    /// </summary>
    public enum DataSourceType
    {
        EmbeddedData = 0,
        DatabaseField = 1,
        AICode = 2,
        Clock = 3,
        CustomFunction = 4,
        GS1Code = 5
    }

    public enum DataSourceValueType
    {
        Text = 0,
        Numeric = 1,
        DateTime = 2
    }

    public enum DataSourceValueTruncate
    {
        None = 0,
        Left = 1,
        Right = 2
    }

    public enum DataSourceValuePadding
    {
        None = 0,
        Left = 1,
        Right = 2
    }

    /// <summary>
    /// Where the number of labels printed for each record comes from.
    /// </summary>
    public enum PrintQuantitySource
    {
        PrintDialog = 0,
        Database = 1,
        RecordSelection = 2
    }

    public enum DatabaseFilterOperator
    {
        Equal = 0,
        NotEqual = 1,
        GreaterThan = 2,
        GreaterThanOrEqual = 3,
        LessThan = 4,
        LessThanOrEqual = 5,
        Like = 6
    }

    public enum DatabaseFilterCondition
    {
        And = 0,
        Or = 1
    }
}
