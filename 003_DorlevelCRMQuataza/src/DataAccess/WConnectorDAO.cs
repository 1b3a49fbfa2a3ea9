/*
 * Declares a complaint lookup by optional start date that ignores its argument and returns null.
 */
using System;
using NHibernate;
using Dorlevel.CRM.Quataza.Entity;
using NHibernate.Criterion;
using Dorlevel.Framework.Persister;

namespace Dorlevel.CRM.Quataza.DataAccess
{
    public class WConnectorDAO{
        public static BELRORA_ComplaintEntity GetComplaints(DateTime? startDate) {
             return null;
}
    }
}
