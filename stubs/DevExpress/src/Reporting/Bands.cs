// Stands in for DevExpress: the report bands of DevExpress.XtraReports.UI, the data-bound band
// base (XtraReportBase: DataSource, DataMember, the current row, DataSourceRowChanged) and
// DetailReportBand for sub-lists.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;

namespace DevExpress.XtraReports.UI
{
    public delegate void DataSourceRowEventHandler(object sender, DataSourceRowEventArgs e);

    public class DataSourceRowEventArgs : EventArgs
    {
        public DataSourceRowEventArgs(int currentRow, int rowCount)
        {
            CurrentRow = currentRow;
            RowCount = rowCount;
        }

        public int CurrentRow { get; }

        public int RowCount { get; }
    }

    public enum MultiColumnMode
    {
        None,
        UseColumnCount,
        UseColumnWidth
    }

    public class MultiColumn
    {
        public MultiColumnMode Mode { get; set; }
    }

    public class GroupField
    {
        public GroupField()
        {
        }

        public GroupField(string fieldName)
        {
            FieldName = fieldName;
        }

        public string FieldName { get; set; }
    }

    public class GroupFieldCollection : Collection<GroupField>
    {
        public void AddRange(GroupField[] fields)
        {
            foreach (var field in fields)
            {
                Add(field);
            }
        }
    }

    public class BandCollection : XRCollection<Band>
    {
        internal BandCollection(XRControl owner)
            : base(owner)
        {
        }
    }

    public class Band : XRControl
    {
        public Band()
        {
            SizeF = new SizeF(650f, 100f);
        }

        internal override bool PrintsText => false;
    }

    public class TopMarginBand : Band
    {
    }

    public class BottomMarginBand : Band
    {
    }

    public class ReportHeaderBand : Band
    {
    }

    public class ReportFooterBand : Band
    {
    }

    public class PageHeaderBand : Band
    {
    }

    public class PageFooterBand : Band
    {
    }

    public class DetailBand : Band
    {
        public MultiColumn MultiColumn { get; } = new MultiColumn();
    }

    /// <summary>
    /// Printed before the rows of each group: a group ends where the values of GroupFields change.
    /// Level 0 is the innermost group; rows are sorted by the group fields, outer groups first.
    /// </summary>
    public class GroupHeaderBand : Band
    {
        public GroupFieldCollection GroupFields { get; } = new GroupFieldCollection();

        public int Level { get; set; }
    }

    public class GroupFooterBand : Band
    {
        public int Level { get; set; }
    }

    /// <summary>
    /// A band that owns bands and a data source whose rows it prints one by one.
    /// </summary>
    public class XtraReportBase : Band
    {
        private IList<object> _rows;
        private int _position = -1;

        public XtraReportBase()
        {
            Bands = new BandCollection(this);
        }

        public event DataSourceRowEventHandler DataSourceRowChanged;

        public BandCollection Bands { get; }

        /// <summary>
        /// A list, a DataTable or DataView (rows as DataRowView), a DataSet (with DataMember as
        /// the table name) or any other sequence of objects.
        /// </summary>
        public object DataSource { get; set; }

        /// <summary>
        /// With a DataSource: the table of a DataSet. Without one (a DetailReportBand): the member
        /// of the master's current row that holds the sub-list, or the name of a DataRelation.
        /// </summary>
        public string DataMember { get; set; }

        /// <summary>
        /// The row being printed, or null outside printing.
        /// </summary>
        public object GetCurrentRow()
        {
            return _rows != null && _position >= 0 && _position < _rows.Count ? _rows[_position] : null;
        }

        /// <summary>
        /// Reads the rows to print from DataSource, or from DataMember of the master's row.
        /// Returns null when the band has no data of its own (it then prints once).
        /// </summary>
        internal IList<object> OpenRows()
        {
            _position = -1;
            if (DataSource != null)
            {
                _rows = ReportData.GetRows(DataSource, DataMember);
            }
            else if (!string.IsNullOrEmpty(DataMember) && Parent is XtraReportBase master)
            {
                _rows = ReportData.GetChildRows(master.GetCurrentRow(), DataMember);
            }
            else
            {
                _rows = null;
            }

            return _rows;
        }

        internal void MoveTo(int position)
        {
            _position = position;
            DataSourceRowChanged?.Invoke(this, new DataSourceRowEventArgs(position, _rows.Count));
        }

        internal void Close()
        {
            _rows = null;
            _position = -1;
        }

        /// <summary>
        /// A field of the current row, looked up without regard to case; if this band's row lacks
        /// it, the master's row is tried.
        /// </summary>
        internal object GetFieldValue(string field)
        {
            if (ReportData.TryGetValue(GetCurrentRow(), field, out var value))
            {
                return value;
            }

            return Parent is XtraReportBase master ? master.GetFieldValue(field) : null;
        }

        internal override IEnumerable<XRControl> Children => Bands.Cast<XRControl>().Concat(Controls);
    }

    /// <summary>
    /// A sub-list printed under each row of its master, with its own data source and bands.
    /// </summary>
    public class DetailReportBand : XtraReportBase
    {
        public int Level { get; set; }
    }

    /// <summary>
    /// Reads rows and fields from the data sources a report can have.
    /// </summary>
    internal static class ReportData
    {
        internal static IList<object> GetRows(object source, string member)
        {
            if (source is DataSet dataSet)
            {
                source = string.IsNullOrEmpty(member) ? dataSet.Tables[0] : dataSet.Tables[member];
            }

            if (source is DataTable table)
            {
                source = table.DefaultView;
            }
            else if (source is IListSource listSource)
            {
                source = listSource.GetList();
            }

            if (source is IEnumerable sequence && !(source is string))
            {
                return sequence.Cast<object>().ToList();
            }

            return source == null ? new List<object>() : new List<object> { source };
        }

        internal static IList<object> GetChildRows(object masterRow, string member)
        {
            if (masterRow is DataRowView rowView && rowView.Row.Table.ChildRelations.Contains(member))
            {
                return rowView.CreateChildView(member).Cast<object>().ToList();
            }

            return TryGetValue(masterRow, member, out var value) ? GetRows(value, null) : new List<object>();
        }

        /// <summary>
        /// Follows a field path ("Field" or "Member.Field") through DataRowView, DataRow,
        /// dictionaries and public properties or fields, ignoring case.
        /// </summary>
        internal static bool TryGetValue(object row, string path, out object value)
        {
            value = null;
            if (row == null || string.IsNullOrWhiteSpace(path))
            {
                return false;
            }

            object current = row;
            foreach (var rawPart in path.Split('.'))
            {
                var part = rawPart.Trim();
                if (current is DataRowView rowView)
                {
                    current = rowView.Row;
                }

                if (current is DataRow dataRow)
                {
                    var column = dataRow.Table.Columns.Cast<DataColumn>().FirstOrDefault(c => string.Equals(c.ColumnName, part, StringComparison.OrdinalIgnoreCase));
                    if (column == null)
                    {
                        return false;
                    }

                    current = dataRow[column];
                }
                else if (current is IDictionary dictionary)
                {
                    var key = dictionary.Keys.Cast<object>().FirstOrDefault(k => string.Equals(Convert.ToString(k), part, StringComparison.OrdinalIgnoreCase));
                    if (key == null)
                    {
                        return false;
                    }

                    current = dictionary[key];
                }
                else if (current != null)
                {
                    const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase;
                    var property = current.GetType().GetProperties(flags).FirstOrDefault(p => string.Equals(p.Name, part, StringComparison.OrdinalIgnoreCase) && p.GetIndexParameters().Length == 0);
                    if (property != null)
                    {
                        current = property.GetValue(current, null);
                    }
                    else
                    {
                        var field = current.GetType().GetField(part, flags);
                        if (field == null)
                        {
                            return false;
                        }

                        current = field.GetValue(current);
                    }
                }
                else
                {
                    return false;
                }
            }

            value = current is DBNull ? null : current;
            return true;
        }
    }
}
