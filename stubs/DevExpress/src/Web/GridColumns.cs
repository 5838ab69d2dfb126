// Stands in for DevExpress: the DevExpress.Web grid columns (data, check, date, spin, colour,
// combo box and command columns), the data item template container and the row event
// arguments.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Web.UI;

namespace DevExpress.Web
{
    public enum GridViewRowType
    {
        Header,
        Data,
        InlineEdit,
        EmptyDataRow
    }

    public delegate void ASPxGridViewTableRowEventHandler(object sender, ASPxGridViewTableRowEventArgs e);

    public class ASPxGridViewTableRowEventArgs : EventArgs
    {
        public ASPxGridViewTableRowEventArgs(GridViewRowType rowType, int visibleIndex, object keyValue)
        {
            RowType = rowType;
            VisibleIndex = visibleIndex;
            KeyValue = keyValue;
        }

        public GridViewRowType RowType { get; }

        public int VisibleIndex { get; }

        public object KeyValue { get; }
    }

    [ParseChildren(true)]
    public class GridViewColumn
    {
        public string Caption { get; set; }

        public string Name { get; set; }

        public bool Visible { get; set; } = true;

        internal virtual string HeaderText => Caption ?? Name ?? string.Empty;
    }

    /// <summary>
    /// A column showing the FieldName member of each row, or its DataItemTemplate.
    /// </summary>
    public class GridViewDataColumn : GridViewColumn
    {
        public string FieldName { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TemplateContainer(typeof(GridViewDataItemTemplateContainer))]
        public ITemplate DataItemTemplate { get; set; }

        internal override string HeaderText => Caption ?? FieldName ?? string.Empty;

        /// <summary>
        /// The type an edited value gets when the bound data does not tell it.
        /// </summary>
        internal virtual Type ValueType => typeof(string);
    }

    public class GridViewDataTextColumn : GridViewDataColumn
    {
    }

    public class GridViewDataCheckColumn : GridViewDataColumn
    {
        internal override Type ValueType => typeof(bool);
    }

    public class GridViewDataDateColumn : GridViewDataColumn
    {
        internal override Type ValueType => typeof(DateTime);
    }

    public class GridViewDataSpinEditColumn : GridViewDataColumn
    {
        internal override Type ValueType => typeof(decimal);
    }

    public class GridViewDataColorEditColumn : GridViewDataColumn
    {
        internal override Type ValueType => typeof(Color);
    }

    /// <summary>
    /// The list a combo box column offers: DataSource items, their ValueField and TextField.
    /// </summary>
    public class ComboBoxProperties
    {
        public object DataSource { get; set; }

        public string ValueField { get; set; }

        public string TextField { get; set; }

        /// <summary>
        /// The text of the item whose value matches, else the value itself.
        /// </summary>
        internal string TextOf(object value)
        {
            var key = GridValues.Serialize(value);
            foreach (var item in DataItems.Read(DataSource))
            {
                var itemValue = string.IsNullOrEmpty(ValueField) ? item : DataItems.Eval(item, ValueField);
                if (string.Equals(GridValues.Serialize(itemValue), key, StringComparison.OrdinalIgnoreCase))
                {
                    return Convert.ToString(string.IsNullOrEmpty(TextField) ? item : DataItems.Eval(item, TextField));
                }
            }

            return Convert.ToString(value);
        }
    }

    public class GridViewDataComboBoxColumn : GridViewDataColumn
    {
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ComboBoxProperties PropertiesComboBox { get; } = new ComboBoxProperties();
    }

    /// <summary>
    /// Per row: a selection check box and Edit and Delete links; in the header a New link.
    /// </summary>
    public class GridViewCommandColumn : GridViewColumn
    {
        public bool ShowSelectCheckbox { get; set; }

        public bool ShowDeleteButton { get; set; }

        public bool ShowEditButton { get; set; }

        public bool ShowNewButtonInHeader { get; set; }
    }

    /// <summary>
    /// The type of the button fields AllMovements and ScaleServiceDetails declare; their markup
    /// declares no such button, so the fields stay empty.
    /// </summary>
    public class GridViewCommandColumnCustomButton
    {
    }

    public class GridViewColumnCollection : Collection<GridViewColumn>
    {
        /// <summary>
        /// The column with this name, field name or caption.
        /// </summary>
        public GridViewColumn this[string name]
        {
            get
            {
                return this.FirstOrDefault(c => c.Name == name)
                    ?? this.OfType<GridViewDataColumn>().FirstOrDefault(c => c.FieldName == name)
                    ?? this.FirstOrDefault(c => c.Caption == name);
            }
        }
    }

    /// <summary>
    /// Holds the controls of one row's DataItemTemplate.
    /// </summary>
    public class GridViewDataItemTemplateContainer : Control, INamingContainer
    {
        internal GridViewDataItemTemplateContainer(object dataItem, int visibleIndex, object keyValue, GridViewDataColumn column)
        {
            DataItem = dataItem;
            VisibleIndex = visibleIndex;
            KeyValue = keyValue;
            Column = column;
        }

        public object DataItem { get; }

        public int VisibleIndex { get; }

        public object KeyValue { get; }

        public GridViewDataColumn Column { get; }
    }
}
