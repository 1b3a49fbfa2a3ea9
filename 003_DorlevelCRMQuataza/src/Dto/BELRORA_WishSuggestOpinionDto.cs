/*
 * Wraps one wish/suggestion/opinion entity and validates it only through DtoValidator, returning
 * the base IsValid.
 */
using Dorlevel.CRM.Dto;
using Dorlevel.CRM.Quataza.Entity; 
using Dorlevel.CRM.Quataza.Dto;


namespace Dorlevel.CRM.Quataza.Dto
{
    public class BELRORA_WishSuggestOpinionDto : ModelDto
    {
        public virtual BELRORA_WishSuggestOpinionEntity Wso { get; set; }


        public override bool Validate()
        {
            DtoValidator.Validate(Wso, this);

            return base.IsValid;
        }
    }
}
