/*
 * Form object for a call list; ListId is its PrimaryKey, and OwnerId may be null.
 */
namespace Dorlevel.CRM.Dto.Common.Contact
{
    public class ContactListDto : ModelDto
    {
        public virtual int ListId { get; set; }
        public virtual string Name { get; set; }
        public virtual int? OwnerId { get; set; }

        public override object PrimaryKey
        {
            get { return ListId; }
        }
    }
}
