using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using Dorlevel.CRM.Web.Mvc;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace Dorlevel.CRM.Common.Controllers
{
    /// <summary>
    /// A value written into one cell of an Excel sheet (row and cell counted from 0).
    /// </summary>
    public class ExcelSheetItem
    {
        public int Row { get; set; }

        public int Cell { get; set; }

        public string Value { get; set; }
    }

    /// <summary>
    /// A value written into a range of cells that is merged into one (rows and columns counted from 0).
    /// </summary>
    public class MergedExcelSheetItem
    {
        public int FirstRow { get; set; }

        public int LastRow { get; set; }

        public int FirstColumn { get; set; }

        public int LastColumn { get; set; }

        public string Value { get; set; }
    }

    /// <summary>
    /// Base of the pages that hand out a filled Excel form: the derived page names the template
    /// (FolderName/FileName) and its sheet, puts the values in SheetItems and MergedSheetItems and
    /// returns GenerateExcelSheet().
    /// </summary>
    public abstract class MSExcelExportController : CRM2Controller
    {
        protected List<ExcelSheetItem> SheetItems { get; set; }

        protected List<MergedExcelSheetItem> MergedSheetItems { get; set; }

        /// <summary>
        /// The sheet of the template that is filled.
        /// </summary>
        protected virtual string SheetName
        {
            get { return null; }
        }

        /// <summary>
        /// The template's file name, also the name of the file handed out.
        /// </summary>
        protected virtual string FileName
        {
            get { return null; }
        }

        /// <summary>
        /// The folder of the templates on the server.
        /// </summary>
        protected virtual string FolderName
        {
            get { return null; }
        }

        /// <summary>
        /// The template workbook with the values of SheetItems and MergedSheetItems written into
        /// the sheet SheetName, as a file to download.
        /// </summary>
        protected ActionResult GenerateExcelSheet()
        {
            IWorkbook workbook;
            using (var template = System.IO.File.OpenRead(Path.Combine(FolderName, FileName)))
            {
                workbook = WorkbookFactory.Create(template);
            }

            ISheet sheet = workbook.GetSheet(SheetName);

            if (SheetItems != null)
            {
                foreach (ExcelSheetItem item in SheetItems)
                    GetCell(sheet, item.Row, item.Cell).SetCellValue(item.Value);
            }

            if (MergedSheetItems != null)
            {
                foreach (MergedExcelSheetItem item in MergedSheetItems)
                {
                    GetCell(sheet, item.FirstRow, item.FirstColumn).SetCellValue(item.Value);

                    // The template may have merged the range already.
                    bool merged = Enumerable.Range(0, sheet.NumMergedRegions)
                        .Select(i => sheet.GetMergedRegion(i))
                        .Any(region => region.IsInRange(item.FirstRow, item.FirstColumn));
                    if (!merged && (item.FirstRow != item.LastRow || item.FirstColumn != item.LastColumn))
                        sheet.AddMergedRegion(new CellRangeAddress(item.FirstRow, item.LastRow, item.FirstColumn, item.LastColumn));
                }
            }

            using (var output = new MemoryStream())
            {
                workbook.Write(output);
                string contentType = FileName.EndsWith(".xlsx")
                    ? "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet"
                    : "application/vnd.ms-excel";
                return File(output.ToArray(), contentType, FileName);
            }
        }

        private static ICell GetCell(ISheet sheet, int rowIndex, int cellIndex)
        {
            IRow row = sheet.GetRow(rowIndex) ?? sheet.CreateRow(rowIndex);
            return row.GetCell(cellIndex) ?? row.CreateCell(cellIndex);
        }
    }
}
