using System.Collections.Generic;
using Dorlevel.Framework.Entity.Attributes;

namespace Dorlevel.CRM.Quataza.BusinessLogic.Payment
{
    /// <summary>
    /// Only CardOwner, CardNumber and CVV carry NRequired; Month and Year are not checked here.
    /// </summary>
    public class CardInfo
    {
        [NRequired]
        public string CardOwner { get; set; }

        [NRequired]
        public string CardNumber { get; set; }

        [NRequired]
        public string CVV { get; set; }

        public string Month { get; set; }

        public List<string> MonthList { get; set; }

        public string Year { get; set; }

        public List<string> YearList { get; set; }

        /// <summary>
        /// Doğrulamada oluşan hataların önce binding alınması 
        /// ve sonra validasyon alanları üzerinden kullanıcıya gösterilmesi
        /// amacıyla oluşturuldu.
        /// </summary>
        public string Message { get; set; }
    }
}
