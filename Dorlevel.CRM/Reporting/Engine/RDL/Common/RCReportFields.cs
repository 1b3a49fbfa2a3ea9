using System.Collections.Generic;

namespace Dorlevel.Reporting.Engine.RDL.Common
{
    /// <summary>
    /// A column of a report: the data column it shows, its width (0: as wide as it needs), whether
    /// it is hidden, and its caption.
    /// </summary>
    public class RCReportField
    {
        public string Name { get; set; }
        public int Width { get; set; }
        public bool Hidden { get; set; }
        public string Caption { get; set; }
    }

    /// <summary>
    /// The columns of a report in their order.
    /// </summary>
    public class RCReportFields : List<RCReportField>
    {
        public RCReportField AddRCReportTextField(string name, int width, bool hidden, string caption)
        {
            var field = new RCReportField { Name = name, Width = width, Hidden = hidden, Caption = caption };
            Add(field);
            return field;
        }
    }
}
