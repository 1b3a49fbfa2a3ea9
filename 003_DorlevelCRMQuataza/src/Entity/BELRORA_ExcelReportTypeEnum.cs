using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Entity.Attributes;
#if NET5
using Newtonsoft.Json;
#endif


namespace Dorlevel.CRM.Quataza.Entity
{
	public enum BELRORA_ExcelReportTypeEnum : byte
	{
		#region "NDB VALUES"
		[NDBValue((byte)1)]
		[CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ExcelReportType_DealerReport)]
		DealerReport = 1,
		[CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ExcelReportType_ProductDetailReport)]
		[NDBValue((byte)2)]
		ProductDetailReport = 2,
		[NDBValue((byte)3)]
		[CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ExcelReportType_MonthlyResultReport)]
		MonthlyResultReport = 3,
		#endregion
	}
}
