/*
 * A city record; EID gives its Code as text.
 */
using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Entity
{
    public class CityEntity : NEntity
    {
        public virtual int Code { get; set; }
        public virtual string Name { get; set; }

        public override string EID { get { return Code.ToString(); } }
    }
}
