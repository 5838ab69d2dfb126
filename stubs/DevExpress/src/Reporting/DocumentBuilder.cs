// Stands in for DevExpress: the document building of XtraReports. Each band instance prints as
// text lines (the labels of one height form one line, each table row one line with its cells
// separated by " | "); bands are stacked on pages of the report's size, with the page header and
// footer on every page.
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    /// <summary>
    /// Lays out a report as plain text lines at vertical offsets, where DevExpress places every
    /// control at its own position and size and draws it with its font. Build walks the report
    /// header, the page header, each data level with its group headers and footers, detail band and
    /// sub-lists, then the report footer. It keeps one current page and a vertical position, and
    /// when a band no longer fits above the page footer it closes the page and opens a new one with
    /// the page header.
    /// </summary>
    internal class DocumentBuilder
    {
        /// <summary>
        /// Height of one printed text line, in hundredths of an inch (as written by the PDF export).
        /// </summary>
        internal const float LineHeight = 12f;

        /// <summary>
        /// Average width of one character at the export's font size, in hundredths of an inch.
        /// </summary>
        internal const float CharWidth = 5.5f;

        private readonly XtraReport _report;
        private readonly PageList _pages;
        private readonly float _pageHeight;
        private readonly float _pageWidth;
        private Page _page;
        private float _y;
        private bool _pageHasBody;

        internal DocumentBuilder(XtraReport report, PageList pages)
        {
            _report = report;
            _pages = pages;
            bool swap = report.Landscape && report.PageHeight > report.PageWidth;
            _pageHeight = swap ? report.PageWidth : report.PageHeight;
            _pageWidth = swap ? report.PageHeight : report.PageWidth;
        }

        private float TopMargin => _report.Margins?.Top ?? 0f;

        private float BottomMargin => _report.Margins?.Bottom ?? 0f;

        /// <summary>
        /// Long lines are wrapped at a character count taken from the printable page width and a
        /// fixed average character width, not within each control's own width measured in its font
        /// as DevExpress does.
        /// </summary>
        private int MaxChars => Math.Max(20, (int)((_pageWidth - (_report.Margins?.Left ?? 0f) - (_report.Margins?.Right ?? 0f)) / CharWidth));

        internal void Build()
        {
            _pages.Clear();
            StartPage();
            Emit(Find<ReportHeaderBand>(_report), _report);
            Emit(Find<PageHeaderBand>(_report), _report);
            PrintLevel(_report, true);
            EndPage();
            CloseLevels(_report);
        }

        private static T Find<T>(XtraReportBase level) where T : Band
        {
            return level.Bands.OfType<T>().FirstOrDefault();
        }

        private static void CloseLevels(XtraReportBase level)
        {
            level.Close();
            foreach (var child in level.Bands.OfType<DetailReportBand>())
            {
                CloseLevels(child);
            }
        }

        /// <summary>
        /// Prints one data level: its rows in group order, each with the group headers and footers
        /// it opens or closes, the detail band and the sub-lists.
        /// </summary>
        private void PrintLevel(XtraReportBase level, bool root)
        {
            var detail = Find<DetailBand>(level);
            var headers = level.Bands.OfType<GroupHeaderBand>().OrderByDescending(b => b.Level).ToList();
            var footers = level.Bands.OfType<GroupFooterBand>().ToList();
            var subReports = level.Bands.OfType<DetailReportBand>().OrderBy(b => b.Level).ToList();

            if (!root)
            {
                Emit(Find<ReportHeaderBand>(level), level);
            }

            var rows = level.OpenRows();
            if (rows == null)
            {
                Emit(detail, level);
                foreach (var subReport in subReports)
                {
                    PrintLevel(subReport, false);
                }
            }
            else
            {
                // Rows are always sorted ascending by every group field in turn; DevExpress
                // follows each group field's sort order, which can also be descending or none.
                SortByGroups(rows, headers);
                for (int i = 0; i < rows.Count; i++)
                {
                    int changed = i == 0 ? 0 : FirstChangedGroup(headers, rows[i - 1], rows[i]);
                    if (i > 0)
                    {
                        PrintFooters(level, headers, footers, changed);
                    }

                    level.MoveTo(i);
                    for (int g = changed; g < headers.Count; g++)
                    {
                        Emit(headers[g], level);
                    }

                    Emit(detail, level);
                    foreach (var subReport in subReports)
                    {
                        PrintLevel(subReport, false);
                    }
                }

                if (rows.Count > 0)
                {
                    PrintFooters(level, headers, footers, 0);
                }
            }

            Emit(Find<ReportFooterBand>(level), level);
        }

        private void PrintFooters(XtraReportBase level, List<GroupHeaderBand> headers, List<GroupFooterBand> footers, int from)
        {
            for (int g = headers.Count - 1; g >= from; g--)
            {
                Emit(footers.FirstOrDefault(f => f.Level == headers[g].Level), level);
            }
        }

        private static object[] GroupKey(GroupHeaderBand header, object row)
        {
            return header.GroupFields.Select(f => ReportData.TryGetValue(row, f.FieldName, out var value) ? value : null).ToArray();
        }

        private static int FirstChangedGroup(List<GroupHeaderBand> headers, object previous, object current)
        {
            for (int g = 0; g < headers.Count; g++)
            {
                if (!GroupKey(headers[g], previous).SequenceEqual(GroupKey(headers[g], current)))
                {
                    return g;
                }
            }

            return headers.Count;
        }

        /// <summary>
        /// Orders the rows by the group fields, outer groups first, keeping the data order within
        /// a group.
        /// </summary>
        private static void SortByGroups(IList<object> rows, List<GroupHeaderBand> headers)
        {
            var fields = headers.SelectMany(h => h.GroupFields).Select(f => f.FieldName).ToList();
            if (fields.Count == 0)
            {
                return;
            }

            var sorted = rows.Select((row, index) => new { row, index }).ToList();
            sorted.Sort((a, b) =>
            {
                foreach (var field in fields)
                {
                    ReportData.TryGetValue(a.row, field, out var x);
                    ReportData.TryGetValue(b.row, field, out var y);
                    int result = CompareValues(x, y);
                    if (result != 0)
                    {
                        return result;
                    }
                }

                return a.index.CompareTo(b.index);
            });
            for (int i = 0; i < rows.Count; i++)
            {
                rows[i] = sorted[i].row;
            }
        }

        private static int CompareValues(object x, object y)
        {
            if (x == null || y == null)
            {
                return x == null ? (y == null ? 0 : -1) : 1;
            }

            if (x is string a && y is string b)
            {
                return string.Compare(a, b, StringComparison.CurrentCulture);
            }

            return x is IComparable comparable && x.GetType() == y.GetType() ? comparable.CompareTo(y) : string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
        }

        private void StartPage()
        {
            _page = new Page(_pages.Count);
            _pages.Add(_page);
            _y = 0f;
            var top = Find<TopMarginBand>(_report);
            Place(Render(top, _report), 0f);
            _y = TopMargin;
            _pageHasBody = false;
        }

        private void EndPage()
        {
            var footer = Find<PageFooterBand>(_report);
            var lines = Render(footer, _report);
            if (lines != null)
            {
                Place(lines, _pageHeight - BottomMargin - Height(footer, lines));
            }

            var bottom = Find<BottomMarginBand>(_report);
            Place(Render(bottom, _report), _pageHeight - BottomMargin);
        }

        /// <summary>
        /// Prints a band at the current position, starting a new page (with the page header) when
        /// it does not fit above the page footer.
        /// </summary>
        private void Emit(Band band, XtraReportBase level)
        {
            var lines = Render(band, level);
            if (lines == null)
            {
                return;
            }

            float height = Height(band, lines);
            var footer = Find<PageFooterBand>(_report);
            float limit = _pageHeight - BottomMargin - (footer != null && footer.Visible ? footer.HeightF : 0f);
            // A band that does not fit always moves whole to a new page and is never split, while
            // DevExpress can split a growing band across pages.
            if (_pageHasBody && _y + height > limit)
            {
                EndPage();
                StartPage();
                var pageHeader = Find<PageHeaderBand>(_report);
                if (band != pageHeader)
                {
                    Emit(pageHeader, _report);
                }
            }

            Place(lines, _y);
            _y += height;
            if (!(band is PageHeaderBand))
            {
                _pageHasBody = true;
            }
        }

        private static float Height(Band band, List<string> lines)
        {
            return Math.Max(band.HeightF, lines.Count * LineHeight);
        }

        private void Place(List<string> lines, float top)
        {
            if (lines == null)
            {
                return;
            }

            for (int i = 0; i < lines.Count; i++)
            {
                _page.Lines.Add(new PrintedLine(top + i * LineHeight, lines[i]));
            }
        }

        /// <summary>
        /// Prints one instance of a band: binds the "[field]" texts to the current row, raises
        /// BeforePrint (a cancelled control prints nothing) and then PrintOnPage for every control,
        /// reads the texts to print and puts the bound texts back. Returns null when the band does
        /// not print.
        /// </summary>
        private List<string> Render(Band band, XtraReportBase level)
        {
            if (band == null || !band.Visible || !band.RaiseBeforePrint())
            {
                return null;
            }

            var controls = new List<XRControl>();
            Collect(band, controls);

            var templates = new Dictionary<XRControl, string>();
            foreach (var control in controls.Where(c => c.PrintsText && c.HasFields))
            {
                templates[control] = control.Text;
                control.Text = control.BindText(level.GetFieldValue);
                control.Bound = true;
            }

            try
            {
                var cancelled = new HashSet<XRControl>();
                foreach (var control in controls)
                {
                    if (cancelled.Contains(control.Parent) || !control.RaiseBeforePrint())
                    {
                        cancelled.Add(control);
                    }
                }

                var printed = controls.Where(c => !cancelled.Contains(c) && IsShown(c, band)).ToList();
                foreach (var control in printed)
                {
                    // The page count passed here is the number of pages built so far, so it grows
                    // while the report is laid out; DevExpress raises PrintOnPage on the finished
                    // document, where the page count is the total.
                    control.RaisePrintOnPage(_page.Index, _pages.Count);
                }

                return Lines(printed.Where(c => IsShown(c, band)).ToList());
            }
            finally
            {
                foreach (var pair in templates)
                {
                    pair.Key.Text = pair.Value;
                    pair.Key.Bound = false;
                }
            }
        }

        private static void Collect(XRControl parent, List<XRControl> controls)
        {
            foreach (var child in parent.Children)
            {
                if (child is Band)
                {
                    continue;
                }

                controls.Add(child);
                Collect(child, controls);
            }
        }

        private static bool IsShown(XRControl control, Band band)
        {
            for (var c = control; c != null && c != band; c = c.Parent)
            {
                if (!c.Visible)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Orders the printed texts top to bottom: labels at the same height share a line, every
        /// table row is a line of its own, multi-line texts are split and long lines wrapped.
        /// </summary>
        private List<string> Lines(List<XRControl> printed)
        {
            var items = new List<Tuple<float, float, string, bool>>();
            foreach (var control in printed.Where(c => c.PrintsText))
            {
                var text = control.PrintedText() ?? string.Empty;
                if (control is XRTableCell cell && cell.Row != null)
                {
                    continue;
                }

                foreach (var part in text.Replace("\r", string.Empty).Split('\n'))
                {
                    items.Add(Tuple.Create(control.LocationFloat.Y, control.LocationFloat.X, part, false));
                }
            }

            foreach (var row in printed.OfType<XRTableRow>())
            {
                var table = row.Parent as XRTable;
                float top = (table?.LocationFloat.Y ?? 0f) + row.Index * 0.01f;
                var cells = row.Cells.Where(printed.Contains).Select(c => c.PrintedText() ?? string.Empty);
                items.Add(Tuple.Create(top, table?.LocationFloat.X ?? 0f, string.Join(" | ", cells), true));
            }

            var lines = new List<string>();
            var line = new List<Tuple<float, float, string, bool>>();
            foreach (var item in items.Where(i => !string.IsNullOrWhiteSpace(i.Item3.Replace("|", string.Empty))).OrderBy(i => i.Item1))
            {
                if (line.Count > 0 && (item.Item4 || line[0].Item4 || Math.Abs(item.Item1 - line[0].Item1) >= 1f))
                {
                    lines.Add(string.Join("  ", line.OrderBy(i => i.Item2).Select(i => i.Item3)));
                    line.Clear();
                }

                line.Add(item);
            }

            if (line.Count > 0)
            {
                lines.Add(string.Join("  ", line.OrderBy(i => i.Item2).Select(i => i.Item3)));
            }

            return Wrap(lines);
        }

        private List<string> Wrap(List<string> lines)
        {
            var result = new List<string>();
            foreach (var line in lines)
            {
                var rest = line;
                while (rest.Length > MaxChars)
                {
                    int cut = rest.LastIndexOf(' ', MaxChars);
                    if (cut <= 0)
                    {
                        cut = MaxChars;
                    }

                    result.Add(rest.Substring(0, cut));
                    rest = rest.Substring(cut).TrimStart();
                }

                result.Add(rest);
            }

            return result;
        }
    }
}
