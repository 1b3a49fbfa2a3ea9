/*
 * Generates identifiers: a short random hex tag, and per-customer order and project numbers. The
 * numbers are built from the customer's external reference and a counter one above the highest
 * existing number for that customer. Each numbering method queries the highest code that starts
 * with the reference, strips the prefix, parses the rest and increments it, then pads the result
 * to a fixed width.
 */
using System;
using System.Linq;

using NHibernate.Transform;

using Dorlevel.Framework.Persister;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.CRM.Quataza.DataAccess;

namespace Dorlevel.CRM.Quataza.BusinessLogic
{
    public class WNumberGenerator
    {
        /// <summary>
        /// Renders the 32-bit hash of a new GUID as at most eight uppercase hex digits, without
        /// leading zeros.
        /// </summary>
        public static string Unique()
        {
            return Guid.NewGuid().GetHashCode().ToString("x").ToUpper();
        }

        public static string GetNexOrderNumber(int customerId)
        {
            return GetNexOrderNumber(customerId, 15);
        }

        /// <summary>
        /// Order numbers are the external reference, a W and a zero-padded counter: reference C12
        /// with 15 digits starts at C12W00000000001, and C12W00000000007 is followed by
        /// C12W00000000008. max compares strings, which gives the numeric maximum only while all
        /// numbers share one width. If the tail does not parse, TryParse leaves 0 and the count
        /// restarts at 1.
        /// </summary>
        public static string GetNexOrderNumber(int customerId, int digits)
        {
            using (NPersister persister = new NPersister())
            {
                var customerExternalRef = WCustomerDAO.GetExternalRef(customerId);
                long nextOrderNumber = 1;
                var generatedOrderNumber = persister
                    .CreateQuery("select max(o.OrderNum) from CustomerOrderEntity o where o.CustomerId = :customerId and o.OrderNum like :orderNum")
                    .SetParameter("customerId", customerId)
                    .SetParameter("orderNum", customerExternalRef + "W%")
                    .UniqueResult<string>();
                if (generatedOrderNumber.Assigned())
                {
                    var numeric = generatedOrderNumber.Replace(customerExternalRef + "W", "");
                    long.TryParse(numeric, out nextOrderNumber);
                    nextOrderNumber++;
                }
                return Concat(customerExternalRef, nextOrderNumber.ToString(), digits);
            }
        }

        /// <summary>
        /// A null customer gives an empty string instead of a number.
        /// </summary>
        public static string GetNextProjectNumber(int? customerId)
        {
            if (customerId.Assigned())
            {
                return GetNextProjectNumber(customerId.Value, 15);
            }
            return string.Empty;
        }

        /// <summary>
        /// Uses the same scheme without the W separator, so reference C12 with 15 digits starts at
        /// C12000000000001.
        /// </summary>
        public static string GetNextProjectNumber(int customerId, int digits)
        {
            using (NPersister persister = new NPersister())
            {
                var customerExternalRef = WCustomerDAO.GetExternalRef(customerId);
                long nextProjectNumber = 1;

                // Any failure in the lookup is passed on to the caller.
                try
                {
                    var generatedProjectCode = persister
                        .CreateQuery("select max(p.ProjectCode) from BELRORA_ProjectEntity p where p.ResellerId = :customerId and p.ProjectCode like :customerCode")
                        .SetParameter("customerId", customerId)
                        .SetParameter("customerCode", customerExternalRef + "%")
                        .UniqueResult<string>();
                    if (generatedProjectCode.Assigned())
                    {
                        var numeric = generatedProjectCode.Replace(customerExternalRef, "");
                        long.TryParse(numeric, out nextProjectNumber);
                        nextProjectNumber++;
                    }
                }
                catch (Exception) { throw; }

                return ConcatProject(customerExternalRef, nextProjectNumber.ToString(), digits);
            }
        }

        /// <summary>
        /// The counter is padded to length minus the reference and the W. A counter that is already
        /// wider is kept whole, making the result longer than length. A reference longer than
        /// length minus one makes the pad count negative, which PadLeft rejects with an exception.
        /// </summary>
        private static string Concat(string lhs, string rhs, int length, char paddingChar = '0')
        {
            if (lhs.NotAssigned())
            {
                lhs = "";
            }
            if (rhs.NotAssigned())
            {
                rhs = "";
            }
            var newCount = length - lhs.Length - 1;
            return lhs + "W" + rhs.PadLeft(newCount, paddingChar);
        }

        private static string ConcatProject(string lhs, string rhs, int length, char paddingChar = '0')
        {
            if (lhs.NotAssigned())
            {
                lhs = "";
            }
            if (rhs.NotAssigned())
            {
                rhs = "";
            }
            // Pads to length minus the reference only, since no W separator is added here.
            var newCount = length - lhs.Length;
            return lhs + rhs.PadLeft(newCount, paddingChar);
        }
    }
}
