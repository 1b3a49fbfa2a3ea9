/*
 * Static queries for bank POS settings, bank installment agreements, POS transaction logs and a
 * paged bank list. Each method stands alone and opens its own NPersister in a using block, so the
 * session is disposed when the method returns. GetBankPosInfo and GetBanks go through BaseDAO and
 * CRMCommonDAO instead. Values reach HQL only as named parameters, and UpdateLog is the only
 * write.
 */
using System.Collections.Generic;
using System.Linq;

using Dorlevel.CRM.DataAccess;
using Dorlevel.CRM.Quataza.Entity;
using NHibernate;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.Framework.Core.DataAccess.Result;
using Dorlevel.Framework.Persister;
namespace Dorlevel.CRM.Quataza.DataAccess
{
   public class WPaymentDAO
    {
        public static BELRORA_PosInfoEntity GetBankPosInfo(int bankId)
        {
            // Returns null when the bank has no POS info row; if several match, only the first is
            // returned.
            return BaseDAO.GetByExpression<BELRORA_PosInfoEntity>(p => p.BankId == bankId).FirstOrDefault();
        }

        public static BELRORA_BankAgreementEntity GetBankAgreement(int agreementId)
        {
            using (NPersister persister = new NPersister())
            {
                string hql = string.Format("from BELRORA_BankAgreementEntity e where e.Id = :agreementId");
                // UniqueResult yields null when no agreement has this id, and NHibernate throws if
                // more than one row matches.
                return persister.CreateQuery(hql)
                        .SetParameter("agreementId", agreementId).UniqueResult<BELRORA_BankAgreementEntity>();
            }
        }

        public static IList<BELRORA_BankAgreementEntity> GetBankAgreements(int[] bankId)
        {
            using (NPersister persister = new NPersister())
            {
                string hql = "from BELRORA_BankAgreementEntity e where e.BankId in (:BANKACCOUNTIDS) order by e.BankId, e.Installment";
                // SetParameterList expands the array into the IN clause; ordering by BankId then
                // Installment keeps each bank's agreements together in installment order.
                return persister.CreateQuery(hql)
                    .SetParameterList("BANKACCOUNTIDS", bankId).List<BELRORA_BankAgreementEntity>();
            }
        }

        public static IList<BELRORA_PosInfoEntity> GetValidBankPosInfos()
        {
            using (NPersister persister = new NPersister())
            {
                // The exists subquery keeps only POS rows for banks that have at least one
                // agreement.
                string hql = "from BELRORA_PosInfoEntity pi where exists " +
                             " (select ba.BankId from BELRORA_BankAgreementEntity ba where ba.BankId = pi.BankId) " +
                             "order by pi.BankId asc";
                return persister.CreateQuery(hql).List<BELRORA_PosInfoEntity>();
            }
        }

        public static IList<BELRORA_BankAgreementEntity> GetValidBankAgreements()
        {
            using (NPersister persister = new NPersister())
            {
                // The mirror query returns agreements whose bank has POS info; the left join fetch
                // loads Bank in the same query, so it is populated before the persister is
                // disposed.
                string hql = "from BELRORA_BankAgreementEntity ba left join fetch ba.Bank " +
                             "where exists (select pi.BankId from BELRORA_PosInfoEntity pi where pi.BankId = ba.BankId)";
                return persister.CreateQuery(hql).List<BELRORA_BankAgreementEntity>();
            }
        }

        public static void UpdateLog(string operationId, string orderId)
        {
            using (NPersister persister = new NPersister())
            {
                // Bulk update: every log row with this OperationId receives the order id, then
                // Commit persists it inside the persister's scope.
                string hql = "update BELRORA_PosLogEntity log set log.DorlevelOrderId = :orderId " +
                       "where log.OperationId = :operationId";
                persister.CreateQuery(hql).SetParameter("operationId", operationId).
                    SetParameter("orderId", orderId).ExecuteUpdate();
                persister.Commit();
            }
        }

        public static BELRORA_PosLogEntity GetSuccessfulPosLog(string operationId)
        {
            using (NPersister persister = new NPersister())
            {
                // The placeholder is named orderId but is bound to operationId; only paid rows
                // whose Packet is "GET" match, and the first or null is returned.
                string hql = "from BELRORA_PosLogEntity p where p.OperationId = :orderId and p.IsPaid = :isPaid and p.Packet = :packet";
                return persister.CreateQuery(hql).SetParameter("orderId", operationId).
                    SetParameter("isPaid", true).SetParameter("packet", "GET").List<BELRORA_PosLogEntity>().FirstOrDefault();
            }
        }

        public static PageOf<BELRORA_BanksWithContractEntity> GetBanks(string keyword, int page = 1, int pageSize = 15)
        {
            string hql = "from BELRORA_BanksWithContractEntity b where b.Name like :keyword";
            // Appending % makes a prefix match, so "Ak" finds names starting with "Ak"; a null
            // keyword becomes "%" and matches every name.
            Dictionary<string, object> paramsDict = new Dictionary<string, object> { { "keyword", keyword + "%" } };

            return CRMCommonDAO.PageOf<BELRORA_BanksWithContractEntity>(hql, paramsDict, page, pageSize);
        }
    }
}
