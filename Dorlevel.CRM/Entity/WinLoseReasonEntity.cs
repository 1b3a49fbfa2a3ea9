using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Entity
{
    /// <summary>
    /// Why a project was lost.
    /// </summary>
    public class WinLoseReasonEntity : NEntity
    {
        public virtual int Code { get; set; }
        public virtual string Name { get; set; }

        public override string EID { get { return Code.ToString(); } }
    }
}
