// Stands in for DevExpress: the DevExpress.Web editors the portal pages use. Each derives from the
// nearest System.Web.UI.WebControls control, keeps its value across postbacks (view state and
// posted form data, as that control does) and renders plain HTML.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DevExpress.Web
{
    public class ASPxLabel : Label
    {
    }

    public class ASPxImage : Image
    {
    }

    public class ASPxButton : Button
    {
    }

    public class ASPxCheckBox : CheckBox
    {
    }

    public class ASPxTextBox : TextBox
    {
    }

    /// <summary>
    /// A drop-down list whose Value is the selected item's value (as text), or null.
    /// ValueField and TextField name the members of the bound items.
    /// </summary>
    public class ASPxComboBox : DropDownList
    {
        public string ValueField
        {
            get { return DataValueField; }
            set { DataValueField = value; }
        }

        public string TextField
        {
            get { return DataTextField; }
            set { DataTextField = value; }
        }

        /// <summary>
        /// Setting a value that no item has leaves nothing selected.
        /// </summary>
        [Bindable(true)]
        public object Value
        {
            get
            {
                return SelectedIndex >= 0 && SelectedIndex < Items.Count ? Items[SelectedIndex].Value : null;
            }

            set
            {
                var text = value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
                ClearSelection();
                var item = text == null ? null : Items.Cast<ListItem>().FirstOrDefault(i => string.Equals(i.Value, text, StringComparison.OrdinalIgnoreCase));
                SelectedIndex = item == null ? -1 : Items.IndexOf(item);
            }
        }
    }

    /// <summary>
    /// A date in a text box (written yyyy-MM-dd). Date is DateTime.MinValue when the box is empty;
    /// a date set by code keeps its time part until the user changes the text.
    /// </summary>
    public class ASPxDateEdit : TextBox
    {
        private const string DateFormat = "yyyy-MM-dd";

        public event EventHandler DateChanged;

        public DateTime Date
        {
            get
            {
                var stored = ViewState["Date"] as DateTime?;
                if (stored.HasValue && Format(stored.Value) == Text)
                {
                    return stored.Value;
                }

                if (DateTime.TryParseExact(Text, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)
                    || DateTime.TryParse(Text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
                {
                    return date;
                }

                return DateTime.MinValue;
            }

            set
            {
                ViewState["Date"] = value;
                Text = Format(value);
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            DateChanged?.Invoke(this, e);
        }

        private static string Format(DateTime date)
        {
            return date == DateTime.MinValue ? string.Empty : date.ToString(DateFormat, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// A time of day in a text box (written HH:mm); DateTime keeps the date part it was given.
    /// </summary>
    public class ASPxTimeEdit : TextBox
    {
        private const string TimeFormat = "HH:mm";

        public DateTime DateTime
        {
            get
            {
                var stored = ViewState["DateTime"] as DateTime? ?? DateTime.MinValue;
                if (stored.ToString(TimeFormat, CultureInfo.InvariantCulture) == Text)
                {
                    return stored;
                }

                return TimeSpan.TryParse(Text, CultureInfo.InvariantCulture, out var time) ? stored.Date + time : stored;
            }

            set
            {
                ViewState["DateTime"] = value;
                Text = value.ToString(TimeFormat, CultureInfo.InvariantCulture);
            }
        }
    }

    /// <summary>
    /// A number in a text box; Value is a decimal, or null when the box is empty or not a number.
    /// </summary>
    public class ASPxSpinEdit : TextBox
    {
        public object Value
        {
            get
            {
                return decimal.TryParse(Text, NumberStyles.Number, CultureInfo.InvariantCulture, out var number) ? (object)number : null;
            }

            set
            {
                Text = value == null ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
    }

    public class ListEditItem
    {
        public ListEditItem()
        {
        }

        public ListEditItem(string text, object value)
        {
            Text = text;
            Value = value;
        }

        public string Text { get; set; }

        public object Value { get; set; }

        public bool Selected { get; set; }

        internal string ValueText => Convert.ToString(Value, CultureInfo.InvariantCulture);
    }

    public class ListEditItemCollection : Collection<ListEditItem>
    {
        public ListEditItem Add(string text, object value)
        {
            var item = new ListEditItem(text, value);
            Add(item);
            return item;
        }
    }

    /// <summary>
    /// A list (a select element, multiple choice when SelectionMode is Multiple) bound from
    /// DataSource through ValueField and TextField. Items and their selection survive postbacks;
    /// after a postback item values are text.
    /// </summary>
    [ParseChildren(true)]
    [PersistChildren(false)]
    public class ASPxListBox : WebControl, IPostBackDataHandler
    {
        public ASPxListBox()
            : base(HtmlTextWriterTag.Select)
        {
        }

        public object DataSource { get; set; }

        public string ValueField { get; set; }

        public string TextField { get; set; }

        public ListSelectionMode SelectionMode { get; set; } = ListSelectionMode.Single;

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ListEditItemCollection Items { get; } = new ListEditItemCollection();

        public override void DataBind()
        {
            base.DataBind();
            Items.Clear();
            foreach (var item in DataItems.Read(DataSource))
            {
                var value = string.IsNullOrEmpty(ValueField) ? item : DataItems.Eval(item, ValueField);
                var text = string.IsNullOrEmpty(TextField) ? Convert.ToString(item) : Convert.ToString(DataItems.Eval(item, TextField));
                Items.Add(text, value);
            }
        }

        public bool LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection postCollection)
        {
            var posted = postCollection.GetValues(UniqueID) ?? new string[0];
            foreach (var item in Items)
            {
                item.Selected = posted.Contains(item.ValueText);
            }

            return false;
        }

        public void RaisePostDataChangedEvent()
        {
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page?.RegisterRequiresPostBack(this);
        }

        protected override object SaveViewState()
        {
            var items = Items.Select(i => new Triplet(i.Text, i.ValueText, i.Selected)).ToArray();
            return new Pair(base.SaveViewState(), items);
        }

        protected override void LoadViewState(object savedState)
        {
            var pair = (Pair)savedState;
            base.LoadViewState(pair.First);
            Items.Clear();
            foreach (Triplet triplet in (object[])pair.Second)
            {
                Items.Add((string)triplet.First, triplet.Second).Selected = (bool)triplet.Third;
            }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            if (SelectionMode == ListSelectionMode.Multiple)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Multiple, "multiple");
            }

            writer.AddAttribute(HtmlTextWriterAttribute.Size, Math.Max(2, Items.Count).ToString(CultureInfo.InvariantCulture));
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            foreach (var item in Items)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Value, item.ValueText);
                if (item.Selected)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Selected, "selected");
                }

                writer.RenderBeginTag(HtmlTextWriterTag.Option);
                writer.WriteEncodedText(item.Text ?? string.Empty);
                writer.RenderEndTag();
            }
        }
    }

    /// <summary>
    /// A text box with a drop-down part: the controls of DropDownWindowTemplate are its children
    /// (found with FindControl) and render below the box. Text survives postbacks.
    /// </summary>
    [ParseChildren(true)]
    [PersistChildren(false)]
    public class ASPxDropDownEdit : WebControl, INamingContainer, IPostBackDataHandler
    {
        public ASPxDropDownEdit()
            : base(HtmlTextWriterTag.Span)
        {
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TemplateContainer(typeof(ASPxDropDownEdit))]
        [TemplateInstance(TemplateInstance.Single)]
        public ITemplate DropDownWindowTemplate { get; set; }

        public string Text
        {
            get { return (string)ViewState["Text"] ?? string.Empty; }
            set { ViewState["Text"] = value; }
        }

        public bool LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection postCollection)
        {
            var posted = postCollection[UniqueID];
            if (posted != null)
            {
                Text = posted;
            }

            return false;
        }

        public void RaisePostDataChangedEvent()
        {
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            DropDownWindowTemplate?.InstantiateIn(this);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, Text);
            writer.AddAttribute(HtmlTextWriterAttribute.ReadOnly, "readonly");
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            base.RenderContents(writer);
            writer.RenderEndTag();
        }
    }

    /// <summary>
    /// Reads items and their members from the data sources the controls are bound to.
    /// </summary>
    internal static class DataItems
    {
        /// <summary>
        /// The items of a list, a DataTable or DataView (as DataRowView) or any sequence.
        /// </summary>
        internal static IEnumerable Read(object source)
        {
            if (source is System.Data.DataTable table)
            {
                return table.DefaultView;
            }

            if (source is IListSource listSource)
            {
                return listSource.GetList();
            }

            return source as IEnumerable ?? new object[0];
        }

        /// <summary>
        /// A member of an item (a property, or a column of a DataRowView), looked up without
        /// regard to case; null when it has none.
        /// </summary>
        internal static object Eval(object item, string member)
        {
            if (item == null || string.IsNullOrEmpty(member))
            {
                return null;
            }

            var property = TypeDescriptor.GetProperties(item).Find(member, true);
            var value = property?.GetValue(item);
            return value is DBNull ? null : value;
        }

        /// <summary>
        /// The type of a member of the items of a source (from its columns or its item type),
        /// or null when it cannot be told.
        /// </summary>
        internal static Type MemberType(object source, object firstItem, string member)
        {
            if (source is System.Data.DataTable table)
            {
                source = table.DefaultView;
            }

            if (source is System.Data.DataView view)
            {
                var column = view.Table.Columns.Cast<System.Data.DataColumn>().FirstOrDefault(c => string.Equals(c.ColumnName, member, StringComparison.OrdinalIgnoreCase));
                return column?.DataType;
            }

            var itemType = firstItem?.GetType() ?? ItemType(source);
            return itemType == null ? null : TypeDescriptor.GetProperties(itemType).Find(member, true)?.PropertyType;
        }

        /// <summary>
        /// The names of the members an item of the source shows, for columns made automatically.
        /// </summary>
        internal static string[] MemberNames(object source, object firstItem)
        {
            if (source is System.Data.DataTable table)
            {
                source = table.DefaultView;
            }

            if (source is System.Data.DataView view)
            {
                return view.Table.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName).ToArray();
            }

            var itemType = firstItem?.GetType() ?? ItemType(source);
            if (itemType == null)
            {
                return new string[0];
            }

            return TypeDescriptor.GetProperties(itemType).Cast<PropertyDescriptor>()
                .Where(p => IsSimple(p.PropertyType))
                .Select(p => p.Name)
                .ToArray();
        }

        private static Type ItemType(object source)
        {
            var enumerable = source?.GetType().GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IEnumerable<>));
            return enumerable?.GetGenericArguments()[0];
        }

        private static bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
                || type == typeof(TimeSpan) || type == typeof(Guid) || type == typeof(System.Drawing.Color);
        }
    }
}
