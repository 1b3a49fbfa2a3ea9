/*
 * Each list holds the uploaded files for one kind of sales document; the lists stay null until
 * assigned, since the class never creates them.
 */
using System.Collections.Generic;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Entity.FileUpload;

namespace Dorlevel.CRM.Quataza.DataAccess.Report.Model
{
    public class RISales : RIBase
    {
        public List<AjaxUplodFileModel> SaleConditions { get; set; }
        public List<AjaxUplodFileModel> PriceList1 { get; set; }
        public List<AjaxUplodFileModel> PriceList2 { get; set; }
        public List<AjaxUplodFileModel> BonusAgreement { get; set; }
        public List<AjaxUplodFileModel> BonusText { get; set; }
        public List<AjaxUplodFileModel> EncouragementBonus { get; set; }
    }
}
