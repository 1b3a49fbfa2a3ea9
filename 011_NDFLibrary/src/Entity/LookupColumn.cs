/*
 * Describes one lookup column for XML serialization, with element names fixed by the attributes.
 * LookupMetadata picks sorted columns by OrderDirection and allows at most one IsPk column and at
 * most one IsDescription column.
 */
using System.Xml.Serialization;

namespace NDF.Library.Entity
{
    [XmlType("lookupColumn")]
    public class LookupColumn
    {
        [XmlElement("columnName")]
        public string ColumnName { get; set; }
        [XmlElement("index")]
        public int Index { get; set; }
        [XmlElement("display")]
        public string Display { get; set; }
        [XmlElement("isHidden")]
        public bool IsHidden { get; set; }
        [XmlElement("order")]
        public ColumnOrderDirection OrderDirection { get; set; }
        [XmlElement("type")]
        public string ColumnType { get; set; }
        [XmlElement("isPk")]
        public bool IsPk { get; set; }
        [XmlElement("isDescription")]
        public bool IsDescription { get; set; }
    }
}
