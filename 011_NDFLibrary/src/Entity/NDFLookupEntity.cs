/*
 * Lookup definition row. Code is the key that SaveLookup checks for duplicates, Metadata holds the
 * column layout, and EID is Id as text.
 */
using Dorlevel.Framework.Entity;

namespace NDF.Library.Entity
{
    public class NDFLookupEntity : NEntity
    {
        public long Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Desc { get; set; }
        public LookupMetadata Metadata { get; set; }

        public override string EID
        {
            get
            {
                return Id.ToString();
            }
        }

    }
}
