/*
 * Builds the sales dashboard figures for the current user and passes them to the view through
 * ViewBag. Index reads the user's party groups once. For users in either of the two sales groups
 * it checks, it queries several report DAOs for open invoices, risk, cheques, order totals, and
 * regional and periodic targets, and formats each result as a display string. Paired figures are
 * read by position: element 0 is the amount and element 1 is the Tone figure, and each target pair
 * is followed by an actual-versus-target percentage. Personal targets are added for one of the two
 * groups only, and a null, empty or zero-based value is shown as "-".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Dorlevel.CRM.Resources;
using Dorlevel.CRM.Reporting.Engine;
using Dorlevel.CRM.Entity.Common;
using Dorlevel.CRM.Common.Controllers;
using Dorlevel.CRM.Entity.Main;
using Dorlevel.CRM.WebForms.Report;
using Dorlevel.CRM.Reporting.Entity.Output;
using Dorlevel.CRM.Quataza.Configurator;
using Dorlevel.CRM.Quataza.DataAccess.Report;
using Dorlevel.CRM.Quataza.Dto.Report;
using Dorlevel.CRM.Quataza.Common;
using Dorlevel.Framework.Utils.Extensions;
using Microsoft.CSharp.RuntimeBinder;

namespace Dorlevel.CRM.Quataza.Controllers
{
    public partial class Report2Controller : MSExcelExportController
    {
        /// <summary>
        /// Every ViewBag entry here is a preformatted string, so the view only prints it. For users
        /// in neither checked group, this method sets no entry before returning the view.
        /// </summary>
        public ActionResult Index()
        {
            // The list is read once and reused by both group checks below, so group membership
            // alone decides which blocks run.
            List<string> partyGroupList = AccessConfigurator.GetStrPartyGroupList();
            // Users in either group get the shared regional and order figures. The later check on
            // "Satış Temsilcisi" adds the personal target figures on top of these.
            if (partyGroupList.Contains("Satış Temsilcisi") || partyGroupList.Contains("Satış Bölge Müdürü"))
            {

                // These three totals are compared with string.Empty below, so an empty result
                // means there is no data rather than a zero.
                var totalOpenInvoice = WInvoiceReportDAO.CalculateTotalOpenInvoice();
                var totalRisk = WRiskReportDAO.CalculateTotalRisk();
                var totalCheque = WChequeReportDAO.CalculateTotalCheque();


                // "{0:0,0}" rounds to a whole number and inserts the current culture's group
                // separators; for example, 1234567.6 becomes "1,234,568" under an invariant-style
                // culture. An empty total becomes "-" without being parsed.
                ViewBag.TotalOpenInvoice = !totalOpenInvoice.Equals(string.Empty) ? String.Format("{0:0,0}", Convert.ToDouble(totalOpenInvoice)) : "-";
                ViewBag.TotalRisk = !totalRisk.Equals(string.Empty) ? String.Format("{0:0,0} ", Convert.ToDouble(totalRisk)) : "-";
                ViewBag.TotalCheque = !totalCheque.Equals(string.Empty) ? String.Format("{0:0,0} ", Convert.ToDouble(totalCheque)) : "-";

                // The order queries return an indexable collection, with the amount at position 0
                // and the Tone figure at position 1.
                var totalTodayOrders = WOrderReportDAO.CalculateTotalTodayOrders();

                // A null result is shown as "-" through the else branch. An unassigned or empty
                // result is shown as "-" through the conditional inside each assignment.
                if (totalTodayOrders != null)
                {
                    ViewBag.TotalTodayOrders = totalTodayOrders.Assigned() && totalTodayOrders.Count > 0 ? String.Format("{0:0,0}", Convert.ToDouble(totalTodayOrders.ElementAt(0).Value)) : "-";
                    // The Tone figure keeps three decimals, so 12.5 is shown as "12.500", unlike
                    // the whole-number amount above it.
                    ViewBag.TotalTodayOrdersTone = totalTodayOrders.Assigned() && totalTodayOrders.Count > 0 ? String.Format("{0:#,0.000}", Convert.ToDouble(totalTodayOrders.ElementAt(1).Value)) : "-";
                }
                else
                {
                    ViewBag.TotalTodayOrders = "-";
                    ViewBag.TotalTodayOrdersTone = "-";
                }

                // This follows the same pattern as today's orders: amount at position 0, Tone
                // figure at position 1, and "-" when there is nothing to show.
                var totalPendingOrders = WOrderReportDAO.CalculateTotalPendingOrders();

                if (totalPendingOrders != null)
                {
                    ViewBag.TotalPendingOrders = totalPendingOrders.Assigned() && totalPendingOrders.Count > 0 ? String.Format("{0:0,0}", Convert.ToDouble(totalPendingOrders.ElementAt(0).Value)) : "-";
                    ViewBag.TotalPendingOrdersTone = totalPendingOrders.Assigned() && totalPendingOrders.Count > 0 ? String.Format("{0:#,0.000}", Convert.ToDouble(totalPendingOrders.ElementAt(1).Value)) : "-";
                }
                else
                {
                    ViewBag.TotalPendingOrders = "-";
                    ViewBag.TotalPendingOrdersTone = "-";
                }

                // The same amount/Tone pattern applies to invoiced orders.
                var TotalInvoicedOrders = WOrderReportDAO.CalculateTotalInvoicedOrders();

                if (TotalInvoicedOrders != null)
                {
                    ViewBag.TotalInvoicedOrders = TotalInvoicedOrders.Assigned() && TotalInvoicedOrders.Count > 0 ? String.Format("{0:0,0}", Convert.ToDouble(TotalInvoicedOrders.ElementAt(0).Value)) : "-";
                    ViewBag.TotalInvoicedOrdersTone = TotalInvoicedOrders.Assigned() && TotalInvoicedOrders.Count > 0 ? String.Format("{0:#,0.000}", Convert.ToDouble(TotalInvoicedOrders.ElementAt(1).Value)) : "-";
                }
                else
                {
                    ViewBag.TotalInvoicedOrders = "-";
                    ViewBag.TotalInvoicedOrdersTone = "-";
                }

                // This regional target is the denominator of the monthly ratio computed below, so
                // it is kept in a variable and not only formatted.
                var monthlyTarget = WOrderReportDAO.CalculateRegionalSale();

                if (monthlyTarget != null)
                {
                    ViewBag.TotalMonthlyTarget = monthlyTarget.Assigned() && monthlyTarget.Count > 0 ? String.Format("{0:0,0}", Convert.ToDouble(monthlyTarget.ElementAt(0).Value)) : "-";
                    // Target Tone figures use one decimal place ("{0:#,0.0}"), whereas order Tone
                    // figures use three.
                    ViewBag.TotalMonthlyTargetTone = monthlyTarget.Assigned() && monthlyTarget.Count > 0 ? String.Format("{0:#,0.0}", Convert.ToDouble(monthlyTarget.ElementAt(1).Value)) : "-";
                }
                else
                {
                    ViewBag.TotalMonthlyTarget = "-";
                    ViewBag.TotalMonthlyTargetTone = "-";
                }

                // The actual regional sale is the numerator of the monthly ratio.
                var actualMonthlyTarget = WOrderReportDAO.CalculateActualRegionalSale();

                if (actualMonthlyTarget != null)
                {
                    ViewBag.TotalActualMonthlyTarget = actualMonthlyTarget.Assigned() && actualMonthlyTarget.Count > 0 ? String.Format("{0:0,0}", Convert.ToDouble(actualMonthlyTarget.ElementAt(0).Value)) : "-";
                    ViewBag.TotalActualMonthlyTargetTone = actualMonthlyTarget.Assigned() && actualMonthlyTarget.Count > 0 ? String.Format("{0:#,0.0}", Convert.ToDouble(actualMonthlyTarget.ElementAt(1).Value)) : "-";
                }
                else
                {
                    ViewBag.TotalActualMonthlyTarget = "-";
                    ViewBag.TotalActualMonthlyTargetTone = "-";
                }

                // The ratio is computed only when both collections are assigned and non-empty.
                // Otherwise, both ratio entries fall back to "-" in the else branch.
                if (monthlyTarget.Assigned() && actualMonthlyTarget.Assigned() && monthlyTarget.Count > 0 && actualMonthlyTarget.Count > 0)
                {
                    var TotalMonthlyTargetRatio = monthlyTarget.ElementAt(0);
                    // A zero target is shown as "-", because dividing a double by zero gives
                    // infinity or NaN instead of throwing. For example, actual 450 over target 600
                    // gives 450 / 600 * 100 = 75, which "{0:#,0.00}" formats as "75.00".
                    if (TotalMonthlyTargetRatio.Value.ToDouble() != 0)
                        ViewBag.TotalMonthlyTargetRatio = string.Format("{0:#,0.00}", (actualMonthlyTarget.ElementAt(0).Value.ToDouble() / monthlyTarget.ElementAt(0).Value.ToDouble() * 100));
                    else
                        ViewBag.TotalMonthlyTargetRatio = "-";
                    {
                        // This braced block is not attached to the else above it. It runs whenever
                        // the outer condition holds and computes the same percentage for the Tone
                        // figures from position 1 of each collection.
                        var TotalMonthlyTargetRatioTone = monthlyTarget.ElementAt(1);
                        if (TotalMonthlyTargetRatioTone.Value.ToDouble() != 0)
                            ViewBag.TotalMonthlyTargetRatioTone = string.Format("{0:#,0.00}", (actualMonthlyTarget.ElementAt(1).Value.ToDouble() / monthlyTarget.ElementAt(1).Value.ToDouble() * 100));
                        else
                            ViewBag.TotalMonthlyTargetRatioTone = "-";
                    }
                }
                else
                {

                    ViewBag.TotalMonthlyTargetRatio = "-";
                    ViewBag.TotalMonthlyTargetRatioTone = "-";

                }

                // The periodic target and its actual counterpart use the same amount/Tone layout
                // and one-decimal Tone format as the regional pair.
                var periodicTarget = WTargetReportDAO.CalculatePeriodicTarget();

                if (periodicTarget != null)
                {
                    ViewBag.TotalTermTarget = periodicTarget.Assigned() && periodicTarget.Count > 0 ? String.Format("{0:0,0}", Convert.ToDouble(periodicTarget.ElementAt(0).Value)) : "-";
                    ViewBag.TotalTermTargetTone = periodicTarget.Assigned() && periodicTarget.Count > 0 ? String.Format("{0:#,0.0}", Convert.ToDouble(periodicTarget.ElementAt(1).Value)) : "-";
                }
                else
                {
                    ViewBag.TotalTermTarget = "-";
                    ViewBag.TotalTermTargetTone = "-";
                }

                var actualPeriodicTarget = WTargetReportDAO.CalculateActualPeriodicTarget();

                if (actualPeriodicTarget != null)
                {
                    ViewBag.TotalActualTermTarget = actualPeriodicTarget.Assigned() && actualPeriodicTarget.Count > 0 ? String.Format("{0:0,0}", Convert.ToDouble(actualPeriodicTarget.ElementAt(0).Value)) : "-";
                    ViewBag.TotalActualTermTargetTone = actualPeriodicTarget.Assigned() && actualPeriodicTarget.Count > 0 ? String.Format("{0:#,0.0}", Convert.ToDouble(actualPeriodicTarget.ElementAt(1).Value)) : "-";
                }
                else
                {
                    ViewBag.TotalActualTermTarget = "-";
                    ViewBag.TotalActualTermTargetTone = "-";
                }

                // The same ratio rule as the monthly one applies: both collections must be
                // assigned and non-empty, and each denominator must be nonzero, or the entry shows
                // "-".
                if (periodicTarget.Assigned() && actualPeriodicTarget.Assigned() && periodicTarget.Count > 0 && actualPeriodicTarget.Count > 0)
                {
                    if (periodicTarget.ElementAt(0).Value.ToDouble() != 0)
                        ViewBag.TotalTargetRatio = string.Format("{0:#,0.00}", (actualPeriodicTarget.ElementAt(0).Value.ToDouble() / periodicTarget.ElementAt(0).Value.ToDouble() * 100));
                    else
                        ViewBag.TotalTargetRatio = "-";

                    // This is the Tone ratio from position 1 of each collection; for example, 30.0
                    // actual against a 40.0 target gives "75.00".
                    if (periodicTarget.ElementAt(1).Value.ToDouble() != 0)
                        ViewBag.TotalTargetRatioTone = string.Format("{0:#,0.00}", (actualPeriodicTarget.ElementAt(1).Value.ToDouble() / periodicTarget.ElementAt(1).Value.ToDouble() * 100));
                    else
                        ViewBag.TotalTargetRatioTone = "-";
                }
                else
                {
                    ViewBag.TotalTargetRatio = "-";
                    ViewBag.TotalTargetRatioTone = "-";
                }

            }

            // Only "Satış Temsilcisi" members reach the personal target block, so "Satış Bölge
            // Müdürü" members get only the figures above. A user in both groups gets both sets.
            if (partyGroupList.Contains("Satış Temsilcisi"))
            {

                // The personal target and its actual value also follow the amount/Tone layout with
                // one-decimal Tone formatting.
                var personelTarget = WTargetReportDAO.CalculateTotalPersonelTarget();

                if (personelTarget != null)
                {
                    ViewBag.TotalPersonelTarget = personelTarget.Assigned() && personelTarget.Count > 0 ? String.Format("{0:0,0}", Convert.ToDouble(personelTarget.ElementAt(0).Value)) : "-";
                    ViewBag.TotalPersonelTargetTone = personelTarget.Assigned() && personelTarget.Count > 0 ? String.Format("{0:#,0.0}", Convert.ToDouble(personelTarget.ElementAt(1).Value)) : "-";
                }
                else
                {
                    ViewBag.TotalPersonelTarget = "-";
                    ViewBag.TotalPersonelTargetTone = "-";
                }

                // The actual personal figures are stored under TotalActualTarget and
                // TotalActualTargetTone, which are the keys the view has to read.
                var actualPersonelTarget = WTargetReportDAO.CalculateTotalActualPersonelTarget();

                if (actualPersonelTarget != null)
                {
                    ViewBag.TotalActualTarget = actualPersonelTarget.Assigned() && actualPersonelTarget.Count > 0 ? String.Format("{0:0,0}", Convert.ToDouble(actualPersonelTarget.ElementAt(0).Value)) : "-";
                    ViewBag.TotalActualTargetTone = actualPersonelTarget.Assigned() && actualPersonelTarget.Count > 0 ? String.Format("{0:#,0.0}", Convert.ToDouble(actualPersonelTarget.ElementAt(1).Value)) : "-";
                }
                else
                {
                    ViewBag.TotalActualTarget = "-";
                    ViewBag.TotalActualTargetTone = "-";
                }

                // The personal ratio uses the same guards as the regional and periodic ratios:
                // both collections assigned and non-empty, and a nonzero denominator.
                if (personelTarget.Assigned() && actualPersonelTarget.Assigned() && personelTarget.Count > 0 && actualPersonelTarget.Count > 0)
                {
                    if (personelTarget.ElementAt(0).Value.ToDouble() != 0)
                        ViewBag.PersonalTargetRatio = string.Format("{0:#,0.00}", (actualPersonelTarget.ElementAt(0).Value.ToDouble() / personelTarget.ElementAt(0).Value.ToDouble() * 100));
                    else
                        ViewBag.PersonalTargetRatio = "-";
                    if (personelTarget.ElementAt(1).Value.ToDouble() != 0)
                        ViewBag.PersonalTargetRatioTone = string.Format("{0:#,0.00}", (actualPersonelTarget.ElementAt(1).Value.ToDouble() / personelTarget.ElementAt(1).Value.ToDouble() * 100));
                    else
                        ViewBag.PersonalTargetRatioTone = "-";
                }
                else
                {
                    ViewBag.PersonalTargetRatio = "-";
                    ViewBag.PersonalTargetRatioTone = "-";
                }
            }
            // Every user reaches this line. Any ViewBag entry the group checks skipped stays unset
            // for the view.
            return NView();
        }
    }
}
