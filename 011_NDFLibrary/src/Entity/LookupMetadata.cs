/*
 * An XML-serializable lookup definition holding source text, a column list and criteria, with
 * getters that derive column subsets from Columns.
 */
using System.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;
using Dorlevel.Framework.Utils;
using Dorlevel.Framework.Utils.Extensions;

namespace NDF.Library.Entity
{
    [XmlRoot("lookupMetadata", Namespace = "http://wwww.vendor.example/NDF")]
    public class LookupMetadata
    {
        [XmlElement("source")]
        public string Source { get; set; }

        [XmlArrayItem("column")]
        [XmlArray("columns")]
        public List<LookupColumn> Columns { get; set; }

        [XmlElement("criteria")]
        public string Criteria { get; set; }

        [XmlIgnore]
        public LookupColumn[] OrderedColumns
        {
            get
            {
                // A null Columns gives an empty array here, but null from PkColumn and DescColumn.
                if (!Columns.Assigned())
                {
                    return new LookupColumn[0];
                }

                // Keeps list order; columns whose direction is None are dropped.
                return Columns.Where(c => c.OrderDirection != ColumnOrderDirection.None)
                              .ToArray();
            }
        }

        public LookupColumn PkColumn
        {
            get
            {
                if (!Columns.Assigned())
                {
                    return null;
                }

                // SingleOrDefault returns null when no column is flagged and throws
                // InvalidOperationException when two are; DescColumn behaves the same. This getter
                // has no setter, so XmlSerializer skips it.
                return Columns.Where(c => c.IsPk).SingleOrDefault();
            }
        }

        public LookupColumn DescColumn
        {
            get
            {
                if (!Columns.Assigned())
                {
                    return null;
                }

                return Columns.Where(c => c.IsDescription).SingleOrDefault();
            }
        }
    }
}
