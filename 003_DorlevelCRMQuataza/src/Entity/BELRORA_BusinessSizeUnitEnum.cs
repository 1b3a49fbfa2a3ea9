#if NET5
using Newtonsoft.Json;
#endif


namespace Dorlevel.CRM.Quataza.Entity
{
	public enum BELRORA_BusinessSizeUnitEnum : byte
	{
		#region "NDB VALUES"
		m2 = 1,
		ton = 2,
		adet = 3,

		#endregion
	}
}
