/*
 * Groups a project with a single project product and a list of project products for one model; the
 * constructor creates all three, so none is null until a caller sets it to null.
 */
using Dorlevel.CRM.Entity;
using System.Collections.Generic;
using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Quataza.Entity
{
    public class BELRORA_ProjectCompositeEntity : IModel
    {
        public BELRORA_ProjectCompositeEntity()
        {
            Project = new BELRORA_ProjectEntity();
            ProjectProduct = new BELRORA_ProjectProductEntity();
            ProjectProductList = new List<BELRORA_ProjectProductEntity>();
        }

        public virtual BELRORA_ProjectEntity Project { get; set; }
        public virtual List<BELRORA_ProjectProductEntity> ProjectProductList { get; set; }
        public virtual BELRORA_ProjectProductEntity ProjectProduct { get; set; }
    }
}
