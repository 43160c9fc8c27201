/*
 * Splits one employee's payroll item into aggregated earning rows, each tied to a workplace, and
 * keeps two rules across edits. Only the first row may carry reimbursements, and each workplace
 * has one row allowed to carry non-hourly earnings. The first constructor starts a new payroll
 * item with one empty row. The second rebuilds rows from an existing item's earnings. Add, Remove
 * and ChangeWorkplace move the permission flags as rows come and go. DeconstructAggregatedEarnings
 * flattens the rows back into plain earning and reimbursement lists. The gross totals are
 * recomputed from the rows on every read.
 */
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.DTOs.Check.Employee;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Payroll.Earnings;
using NodaTime;
using System;
using System.Collections.Generic;
using System.Linq;
namespace PRIVETEC.Shared.Models.Check
{
    public class CheckEmployeePayment
    {

        public CheckEmployeePayment(CheckPayroll payroll, CheckEmployee employee, List<CheckEarningCode> earningCodes, List<CheckWorkplace> workplaces)
        {
            this.Payroll = payroll;
            this.Employee = employee;
            this.EarningCodes = earningCodes;
            this.Workplaces = workplaces;
            // AggregatedEarnings must exist before AddAggregatedEarnings runs, because that method
            // reads its Count.
            this.PayrollItem = new CheckPayrollItem(this.Payroll.Id, employee);
            AggregatedEarnings = new List<CheckAggregatedEarnings>();
            this.AddAggregatedEarnings();
        }

        public CheckEmployeePayment(CheckPayroll payroll, CheckPayrollItem payrollItem, CheckEmployee employee, List<CheckEarningCode> earningCodes, List<CheckWorkplace> workplaces)
        {
            this.Payroll = payroll;
            this.PayrollItem = payrollItem;
            this.Employee = employee;
            this.EarningCodes = earningCodes;
            this.Workplaces = workplaces;
            // BuildAggregatedEarnings creates the list itself, so it is not initialised here.
            this.BuildAggregatedEarnings();
        }

        public CheckPayroll Payroll { get; set; }

        public CheckPayrollItem PayrollItem { get; set; }

        public List<CheckWorkplace> Workplaces { get; set; }

        public CheckEmployee Employee { get; set; }

        public List<CheckEarningCode> EarningCodes { get; set; }

        public List<CheckAggregatedEarnings> AggregatedEarnings { get; set; }

        /// <summary>
        /// Missing reimbursements on a row count as zero in the sum.
        /// </summary>
        public decimal GrossPay => GrossEarnings + GrossReimbursements;

        public decimal GrossEarnings => AggregatedEarnings.Sum(x => x.GrossEarnings);

        public decimal GrossReimbursements => AggregatedEarnings.Sum(x => x.Reimbursements.GetValueOrDefault());

        public bool HideDetails { get; set; }

        /// <summary>
        /// The first row added gets both permissions and every later row gets neither, so only one
        /// row can hold reimbursements.
        /// </summary>
        public void AddAggregatedEarnings()
        {
            var newAggregatedEarning = new CheckAggregatedEarnings(Employee, this.EarningCodes, this.Payroll.PayFrequency);
            if (AggregatedEarnings.Count == 0)
            {
                newAggregatedEarning.CanSet_NonHourly = true;
                newAggregatedEarning.CanSet_Reimbursement = true;
            }
            else if (AggregatedEarnings.Count > 0)
            {
                newAggregatedEarning.CanSet_NonHourly = false;
                newAggregatedEarning.CanSet_Reimbursement = false;
            }
            AggregatedEarnings.Add(newAggregatedEarning);
        }
        /// <summary>
        /// If the removed row held the non-hourly permission, the first remaining row at the same
        /// workplace inherits it. The new first row gains the reimbursement permission, and all
        /// rows after it are zeroed. For example, removing the first of three rows makes the old
        /// second row the reimbursement row and clears reimbursement on the third.
        /// </summary>
        public void RemoveAggregatedEarning(CheckAggregatedEarnings aggregatedEarning)
        {
            AggregatedEarnings.Remove(aggregatedEarning);
            var sameWorkplace = AggregatedEarnings.FirstOrDefault(x => x.Workplace == aggregatedEarning.Workplace);
            if (sameWorkplace is not null && aggregatedEarning.CanSet_NonHourly)
            {
                sameWorkplace.CanSet_NonHourly = true;
            }
            var firstEarning = AggregatedEarnings.FirstOrDefault();
            if (firstEarning is not null)
            {
                firstEarning.CanSet_Reimbursement = true;
            }
            AggregatedEarnings.Skip(1).ToList().ForEach(x => x.ZeroReimbursement());
        }

        /// <summary>
        /// The row keeps non-hourly only if no other row at the target workplace already has it,
        /// and keeps reimbursement only if it is first in the list. Values it loses permission for
        /// are zeroed.
        /// </summary>
        public void ChangeWorkplace(CheckAggregatedEarnings aggregatedEarning, CheckWorkplace workplace)
        {
            var previousWorkplace = aggregatedEarning.Workplace;
            var hadNonHourly = aggregatedEarning.CanSet_NonHourly;
            IEnumerable<CheckAggregatedEarnings> others = AggregatedEarnings.Where(x => x.Workplace == workplace && x != aggregatedEarning);
            aggregatedEarning.CanSet_NonHourly = !others.Any(x => x.CanSet_NonHourly);
            aggregatedEarning.CanSet_Reimbursement = AggregatedEarnings.FirstOrDefault() == aggregatedEarning;
            if (!aggregatedEarning.CanSet_NonHourly)
            {
                aggregatedEarning.ZeroNonHourly();
            }
            if (!aggregatedEarning.CanSet_Reimbursement)
            {
                aggregatedEarning.ZeroReimbursement();
            }
            aggregatedEarning.Workplace = workplace;
            // For example, rows A and B are both at X, and A holds non-hourly. Moving A to Y lets
            // A keep it, since Y has no other rows, and B becomes X's non-hourly row.
            if (hadNonHourly && previousWorkplace != workplace)
            {
                var sameWorkplace = AggregatedEarnings.FirstOrDefault(x => x.Workplace == previousWorkplace && x != aggregatedEarning);
                if (sameWorkplace is not null)
                {
                    sameWorkplace.CanSet_NonHourly = true;
                }
            }
        }
        /// <summary>
        /// Groups the item's earnings by workplace id and pay rate, ordered by workplace. Each
        /// group with a rate becomes its own row. Each rateless group is then merged into the first
        /// row with the same workplace id, or is added as a new row if none exists. For example,
        /// rates 20 and 25 plus a salary earning at one workplace give two rows, with the salary
        /// folded into the first.
        /// </summary>
        public void BuildAggregatedEarnings()
        {
            this.AggregatedEarnings = new List<CheckAggregatedEarnings>();
            //Add hourly aggregates first
            var earningGroups = this.PayrollItem.Earnings.GroupBy(x => new { x.Workplace, x.PayRate }).OrderBy(x => x.Key.Workplace);
            foreach (var group in earningGroups.Where(x => x.Key.PayRate.HasValue))
            {
                var workplace = this.Workplaces.FirstOrDefault(x => x.Id == group.Key.Workplace);
                this.AggregatedEarnings.Add(new CheckAggregatedEarnings(
                    group.ToList(), 
                    this.EarningCodes, 
                    this.Employee, 
                    workplace, 
                    this.Payroll.PayFrequency,     
                    group.Key.PayRate.Value,
                    false,
                    false
                ));
            }
            //Add non-hourly earnings last
            foreach (var group in earningGroups.Where(x => !x.Key.PayRate.HasValue))
            {
                var workplace = this.Workplaces.FirstOrDefault(x => x.Id == group.Key.Workplace);
                var nonHourlyAggr = new CheckAggregatedEarnings(
                    group.ToList(),
                    this.EarningCodes,
                    this.Employee,
                    workplace, 
                    this.Payroll.PayFrequency,
                    group.Key.PayRate,
                    false, 
                    false
                );
                var actualAggrToCombineIn = this.AggregatedEarnings.FirstOrDefault(x => x.Workplace?.Id == group.Key.Workplace);
                if (actualAggrToCombineIn != null)
                {
                    actualAggrToCombineIn.CombineEarnings(nonHourlyAggr);
                }
                else
                {
                    this.AggregatedEarnings.Add(nonHourlyAggr);
                }
            }

            // All reimbursements are summed onto row 0, and a total of zero or less is stored as
            // null. For example, 10.00 and 5.50 become 15.50. Only the first reimbursement's
            // description is kept.
            if (this.AggregatedEarnings.Count > 0)
            {
                var totalReimbursementAmount = this.PayrollItem.Reimbursements.Sum(x => x.Amount);
                this.AggregatedEarnings[0].Reimbursements = totalReimbursementAmount > 0.00m ? totalReimbursementAmount : null;
                this.AggregatedEarnings[0].ReimbursementDescription = this.PayrollItem.Reimbursements.FirstOrDefault()?.Description;
                this.AggregatedEarnings[0].CanSet_Reimbursement = true;
            }

            // First cannot fail here, since each workplace comes from a row in the list. The first
            // row for each workplace receives the non-hourly permission.
            var workplaceIds = this.AggregatedEarnings.Select(x => x.Workplace).Distinct();
            foreach (var workplace in workplaceIds)
            {
                var first = this.AggregatedEarnings.First(x => x.Workplace?.Id == workplace?.Id);
                first.CanSet_NonHourly = true;
            }

        }

        /// <summary>
        /// Reverses the building step: each row's own Deconstruct output is appended in row order
        /// to two combined lists.
        /// </summary>
        public (List<CheckEarning> Earnings, List<CheckReimbursement> Reimbursements) DeconstructAggregatedEarnings()
        {
            var earnings = new List<CheckEarning>();
            var reimbursements = new List<CheckReimbursement>();

            foreach (var x in this.AggregatedEarnings)
            {
                var (currEarnings, currReimbursements) = x.Deconstruct();
                earnings.AddRange(currEarnings);
                reimbursements.AddRange(currReimbursements);
            }
            return (earnings, reimbursements);
                

        }
    }
}
