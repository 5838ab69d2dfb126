// Stands in for DevExpress: DevExpress.Web.Data, the event arguments of a grid's row editing
// (keys and old or new values of the row, Cancel, validation errors).
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using DevExpress.Web;

namespace DevExpress.Web.Data
{
    public delegate void ASPxDataDeletingEventHandler(object sender, ASPxDataDeletingEventArgs e);

    public delegate void ASPxDataInsertingEventHandler(object sender, ASPxDataInsertingEventArgs e);

    public delegate void ASPxDataUpdatingEventHandler(object sender, ASPxDataUpdatingEventArgs e);

    public delegate void ASPxDataValidationEventHandler(object sender, ASPxDataValidationEventArgs e);

    public delegate void ASPxDataInitNewRowEventHandler(object sender, ASPxDataInitNewRowEventArgs e);

    public class ASPxDataDeletingEventArgs : CancelEventArgs
    {
        public ASPxDataDeletingEventArgs(OrderedDictionary keys, OrderedDictionary values)
        {
            Keys = keys;
            Values = values;
        }

        public OrderedDictionary Keys { get; }

        public OrderedDictionary Values { get; }
    }

    public class ASPxDataInsertingEventArgs : CancelEventArgs
    {
        public ASPxDataInsertingEventArgs(OrderedDictionary newValues)
        {
            NewValues = newValues;
        }

        public OrderedDictionary NewValues { get; }
    }

    public class ASPxDataUpdatingEventArgs : CancelEventArgs
    {
        public ASPxDataUpdatingEventArgs(OrderedDictionary keys, OrderedDictionary oldValues, OrderedDictionary newValues)
        {
            Keys = keys;
            OldValues = oldValues;
            NewValues = newValues;
        }

        public OrderedDictionary Keys { get; }

        public OrderedDictionary OldValues { get; }

        public OrderedDictionary NewValues { get; }
    }

    /// <summary>
    /// Raised before a row is inserted or updated; an error set here (on a column or the row)
    /// stops the insert or update and keeps the row in edit mode.
    /// </summary>
    public class ASPxDataValidationEventArgs : System.EventArgs
    {
        public ASPxDataValidationEventArgs(OrderedDictionary keys, OrderedDictionary oldValues, OrderedDictionary newValues)
        {
            Keys = keys;
            OldValues = oldValues;
            NewValues = newValues;
        }

        public OrderedDictionary Keys { get; }

        public OrderedDictionary OldValues { get; }

        public OrderedDictionary NewValues { get; }

        public Dictionary<GridViewColumn, string> Errors { get; } = new Dictionary<GridViewColumn, string>();

        public string RowError { get; set; } = string.Empty;

        public bool HasErrors => Errors.Count > 0 || !string.IsNullOrEmpty(RowError);
    }

    public class ASPxDataInitNewRowEventArgs : System.EventArgs
    {
        public ASPxDataInitNewRowEventArgs(OrderedDictionary newValues)
        {
            NewValues = newValues;
        }

        public OrderedDictionary NewValues { get; }
    }
}
