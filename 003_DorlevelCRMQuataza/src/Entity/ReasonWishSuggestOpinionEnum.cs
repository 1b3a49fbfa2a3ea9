using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Entity.Attributes;
#if NET5
using Newtonsoft.Json;
#endif


namespace Dorlevel.CRM.Quataza.Entity
{
	public enum ReasonWishSuggestOpinionEnum : byte
	{
		#region "NDB VALUES"
		[CRMDisplayName(LangCRMCustomization.Enum_ReasonWishSuggestOpinion_Wish)]
		[NDBValue((byte)1)]
		Wish = 1,
		[NDBValue((byte)2)]
		[CRMDisplayName(LangCRMCustomization.Enum_ReasonWishSuggestOpinion_Suggesstion)]
		Suggesstion = 2,
		[NDBValue((byte)3)]
		[CRMDisplayName(LangCRMCustomization.Enum_ReasonWishSuggestOpinion_Opinion)]
		Opinion = 3,

		#endregion
	}
}
