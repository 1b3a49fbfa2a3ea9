using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Entity
{
    /// <summary>
    /// A currency; Name is its ISO code (TRY, EUR, ...), as the ERP's conditions name it.
    /// </summary>
    public class CurrencyEntity : NEntity
    {
        public virtual int Code { get; set; }

        public virtual int CurrencyId
        {
            get { return Code; }
            set { Code = value; }
        }

        public virtual string Name { get; set; }

        public override string EID { get { return Code.ToString(); } }
    }
}
