/*
 * Form object for a contact person; Code serves as the PrimaryKey that ModelDto exposes.
 */
namespace Dorlevel.CRM.Dto.Common.Contact
{
    public class ContactDto : ModelDto
    {
        public virtual int Code { get; set; }
        public virtual string Name { get; set; }
        public virtual string Phone { get; set; }

        public override object PrimaryKey
        {
            get { return Code; }
        }
    }
}
