using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Entity.Attributes;
#if NET5
using Newtonsoft.Json;
#endif


namespace Dorlevel.CRM.Quataza.Entity
{
	public enum BELRORA_ComplaintResultEnum : byte
	{
		#region "NDB VALUES"
		[CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ComplaintResult_BELRORAResultNotAssignedYet0)]
		[NDBValue((byte)0)]
		BELRORAResultNotAssignedYet0 = 0,
		[CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ComplaintResult_BELRORAReturnProduct1)]
		[NDBValue((byte)1)]
		BELRORAReturnProduct1 = 1,
		[NDBValue((byte)2)]
		[CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ComplaintResult_BELRORANoProblemWithProduct2)]
		BELRORANoProblemWithProduct2 = 2,
		[NDBValue((byte)3)]
		[CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ComplaintResult_BELRORAProblemWithProduct3)]
		BELRORAProblemWithProduct3 = 3,
		[NDBValue((byte)4)]
		[CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ComplaintResult_BELRORAProblemWithProduct4)]
		BELRORAProblemWithProduct4 = 4,
		[NDBValue((byte)5)]
		[CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ComplaintResult_BELRORAProblemWithProduct5)]
		BELRORAProblemWithProduct5 = 5,
		[CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ComplaintResult_BELRORAProblemWithProduct6)]
		[NDBValue((byte)6)]
		BELRORAProblemWithProduct6 = 6,

		#endregion
	}
}
