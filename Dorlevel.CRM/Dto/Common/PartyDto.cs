/*
 * Form object for a party; its Code is the PrimaryKey that ModelDto exposes.
 */
namespace Dorlevel.CRM.Dto.Common
{
    public class PartyDto : ModelDto
    {
        public virtual int Code { get; set; }
        public virtual string Name { get; set; }

        public override object PrimaryKey
        {
            get { return Code; }
        }
    }
}
