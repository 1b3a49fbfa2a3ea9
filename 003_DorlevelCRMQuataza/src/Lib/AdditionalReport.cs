/*
 * Describes the rows of a report table. A header row is a list of text cells with column spans. A
 * data row is a list of cells, each pointing at an index in the source data with a data type,
 * span, visibility, optional render callback, inline style and icon flag. Both collections are
 * built by chaining Add calls: each call appends one cell and returns the same collection, so cell
 * order is call order.
 */
using Dorlevel.CRM.Lib;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;

namespace Dorlevel.CRM.Quataza.Lib
{
    /// <summary>
    /// DataIndex picks the cell's value from the source data and is independent of the cell's
    /// position in the row.
    /// </summary>
    public class DataColumn
    {
        public int DataIndex { get; set; }
        public int Colspan { get; set; }
        public bool Visible { get; set; }
        public ReportColumnDataType DataType { get; set; }
        public DataColumnRenderHandler OnRender { get; set; }
        public string AdditionalStyle { get; set; }

        public bool AddIcon { get; set; }
    }

    public class DataRowCollection
    {
        List<DataColumn> columns = new List<DataColumn>();
        
        public List<DataColumn> Columns
        {
            get { return columns; }
        }

        /// <summary>
        /// The single place where data cells are built; the public Add methods differ only in the
        /// data type, callback and style they pass.
        /// </summary>
        private void AddColumn(int dataIndex, int colspan, bool visible, ReportColumnDataType dataType, 
            DataColumnRenderHandler onRendering, string additionalStyle, bool addIcon)
        {
            columns.Add(new DataColumn
            {
                Colspan = colspan,
                DataIndex = dataIndex,
                DataType = dataType,
                Visible = visible,
                OnRender = onRendering,
                AdditionalStyle = additionalStyle,
                AddIcon = addIcon
            });
        }

        /// <summary>
        /// Adds a String cell, the only kind that accepts a render callback; the typed variants
        /// always pass null.
        /// </summary>
        public DataRowCollection Add(int dataIndex, int colspan = 1, bool visible = true, 
            DataColumnRenderHandler onRendering = null, string additionalStyle = "", bool addIcon = false)
        {
            AddColumn(dataIndex, colspan, visible, ReportColumnDataType.String, onRendering, additionalStyle, addIcon);
            return this;
        }

        /// <summary>
        /// Right alignment is appended straight after the caller's style with no separator, so a
        /// style given here must end in a semicolon: color:red; becomes color:red;text-align:right.
        /// </summary>
        public DataRowCollection AddAmount(int dataIndex, int colspan = 1, bool visible = true,
            string additionalStyle = "", bool addIcon = false)
        {
            AddColumn(dataIndex, colspan, visible, ReportColumnDataType.Amount, null, additionalStyle + "text-align:right", addIcon);
            return this;
        }

        /// <summary>
        /// Ratio cell; unlike AddAmount, the style is passed through unchanged.
        /// </summary>
        public DataRowCollection AddRation(int dataIndex, int colspan = 1, bool visible = true, 
            string additionalStyle = "", bool addIcon = false)
        {
            AddColumn(dataIndex, colspan, visible, ReportColumnDataType.Ratio, null, additionalStyle, addIcon);
            return this;
        }

        public DataRowCollection AddQuantity(int dataIndex, int colspan = 1, bool visible = true,
            string additionalStyle = "", bool addIcon = false)
        {
            AddColumn(dataIndex, colspan, visible, ReportColumnDataType.Quantity, null, additionalStyle, addIcon);
            return this;
        }

        public DataRowCollection AddDate(int dataIndex, int colspan = 1, bool visible = true,
            string additionalStyle = "", bool addIcon = false)
        {
            AddColumn(dataIndex, colspan, visible, ReportColumnDataType.Date, null, additionalStyle, addIcon);
            return this;
        }
    }

    public class HeaderColumn 
    {
        public string HeaderText { get; set; }
        public int Colspan { get; set; }
        public bool Visible { get; set; }
    }

    /// <summary>
    /// Header cells keep call order, and a colspan above 1 lets one header cell span several data
    /// cells.
    /// </summary>
    public class HeaderRowCollection 
    {
        List<HeaderColumn> columns = new List<HeaderColumn>();

        public List<HeaderColumn> Columns
        {
            get { return columns; }
        }

        public HeaderRowCollection Add(string headerText = "", int colspan = 1, bool visible = true)
        {
            columns.Add(new HeaderColumn
            {
                HeaderText = headerText,
                Colspan = colspan,
                Visible = visible
            });

            return this;
        }
    }


}
