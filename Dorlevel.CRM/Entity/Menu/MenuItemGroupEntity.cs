using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Entity.Menu
{
    /// <summary>
    /// Gives the members of a group a menu entry.
    /// </summary>
    public class MenuItemGroupEntity : NEntity
    {
        public virtual int Code { get; set; }
        public virtual int GroupId { get; set; }
        public virtual int MenuItemId { get; set; }

        public override string EID { get { return Code.ToString(); } }
    }
}
