/*
 * Form object for a city; its Code is the PrimaryKey that ModelDto exposes.
 */
namespace Dorlevel.CRM.Dto.Common
{
    public class CityDto : ModelDto
    {
        public virtual int Code { get; set; }
        public virtual string Name { get; set; }

        public override object PrimaryKey
        {
            get { return Code; }
        }
    }
}
