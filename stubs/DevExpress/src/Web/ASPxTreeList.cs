// Stands in for DevExpress: DevExpress.Web.ASPxTreeList, a tree of check boxes bound from a flat
// list (KeyFieldName and ParentFieldName); nodes, their column texts and the selection survive
// postbacks.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DevExpress.Web.ASPxTreeList
{
    public class TreeListDataColumn
    {
        public string FieldName { get; set; }

        public string Caption { get; set; }
    }

    public class TreeListColumnCollection : Collection<TreeListDataColumn>
    {
    }

    public class TreeListNode
    {
        private readonly Dictionary<string, string> _texts;

        internal TreeListNode(string key, string parentKey, object dataItem, Dictionary<string, string> texts)
        {
            Key = key;
            ParentKey = parentKey;
            DataItem = dataItem;
            _texts = texts;
        }

        public string Key { get; }

        /// <summary>
        /// The bound item; null after a postback that did not bind the tree again.
        /// </summary>
        public object DataItem { get; }

        public bool Selected { get; set; }

        public TreeListNode ParentNode { get; internal set; }

        public List<TreeListNode> ChildNodes { get; } = new List<TreeListNode>();

        internal string ParentKey { get; }

        internal Dictionary<string, string> Texts => _texts;

        /// <summary>
        /// A member of the bound item, or after a postback the text kept for a column field.
        /// </summary>
        public object GetValue(string fieldName)
        {
            if (DataItem != null)
            {
                return DataItems.Eval(DataItem, fieldName);
            }

            return _texts.TryGetValue(fieldName, out var text) ? text : null;
        }
    }

    [ParseChildren(true)]
    [PersistChildren(false)]
    public class ASPxTreeList : WebControl, IPostBackDataHandler
    {
        private List<TreeListNode> _all = new List<TreeListNode>();

        public ASPxTreeList()
            : base(HtmlTextWriterTag.Div)
        {
        }

        public object DataSource { get; set; }

        public string KeyFieldName { get; set; }

        public string ParentFieldName { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public TreeListColumnCollection Columns { get; } = new TreeListColumnCollection();

        /// <summary>
        /// The nodes without a parent in the tree.
        /// </summary>
        public List<TreeListNode> Nodes => _all.Where(n => n.ParentNode == null).ToList();

        public override void DataBind()
        {
            OnDataBinding(EventArgs.Empty);
            var nodes = new List<TreeListNode>();
            foreach (var item in DataItems.Read(DataSource))
            {
                var texts = Columns.Where(c => !string.IsNullOrEmpty(c.FieldName))
                    .ToDictionary(c => c.FieldName, c => Convert.ToString(DataItems.Eval(item, c.FieldName), CultureInfo.InvariantCulture), StringComparer.OrdinalIgnoreCase);
                nodes.Add(new TreeListNode(Text(item, KeyFieldName), Text(item, ParentFieldName), item, texts));
            }

            Link(nodes);
        }

        public List<TreeListNode> GetSelectedNodes()
        {
            return _all.Where(n => n.Selected).ToList();
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            if (IsEnabled)
            {
                var posted = postCollection.GetValues(UniqueID) ?? new string[0];
                foreach (var node in _all)
                {
                    node.Selected = posted.Contains(node.Key);
                }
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
            var nodes = _all.Select(n => new object[] { n.Key, n.ParentKey, n.Selected, n.Texts.Keys.ToArray(), n.Texts.Values.ToArray() }).ToArray();
            return new Pair(base.SaveViewState(), nodes);
        }

        protected override void LoadViewState(object savedState)
        {
            var pair = (Pair)savedState;
            base.LoadViewState(pair.First);
            var nodes = new List<TreeListNode>();
            foreach (object[] saved in (object[])pair.Second)
            {
                var names = (string[])saved[3];
                var values = (string[])saved[4];
                var texts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                for (int i = 0; i < names.Length; i++)
                {
                    texts[names[i]] = values[i];
                }

                nodes.Add(new TreeListNode((string)saved[0], (string)saved[1], null, texts) { Selected = (bool)saved[2] });
            }

            Link(nodes);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            RenderNodes(writer, Nodes);
        }

        /// <summary>
        /// Writes the tree as nested ul and li elements. Each node is a check box named with
        /// UniqueID and valued with its key, followed by its column texts joined with spaces.
        /// DevExpress instead renders a table-based tree with expand buttons and its own client
        /// script.
        /// </summary>
        private void RenderNodes(HtmlTextWriter writer, List<TreeListNode> nodes)
        {
            if (nodes.Count == 0)
            {
                return;
            }

            writer.RenderBeginTag(HtmlTextWriterTag.Ul);
            foreach (var node in nodes)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Li);
                writer.AddAttribute(HtmlTextWriterAttribute.Type, "checkbox");
                writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
                writer.AddAttribute(HtmlTextWriterAttribute.Value, node.Key ?? string.Empty);
                if (node.Selected)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Checked, "checked");
                }

                if (!IsEnabled)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
                }

                writer.RenderBeginTag(HtmlTextWriterTag.Input);
                writer.RenderEndTag();
                writer.WriteEncodedText(string.Join(" ", Columns.Select(c => node.GetValue(c.FieldName)).Select(v => Convert.ToString(v))));
                RenderNodes(writer, node.ChildNodes);
                writer.RenderEndTag();
            }

            writer.RenderEndTag();
        }

        private void Link(List<TreeListNode> nodes)
        {
            var byKey = new Dictionary<string, TreeListNode>();
            foreach (var node in nodes.Where(n => n.Key != null))
            {
                byKey[node.Key] = node;
            }

            foreach (var node in nodes)
            {
                if (node.ParentKey != null && node.ParentKey != node.Key && byKey.TryGetValue(node.ParentKey, out var parent))
                {
                    node.ParentNode = parent;
                    parent.ChildNodes.Add(node);
                }
            }

            _all = nodes;
        }

        private static string Text(object item, string field)
        {
            return string.IsNullOrEmpty(field) ? null : Convert.ToString(DataItems.Eval(item, field), CultureInfo.InvariantCulture);
        }
    }
}
