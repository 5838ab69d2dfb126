// Stands in for DevExpress: DevExpress.XtraReports.UI.XtraReport. CreateDocument walks the data
// source row by row, raises the report's events and lays the printed text of each band out on
// pages; ExportToPdf writes those pages as a plain PDF (text only, no layout fidelity).
using System.IO;
using DevExpress.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public class XtraReport : XtraReportBase
    {
        private PrintingSystemBase _printingSystem;
        private bool _documentCreated;
        private DXPaperKind _paperKind = DXPaperKind.Letter;

        public XtraReport()
        {
            Name = GetType().Name;
        }

        public bool Landscape { get; set; }

        /// <summary>
        /// Page margins in hundredths of an inch.
        /// </summary>
        public DXMargins Margins { get; set; } = new DXMargins(100f, 100f, 100f, 100f);

        /// <summary>
        /// Page height in hundredths of an inch.
        /// </summary>
        public int PageHeight { get; set; } = 1100;

        /// <summary>
        /// Page width in hundredths of an inch.
        /// </summary>
        public int PageWidth { get; set; } = 850;

        /// <summary>
        /// Setting a known paper kind also sets the page size (portrait, or landscape when
        /// Landscape is already set).
        /// </summary>
        public DXPaperKind PaperKind
        {
            get
            {
                return _paperKind;
            }

            set
            {
                _paperKind = value;
                int width = value == DXPaperKind.A4 ? 827 : value == DXPaperKind.Letter ? 850 : PageWidth;
                int height = value == DXPaperKind.A4 ? 1169 : value == DXPaperKind.Letter ? 1100 : PageHeight;
                PageWidth = Landscape ? height : width;
                PageHeight = Landscape ? width : height;
            }
        }

        public string Version { get; set; }

        public XRControlStyleSheet StyleSheet { get; } = new XRControlStyleSheet();

        /// <summary>
        /// Holds the pages of the last built document.
        /// </summary>
        public PrintingSystemBase PrintingSystem => _printingSystem ?? (_printingSystem = new PrintingSystemBase());

        public PageList Pages => PrintingSystem.Pages;

        /// <summary>
        /// Builds the document: prints every band for every row of the data source, raising
        /// DataSourceRowChanged, BeforePrint and PrintOnPage, and fills Pages.
        /// </summary>
        public void CreateDocument()
        {
            new DocumentBuilder(this, PrintingSystem.Pages).Build();
            _documentCreated = true;
        }

        public void ExportToPdf(string path)
        {
            using (var stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                ExportToPdf(stream);
            }
        }

        /// <summary>
        /// Writes the document (built first if it was not) to the stream as a PDF.
        /// </summary>
        public void ExportToPdf(Stream stream)
        {
            if (!_documentCreated)
            {
                CreateDocument();
            }

            float width = Landscape && PageHeight > PageWidth ? PageHeight : PageWidth;
            float height = Landscape && PageHeight > PageWidth ? PageWidth : PageHeight;
            PdfWriter.Write(stream, Pages, width, height, Margins?.Left ?? 0f);
        }
    }
}
