using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Entity.Menu
{
    /// <summary>
    /// An entry of the main menu.
    /// </summary>
    public class MenuItemEntity : NEntity
    {
        public virtual int Code { get; set; }

        public virtual int MenuItemId
        {
            get { return Code; }
            set { Code = value; }
        }

        public virtual string Name { get; set; }

        /// <summary>
        /// The page the entry opens, relative to the application (~/Quataza/...).
        /// </summary>
        public virtual string Url { get; set; }
        public virtual int MenuOrder { get; set; }

        public override string EID { get { return Code.ToString(); } }
    }
}
