/*
 * Turns time-tracking data into TXT or XLSX export files, driven by export model definitions read
 * from the database. The Build*Rows methods load absences, extra hours, vacations or movements for
 * a set of employees and shape them into DynamicExportReportViewModel rows. BuildValuesForExport
 * flattens each row into a FieldKey-to-string dictionary whose keys ignore case, and the caller
 * pairs each dictionary with a model id and passes the list to GenerateTxtFromModels or
 * GenerateExcelFromModels. Both generators load each model and its fields once, then send every
 * value through ApplyFormatting (format tokens, duration, decimal or date conversion, quoting) and
 * ApplyFixedWidth (truncation and padding). The only instance state is the Logic reference, which
 * supplies database access, schedules, auxiliary tables and parameters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using ClosedXML.Excel;
using track.application;
using track.application.Dtos.Aggregates;
using track.application.ReportViewModel;
using track.domain;
using track.domain.Entities;

namespace time.track.logic
{
    /// <summary>
    /// Engine responsible for generating TXT/XLSX exports based on
    /// export models (TGt_ExportModel / TGt_ExportModelField and AuxiliarDataCatalog).
    /// </summary>
    public class DynamicExportEngine
    {
        /// <summary>
        /// Source of every lookup done here: Database for models, fields, absences, extra hours,
        /// vacations, movements and parent tasks; Core for schedules and the per-employee
        /// extra-hours minimum; AuxiliarTables for extra-hour types and tasks; Parameters for the
        /// vacations code. Only the instance methods use it; the formatting helpers are static.
        /// </summary>
        private readonly Logic _logic;

        public DynamicExportEngine(Logic logic)
        {
            _logic = logic;
        }

        /// <summary>
        /// Generates a TXT file using the provided export models.
        /// Each line can reference a different model (mixed endpoints).
        /// The caller must supply the model id and the field-value dictionary for each line.
        /// </summary>
        /// <param name="lines">
        /// List of tuples: (ModelId, FieldValues) where FieldValues is a dictionary [FieldKey] = value as string.
        /// The caller is responsible for mapping domain data to FieldValues.
        /// </param>
        /// <param name="path">Output file path.</param>
        public void GenerateTxtFromModels(
            List<(Guid ModelId, IDictionary<string, string> Values)> lines,
            string path)
        {
            // Null lines or a blank path throw before any directory work. An empty list is
            // allowed: the StreamWriter below is still opened, so an empty file is created or an
            // existing one is overwritten.
            if (lines == null)
            {
                throw new ArgumentNullException("lines");
            }
            if (String.IsNullOrWhiteSpace(path))
            {
                throw new ArgumentNullException("path");
            }

            Utils.EnsureDirectoryExists(path);

            // Pre-load models and fields.
            var cache = new Dictionary<Guid, (ExportModelDto Model, List<ExportModelFieldDto> Fields)>();

            // The whole file uses one encoding, taken from the model of the first line only, so
            // later lines cannot change it. A missing model, a blank name or a name that
            // Encoding.GetEncoding rejects falls back to UTF-8 through ResolveEncoding.
            Encoding encoding = Encoding.UTF8;
            if (lines.Count > 0)
            {
                var first = _logic.Database.GetExportModelDto(lines[0].ModelId);
                encoding = ResolveEncoding(first?.Encoding);
            }

            // Holds the ids of models whose header has already been written. A model that appears
            // on many lines therefore gets its header only once, before its first line, even when
            // lines of several models are interleaved.
            var headerWrittenModels = new HashSet<Guid>();

            using (var writer = new StreamWriter(path, false, encoding))
            {
                foreach (var (modelId, values) in lines)
                {
                    // Models are fetched and cached on first use. A model that is not found, or
                    // that has no fields, is never cached, so its line is dropped and the same
                    // lookup is repeated for every later line with that id.
                    if (!cache.TryGetValue(modelId, out var entry))
                    {
                        var model = _logic.Database.GetExportModelDto(modelId);
                        if (model == null)
                        {
                            continue;
                        }

                        // Column order does not depend on the order returned here, because
                        // BuildTxtLine and BuildTxtHeaderLine both sort the fields by FieldOrder.
                        var fields = _logic.Database.GetExportModelFieldWithCatalogDtoByModel(modelId, true);
                        if (fields == null || fields.Count == 0)
                        {
                            continue;
                        }

                        entry = (model, fields);
                        cache[modelId] = entry;
                    }

                    // NewLine is reset on every line because consecutive lines may belong to
                    // models with different line endings; the header, the blank separator and the
                    // data line written below all use the current model's ending.
                    writer.NewLine = ResolveNewLine(entry.Model.NewLine);

                    // With HasHeader set, the header is written just before the first data line of
                    // that model. In a mixed file, each model's header therefore appears at the
                    // point where that model first shows up, not all at the top.
                    if (entry.Model.HasHeader && !headerWrittenModels.Contains(entry.Model.Id))
                    {
                        var headerLine = BuildTxtHeaderLine(entry.Model, entry.Fields, true);
                        writer.WriteLine(headerLine);
                        // Header and data are separated by one blank line.
                        writer.WriteLine(String.Empty);
                        headerWrittenModels.Add(entry.Model.Id);
                    }

                    // Statistics fields are kept because true is passed. A line is skipped only
                    // when it renders to an empty string, which happens when the model has no
                    // delimiter and every field formats and pads to nothing; with a delimiter and
                    // two or more fields, the separators alone make it non-empty.
                    var lineStr = BuildTxtLine(values, entry.Model, entry.Fields, true);
                    if (!String.IsNullOrEmpty(lineStr))
                    {
                        writer.WriteLine(lineStr);
                    }
                }
            }
        }

        /// <summary>
        /// Generates an XLSX file using the provided export models.
        /// Lines are grouped into worksheets by the sheet name of their model.
        /// The caller is responsible for mapping domain data to FieldValues.
        /// </summary>
        /// <param name="lines">
        /// List of tuples: (ModelId, FieldValues) where FieldValues is a dictionary [FieldKey] = value as string.
        /// </param>
        /// <param name="path">Output file path.</param>
        /// <param name="periodStart">Optional period start date to display in a header above the table.</param>
        /// <param name="periodEnd">Optional period end date to display in a header above the table.</param>
        /// <param name="includePeriodHeader">Whether to insert a header row with period dates above tables.</param>
        public void GenerateExcelFromModels(List<(Guid ModelId, IDictionary<string, string> Values)> lines,
            string path,
            DateTime? periodStart = null,
            DateTime? periodEnd = null,
            bool includePeriodHeader = false)
        {
            // Same argument checks as the TXT path. Here an empty list returns right after the
            // directory step, before any workbook is built, so no file is produced.
            if (lines == null)
                throw new ArgumentNullException("lines");

            if (string.IsNullOrWhiteSpace(path))
                throw new ArgumentNullException("path");

            Utils.EnsureDirectoryExists(path);

            if (lines.Count == 0)
                return;

            // Pre-load models and their fields (by ModelId).
            var cache = new Dictionary<Guid, (ExportModelDto Model, List<ExportModelFieldDto> Fields)>();

            // Works in three passes over the workbook. The first puts lines into buckets by sheet
            // name. The second builds one DataTable per sheet, with columns merged from every
            // model on that sheet. The last adds the optional period header and sizes the columns
            // before saving.
            using (var pck = new XLWorkbook())
            {
                // Group lines by worksheet name.
                var worksheetLines = new Dictionary<string, List<(Guid ModelId, IDictionary<string, string> Values)>>(StringComparer.OrdinalIgnoreCase);

                // Lines whose model is missing or has no fields are dropped here and never reach a
                // worksheet. The cache filled here is reused below to build both the columns and
                // the rows.
                foreach (var (modelId, values) in lines)
                {
                    if (!cache.TryGetValue(modelId, out var entry))
                    {
                        var model = _logic.Database.GetExportModelDto(modelId);
                        if (model == null)
                        {
                            continue;
                        }

                        var fields = _logic.Database.GetExportModelFieldWithCatalogDtoByModel(modelId, true);
                        if (fields == null || fields.Count == 0)
                        {
                            continue;
                        }

                        entry = (model, fields);
                        cache[modelId] = entry;
                    }

                    // Models with the same resolved name, after characters are removed and the
                    // name is cut to 31 characters, land on the same sheet even when their field
                    // layouts differ.
                    var sheetName = ResolveSheetNameForExcel(entry.Model);

                    if (!worksheetLines.TryGetValue(sheetName, out var list))
                    {
                        list = new List<(Guid ModelId, IDictionary<string, string> Values)>();
                        worksheetLines[sheetName] = list;
                    }

                    list.Add((modelId, values));
                }

                // Create one worksheet per distinct worksheet Name (SheetName or EntityType).
                foreach (var kvp in worksheetLines)
                {
                    string wsName = kvp.Key;
                    var linesForWorksheet = kvp.Value;

                    // The columns come from every distinct model on this sheet, in order of first
                    // appearance in the lines, merged by FieldOrder. When two models both define
                    // order 2, only the first model's field supplies the header, and the merged
                    // list is sorted by FieldOrder. Example: model A with orders 1 and 2 and model
                    // B with orders 2 and 5 give columns 1, 2 and 5, headed by A's 1, A's 2 and
                    // B's 5.
                    if (linesForWorksheet.Count == 0)
                        continue;

                    // Horizontal ordering by FieldOrder
                    var allFields = linesForWorksheet
                        .Select(x => x.ModelId)
                        .Distinct()
                        .Where(id => cache.ContainsKey(id))
                        .SelectMany(id => cache[id].Fields)
                        .GroupBy(f => f.FieldOrder)
                        .Select(g => g.OrderBy(x => x.FieldOrder).First())
                        .OrderBy(f => f.FieldOrder)
                        .ToList();

                    // Build a DataTable so ClosedXML can create the worksheet headers + formatting
                    var dt = new System.Data.DataTable();

                    // Ensure unique column names for ClosedXML
                    var sanitizedHeaders = new List<string>();
                    // Column names must be unique, and ClosedXML turns them into the table's
                    // header row. Duplicates, compared ignoring case, get a numeric suffix:
                    // headers "Date", "date" and "Date" become "Date", "date_2" and "Date_3".
                    var usedHeaders = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

                    foreach (var col in allFields)
                    {
                        // Header text falls back to FieldKey and then to col_ plus the order, so a
                        // field at order 4 with neither becomes "col_4".
                        string baseHeader = !String.IsNullOrWhiteSpace(col.HeaderText)
                            ? col.HeaderText
                            : (col.FieldKey ?? String.Empty);

                        if (String.IsNullOrWhiteSpace(baseHeader))
                            baseHeader = $"col_{col.FieldOrder}";

                        string finalHeader = baseHeader;
                        int suffix = 2;

                        while (usedHeaders.Contains(finalHeader))
                        {
                            finalHeader = $"{baseHeader}_{suffix}";
                            suffix++;
                        }

                        usedHeaders.Add(finalHeader);
                        sanitizedHeaders.Add(finalHeader);

                        // All columns are treated as strings
                        dt.Columns.Add(finalHeader, typeof(string));
                    }

                    // Add data rows
                    foreach (var (modelId, values) in linesForWorksheet)
                    {
                        // Each line on this sheet has a cached model, since only cached lines were
                        // put into buckets. Each row is filled from its own model's fields, not
                        // from the merged column list.
                        if (!cache.TryGetValue(modelId, out var entry))
                            continue;

                        var row = dt.NewRow();

                        for (int i = 0; i < allFields.Count; i++)
                        {
                            var col = allFields[i];
                            // Matching is by FieldOrder alone, so a column that comes from another
                            // model is left blank in this row. If a model defines the same
                            // FieldOrder twice, only its first such field is used.
                            var fieldDef = entry.Fields.FirstOrDefault(x => x.FieldOrder == col.FieldOrder);

                            if (fieldDef == null)
                            {
                                row[i] = String.Empty; // Keep column alignment.
                                continue;
                            }

                            string raw = String.Empty;
                            bool isDefaultRaw = false;

                            // Unlike the TXT path, a FieldKey made only of whitespace counts as
                            // missing here. Whether the lookup ignores case depends on the
                            // caller's dictionary; the one from BuildValuesForExport does ignore
                            // it.
                            if (values != null && !String.IsNullOrWhiteSpace(fieldDef.FieldKey) &&
                                values.TryGetValue(fieldDef.FieldKey, out var existingValue))
                            {
                                raw = existingValue ?? String.Empty;
                            }

                            // An empty value, from a missing key or an empty string, takes the
                            // field's DefaultValue and is flagged so ApplyFormatting can keep its
                            // spaces. A value made only of whitespace is not empty, so it is kept
                            // until trimming.
                            if (String.IsNullOrEmpty(raw) && !String.IsNullOrEmpty(fieldDef.DefaultValue))
                            {
                                raw = fieldDef.DefaultValue;
                                isDefaultRaw = true;
                            }

                            // Cells go through the same formatting and fixed-width rules as TXT
                            // lines, including quoting when the model has a delimiter, and every
                            // DataTable column is typed as string.
                            var formatted = ApplyFormatting(raw, fieldDef, entry.Model, isDefaultRaw);
                            var normalized = ApplyFixedWidth(formatted, fieldDef);

                            row[i] = normalized;
                        }

                        dt.Rows.Add(row);
                    }

                    // ClosedXML creates the worksheet from the DataTable, writing the column names
                    // as the header row and the data rows beneath it.
                    pck.Worksheets.Add(dt, wsName);
                }

                foreach (IXLWorksheet ws in pck.Worksheets)
                {
                    // The period header needs both the flag and at least one date.
                    // InsertRowsAbove(2) pushes the table down two rows: row 1 gets the label
                    // "Periodo", with the start date in column B and the end date in column C, row
                    // 2 stays blank, and the table header moves to row 3. A missing date leaves
                    // its cell empty.
                    if (includePeriodHeader && (periodStart.HasValue || periodEnd.HasValue))
                    {
                        ws.Row(1).InsertRowsAbove(2);
                        ws.Row(1).Cell(1).Value = "Periodo";

                        if (periodStart.HasValue)
                        {
                            ws.Row(1).Cell(2).Value = periodStart.Value.Date;
                        }
                        if (periodEnd.HasValue)
                        {
                            ws.Row(1).Cell(3).Value = periodEnd.Value.Date;
                        }
                    }

                    // Columns are fitted after the insert, so the period label and dates are
                    // measured too.
                    ws.Columns().AdjustToContents();
                }

                // Nothing is written to disk before this point, so an exception while building any
                // sheet leaves no workbook file behind.
                pck.SaveAs(path);
            }
        }

        /// <summary>
        /// Picks SheetName, then EntityType, then "Export", and fits the result to Excel's
        /// sheet-name rules: the characters : \ / ? * [ ] are removed and the name is cut to 31
        /// characters. Example: " Hours: Q1/Q2 " trims to "Hours: Q1/Q2" and becomes "Hours Q1Q2";
        /// a name made only of removed characters becomes "Export".
        /// </summary>
        private static string ResolveSheetNameForExcel(ExportModelDto model)
        {
            string name = (model?.SheetName ?? string.Empty).Trim();

            // Final fallback: model type (EntityType)
            if (string.IsNullOrWhiteSpace(name))
            {
                name = (model?.EntityType ?? "Export").Trim();
            }

            // Excel sheet name constraints
            string sanitizedName = new string((name ?? string.Empty).Where(c => c != ':' && c != '\\' && c != '/' && c != '?' && c != '*' && c != '[' && c != ']').ToArray());
            if (string.IsNullOrWhiteSpace(sanitizedName))
            {
                sanitizedName = "Export";
            }
            if (sanitizedName.Length > 31)
            {
                sanitizedName = sanitizedName.Substring(0, 31);
            }

            return sanitizedName;
        }

        #region Internal helpers

        /// <summary>
        /// Renders one data line. Fields are sorted by FieldOrder and joined by the resolved
        /// delimiter when the model has one; otherwise they are simply placed side by side. Each
        /// value is looked up by FieldKey, replaced by its default when empty, then formatted and
        /// sized. With statistics false, fields whose key is exclude_statistics are left out
        /// entirely, together with their delimiter.
        /// </summary>
        private static string BuildTxtLine(
            IDictionary<string, string> values,
            ExportModelDto model,
            List<ExportModelFieldDto> fields,
            bool statistics)
        {
            StringBuilder sb = new StringBuilder(128);

            // A delimiter made only of whitespace, such as a literal tab character, counts as no
            // delimiter. The escaped text \t is not whitespace and becomes a tab through
            // ResolveDelimiter.
            bool hasDelimiter = !string.IsNullOrWhiteSpace(model.Delimiter);
            string delimiter = hasDelimiter ? ResolveDelimiter(model.Delimiter) : string.Empty;

            var orderedFields = fields.OrderBy(f => f.FieldOrder).ToList();
            bool first = true;

            foreach (var field in orderedFields)
            {
                if (!statistics && IsStatisticsField(field))
                {
                    continue;
                }

                // The flag is cleared only after a field is included, so skipped statistics fields
                // produce neither a leading nor a doubled delimiter.
                if (hasDelimiter && !first)
                {
                    sb.Append(delimiter);
                }
                first = false;
                string rawValue = String.Empty;
                bool isDefaultRaw = false;

                // The lookup follows the comparer of the caller's dictionary. A key that is absent
                // or maps to null gives an empty value, which then falls back to DefaultValue.
                if (values != null && !String.IsNullOrEmpty(field.FieldKey) &&
                    values.TryGetValue(field.FieldKey, out var rawFromDict))
                {
                    rawValue = rawFromDict ?? String.Empty;
                }

                // If the caller did not provide a value (null/empty), use the field's
                // DefaultValue as a fallback. Formatting and fixed width are still
                // applied afterwards, so the default is treated just like any other
                // value, ensuring deterministic behavior (fixed width, padding, etc.).
                if (String.IsNullOrEmpty(rawValue) && !String.IsNullOrEmpty(field.DefaultValue))
                {
                    rawValue = field.DefaultValue;
                    isDefaultRaw = true;
                }

                // Formatting runs before fixed width, so padding and truncation act on the final
                // text, including any quotes added for delimited output. Example: with width 5,
                // PadChar 0 and PadDirection left, the value 42 becomes 00042.
                string formatted = ApplyFormatting(rawValue, field, model, isDefaultRaw);
                string normalized = ApplyFixedWidth(formatted, field);

                sb.Append(normalized);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Builds the header with the same field order, delimiter and statistics filter as
        /// BuildTxtLine, using HeaderText (empty when null) as each value. Only ApplyFixedWidth is
        /// applied, so headers get no format tokens and no quoting, and a header longer than its
        /// FixedWidth is cut to that width.
        /// </summary>
        private static string BuildTxtHeaderLine(
            ExportModelDto model,
            List<ExportModelFieldDto> fields,
            bool statistics)
        {
            StringBuilder sb = new StringBuilder(128);

            bool hasDelimiter = !string.IsNullOrWhiteSpace(model.Delimiter);
            string delimiter = hasDelimiter ? ResolveDelimiter(model.Delimiter) : string.Empty;

            var orderedFields = fields.OrderBy(f => f.FieldOrder).ToList();
            bool first = true;

            foreach (var field in orderedFields)
            {
                if (!statistics && IsStatisticsField(field))
                {
                    continue;
                }

                if (hasDelimiter && !first)
                {
                    sb.Append(delimiter);
                }
                first = false;
                string rawValue = field.HeaderText ?? string.Empty;

                // Apply fixed width to the header text so that columns line up with the data.
                string normalized = ApplyFixedWidth(rawValue, field);

                sb.Append(normalized);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Indica se um campo é parâmetro de estatística.
        /// </summary>
        private static bool IsStatisticsField(ExportModelFieldDto field)
        {
            // Compares the key ignoring case; a null FieldKey does not match.
            return string.Equals(field.FieldKey, "exclude_statistics", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Reads FormatString as a list separated by pipes. The leading tokens quote: or q:,
        /// compact and round: are taken as options; the first token that is none of these, together
        /// with everything after it, becomes the format pattern. Example: "q:auto|compact|F2" sets
        /// auto quoting and compact and leaves "F2"; for the value "7.5", TryFormatDecimal gives
        /// "7.50", compact removes the dot to give "750", and auto quoting adds nothing.
        /// </summary>
        private static string ApplyFormatting(string value, ExportModelFieldDto field, ExportModelDto model, bool isDefaultValue = false)
        {
            string formatted = value ?? string.Empty;
            string rawFormat = field.FormatString ?? string.Empty;

            string quoteMode = string.Empty;
            bool compact = false;
            bool round05 = false;
            bool trim = field.Trim;

            // When Trim is set, a default value that exactly fills a FixedWidth field with
            // PadDirection none keeps its whitespace. A default made of spaces is then written as
            // given, instead of being trimmed to nothing and then padded on the left with PadChar.
            if (isDefaultValue)
            {
                if (field.FixedWidth.HasValue && field.FixedWidth.Value > 0
                    && (field.PadDirection ?? "none").Trim().ToLowerInvariant() == "none"
                    && formatted.Length == field.FixedWidth.Value)
                {
                    trim = false;
                }
            }

            while (!string.IsNullOrWhiteSpace(rawFormat))
            {
                string current = rawFormat.Trim();
                int pipeIndex = current.IndexOf('|');
                string token = pipeIndex >= 0 ? current.Substring(0, pipeIndex) : current;
                string rest = pipeIndex >= 0 ? current.Substring(pipeIndex + 1) : string.Empty;

                if (token.StartsWith("quote:", StringComparison.OrdinalIgnoreCase) ||
                    token.StartsWith("q:", StringComparison.OrdinalIgnoreCase))
                {
                    // An empty mode after the colon, as in "q:", means always. Any other mode text
                    // is stored as given, and only always and auto have an effect below.
                    string mode = token.Substring(token.IndexOf(':') + 1).Trim();
                    if (string.IsNullOrWhiteSpace(mode))
                    {
                        mode = "always";
                    }
                    quoteMode = mode;
                    rawFormat = rest;
                    continue;
                }

                if (string.Equals(token, "compact", StringComparison.OrdinalIgnoreCase))
                {
                    compact = true;
                    rawFormat = rest;
                    continue;
                }

                if (token.StartsWith("round:", StringComparison.OrdinalIgnoreCase))
                {
                    // Only the exact value 0.5 turns on half-hour rounding; other round: values
                    // are used up without any effect.
                    string value05 = token.Substring(token.IndexOf(':') + 1).Trim();
                    if (string.Equals(value05, "0.5", StringComparison.OrdinalIgnoreCase))
                    {
                        round05 = true;
                    }
                    rawFormat = rest;
                    continue;
                }

                // Fallback: stop processing.
                break;
            }

            // Trimming happens after the tokens are read and before any conversion, so surrounding
            // spaces do not stop a value from parsing.
            if (trim)
            {
                formatted = formatted.Trim();
            }

            // Half-hour rounding applies only to values that contain a colon and parse as a
            // TimeSpan. It rewrites them in the "c" form, which the format step below can parse
            // again. Example: "01:10" becomes "01:30:00" and "01:31" becomes "02:00:00".
            if (round05 && formatted.Contains(":") && TimeSpan.TryParse(formatted, CultureInfo.InvariantCulture, out var ts))
            {
                var rounded = RoundToHalfHour(ts);
                formatted = rounded.ToString("c", CultureInfo.InvariantCulture);
            }

            // The three converters are tried in a fixed order, and the first that succeeds wins:
            // duration, then decimal, then date. A value none of them accepts is left as it is.
            if (!string.IsNullOrWhiteSpace(rawFormat))
            {
                string dateFormatted;
                if (TryFormatDuration(formatted, rawFormat, out var durationFormatted))
                {
                    formatted = durationFormatted;
                }
                else if (TryFormatDecimal(formatted, rawFormat, model.DecimalSeparator, out var decFormatted))
                {
                    formatted = decFormatted;
                }
                else if (TryFormatDate(formatted, rawFormat, out dateFormatted))
                {
                    formatted = dateFormatted;
                }
            }

            // Compact removes every dot and comma after formatting, for example "1,234.50" becomes
            // "123450". It applies whether or not a format pattern was present.
            if (compact)
            {
                formatted = (formatted ?? string.Empty)
                    .Replace(".", string.Empty)
                    .Replace(",", string.Empty);
            }

            // Quote/escape for delimited files (extra format tokens).
            // Example: quote:auto | or quote:always
            if (!string.IsNullOrWhiteSpace(model?.Delimiter))
            {
                // Quoting is considered only for models with a delimiter, so fixed-width output
                // ignores quote tokens. The resolved delimiter is needed to check whether a value
                // contains it.
                string delimiter = ResolveDelimiter(model.Delimiter);

                // Fallbacks (backward compatible):
                // - If legacy QuoteMode is field, behave like quote:auto
                string effectiveQuoteMode = quoteMode;
                if (string.IsNullOrWhiteSpace(effectiveQuoteMode) &&
                    string.Equals(model.QuoteMode, "field", StringComparison.OrdinalIgnoreCase))
                {
                    effectiveQuoteMode = "auto";
                }

                // Auto mode quotes a value only when it contains the delimiter, a double quote, CR
                // or LF; always mode quotes every value, empty ones included. Inner quotes are
                // doubled, so the value say "hi" becomes "say ""hi""".
                if (string.Equals(effectiveQuoteMode, "always", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(effectiveQuoteMode, "auto", StringComparison.OrdinalIgnoreCase))
                {
                    bool needsQuote =
                        string.Equals(effectiveQuoteMode, "always", StringComparison.OrdinalIgnoreCase) ||
                        (!string.IsNullOrEmpty(formatted) &&
                         (formatted.Contains(delimiter) ||
                          formatted.Contains("\"") ||
                          formatted.Contains("\n") ||
                          formatted.Contains("\r")));

                    if (needsQuote)
                    {
                        string escaped = (formatted ?? string.Empty).Replace("\"", "\"\"");
                        formatted = "\"" + escaped + "\"";
                    }
                }
            }

            return formatted;
        }

        /// <summary>
        /// Rounds up to the next half or whole hour. A remainder of more than 0 and up to 30
        /// minutes becomes :30, and more than 30 becomes the next hour. Exact hours are kept, and
        /// zero or negative durations return zero. Example: 2:10 gives 2:30, 2:45 gives 3:00, and
        /// 2:00 stays 2:00.
        /// </summary>
        private static TimeSpan RoundToHalfHour(TimeSpan ts)
        {
            if (ts.TotalMinutes <= 0)
            {
                return TimeSpan.Zero;
            }

            double totalHours = Math.Floor(ts.TotalHours);
            double remainingMinutes = ts.TotalMinutes - (totalHours * 60);

            if (remainingMinutes <= 0)
            {
                return TimeSpan.FromHours(totalHours);
            }

            if (remainingMinutes > 30)
            {
                return TimeSpan.FromHours(totalHours + 1);
            }
            return TimeSpan.FromMinutes((totalHours * 60) + 30);
        }

        /// <summary>
        /// Parses the value with the current culture first and then the invariant culture, and
        /// writes the result with the invariant culture. A format counts as a date pattern when it
        /// contains any of the letters y, M, d, H, h, m or s.
        /// </summary>
        private static bool TryFormatDate(string value, string format, out string formatted)
        {
            formatted = String.Empty;
            if (String.IsNullOrWhiteSpace(value))
            {
                return false;
            }

            // Only treat as a date format when it clearly looks like one.
            // This avoids accidentally treating decimal patterns like "F2" as dates,
            // which would silently alter the intended decimal rendering.
            if (String.IsNullOrWhiteSpace(format))
            {
                return false;
            }

            bool looksLikeDateFormat =
                (format.IndexOf('y') >= 0 || format.IndexOf('M') >= 0 || format.IndexOf('d') >= 0 ||
                 format.IndexOf('H') >= 0 || format.IndexOf('h') >= 0 || format.IndexOf('m') >= 0 ||
                 format.IndexOf('s') >= 0);

            if (!looksLikeDateFormat)
            {
                return false;
            }

            if (!DateTime.TryParse(value, CultureInfo.CurrentCulture, DateTimeStyles.None, out var dt) &&
                !DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
            {
                return false;
            }

            formatted = dt.ToString(format, CultureInfo.InvariantCulture);
            return true;
        }

        /// <summary>
        /// Accepts either a TimeSpan with a colon, converted to decimal hours, or a number in which
        /// a comma is first turned into a dot. Example: "07:30" with "F2" gives 7.5 hours and
        /// "7.50", and "7,5" parses the same way. A pattern that decimal.ToString rejects with
        /// FormatException returns false, so the date formatter is tried next.
        /// </summary>
        private static bool TryFormatDecimal(string value, string format, string decimalSeparator, out string formatted)
        {
            formatted = String.Empty;
            if (String.IsNullOrWhiteSpace(value))
            {
                return false;
            }

            decimal dec;

            // Primeiro tenta interpretar o valor como TimeSpan (HH:mm:ss ou hh:mm), para suportar exports em horas decimais
            if (value.Contains(":") && TimeSpan.TryParse(value.Trim(), CultureInfo.InvariantCulture, out var ts))
            {
                dec = (decimal)ts.TotalHours;
            }
            // Caso contrário, tenta interpretar diretamente como número decimal
            else if (!decimal.TryParse(value.Trim().Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out dec))
            {
                return false;
            }
            try
            {
                formatted = dec.ToString(format, CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                return false;
            }

            // Every dot and comma in the output is replaced by the first character of the trimmed
            // DecimalSeparator, so with "F2" and separator "," the value 7.5 becomes "7,50".
            if (!String.IsNullOrWhiteSpace(decimalSeparator))
            {
                char ds = decimalSeparator.Trim()[0];
                formatted = formatted.Replace('.', ds).Replace(',', ds);
            }

            return true;
        }

        /// <summary>
        /// Renders a duration from either a TimeSpan with a colon or a number of decimal hours,
        /// counted in whole minutes rounded half away from zero. HH is the total hours, hh the hour
        /// within the day and mm the minutes past the hour; minutes and total_minutes give the
        /// total minute count. Example: "26.5" is 1590 minutes, so "HH:mm" gives "26:30", "hh:mm"
        /// gives "02:30" and "minutes" gives "1590".
        /// </summary>
        private static bool TryFormatDuration(string value, string format, out string formatted)
        {
            formatted = String.Empty;

            if (String.IsNullOrWhiteSpace(value) || String.IsNullOrWhiteSpace(format))
            {
                return false;
            }

            // Support escaped colons "\:" for duration formats (e.g. HH\:mm, minutes\:seconds).
            string normalizedFormat = format.Replace("\\:", ":");

            // If it doesn't look like a duration specifier, skip
            if (!(normalizedFormat.Contains(":") ||
                  normalizedFormat.Contains("min") ||
                  normalizedFormat.Contains("'h'") ||
                  normalizedFormat.Contains("h'") ||
                  normalizedFormat.IndexOf("HH", StringComparison.Ordinal) >= 0 ||
                  normalizedFormat.IndexOf("hh", StringComparison.Ordinal) >= 0 ||
                  normalizedFormat.IndexOf("mm", StringComparison.Ordinal) >= 0 ||
                  String.Equals(normalizedFormat, "minutes", StringComparison.OrdinalIgnoreCase) ||
                  String.Equals(normalizedFormat, "total_minutes", StringComparison.OrdinalIgnoreCase)))
            {
                return false;
            }

            // Any colon or HH, hh or mm qualifies a pattern above, so a time pattern like "HH:mm"
            // is handled here whenever the value parses as a TimeSpan or a number, before the date
            // formatter is tried.
            int totalMinutes;
            TimeSpan timeSpan;

            // Try to parse as TimeSpan (HH:mm:ss / hh:mm:ss …)
            if (value.Contains(":") && TimeSpan.TryParse(value.Trim(), CultureInfo.InvariantCulture, out timeSpan))
            {
                totalMinutes = (int)Math.Round(timeSpan.TotalMinutes, MidpointRounding.AwayFromZero);
            }
            else
            {
                // If value is numeric, interpret it as a decimal number of hours
                decimal hours;
                if (!decimal.TryParse(value.Trim().Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out hours))
                {
                    return false;
                }

                totalMinutes = (int)Math.Round(hours * 60m, MidpointRounding.AwayFromZero);
                timeSpan = TimeSpan.FromMinutes(totalMinutes);
            }

            // A negative duration is written as zero minutes, so -1.5 hours with "HH:mm" gives
            // "00:00".
            if (totalMinutes < 0)
            {
                totalMinutes = 0;
            }

            int totalHours = totalMinutes / 60;
            int remainingMinutes = totalMinutes % 60;

            // Decimal strings are handled by TryFormatDecimal to avoid duplication here
            if (String.Equals(normalizedFormat, "minutes", StringComparison.OrdinalIgnoreCase) ||
                String.Equals(normalizedFormat, "total_minutes", StringComparison.OrdinalIgnoreCase))
            {
                formatted = totalMinutes.ToString(CultureInfo.InvariantCulture);
                return true;
            }

            // Remove quoted parts for letters like 'h'
            string pattern = normalizedFormat.Replace("'", String.Empty);

            // Quote characters were deleted rather than treated as literal markers, so "HH'h'mm"
            // with 90 minutes becomes "01h30". Hours and minutes are zero-padded to at least two
            // digits; larger hour counts widen the field, so 125 hours gives "125".
            string hoursStr = totalHours.ToString("00", CultureInfo.InvariantCulture);
            string minutesStr = remainingMinutes.ToString("00", CultureInfo.InvariantCulture);

            // HH gives the total hours across days, hh gives the hour-of-day component.
            string hoursOfDayStr = timeSpan.Hours.ToString("00", CultureInfo.InvariantCulture);

            // The replacements run in the order HH, hh, mm, as plain text substitution, so any
            // matching letter pair elsewhere in the pattern is replaced too.
            pattern = pattern
                .Replace("HH", hoursStr)
                .Replace("hh", hoursOfDayStr)
                .Replace("mm", minutesStr);

            formatted = pattern;
            return true;
        }

        /// <summary>
        /// A FixedWidth greater than zero takes precedence. The value is cut to the width and, when
        /// shorter, padded with the first PadChar character (space when none): on the left for left
        /// or none, on the right for right, and on the right with spaces for any other direction.
        /// Example: width 6, PadChar 0 and none turn 42 into 000042, and 1234567 becomes 123456.
        /// </summary>
        private static string ApplyFixedWidth(string value, ExportModelFieldDto field)
        {
            string result = value ?? String.Empty;

            // Prefer explicit FixedWidth; fall back to MinLength/MaxLength
            if (field.FixedWidth.HasValue && field.FixedWidth.Value > 0)
            {
                int width = field.FixedWidth.Value;

                // Always truncate to fixed width (thus do not use MaxLength separately)
                if (result.Length > width)
                {
                    result = result.Substring(0, width);
                }

                // Pad when shorter than fixed width: character/direction from model column fields
                if (result.Length < width || (field.PadDirection ?? "none").Trim().ToLowerInvariant() != "none")
                {
                    // When the value already fills the width, the pad calls below leave it
                    // unchanged, so in practice only shorter values get padding.
                    char padChar = String.IsNullOrEmpty(field.PadChar) ? ' ' : field.PadChar[0];
                    var dir = (field.PadDirection ?? "none").Trim().ToLowerInvariant();
                    if (dir == "left")
                    {
                        result = result.PadLeft(width, padChar);
                    }
                    else if (dir == "right")
                    {
                        result = result.PadRight(width, padChar);
                    }
                    else if (dir == "none")
                    {
                        result = result.PadLeft(width, padChar);
                    }
                    else
                    {
                        result = result.PadRight(width, ' ');
                    }
                }
            }
            else
            {
                // Legacy behaviour: honour MinLength / MaxLength if FixedWidth is not set.
                int minLength = (field.MinLength.HasValue && field.MinLength.Value > 0) ? field.MinLength.Value : 0;
                // Without FixedWidth, MaxLength truncates and MinLength pads. Here both none and
                // unknown directions pad on the right with spaces, unlike the FixedWidth branch,
                // where none pads on the left with PadChar. Example: MinLength 4, direction none
                // and the value ab give "ab" followed by two spaces.
                int maxLength = (field.MaxLength.HasValue && field.MaxLength.Value > 0) ? field.MaxLength.Value : 0;

                if (maxLength > 0 && result.Length > maxLength)
                {
                    result = result.Substring(0, maxLength);
                }

                if (minLength > 0 && result.Length < minLength)
                {
                    char padChar = String.IsNullOrEmpty(field.PadChar) ? ' ' : field.PadChar[0];
                    var dir = (field.PadDirection ?? "none").Trim().ToLowerInvariant();
                    if (dir == "left")
                    {
                        result = result.PadLeft(minLength, padChar);
                    }
                    else if (dir == "right")
                    {
                        result = result.PadRight(minLength, padChar);
                    }
                    else
                    {
                        result = result.PadRight(minLength, ' ');
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The trimmed name is passed to Encoding.GetEncoding, so names such as utf-8 work. Any
        /// exception from the lookup falls back to UTF-8 instead of stopping the export.
        /// </summary>
        private static Encoding ResolveEncoding(string encodingName)
        {
            if (String.IsNullOrWhiteSpace(encodingName))
            {
                return Encoding.UTF8;
            }

            try
            {
                return Encoding.GetEncoding(encodingName.Trim());
            }
            catch
            {
                return Encoding.UTF8;
            }
        }

        /// <summary>
        /// CRLF and LF, in any letter case, select those endings. A blank or any other value uses
        /// Environment.NewLine, so the same model can produce different endings on different hosts.
        /// </summary>
        private static string ResolveNewLine(string newLine)
        {
            if (String.IsNullOrWhiteSpace(newLine))
            {
                return Environment.NewLine;
            }

            string nl = newLine.Trim().ToUpperInvariant();
            switch (nl)
            {
                case "CRLF":
                    return "\r\n";
                case "LF":
                    return "\n";
                default:
                    return Environment.NewLine;
            }
        }

        /// <summary>
        /// Converts user-facing escape sequences to actual control characters.
        /// Supports common C#-style sequences so the stored value is portable/robust.
        /// Example: "\\t" -> TAB character.
        /// Note: We intentionally DO NOT remove other delimiter characters.
        /// </summary>
        private static string ResolveDelimiter(string delimiter)
        {
            // Delimiters of more than one character are allowed. The replacements run in the
            // listed order over the whole string, so a stored value of ;\t becomes a semicolon
            // followed by a tab.
            if (string.IsNullOrWhiteSpace(delimiter))
            {
                return delimiter;
            }

            return delimiter
                .Replace("\\t", "\t")
                .Replace("\\n", "\n")
                .Replace("\\r", "\r")
                .Replace("\\\"", "\"")
                .Replace("\\\\", "\\");
        }

        #endregion

        #region Export data builders

        /// <summary>
        /// Maps an export row to the field-value dictionary ([FieldKey] = value) used by the export models.
        /// </summary>
        public static IDictionary<string, string> BuildValuesForExport(DynamicExportReportViewModel row)
        {
            // A null row gives an empty dictionary, so every field of that line falls back to its
            // DefaultValue when rendered.
            if (row == null)
            {
                return new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            }

            // DateTime.MinValue means no date and becomes empty. Movement rows keep hours,
            // minutes, seconds and milliseconds in date, while other entity types export the day
            // only. All dates use the invariant culture, so TryFormatDate can read them back.
            string date = row.Date == DateTime.MinValue
                ? string.Empty
                : string.Equals(row.EntityType, "movements", StringComparison.OrdinalIgnoreCase)
                    ? row.Date.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture)
                    : row.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            string startDate = row.StartDate == DateTime.MinValue
                ? string.Empty
                : row.StartDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            string endDate = row.EndDate == DateTime.MinValue
                ? string.Empty
                : row.EndDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            // Quantity uses the TimeSpan "c" form: 7.5 hours is 07:30:00 and 26.5 hours is
            // 1.02:30:00. ApplyFormatting and its converters accept this form because it contains
            // a colon and parses with the invariant culture.
            string quantity = row.Quantity.HasValue
                ? row.Quantity.Value.ToString("c", CultureInfo.InvariantCulture)
                : string.Empty;
            string entryDateTime = row.EntryDateTime.HasValue
                ? row.EntryDateTime.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)
                : string.Empty;
            string exitDateTime = row.ExitDateTime.HasValue
                ? row.ExitDateTime.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)
                : string.Empty;
            // An empty Guid means no movement type. The ids are written in the default Guid text
            // form, with dashes.
            string movementType = row.MovementType != Guid.Empty ? row.MovementType.ToString() : string.Empty;
            string entryMovementId = row.EntryMovementId.HasValue ? row.EntryMovementId.Value.ToString() : string.Empty;
            string exitMovementId = row.ExitMovementId.HasValue ? row.ExitMovementId.Value.ToString() : string.Empty;

            // These keys are the FieldKey values a model's fields can reference, looked up
            // ignoring case. A FieldKey not listed here resolves to the field's DefaultValue. The
            // name key carries AbsenceName, and exported_in_days is 1 or 0.
            return new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                ["employee_number"] = row.EmployeeNumber ?? string.Empty,
                ["employee_name"] = row.EmployeeName ?? string.Empty,
                ["employee_department_name"] = row.EmployeeDepartmentName ?? string.Empty,
                ["employee_department_code"] = row.EmployeeDepartmentCode ?? string.Empty,
                ["employee_company_number"] = row.EmployeeCompanyNumber ?? string.Empty,
                ["employee_company_name"] = row.EmployeeCompanyName ?? string.Empty,
                ["date"] = date,
                ["code"] = row.Code ?? string.Empty,
                ["quantity"] = quantity,
                ["start_date"] = startDate,
                ["end_date"] = endDate,
                ["abbreviation"] = row.Abbreviation ?? string.Empty,
                ["name"] = row.AbsenceName ?? string.Empty,
                ["description"] = row.Description ?? string.Empty,
                ["exported_in_days"] = row.ExportedInDays ? "1" : "0",
                ["absence_meal_allowance"] = row.AbsenceMealAllowance ?? string.Empty,
                ["absence_number_days"] = row.AbsenceNumberDays.ToString(),
                ["vacation_meal_allowance"] = row.VacationMealAllowance ?? string.Empty,
                ["device_code"] = row.DeviceCode ?? string.Empty,
                ["device_number"] = row.DeviceNumber ?? string.Empty,
                ["task_name"] = row.TaskName ?? string.Empty,
                ["task_number"] = row.TaskNumber ?? string.Empty,
                ["movement_type"] = movementType,
                ["movement_type_sap"] = row.MovementTypeSap ?? string.Empty,
                ["movement_work_code"] = row.MovementWorkCode ?? string.Empty,
                ["movement_type_numeric"] = row.MovementTypeNumeric ?? string.Empty,
                ["movement_entry_datetime"] = entryDateTime,
                ["movement_exit_datetime"] = exitDateTime,
                ["movement_entry_id"] = entryMovementId,
                ["movement_exit_id"] = exitMovementId
            };
        }

        /// <summary>
        /// Builds entity rows for absences.
        /// </summary>
        public List<DynamicExportReportViewModel> BuildAbsenceRows(
            List<Guid> idsEmployees,
            Dictionary<Guid, EmployeeAggregateDto> employeesById,
            DateTime startDate,
            DateTime endDate,
            bool exportAbsencesWithEndDate,
            bool roundAbsences = false,
            Guid? selectedGroupId = null)
        {
            // One list with all employees, then filter per employee.
            var absencesList = _logic.Database.GetAbsencesWithReasonListDto(
                idsEmployees, startDate, endDate, null, 0, 1, true);
            // One query returns the absences of all employees for the period, and a null result
            // gives no rows. Employees are then visited in the order of idsEmployees; those
            // missing from employeesById or without absences are skipped.
            if (absencesList == null)
            {
                return new List<DynamicExportReportViewModel>();
            }

            // Index by employee and sort by end date, then reason code.
            var empAbsensesDict = absencesList
                .GroupBy(x => x.IdEmployee)
                .ToDictionary(g => g.Key, g => g.OrderBy(a => a.EndDate).ThenBy(a => a.ReasonCode).ToList());

            // Schedules per employee, loaded only when needed; an id repeated in idsEmployees
            // reuses its entry instead of querying again.
            var scheduleCache = new Dictionary<Guid, Dictionary<DateTime, ScheduleDto>>();
            var rows = new List<DynamicExportReportViewModel>();

            foreach (var idEmployee in idsEmployees)
            {
                if (!employeesById.TryGetValue(idEmployee, out var emp))
                    continue;
                if (!empAbsensesDict.TryGetValue(idEmployee, out var absences) || absences.Count == 0)
                    continue;

                // The trimmed RhEmployeeNumber is the exported employee number; when it is blank,
                // the internal Number is used in invariant form. The other builders use the same
                // fallback.
                string empNumber = (emp.RhEmployeeNumber ?? string.Empty).Trim();
                if (string.IsNullOrEmpty(empNumber))
                {
                    empNumber = emp.Number.ToString(CultureInfo.InvariantCulture);
                }

                // Group absences (those whose reason has GroupOnExport) by reason so we can emit one row per reason with sum of hours
                var groupedAbsences = new Dictionary<Guid, (TimeSpan TotalHours, string ReasonCode, string Abbreviation, string AbsenceName, string Description)>();

                // Minute mode is on only when the selected export group equals one specific group
                // id from AppIdentifiers, and it changes how the quantities of ungrouped absences
                // are computed below.
                bool exportInMinutes = selectedGroupId.HasValue && selectedGroupId.Value == AppIdentifiers.idExportModelGroupArtsoft;

                // Schedule cache: only load when employee has any exported-in-days absence (avoids heavy GetSchedulesDictionary when not needed)
                bool hasExportedInDaysReason = absences.Any(a => a.Reason != null && a.Reason.ExportedInDays);
                Dictionary<DateTime, ScheduleDto> schedulesDict = null;
                // Schedules are fetched only when some absence of this employee is exported in
                // days, covering the day before the period start through the end of the day after
                // the period end.
                if (hasExportedInDaysReason && !scheduleCache.TryGetValue(idEmployee, out schedulesDict))
                {
                    schedulesDict = _logic.Core.GetSchedulesDictionary(
                        idEmployee, startDate.Date.AddDays(-1), SharedUtils.GetEndDay(endDate.AddDays(1)),
                        false, null, null, null, null, null, null, null, null, null, null, null);
                    scheduleCache[idEmployee] = schedulesDict;
                }

                foreach (var abs in absences)
                {
                    // Hours and Minutes are cast to integers, so any fractional part is dropped
                    // before totals and rounding.
                    TimeSpan timeAbsence = new TimeSpan(
                        (int)abs.Hours,
                        (int)abs.Minutes,
                        0);

                    // Absences whose reason has GroupOnExport are not written one by one. Their
                    // durations are summed per reason id and written after the loop as one row per
                    // reason, with no rounding, no day conversion and a meal allowance of 0.
                    if (abs.Reason != null && abs.Reason.GroupOnExport)
                    {
                        string code = abs.ReasonCode ?? string.Empty;
                        string abbr = abs.Reason?.Abbreviation ?? string.Empty;
                        string name = abs.Reason?.Name ?? string.Empty;
                        string desc = abs.Reason?.Description ?? string.Empty;

                        if (groupedAbsences.ContainsKey(abs.IdReasons))
                        {
                            var prev = groupedAbsences[abs.IdReasons];
                            groupedAbsences[abs.IdReasons] = (prev.TotalHours.Add(timeAbsence), prev.ReasonCode, prev.Abbreviation, prev.AbsenceName, prev.Description);
                        }
                        else
                        {
                            groupedAbsences.Add(abs.IdReasons, (timeAbsence, code, abbr, name, desc));
                        }
                    }
                    else
                    {
                        bool exportedInDays = false;
                        // 8 hours is used for day export when the end date has no schedule entry
                        // or the employee has no schedule on that day. MinWorkHours is read as a
                        // time of day, so 07:30 means 7.5 hours.
                        TimeSpan scheduleWH = TimeSpan.FromHours(8); // Default 8h day
                        TimeSpan absenceToExport;
                        int numberDays = 0;

                        if (abs.Reason != null && abs.Reason.ExportedInDays)
                        {
                            exportedInDays = true;
                        }

                        if (exportedInDays && schedulesDict != null)
                        {
                            var absEnd = abs.EndDate.Date;
                            if (schedulesDict.ContainsKey(absEnd))
                            {
                                var schedule = schedulesDict[absEnd];
                                if (schedule.EmployeeHasSchedule)
                                {
                                    scheduleWH = schedule.MinWorkHours.TimeOfDay;
                                }
                            }
                        }

                        absenceToExport = timeAbsence;
                        // Day-exported absences are checked first, so they never get half-hour
                        // rounding. Each one counts as one day; in minute mode its quantity is
                        // fixed at one minute, otherwise it is the absence hours times the
                        // schedule's minutes. Example: 1 hour of absence with a 07:30 schedule
                        // gives 1 × 450 = 450 minutes, or 07:30, and 0.5 hours gives 225 minutes,
                        // or 03:45.
                        if (exportedInDays)
                        {
                            numberDays = 1;
                            if (exportInMinutes)
                            {
                                absenceToExport = TimeSpan.FromMinutes(1);
                            }
                            else
                            {
                                double hoursFractionDouble = timeAbsence.TotalHours;
                                if (hoursFractionDouble < 0)
                                {
                                    hoursFractionDouble = 0;
                                }
                                absenceToExport = TimeSpan.FromMinutes(Math.Round(hoursFractionDouble * scheduleWH.TotalMinutes, 0, MidpointRounding.AwayFromZero));
                            }
                        }
                        else if (roundAbsences && !exportInMinutes)
                        {
                            // Same half-hour rounding as RoundToHalfHour, applied only outside
                            // minute mode: 2:10 becomes 2:30, 2:40 becomes 3:00, and whole hours
                            // stay as they are.
                            double totalHoursFloor = Math.Floor(timeAbsence.TotalHours);
                            double minutesFraction = timeAbsence.TotalMinutes - (totalHoursFloor * 60);

                            if (minutesFraction > 0)
                            {
                                if (minutesFraction > 30)
                                {
                                    absenceToExport = TimeSpan.FromHours(totalHoursFloor + 1);
                                }
                                else
                                {
                                    absenceToExport = TimeSpan.FromMinutes((totalHoursFloor * 60) + 30);
                                }
                            }
                        }
                        else if (exportInMinutes)
                        {
                            // Minute mode without day export rounds the total to whole minutes,
                            // half away from zero.
                            double totalMinutesDouble = Math.Round(timeAbsence.TotalMinutes, 0, MidpointRounding.AwayFromZero);
                            absenceToExport = TimeSpan.FromMinutes(totalMinutesDouble);
                        }

                        // The meal allowance uses the raw absence duration, not the exported
                        // quantity. It is 1 when a day-exported absence lasts at least 1 hour; for
                        // other absences it is 1 only from 8 hours up. Example: 6 hours gives 0
                        // for an ordinary absence and 1 for a day-exported one.
                        string absenceMealAllowanceToExport = exportedInDays ? (timeAbsence.TotalHours >= 1 ? "1" : "0") : (timeAbsence.TotalHours >= 8 ? "1" : "0");

                        // Date is the period end when exportAbsencesWithEndDate is set, otherwise
                        // the absence's own start date; StartDate and EndDate come from the
                        // absence in both cases.
                        rows.Add(new DynamicExportReportViewModel
                        {
                            IdEmployee = emp.IdEmployees,
                            Number = emp.Number,
                            Name = emp.Name,
                            EmployeeNumber = empNumber,
                            EmployeeName = emp.Name ?? string.Empty,
                            EmployeeDepartmentName = emp.DepartmentName ?? string.Empty,
                            EmployeeDepartmentCode = emp.Department.Code ?? string.Empty,
                            EmployeeCompanyNumber = emp.Employee.CompanyNumber ?? string.Empty,
                            EmployeeCompanyName = emp.Employee.CompanyNameDecrypt ?? string.Empty,
                            EntityType = "absences",
                            EntityTypeText = "Absences",
                            Date = exportAbsencesWithEndDate ? endDate : abs.Absence.StartDate,
                            StartDate = abs.Absence.StartDate,
                            EndDate = abs.EndDate,
                            Code = abs.ReasonCode ?? string.Empty,
                            Quantity = absenceToExport,
                            Abbreviation = abs.Reason?.Abbreviation ?? string.Empty,
                            AbsenceName = abs.Reason?.Name ?? string.Empty,
                            Description = abs.Reason?.Description ?? string.Empty,
                            ExportedInDays = exportedInDays,
                            AbsenceMealAllowance = absenceMealAllowanceToExport,
                            AbsenceNumberDays = numberDays
                        });
                    }
                }

                // Add one row per grouped reason (sum of hours)
                foreach (var g in groupedAbsences.OrderBy(x => x.Key))
                {
                    // Grouped rows come after the individual rows of the same employee, ordered by
                    // reason id. Date is the period end cut to midnight, while StartDate and
                    // EndDate keep endDate with its time of day.
                    rows.Add(new DynamicExportReportViewModel
                    {
                        IdEmployee = emp.IdEmployees,
                        Number = emp.Number,
                        Name = emp.Name,
                        EmployeeNumber = empNumber,
                        EmployeeName = emp.Name ?? string.Empty,
                        EmployeeDepartmentName = emp.DepartmentName ?? string.Empty,
                        EmployeeDepartmentCode = emp.Department.Code ?? string.Empty,
                        EmployeeCompanyNumber = emp.Employee.CompanyNumber ?? string.Empty,
                        EmployeeCompanyName = emp.Employee.CompanyNameDecrypt ?? string.Empty,
                        EntityType = "absences",
                        EntityTypeText = "Absences",
                        Date = endDate.Date,
                        StartDate = endDate,
                        EndDate = endDate,
                        Code = g.Value.ReasonCode ?? string.Empty,
                        Quantity = g.Value.TotalHours,
                        Abbreviation = g.Value.Abbreviation ?? string.Empty,
                        AbsenceName = g.Value.AbsenceName ?? string.Empty,
                        Description = g.Value.Description ?? string.Empty,
                        ExportedInDays = false,
                        AbsenceMealAllowance = "0",
                        AbsenceNumberDays = 0
                    });
                }
            }

            return rows;
        }

        /// <summary>
        /// Builds entity rows for extra hours.
        /// </summary>
        public List<DynamicExportReportViewModel> BuildExtraHoursRows(
            List<Guid> idsEmployees,
            Dictionary<Guid, EmployeeAggregateDto> employeesById,
            DateTime startDate,
            DateTime endDate,
            bool groupExtraHours = false)
        {
            // A null extra-hours result gives no rows. The work-resume aggregate is fetched once
            // for all employees and then searched for each extra-hours record.
            var extraHoursList = _logic.Database.GetExtraHoursListDto(idsEmployees, startDate, endDate, null);
            if (extraHoursList == null)
            {
                return new List<DynamicExportReportViewModel>();
            }

            var workResumeList = _logic.Database.GetWorkResumeAggregate(idsEmployees, startDate, endDate, false, false, true, true, false, false, false);

            var rows = new List<DynamicExportReportViewModel>();

            // Respect the minimum extra hours to export per employee
            foreach (var idEmployee in idsEmployees)
            {
                if (!employeesById.TryGetValue(idEmployee, out var emp))
                    continue;

                // The per-employee minimum is an integer compared directly with the extra-hours
                // quantity, in the same unit.
                int minExtraHoursToExport = _logic.Core.GetMinExtraHoursToExport(emp.Employee);

                string empNumber = (emp.RhEmployeeNumber ?? string.Empty).Trim();
                if (string.IsNullOrEmpty(empNumber))
                {
                    empNumber = emp.Number.ToString(CultureInfo.InvariantCulture);
                }

                var extraHoursListEmp = extraHoursList.Where(x => x.IdEmployees == idEmployee).ToList();
                foreach (var extra in extraHoursListEmp)
                {
                    // Types that SharedUtils reports as ignore-approved skip this check. Every
                    // other type needs a work resume for the same employee on the same calendar
                    // day, and is dropped without one.
                    if (!SharedUtils.IsTypeExtraHoursToIgnoreApproved(extra.IdTypeExtraHours))
                    {
                        var workResume = workResumeList.FirstOrDefault(wr =>
                            wr.WorkResume.IdEmployee == idEmployee &&
                            wr.WorkResume.Date.Date == extra.DateOfProccess.Date);
                        if (workResume == null)
                        {
                            continue;
                        }
                    }

                    // The quantity is rounded to two decimals, and then the minimum is subtracted;
                    // the skip test compares the minimum with the unrounded value. Example:
                    // minimum 1 and quantity 2.5 give 1.5, exported as 01:30. Minimum 3 and
                    // quantity 2.5 is dropped, and minimum 2 with quantity 2.0 leaves 0, which is
                    // dropped below.
                    decimal quantity = Math.Round(extra.Quantity, 2);
                    if (minExtraHoursToExport > 0)
                    {
                        if (minExtraHoursToExport > extra.Quantity)
                        {
                            continue;
                        }
                        quantity = quantity - minExtraHoursToExport;
                    }

                    if (quantity <= 0)
                    {
                        continue;
                    }

                    // Code and Description come from the extra-hours type in the auxiliary tables;
                    // an unknown type gives empty strings.
                    var typeExtraHour = _logic.AuxiliarTables.TypeExtraHours
                        .FirstOrDefault(x => x.IdTypeExtraHours == extra.IdTypeExtraHours);

                    // Decimal hours become a TimeSpan, so 1.25 hours becomes 01:15:00 once
                    // BuildValuesForExport writes it in the "c" form.
                    var timeQ = TimeSpan.FromHours((double)quantity);

                    rows.Add(new DynamicExportReportViewModel
                    {
                        IdEmployee = emp.IdEmployees,
                        Number = emp.Number,
                        Name = emp.Name,
                        EmployeeNumber = empNumber,
                        EmployeeName = emp.Name ?? string.Empty,
                        EmployeeDepartmentName = emp.DepartmentName ?? string.Empty,
                        EmployeeDepartmentCode = emp.Department.Code ?? string.Empty,
                        EmployeeCompanyNumber = emp.Employee.CompanyNumber ?? string.Empty,
                        EmployeeCompanyName = emp.Employee.CompanyNameDecrypt ?? string.Empty,
                        EntityType = "extra_hours",
                        EntityTypeText = "Extra Hours",
                        Date = extra.DateOfProccess,
                        StartDate = extra.DateOfProccess,
                        EndDate = extra.DateOfProccess,
                        Code = typeExtraHour?.Code ?? string.Empty,
                        Quantity = timeQ,
                        Description = typeExtraHour?.Description ?? string.Empty
                    });
                }
            }

            // Grouping merges rows that share the employee, the trimmed code and the trimmed
            // company number. The earliest row, ordered by StartDate, EndDate and Date, is reused:
            // its Quantity becomes the summed minutes and its EndDate the latest row's EndDate.
            // Example: 01:30 and 02:00 on two days with the same code give one row spanning both
            // days with 03:30. The grouped list is then sorted by EmployeeNumber and Code, whereas
            // the ungrouped list follows idsEmployees.
            if (groupExtraHours && rows.Count > 0)
            {
                rows = rows
                    .GroupBy(r => new { r.IdEmployee, Code = (r.Code ?? string.Empty).Trim(), CompanyNumber = (r.EmployeeCompanyNumber ?? string.Empty).Trim() })
                    .Select(g =>
                    {
                        var ordered = g.OrderBy(x => x.StartDate).ThenBy(x => x.EndDate).ThenBy(x => x.Date).ToList();
                        var first = ordered.First();
                        var last = ordered.Last();
                        var totalMinutes = TimeSpan.FromMinutes(ordered
                            .Where(x => x.Quantity.HasValue)
                            .Sum(x => x.Quantity.Value.TotalMinutes));

                        var grouped = first;
                        grouped.Quantity = totalMinutes;
                        grouped.EndDate = last.EndDate;
                        return grouped;
                    })
                    .OrderBy(x => x.EmployeeNumber)
                    .ThenBy(x => x.Code)
                    .ToList();
            }

            return rows;
        }

        /// <summary>
        /// Builds entity rows for vacations.
        /// </summary>
        public List<DynamicExportReportViewModel> BuildVacationRows(
            List<Guid> idsEmployees,
            Dictionary<Guid, EmployeeAggregateDto> employeesById,
            DateTime startDate,
            DateTime endDate,
            bool discountMealAllowance,
            bool exportInHours)
        {
            // One query returns all vacations, which are ordered per employee by StartDate and
            // then EndDate. The export code is the global VacationsCode parameter, shared by every
            // vacation row.
            var vacationList = _logic.Database.GetVacationListDto(idsEmployees, startDate, endDate, 1);
            if (vacationList == null)
            {
                return new List<DynamicExportReportViewModel>();
            }

            var rows = new List<DynamicExportReportViewModel>();
            string code = _logic.Parameters.ParametersDto.VacationsCode ?? string.Empty;

            // Pre index by employee
            var empVacationsDict = vacationList
                .GroupBy(x => x.IdEmployees)
                .ToDictionary(g => g.Key, g => g.OrderBy(v => v.StartDate).ThenBy(v => v.EndDate).ToList());

            foreach (var idEmployee in idsEmployees)
            {
                if (!employeesById.TryGetValue(idEmployee, out var emp))
                    continue;
                if (!empVacationsDict.TryGetValue(idEmployee, out var vacations) || vacations.Count == 0)
                    continue;

                // Unlike in BuildAbsenceRows, schedules are loaded for every employee who has
                // vacations, whether or not hours are exported. The range runs from the day before
                // the period start to the end of the day after the period end.
                var schedulesDict = _logic.Core.GetSchedulesDictionary(
                    idEmployee, startDate.AddDays(-1), SharedUtils.GetEndDay(endDate.AddDays(1)),
                    false, null, null, null, null, null, null, null, null, null, null, null);

                string empNumber = (emp.RhEmployeeNumber ?? string.Empty).Trim();
                if (string.IsNullOrEmpty(empNumber))
                {
                    empNumber = emp.Number.ToString(CultureInfo.InvariantCulture);
                }

                foreach (var vacation in vacations)
                {
                    TimeSpan quantity;
                    // In hours mode, the day count is multiplied by the MinWorkHours of the
                    // schedule on the vacation's start date, or by 8 when that day has no
                    // schedule. Example: 3 days with a 07:00 schedule give 21 hours. In day mode
                    // the day count is stored as hours, so 3 days become 03:00:00.
                    if (exportInHours)
                    {
                        double numberOfWorkingHours;
                        if (schedulesDict != null)
                        {
                            if (schedulesDict.ContainsKey(vacation.StartDate.Date))
                            {
                                var schedule = schedulesDict[vacation.StartDate.Date];
                                if (schedule.EmployeeHasSchedule)
                                {
                                    numberOfWorkingHours = schedule.MinWorkHours.TimeOfDay.TotalHours * vacation.NumberDays;
                                }
                                else
                                {
                                    numberOfWorkingHours = 8 * vacation.NumberDays;
                                }
                            }
                            else
                            {
                                numberOfWorkingHours = 8 * vacation.NumberDays;
                            }
                        }
                        else
                        {
                            numberOfWorkingHours = 8 * vacation.NumberDays;
                        }
                        quantity = TimeSpan.FromHours(numberOfWorkingHours);
                    }
                    else
                    {
                        quantity = TimeSpan.FromHours(vacation.NumberDays);
                    }

                    // Every row gets the same meal allowance, 1 or 0 from discountMealAllowance,
                    // whatever the vacation's length.
                    rows.Add(new DynamicExportReportViewModel
                    {
                        IdEmployee = emp.IdEmployees,
                        Number = emp.Number,
                        Name = emp.Name,
                        EmployeeNumber = empNumber,
                        EmployeeName = emp.Name ?? string.Empty,
                        EmployeeDepartmentName = emp.DepartmentName ?? string.Empty,
                        EmployeeDepartmentCode = emp.Department.Code ?? string.Empty,
                        EmployeeCompanyNumber = emp.Employee.CompanyNumber ?? string.Empty,
                        EmployeeCompanyName = emp.Employee.CompanyNameDecrypt ?? string.Empty,
                        EntityType = "vacations",
                        EntityTypeText = "Vacations",
                        Date = vacation.StartDate.Date,
                        StartDate = vacation.StartDate,
                        EndDate = vacation.EndDate,
                        Code = code,
                        Quantity = quantity,
                        VacationMealAllowance = discountMealAllowance ? "1" : "0"
                    });
                }
            }

            return rows;
        }

        /// <summary>
        /// Builds entity rows for movements or waymarks.
        /// </summary>
        /// <param name="isTaskMovements">If true, export only task movements; otherwise, exclude them.</param>
        /// <param name="shouldGroupMovements">If true, emit one row per employee and day with the first entry and last exit.</param>
        public List<DynamicExportReportViewModel> BuildMovementRows(List<Guid> idsEmployees, Dictionary<Guid, EmployeeAggregateDto> employeesById, DateTime startDate, DateTime endDate, bool isTaskMovements = false, bool shouldGroupMovements = false)
        {
            // Movements for all employees are requested in ascending order. The flag keeps either
            // task movements or ordinary ones, never both, and a null result or no movement of the
            // requested kind returns an empty list.
            var list = _logic.Database.GetMovementAggregateListDto(idsEmployees, startDate, endDate, "ASC", true, false, 0);
            if (list == null)
            {
                return new List<DynamicExportReportViewModel>();
            }

            // Filter movements based on type: task movements (work entry/exit/stop) or normal movements (waymarks)
            var filteredList = list.Where(m => isTaskMovements ? SharedUtils.IsTaskMovement(m.Movement.MovimentType) : !SharedUtils.IsTaskMovement(m.Movement.MovimentType)).ToList();
            if (filteredList.Count == 0)
            {
                return new List<DynamicExportReportViewModel>();
            }

            // Index by employee, ordered by date
            var byEmployee = filteredList
                .GroupBy(x => x.Employee.IdEmployees)
                .ToDictionary(g => g.Key, g => g.OrderBy(m => m.Movement.Date).ToList());

            var rows = new List<DynamicExportReportViewModel>();

            foreach (var idEmployee in idsEmployees)
            {
                if (!employeesById.TryGetValue(idEmployee, out var emp))
                    continue;
                if (!byEmployee.TryGetValue(idEmployee, out var movements) || movements.Count == 0)
                    continue;

                string empNumber = (emp.RhEmployeeNumber ?? string.Empty).Trim();
                if (String.IsNullOrEmpty(empNumber))
                {
                    empNumber = emp.Number.ToString(CultureInfo.InvariantCulture);
                }

                // Grouped mode writes one row per employee and calendar day. Because the day's
                // movements are in ascending order, the entry kept is the earliest entry and the
                // exit kept is the latest exit. Movements that are neither serve only as the base
                // row when the day has no entry or exit.
                if (shouldGroupMovements)
                {
                    foreach (var g in movements.GroupBy(m => m.Movement.Date.Date).OrderBy(g => g.Key))
                    {
                        var day = g.ToList();
                        var ordered = day.OrderBy(m => m.Movement.Date).ToList();

                        MovementAggregateDto entry = null;
                        MovementAggregateDto exit = null;

                        foreach (var m in ordered)
                        {
                            if (SharedUtils.IsEntryMovement(m.Movement.MovimentType, false))
                            {
                                if (entry == null || m.Movement.Date < entry.Movement.Date)
                                {
                                    entry = m;
                                }
                            }
                            else if (SharedUtils.IsExitMovement(m.Movement.MovimentType, false))
                            {
                                if (exit == null || m.Movement.Date > exit.Movement.Date)
                                {
                                    exit = m;
                                }
                            }
                        }

                        // The base movement supplies the row's employee, device, task and type
                        // fields. Date, StartDate and EndDate are then overwritten with midnight
                        // of the day, while Quantity keeps the base movement's time of day.
                        var baseMv = entry ?? exit ?? ordered.First();
                        var row = CreateMovementRow(emp, empNumber, baseMv, isTaskMovements);

                        if (entry != null)
                        {
                            row.EntryDateTime = entry.Movement.Date;
                            row.EntryMovementId = entry.Movement.IdMoviments;
                        }
                        if (exit != null)
                        {
                            row.ExitDateTime = exit.Movement.Date;
                            row.ExitMovementId = exit.Movement.IdMoviments;
                        }

                        row.Date = g.Key;
                        row.StartDate = g.Key;
                        row.EndDate = g.Key;

                        rows.Add(row);
                    }
                }
                else
                {
                    // Ungrouped mode writes one row per movement in time order, leaving the entry
                    // and exit columns empty.
                    foreach (var mv in movements)
                    {
                        rows.Add(CreateMovementRow(emp, empNumber, mv, isTaskMovements));
                    }
                }
            }

            return rows;
        }

        /// <summary>
        /// Builds one movement row. MovementTypeSap starts as P10, stays P10 for entries and
        /// becomes P20 for exits as judged by SharedUtils, so a movement that is neither keeps P10.
        /// </summary>
        private DynamicExportReportViewModel CreateMovementRow(EmployeeAggregateDto employee, string empNumber, MovementAggregateDto movement, bool isTaskMovements)
        {
            string P10P20 = "P10";
            string movementType = movement.Movement.MovimentType.ToString();
            if (!String.IsNullOrEmpty(movementType))
            {
                if (SharedUtils.IsEntryMovement(movementType, false))
                {
                    P10P20 = "P10";
                }
                else if (SharedUtils.IsExitMovement(movementType, false))
                {
                    P10P20 = "P20";
                }
            }

            // Movement type numeric code for task movements: 2 = Work Exit, 3 = Work Entry, empty = normal movement.
            string movementTypeNumeric = string.Empty;
            // Only task movements get the numeric code: the entry-after-exterior-work and
            // task-stop types map to 3, and every other task type maps to 2.
            if (isTaskMovements)
            {
                if (movement.Movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork
                    || movement.Movement.MovimentType == AppIdentifiers.idMovimentsTypeTaskStop)
                {
                    movementTypeNumeric = "3"; // Work Entry
                }
                else
                {
                    movementTypeNumeric = "2"; // Work Exit
                }
            }

            string taskName = string.Empty;
            string taskNumber = string.Empty;
            string movementWorkCode = string.Empty;

            // Task lookups run only for task movements, and the task id, when present, takes
            // precedence over WorkCode. If the task found has a parent with a non-empty code, that
            // parent code replaces the task's own code as TaskNumber, while TaskName stays the
            // child's name. The parent is read from the database for each such movement.
            if (isTaskMovements)
            {
                movementWorkCode = movement.Movement.WorkCode ?? string.Empty;

                // Lookup task using task id first (when available), falling back to WorkCode
                var task = movement.Movement.IdTaskManagement.HasValue
                    ? _logic.AuxiliarTables.TaskManagements.FirstOrDefault(t => t.IdTaskManagement == movement.Movement.IdTaskManagement.Value)
                    : _logic.AuxiliarTables.TaskManagements.FirstOrDefault(t => t.Code == movement.Movement.WorkCode);

                if (task != null)
                {
                    taskName = task.Name ?? string.Empty;
                    taskNumber = task.Code ?? string.Empty; //usar .Code para o campo TaskNumber
                    if (task.IdParent != null && task.IdParent != Guid.Empty)
                    {
                        var parentTask = _logic.Database.GetTaskManagementDto(task.IdParent);
                        if (parentTask != null && !string.IsNullOrEmpty(parentTask.Code))
                        {
                            taskNumber = parentTask.Code; //usar .Code.Pai para o campo TaskNumber
                        }
                    }
                }
            }

            // Quantity is the movement's time of day, so a movement at 08:05 exports 08:05:00.
            // Code is the WorkCode as stored, without the empty-string fallback used for
            // MovementWorkCode, and it is set for ordinary movements too.
            return new DynamicExportReportViewModel
            {
                IdEmployee = employee.IdEmployees,
                Number = employee.Number,
                Name = employee.Name,
                EmployeeNumber = empNumber,
                EmployeeName = employee.Name ?? string.Empty,
                EmployeeDepartmentName = employee.DepartmentName ?? string.Empty,
                EmployeeDepartmentCode = employee.Department.Code ?? string.Empty,
                EmployeeCompanyNumber = employee.Employee.CompanyNumber ?? string.Empty,
                EmployeeCompanyName = employee.Employee.CompanyNameDecrypt ?? string.Empty,
                Code = movement.Movement.WorkCode,
                Quantity = movement.Movement.Date.TimeOfDay,
                EntityType = "movements",
                EntityTypeText = "Movements",
                Date = movement.Movement.Date,
                StartDate = movement.Movement.Date,
                EndDate = movement.Movement.Date,
                DeviceCode = movement.Device.Code ?? string.Empty,
                DeviceNumber = movement.Device.Number.ToString() ?? string.Empty,
                TaskName = taskName,
                TaskNumber = taskNumber,
                MovementType = movement.Movement.MovimentType,
                MovementTypeSap = P10P20,
                MovementWorkCode = movementWorkCode,
                MovementTypeNumeric = movementTypeNumeric
            };
        }

        #endregion
    }
}
