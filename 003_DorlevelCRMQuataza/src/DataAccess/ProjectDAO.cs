using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.Framework.Persister;

namespace Dorlevel.CRM.Quataza.DataAccess
{
    public class ProjectDAO
    {
        /// <summary>
        /// The project's own code (BELRORA_ProjectEntity.ProjectCode), which the SAP condition
        /// queries take; null when no project has this id.
        /// </summary>
        public static string GetProjectCode(int projectId)
        {
            using (var persister = new NPersister())
            {
                string hql = "select p.ProjectCode from BELRORA_ProjectEntity p where p.Code = :projectId";
                return persister.CreateQuery(hql)
                                .SetParameter("projectId", projectId).UniqueResult<string>();
            }
        }

        /// <summary>
        /// The customer an order for the project is delivered to: the project's sub-reseller. Null
        /// when no project is given or the project has none.
        /// </summary>
        public static int? GetDeliveryCustomerId(int? projectId)
        {
            if (!projectId.HasValue)
                return null;

            using (var persister = new NPersister())
            {
                string hql = "select p.SubResellerId from BELRORA_ProjectEntity p where p.Code = :projectId";
                return persister.CreateQuery(hql)
                                .SetParameter("projectId", projectId.Value).UniqueResult<int?>();
            }
        }
    }
}
