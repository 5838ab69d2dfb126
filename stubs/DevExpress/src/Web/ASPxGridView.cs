// Stands in for DevExpress: DevExpress.Web.ASPxGridView as a data-bound HTML table. Rows come from
// DataSource on DataBind and are kept in view state (key and field values as text), so the grid
// renders, selects and edits across postbacks. Links in the rows post back the commands Edit,
// Delete, New, Update and Cancel, which raise the row events with Keys and NewValues built from
// KeyFieldName and the posted edit inputs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web.Data;

namespace DevExpress.Web
{
    [ParseChildren(true)]
    [PersistChildren(false)]
    public class ASPxGridView : WebControl, INamingContainer, IPostBackDataHandler, IPostBackEventHandler
    {
        private readonly Dictionary<string, GridViewDataItemTemplateContainer> _templates = new Dictionary<string, GridViewDataItemTemplateContainer>();
        private List<object> _items;
        private NameValueCollection _posted;
        private ASPxDataValidationEventArgs _failedValidation;

        public ASPxGridView()
            : base(HtmlTextWriterTag.Table)
        {
        }

        public event ASPxDataDeletingEventHandler RowDeleting;

        public event ASPxDataInsertingEventHandler RowInserting;

        public event ASPxDataUpdatingEventHandler RowUpdating;

        public event ASPxDataValidationEventHandler RowValidating;

        public event ASPxDataInitNewRowEventHandler InitNewRow;

        public event ASPxGridViewTableRowEventHandler HtmlRowCreated;

        /// <summary>
        /// A list, a DataTable or DataView, or any sequence; read on DataBind.
        /// </summary>
        public object DataSource { get; set; }

        public string KeyFieldName
        {
            get { return (string)ViewState["KeyFieldName"] ?? string.Empty; }
            set { ViewState["KeyFieldName"] = value; }
        }

        /// <summary>
        /// Without columns, one text column is shown per member of the bound items.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridViewColumnCollection Columns { get; } = new GridViewColumnCollection();

        /// <summary>
        /// Values for the page's script, rendered as data-NAME attributes of the table.
        /// </summary>
        public Dictionary<string, object> JSProperties { get; } = new Dictionary<string, object>();

        public bool IsNewRowEditing
        {
            get { return ViewState["IsNew"] as bool? ?? false; }
            private set { ViewState["IsNew"] = value; }
        }

        public bool IsEditing => IsNewRowEditing || EditingKey != null;

        private string EditingKey
        {
            get { return (string)ViewState["EditKey"]; }
            set { ViewState["EditKey"] = value; }
        }

        private string[] Fields => (string[])ViewState["Fields"] ?? new string[0];

        private string[] FieldTypes => (string[])ViewState["Types"] ?? new string[0];

        private string[] RowKeys => (string[])ViewState["Keys"] ?? new string[0];

        private ArrayList RowTexts => (ArrayList)ViewState["Rows"] ?? new ArrayList();

        private ArrayList SelectedKeys => (ArrayList)ViewState["Selected"] ?? new ArrayList();

        private Hashtable NewRowTexts => (Hashtable)ViewState["NewRow"] ?? new Hashtable();

        /// <summary>
        /// Reads the rows of DataSource and builds the template controls of each row.
        /// </summary>
        public override void DataBind()
        {
            OnDataBinding(EventArgs.Empty);
            _items = DataItems.Read(DataSource).Cast<object>().ToList();
            var first = _items.FirstOrDefault();

            var fields = Columns.Count > 0
                ? Columns.OfType<GridViewDataColumn>().Select(c => c.FieldName).Where(f => !string.IsNullOrEmpty(f)).ToList()
                : DataItems.MemberNames(DataSource, first).ToList();
            if (!string.IsNullOrEmpty(KeyFieldName) && !fields.Contains(KeyFieldName, StringComparer.OrdinalIgnoreCase))
            {
                fields.Add(KeyFieldName);
            }

            ViewState["Auto"] = Columns.Count == 0;
            ViewState["Fields"] = fields.ToArray();
            ViewState["Types"] = fields.Select(f => DataItems.MemberType(DataSource, first, f)?.AssemblyQualifiedName).ToArray();
            ViewState["Rows"] = new ArrayList(_items.Select(item => fields.Select(f => GridValues.Serialize(DataItems.Eval(item, f))).ToArray()).ToList());
            ViewState["Keys"] = _items.Select((item, index) => string.IsNullOrEmpty(KeyFieldName) ? index.ToString(CultureInfo.InvariantCulture) : GridValues.Serialize(DataItems.Eval(item, KeyFieldName))).ToArray();

            Controls.Clear();
            _templates.Clear();
            var columns = Columns.OfType<GridViewDataColumn>().ToList();
            for (int i = 0; i < _items.Count; i++)
            {
                for (int c = 0; c < columns.Count; c++)
                {
                    if (columns[c].DataItemTemplate == null)
                    {
                        continue;
                    }

                    var container = new GridViewDataItemTemplateContainer(_items[i], i, GetRowValues(i, KeyFieldName), columns[c]) { ID = "r" + i + "c" + c };
                    columns[c].DataItemTemplate.InstantiateIn(container);
                    Controls.Add(container);
                    container.DataBind();
                    _templates[container.ID] = container;
                }
            }
        }

        /// <summary>
        /// The value of one field of a row, or an array with the values of several fields.
        /// </summary>
        public object GetRowValues(int visibleIndex, params string[] fieldNames)
        {
            var values = fieldNames.Select(f => RowValue(visibleIndex, f)).ToArray();
            return values.Length == 1 ? values[0] : values;
        }

        /// <summary>
        /// The values of the given fields of the selected rows (one value per row for one field).
        /// </summary>
        public List<object> GetSelectedFieldValues(params string[] fieldNames)
        {
            var result = new List<object>();
            foreach (string key in SelectedKeys)
            {
                int index = Array.IndexOf(RowKeys, key);
                if (index >= 0)
                {
                    result.Add(GetRowValues(index, fieldNames));
                }
            }

            return result;
        }

        public Control FindRowCellTemplateControl(int visibleIndex, GridViewDataColumn column, string id)
        {
            foreach (var container in _templates.Values.Where(t => t.VisibleIndex == visibleIndex && (column == null || t.Column == column)))
            {
                var found = container.FindControl(id);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        /// <summary>
        /// Leaves edit mode (for an edited or a new row) without saving.
        /// </summary>
        public void CancelEdit()
        {
            EditingKey = null;
            IsNewRowEditing = false;
            ViewState["NewRow"] = null;
            _failedValidation = null;
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            _posted = postCollection;
            if (ViewState["SelectShown"] as bool? == true)
            {
                ViewState["Selected"] = new ArrayList(postCollection.GetValues(UniqueID + IdSeparator + "sel") ?? new string[0]);
            }

            return false;
        }

        public void RaisePostDataChangedEvent()
        {
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            var parts = (eventArgument ?? string.Empty).Split(new[] { '|' }, 2);
            var key = parts.Length > 1 ? parts[1] : null;
            switch (parts[0])
            {
                case "Delete":
                    int index = Array.IndexOf(RowKeys, key);
                    // Only the event is raised, and the shown rows change only on a later
                    // DataBind. The real grid, when bound through DataSource, then deletes from
                    // the data source itself and throws unless the handler sets Cancel.
                    RowDeleting?.Invoke(this, new ASPxDataDeletingEventArgs(KeysOf(key, index), ValuesOf(index)));
                    break;
                case "Edit":
                    CancelEdit();
                    EditingKey = key;
                    break;
                case "New":
                    CancelEdit();
                    IsNewRowEditing = true;
                    var values = new OrderedDictionary();
                    InitNewRow?.Invoke(this, new ASPxDataInitNewRowEventArgs(values));
                    var texts = new Hashtable(StringComparer.OrdinalIgnoreCase);
                    foreach (DictionaryEntry entry in values)
                    {
                        texts[entry.Key] = GridValues.Serialize(entry.Value);
                    }

                    ViewState["NewRow"] = texts;
                    break;
                case "Update":
                    Update();
                    break;
                case "Cancel":
                    CancelEdit();
                    break;
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            ViewState["SelectShown"] = EffectiveColumns().OfType<GridViewCommandColumn>().Any(c => c.ShowSelectCheckbox);
            Page?.RegisterRequiresPostBack(this);
        }

        /// <summary>
        /// Raises HtmlRowCreated for the header and every row, then writes the table.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            HtmlRowCreated?.Invoke(this, new ASPxGridViewTableRowEventArgs(GridViewRowType.Header, -1, null));
            var keys = RowKeys;
            for (int i = 0; i < keys.Length; i++)
            {
                // The edited row is always inline here and is reported as InlineEdit. The real
                // grid's default edit mode shows an edit form instead.
                var type = !IsNewRowEditing && keys[i] == EditingKey ? GridViewRowType.InlineEdit : GridViewRowType.Data;
                HtmlRowCreated?.Invoke(this, new ASPxGridViewTableRowEventArgs(type, i, GetRowValues(i, KeyFieldName)));
            }

            base.Render(writer);
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            // Any key is written as a data- attribute. The real grid puts JSProperties on its
            // client-side object and accepts only keys that start with "cp".
            foreach (var property in JSProperties)
            {
                writer.AddAttribute("data-" + property.Key, Convert.ToString(property.Value, CultureInfo.InvariantCulture));
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            var columns = EffectiveColumns();
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            foreach (var column in columns)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Th);
                if (column is GridViewCommandColumn command && command.ShowNewButtonInHeader && !IsEditing)
                {
                    RenderLink(writer, "New", "New");
                }
                else
                {
                    writer.WriteEncodedText(column.HeaderText);
                }

                writer.RenderEndTag();
            }

            writer.RenderEndTag();

            if (IsNewRowEditing)
            {
                RenderEditRow(writer, columns, -1);
            }

            var keys = RowKeys;
            if (keys.Length == 0 && !IsNewRowEditing)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                writer.AddAttribute(HtmlTextWriterAttribute.Colspan, Math.Max(1, columns.Count).ToString(CultureInfo.InvariantCulture));
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                writer.Write("No data to display");
                writer.RenderEndTag();
                writer.RenderEndTag();
            }

            // Every row is rendered with no pager, while the real grid shows ten rows a page by
            // default.
            for (int i = 0; i < keys.Length; i++)
            {
                if (!IsNewRowEditing && keys[i] == EditingKey)
                {
                    RenderEditRow(writer, columns, i);
                }
                else
                {
                    RenderDataRow(writer, columns, i);
                }
            }
        }

        private List<GridViewColumn> EffectiveColumns()
        {
            if (Columns.Count > 0 || ViewState["Auto"] as bool? != true)
            {
                return Columns.Where(c => c.Visible).ToList();
            }

            return Fields.Select(f => (GridViewColumn)new GridViewDataTextColumn { FieldName = f }).ToList();
        }

        private void RenderDataRow(HtmlTextWriter writer, List<GridViewColumn> columns, int index)
        {
            var key = RowKeys[index];
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            foreach (var column in columns)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                if (column is GridViewCommandColumn command)
                {
                    if (command.ShowSelectCheckbox)
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Type, "checkbox");
                        writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID + IdSeparator + "sel");
                        writer.AddAttribute(HtmlTextWriterAttribute.Value, key);
                        if (SelectedKeys.Contains(key))
                        {
                            writer.AddAttribute(HtmlTextWriterAttribute.Checked, "checked");
                        }

                        writer.RenderBeginTag(HtmlTextWriterTag.Input);
                        writer.RenderEndTag();
                    }

                    if (command.ShowEditButton && !IsEditing)
                    {
                        RenderLink(writer, "Edit", "Edit|" + key);
                    }

                    if (command.ShowDeleteButton && !IsEditing)
                    {
                        RenderLink(writer, "Delete", "Delete|" + key);
                    }
                }
                else if (column is GridViewDataColumn data)
                {
                    var template = _templates.Values.FirstOrDefault(t => t.VisibleIndex == index && t.Column == data);
                    if (template != null)
                    {
                        template.RenderControl(writer);
                    }
                    else
                    {
                        RenderValue(writer, data, RowValue(index, data.FieldName));
                    }
                }

                writer.RenderEndTag();
            }

            writer.RenderEndTag();
        }

        private void RenderValue(HtmlTextWriter writer, GridViewDataColumn column, object value)
        {
            if (column is GridViewDataComboBoxColumn combo && combo.PropertiesComboBox.DataSource != null)
            {
                writer.WriteEncodedText(combo.PropertiesComboBox.TextOf(value) ?? string.Empty);
            }
            else if (value is bool flag)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Type, "checkbox");
                writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
                if (flag)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Checked, "checked");
                }

                writer.RenderBeginTag(HtmlTextWriterTag.Input);
                writer.RenderEndTag();
            }
            else if (value is Color color)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, GridValues.Serialize(color));
                writer.RenderBeginTag(HtmlTextWriterTag.Span);
                writer.Write(GridValues.Serialize(color));
                writer.RenderEndTag();
            }
            else
            {
                writer.WriteEncodedText(Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty);
            }
        }

        /// <summary>
        /// A row of inputs, one per editable column, named UniqueID$ed$FieldName, with Update and
        /// Cancel links; index -1 is the new row.
        /// </summary>
        private void RenderEditRow(HtmlTextWriter writer, List<GridViewColumn> columns, int index)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            foreach (var column in columns)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                if (column is GridViewCommandColumn)
                {
                    RenderLink(writer, "Update", "Update");
                    RenderLink(writer, "Cancel", "Cancel");
                }
                else if (column is GridViewDataColumn data && !string.IsNullOrEmpty(data.FieldName))
                {
                    object value = _failedValidation != null ? _failedValidation.NewValues[data.FieldName]
                        : index < 0 ? GridValues.Parse((string)NewRowTexts[data.FieldName], ValueType(data))
                        : RowValue(index, data.FieldName);
                    RenderEditor(writer, data, value);

                    if (_failedValidation != null && _failedValidation.Errors.TryGetValue(data, out var error))
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Class, "dxgvError");
                        writer.RenderBeginTag(HtmlTextWriterTag.Span);
                        writer.WriteEncodedText(error ?? string.Empty);
                        writer.RenderEndTag();
                    }
                }

                writer.RenderEndTag();
            }

            writer.RenderEndTag();
            if (!string.IsNullOrEmpty(_failedValidation?.RowError))
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                writer.AddAttribute(HtmlTextWriterAttribute.Colspan, Math.Max(1, columns.Count).ToString(CultureInfo.InvariantCulture));
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "dxgvError");
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                writer.WriteEncodedText(_failedValidation.RowError);
                writer.RenderEndTag();
                writer.RenderEndTag();
            }
        }

        private void RenderEditor(HtmlTextWriter writer, GridViewDataColumn column, object value)
        {
            var name = UniqueID + IdSeparator + "ed" + IdSeparator + column.FieldName;
            var type = ValueType(column);
            writer.AddAttribute(HtmlTextWriterAttribute.Name, name);
            if (column is GridViewDataComboBoxColumn combo)
            {
                var selected = GridValues.Serialize(value);
                writer.RenderBeginTag(HtmlTextWriterTag.Select);
                writer.AddAttribute(HtmlTextWriterAttribute.Value, string.Empty);
                writer.RenderBeginTag(HtmlTextWriterTag.Option);
                writer.RenderEndTag();
                var properties = combo.PropertiesComboBox;
                foreach (var item in DataItems.Read(properties.DataSource))
                {
                    var itemValue = GridValues.Serialize(string.IsNullOrEmpty(properties.ValueField) ? item : DataItems.Eval(item, properties.ValueField));
                    writer.AddAttribute(HtmlTextWriterAttribute.Value, itemValue ?? string.Empty);
                    if (string.Equals(itemValue, selected, StringComparison.OrdinalIgnoreCase))
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Selected, "selected");
                    }

                    writer.RenderBeginTag(HtmlTextWriterTag.Option);
                    writer.WriteEncodedText(Convert.ToString(string.IsNullOrEmpty(properties.TextField) ? item : DataItems.Eval(item, properties.TextField)) ?? string.Empty);
                    writer.RenderEndTag();
                }

                writer.RenderEndTag();
                return;
            }

            if (type == typeof(bool))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Type, "checkbox");
                if (value as bool? == true)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Checked, "checked");
                }
            }
            else
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Type, type == typeof(Color) ? "color" : "text");
                writer.AddAttribute(HtmlTextWriterAttribute.Value, GridValues.Serialize(value) ?? string.Empty);
            }

            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }

        private void RenderLink(HtmlTextWriter writer, string text, string argument)
        {
            // Each command posts back the whole page. The real grid sends these as callbacks by
            // default, without reloading the page.
            var href = Page != null
                ? Page.ClientScript.GetPostBackClientHyperlink(this, argument)
                : "javascript:__doPostBack('" + UniqueID + "','" + argument + "')";
            writer.AddAttribute(HtmlTextWriterAttribute.Href, href);
            writer.RenderBeginTag(HtmlTextWriterTag.A);
            writer.Write(text);
            writer.RenderEndTag();
            writer.Write(" ");
        }

        /// <summary>
        /// Raises RowValidating and then RowInserting or RowUpdating with the posted values. An
        /// error keeps the row in edit mode; an insert or update that is not cancelled ends it.
        /// </summary>
        private void Update()
        {
            bool isNew = IsNewRowEditing;
            var key = EditingKey;
            if (!isNew && key == null)
            {
                return;
            }

            int index = isNew ? -1 : Array.IndexOf(RowKeys, key);
            var newValues = new OrderedDictionary();
            foreach (var column in EffectiveColumns().OfType<GridViewDataColumn>().Where(c => !string.IsNullOrEmpty(c.FieldName)))
            {
                var type = ValueType(column);
                var text = _posted?[UniqueID + IdSeparator + "ed" + IdSeparator + column.FieldName];
                newValues[column.FieldName] = GridValues.Parse(text ?? (type == typeof(bool) ? "false" : null), type);
            }

            var keys = isNew ? new OrderedDictionary() : KeysOf(key, index);
            var oldValues = isNew ? new OrderedDictionary() : ValuesOf(index);
            var validation = new ASPxDataValidationEventArgs(keys, oldValues, newValues);
            RowValidating?.Invoke(this, validation);
            if (validation.HasErrors)
            {
                _failedValidation = validation;
                return;
            }

            CancelEventArgs args;
            if (isNew)
            {
                var inserting = new ASPxDataInsertingEventArgs(newValues);
                RowInserting?.Invoke(this, inserting);
                args = inserting;
            }
            else
            {
                var updating = new ASPxDataUpdatingEventArgs(keys, oldValues, newValues);
                RowUpdating?.Invoke(this, updating);
                args = updating;
            }

            // Ending edit mode is all that follows an insert or update that is not cancelled. The
            // real grid, when bound through DataSource, would then write to the data source itself
            // and throw unless the handler set Cancel.
            if (!args.Cancel)
            {
                CancelEdit();
            }
        }

        private OrderedDictionary KeysOf(string key, int index)
        {
            var keys = new OrderedDictionary();
            if (!string.IsNullOrEmpty(KeyFieldName))
            {
                keys[KeyFieldName] = index >= 0 ? RowValue(index, KeyFieldName) : key;
            }

            return keys;
        }

        private OrderedDictionary ValuesOf(int index)
        {
            var values = new OrderedDictionary();
            foreach (var field in Fields)
            {
                values[field] = index >= 0 ? RowValue(index, field) : null;
            }

            return values;
        }

        /// <summary>
        /// A field of a row: from the bound item in the request that bound the grid, else from
        /// view state, converted back to the field's type.
        /// </summary>
        private object RowValue(int index, string field)
        {
            if (string.IsNullOrEmpty(field))
            {
                return null;
            }

            if (_items != null)
            {
                return index >= 0 && index < _items.Count ? DataItems.Eval(_items[index], field) : null;
            }

            int position = Array.FindIndex(Fields, f => string.Equals(f, field, StringComparison.OrdinalIgnoreCase));
            var rows = RowTexts;
            if (position < 0 || index < 0 || index >= rows.Count)
            {
                return null;
            }

            return GridValues.Parse(((string[])rows[index])[position], FieldType(position) ?? typeof(string));
        }

        private Type FieldType(int position)
        {
            var types = FieldTypes;
            return position < types.Length && types[position] != null ? Type.GetType(types[position]) : null;
        }

        private Type ValueType(GridViewDataColumn column)
        {
            if (column is GridViewDataCheckColumn || column is GridViewDataColorEditColumn)
            {
                return column.ValueType;
            }

            int position = Array.FindIndex(Fields, f => string.Equals(f, column.FieldName, StringComparison.OrdinalIgnoreCase));
            var type = position >= 0 ? FieldType(position) : null;
            return type == null ? column.ValueType : Nullable.GetUnderlyingType(type) ?? type;
        }
    }

    /// <summary>
    /// Writes grid values as invariant text and reads them back into their types.
    /// </summary>
    internal static class GridValues
    {
        internal static string Serialize(object value)
        {
            switch (value)
            {
                case null:
                    return null;
                case Color color:
                    return "#" + color.R.ToString("x2") + color.G.ToString("x2") + color.B.ToString("x2");
                case DateTime date:
                    return date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                case IFormattable formattable:
                    return formattable.ToString(null, CultureInfo.InvariantCulture);
                default:
                    return value.ToString();
            }
        }

        internal static object Parse(string text, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(bool))
            {
                return text == "on" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
            }

            if (text == null || type == null || type == typeof(string) || type == typeof(object))
            {
                return text;
            }

            if (text.Length == 0)
            {
                return null;
            }

            try
            {
                if (type == typeof(Color))
                {
                    return ColorTranslator.FromHtml(text);
                }

                if (type == typeof(Guid))
                {
                    return Guid.Parse(text);
                }

                if (type.IsEnum)
                {
                    return Enum.Parse(type, text, true);
                }

                if (type == typeof(DateTime))
                {
                    return DateTime.Parse(text, CultureInfo.InvariantCulture);
                }

                if (type == typeof(TimeSpan))
                {
                    return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
                }

                return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException || ex is ArgumentException)
            {
                return text;
            }
        }
    }
}
