/*
 * Builds HTML report tables as MVC strings through a fluent builder: callers add header rows and
 * data-row templates through configurator callbacks, bind a list of records, then call one of
 * three render methods. Each bound record must be an object array, and each data column takes its
 * cell value from that array by DataIndex. Render lays the records out as ordinary rows under the
 * headers. RenderPaymentDetail and RenderStandardDetail instead emit one two-column label/value
 * table per record, pairing the first header row with the first data-row template by column
 * position. Every render method returns an empty string until at least one header row has been
 * added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.Framework.Utils.Generic;
using Dorlevel.CRM.Common;

namespace Dorlevel.CRM.Quataza.Lib
{
    /// <summary>
    /// Report html table helper builder  
    /// </summary>
    public class WReportTable
    {
        /// <summary>
        /// Raw text that Render appends inside the opening table tag; empty by default.
        /// </summary>
        string additionalStyle = "";
        /// <summary>
        /// Header rows in the order they were added; Render writes all of them, while the detail
        /// renderers read only the first.
        /// </summary>
        List<HeaderRowCollection> headerRowList = new List<HeaderRowCollection>();
        /// <summary>
        /// Data-row templates; Render repeats every template for each record, while the detail
        /// renderers use only the first.
        /// </summary>
        List<DataRowCollection> dataRowList = new List<DataRowCollection>();
        /// <summary>
        /// Bound records; stays null until BindData is called, and Render treats null like an empty
        /// list.
        /// </summary>
        IList dataList;

        public WReportTable AdditionalStyle(string additionalStyle)
        {
            this.additionalStyle = additionalStyle;
            return this;
        }

        /// <summary>
        /// Creates a fresh row, lets the callback fill it, then stores it, so rows render in the
        /// order of these calls.
        /// </summary>
        public WReportTable HeaderRow(Action<HeaderRowCollection> configurator)
        {
            var headerRow = new HeaderRowCollection();
            configurator(headerRow);
            headerRowList.Add(headerRow);
            return this;
        }

        public WReportTable DataRow(Action<DataRowCollection> configurator)
        {
            var dataRow = new DataRowCollection();
            configurator(dataRow);
            dataRowList.Add(dataRow);
            return this;
        }

        public WReportTable BindData(IList dataSource)
        {
            this.dataList = dataSource;
            return this;
        }

        /// <summary>
        /// Formats a cell value with the extension writer that matches the column type and
        /// HTML-encodes the result; any type without its own case falls back to the plain string
        /// writer.
        /// </summary>
        private string WriteData(object data, ReportColumnDataType dataType)
        {
            switch (dataType)
            {
                case ReportColumnDataType.Date:
                    return HttpUtility.HtmlEncode(data.WriteDate());

                case ReportColumnDataType.Quantity:
                    return HttpUtility.HtmlEncode(data.WriteQuantity("0.##"));

                case ReportColumnDataType.Amount:
                    return HttpUtility.HtmlEncode(data.WriteAmount("#,##0.00", false, "TL"));
                case ReportColumnDataType.Ratio:
                    return HttpUtility.HtmlEncode(data.WriteRatio("P"));

                default:
                    return HttpUtility.HtmlEncode(data.WriteString());
            }
        }

        /// <summary>
        /// Writes one table: all header rows first, then for each record one row per data template,
        /// so 5 records and 2 templates give 10 body rows. Columns whose Visible flag is false are
        /// skipped in both header and body cells.
        /// </summary>
        public MvcHtmlString Render()
        {
            if (headerRowList.Assigned() && headerRowList.Count > 0)
            {
                var sb = new StringBuilder();

                sb.Append("<table");
                sb.Append(" class = table-bordered ");
                sb.Append(additionalStyle);
                sb.Append("\">");

                foreach (var headerRow in headerRowList)
                {
                    sb.Append("<tr>");
                    foreach (var headerColumn in headerRow.Columns)
                    {
                        if (headerColumn.Visible)
                        {
                            sb.Append("<th");
                            sb.Append(" style=\"");
                            sb.Append("\"");
                            sb.Append(" colspan=\"" + headerColumn.Colspan.ToString() + "\">");
                            sb.Append(headerColumn.HeaderText);
                            sb.Append("</th>");
                        }
                    }
                    sb.Append("</tr>");
                }

                // A null or empty bound list gets no data rows and falls through to a single
                // message row.
                if (dataList.Assigned() && dataList.Count > 0)
                {

                    foreach (object items in dataList)
                    {
                        // Each record must be an object array; any other element type makes this
                        // cast throw.
                        object[] records = (object[])items;
                        foreach (var dataRow in dataRowList)
                        {
                            sb.Append("<tr>");
                            foreach (var dataColumn in dataRow.Columns)
                            {
                                if (dataColumn.Visible)
                                {
                                    sb.Append("<td");
                                    sb.Append(" style=\"");
                                    sb.Append(dataColumn.AdditionalStyle);
                                    sb.Append("\"");
                                    sb.Append(" colspan=\"" + dataColumn.Colspan.ToString() + "\">");
                                    // Cell content is chosen in this order: the column's OnRender
                                    // callback, then the icon flag, then type-based formatting
                                    // through WriteData. OnRender output is appended as returned,
                                    // with no encoding.
                                    if (dataColumn.OnRender.Assigned())
                                        sb.Append(dataColumn.OnRender(records[dataColumn.DataIndex]));
                                    else if (dataColumn.AddIcon)
                                    {
                                        // Icon columns show the green ok icon only when the value
                                        // converts to 1; every other value gets the red remove
                                        // icon.
                                        if (records[dataColumn.DataIndex].ToInt() == 1)
                                            sb.Append("<span aria-hidden='true' class='ico icon-ok-sign' style = 'color: green;display: block;margin-left: 12px;overflow: hidden;width: 12px;'>Ödendi</span>");
                                        else
                                            sb.Append("<span aria-hidden='true' class='ico icon-remove-sign' style = 'color: red;display: block;margin-left: 12px;overflow: hidden;width: 12px;'>Ödenmedi</span>");
                                    }
                                    else
                                        sb.Append(WriteData(records[dataColumn.DataIndex], dataColumn.DataType));

                                    sb.Append("</td>");
                                }
                            }
                            sb.Append("</tr>");
                        }
                    }
                }
                else
                {
                    // The message cell spans the visible width of the first header row, so visible
                    // colspans of 2, 1 and 3 give 6.
                    var colspan = headerRowList[0].Columns.Where(x => x.Visible).Sum(x => x.Colspan);
                    sb.Append("<tr>");
                    sb.Append("<td colspan=\"" + colspan.ToString() + "\"");
                    sb.Append(" style=\"");
                    sb.Append("\">");
                    sb.Append("Verilen kriterlere göre görüntülenecek veri bulunmamaktadır.");
                    sb.Append("</td></tr>");
                }
                sb.Append("</table>");
                return new MvcHtmlString(sb.ToString());
            }
            return new MvcHtmlString("");
        }

        /// <summary>
        /// Writes one vertical table per record by walking the first header row's columns by
        /// position. The first data template must have a column at every one of those positions.
        /// Position 12 is not shown as its own row; its value is read as a success flag.
        /// </summary>
        public MvcHtmlString RenderPaymentDetail()
        {
            if (headerRowList.Assigned() && headerRowList.Count > 0)
            {

                var sb = new StringBuilder();

                // This is the number of label/value positions to walk, taken from the first header
                // row's column count.
                int colspan = headerRowList[0].Columns.Count;
                foreach (object items in dataList)
                {
                    sb.Append("<table class = 'table-bordered'");
                    sb.Append(">");
                    for (int z = 0; z < colspan; z++)
                    {
                        // Bold section heading rows are inserted before position 0 and before
                        // position 2.
                        if (z == 0)
                        {
                            sb.Append("<tr style = 'font-weight: bold'><td>Müşteri Bilgisi</td><td></td></tr>");

                        }
                        if (z == 2)
                        {
                            sb.Append("<tr style = 'font-weight: bold'><td>Ödeme İşlemi Sonucu</td><td></td></tr>");

                        }
                        // Position 12 gets no label row and no cell tags; its value is used only
                        // while handling position 11.
                        if (z != 12)
                        {
                            sb.Append("<tr>");
                            sb.Append("<td>");
                            sb.Append(headerRowList[0].Columns[z].HeaderText);
                            sb.Append("</td>");
                            sb.Append("<td>");

                        }
                        object[] records = (object[])items;
                        if (dataRowList[0].Columns[z].OnRender.Assigned())
                        {
                            sb.Append(dataRowList[0].Columns[z].OnRender(records[dataRowList[0].Columns[z].DataIndex]));
                        }
                        else
                        {
                            var value = records[dataRowList[0].Columns[z].DataIndex];
                            // Writes the replacement back into the record array itself, so the
                            // bound list still holds the replaced value after rendering.
                            if (value.Assigned() && value.Equals("GarantiNew"))
                                records[dataRowList[0].Columns[z].DataIndex] = "Garanti";

                            // Skips writing the flag column's value; this continue also bypasses
                            // the position-11 checks and the closing tags below, which apply only
                            // to other positions.
                            if (z == 12)
                                continue;
                            sb.Append(WriteData(records[dataRowList[0].Columns[z].DataIndex], dataRowList[0].Columns[z].DataType));
                        }

                        // At position 11 the flag column's string form picks a message row: "True"
                        // adds the success text, "False" adds the failure text, and any other
                        // value adds neither.
                        if (z == 11 && Convert.ToString(records[dataRowList[0].Columns[12].DataIndex]) == "True")
                        {
                            sb.Append("<tr style = 'font-weight: bold'><td>Ödemeniz alınmıştır.Teşekkür ederiz.</td><td></td></tr>");
                        }
                        if (z == 11 && Convert.ToString(records[dataRowList[0].Columns[12].DataIndex]) == "False")
                        {
                            sb.Append("<tr style = 'font-weight: bold'><td>Ödeme işlemi başarısız.</td><td></td></tr>");
                        }

                        if (z != 12)
                        {
                            sb.Append("</td>");
                            sb.Append("</tr>");
                        }
                    }
                    sb.Append("</table>");

                }
                return new MvcHtmlString(sb.ToString());
            }
            return new MvcHtmlString("");
        }

        /// <summary>
        /// Writes one label/value table per record, pairing header column i with data column i of
        /// the first template. When fromCampaign is true, each table gets the hidden campDetails
        /// class and an id of campTable1, campTable2 and so on, taken from counter g.
        /// </summary>
        public MvcHtmlString RenderStandardDetail(bool fromCampaign = false)
        {
            if (headerRowList.Assigned() && headerRowList.Count > 0)
            {

                var sb = new StringBuilder();
                int colspan = headerRowList[0].Columns.Count;
                // One-based table counter, used only in the ids of campaign tables.
                int g = 1;
                foreach (object items in dataList)
                {
                    sb.Append("</br>");
                    sb.Append("<table");
                    if (fromCampaign)
                    {
                        sb.Append(" class = 'table-bordered campDetails' style='display: none; margin-top: 8px' id=campTable");
                        sb.Append(g + ">");
                    }
                    else
                        sb.Append(" class = 'table-bordered'>");

                    for (int i = 0; i < colspan; i++)
                    {
                        sb.Append("<tr>");
                        sb.Append("<td>");
                        sb.Append(headerRowList[0].Columns[i].HeaderText);
                        sb.Append("</td>");
                        sb.Append("<td>");
                        object[] records = (object[])items;
                        if (dataRowList[0].Columns[i].OnRender.Assigned())
                        {
                            sb.Append(dataRowList[0].Columns[i].OnRender(records[dataRowList[0].Columns[i].DataIndex]));
                        }
                        else
                        {
                            sb.Append(WriteData(records[dataRowList[0].Columns[i].DataIndex], dataRowList[0].Columns[i].DataType));
                        }
                        sb.Append("</td>");
                        sb.Append("</tr>");
                    }
                    g++;
                    sb.Append("</table>");
                }
                return new MvcHtmlString(sb.ToString());
            }
            return new MvcHtmlString("");
        }
    }
}
