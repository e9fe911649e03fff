using System;
using System.Collections.Generic;

namespace Valtatia.ExLabel.SDK
{
    /// <summary>
    /// The data binding of a label: where its records come from and the field names they hold.
    /// Saved inside the label file.
    /// </summary>
    [Serializable]
    public class LabelDatabaseProperty
    {
        public DatabaseConnectionType ConnectionType { get; set; }
        public string TextFilePath { get; set; }
        public bool FirstRowIsHeader { get; set; }
        public string SQLServer { get; set; }
        public string SQLDatabase { get; set; }
        public string SQLUserName { get; set; }
        public string SQLUserPass { get; set; }
        public bool SQLUseWindowAuth { get; set; }
        public int SQLConnectionTimeOut { get; set; }
        public string SQLStatement { get; set; }
        public List<string> Fields { get; set; }

        public LabelDatabaseProperty()
        {
            ConnectionType = DatabaseConnectionType.None;
            TextFilePath = "";
            FirstRowIsHeader = true;
            SQLServer = "";
            SQLDatabase = "";
            SQLUserName = "";
            SQLUserPass = "";
            SQLUseWindowAuth = true;
            SQLConnectionTimeOut = 15;
            SQLStatement = "";
            Fields = new List<string>();
        }
    }

    /// <summary>
    /// How many labels are printed for each record.
    /// </summary>
    [Serializable]
    public class PrintQuantityOptions
    {
        public PrintQuantitySource FromSource { get; set; }
        public string FieldName { get; set; }

        public PrintQuantityOptions()
        {
            FromSource = PrintQuantitySource.PrintDialog;
            FieldName = "";
        }
    }

    /// <summary>
    /// One condition of the record filter.
    /// </summary>
    [Serializable]
    public class DatabaseFilterItem
    {
        public string FitlterFieldName { get; set; }
        public DatabaseFilterOperator FilterOperator { get; set; }
        public DatabaseFilterCondition FilterCondition { get; set; }

        public DatabaseFilterItem()
        {
            FitlterFieldName = "";
        }
    }
}
