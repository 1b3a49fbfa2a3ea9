/*
 * Enumerations for NDF file, application and library kinds, plus a column sort direction that XML
 * serialization writes as the lowercase names given.
 */
using System.Xml.Serialization;

namespace NDF.Library.Entity
{
    public enum NDFFileType
    {
        Common,
        NDFProject,
        Entity
    }

    public enum NDFApplicationType
    {
        ERP = 1,
        HR = 2,
        CRM = 3
    }

    public enum DllType
    {
        NDFLibrary = 0,
        EntityLibrary = 1
    }

    [XmlType("orderDirection", Namespace = "http://www.dorlevel.com.tr/NDF")]
    public enum ColumnOrderDirection
    {
        [XmlEnum("none")]
        None = 0,
        [XmlEnum("asc")]
        Asc = 1,
        [XmlEnum("desc")]
        Desc = 2
    }
}
