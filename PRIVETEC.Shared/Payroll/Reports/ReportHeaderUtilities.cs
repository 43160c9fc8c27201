/*
 * Builds the ordered column headers for payroll reports by flattening every payroll's items into
 * their earnings, benefits, deductions or taxes and keeping one header per distinct key. Earnings
 * split into system earnings, which have no earning code and are keyed by type, and custom
 * earnings, keyed by code and joined to the supplied earning code list for their name and type.
 * The hour headers keep only hourly-type earnings, while the earning headers place hourly-type
 * columns before the rest. The methods share no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Payroll.Earnings;
using PRIVETEC.Shared.Payroll.Reports.Headers;
using PRIVETEC.Shared.Responses.Check;

namespace PRIVETEC.Shared.Payroll.Reports
{
    public static class ReportHeaderUtilities
    {
        public static IEnumerable<EarningHeader> GetHourHeaders(IEnumerable<CheckPayroll> payrolls, IEnumerable<PRIVETEC.Shared.Payroll.Earning.EarningCodeDto> earningCodes)
        {
            EarningHeader[] systemEarnings = payrolls.SelectMany(x => x.Items)
               .SelectMany(x => x.Earnings)
               .Where(x => x.EarningCode == null && WageCalculator.IsEarningCheckHourlyType(x.Type))
               .DistinctBy(x => x.Type)
               .Select(x => new EarningHeader() { Type = x.Type, Description = x.Type!.Value.Description() + " Hours" }).ToArray();

            // The inner join drops any earning whose code has no matching CheckEarningCodeId in
            // earningCodes, and the hourly check uses the type from the code list rather than from
            // the earning itself.
            EarningHeader[] customEarnings = payrolls.SelectMany(x => x.Items)
               .SelectMany(x => x.Earnings)
               .Where(x => x.EarningCode != null)
               .DistinctBy(x => x.EarningCode)
               .Join(earningCodes, payrollEarningCode => payrollEarningCode.EarningCode, earningCode => earningCode.CheckEarningCodeId, (earning, earningCode) => new EarningHeader() { Type = earningCode.Type, Code = earning.EarningCode, Description = earningCode.Name + " Hours" })
               .Where(x => WageCalculator.IsEarningCheckHourlyType(x.Type)).ToArray();

            List<EarningHeader> headers = new List<EarningHeader>();

            // Contractor hours are not read from item earnings, so if no system Hourly column
            // exists but any contractor payment has positive hours, an Hourly column is added
            // first to give those hours a place.
            if(systemEarnings.All(x => x.Type != CheckEarningType.Hourly))
            {
                if(payrolls.SelectMany(x => x.ContractorPayments).Any(x => x.Hours > 0))
                {
                    headers.Add(new EarningHeader() { Type = CheckEarningType.Hourly, Description = CheckEarningType.Hourly.Description() + " Hours" });
                }
            }

            headers.AddRange(systemEarnings);

            headers.AddRange(customEarnings);

            return headers;
        }

        public static IEnumerable<EarningHeader> GetEarningHeaders(IEnumerable<CheckPayroll> payrolls, IEnumerable<PRIVETEC.Shared.Payroll.Earning.EarningCodeDto> earningCodes)
        {
            // Unlike the hour headers, every codeless earning type is kept here, hourly or not.
            EarningHeader[] systemEarnings = payrolls.SelectMany(x => x.Items)
               .SelectMany(x => x.Earnings)
               .Where(x => x.EarningCode == null)
               .DistinctBy(x => x.Type)
               .Select(x => new EarningHeader() { Type = x.Type, Description = x.Type!.Value.Description() + " ($)" }).ToArray();

            EarningHeader[] customEarnings = payrolls.SelectMany(x => x.Items)
               .SelectMany(x => x.Earnings)
               .Where(x => x.EarningCode != null)
               .DistinctBy(x => x.EarningCode)
               .Join(earningCodes, payrollEarningCode => payrollEarningCode.EarningCode, earningCode => earningCode.CheckEarningCodeId, (earning, earningCode) => new EarningHeader() { Type = earningCode.Type, Code = earning.EarningCode, Description = earningCode.Name + " ($)" }).ToArray();

            List<EarningHeader> headers = new List<EarningHeader>();

            // The resulting order is system hourly, custom hourly, system non-hourly, custom
            // non-hourly; for example, system Hourly and Bonus plus a custom hourly code named
            // Shift give Hourly, Shift, Bonus.
            headers.AddRange(systemEarnings.Where(x => WageCalculator.IsEarningCheckHourlyType(x.Type)));
            headers.AddRange(customEarnings.Where(x => WageCalculator.IsEarningCheckHourlyType(x.Type)));

            headers.AddRange(systemEarnings.Where(x => !WageCalculator.IsEarningCheckHourlyType(x.Type)));
            headers.AddRange(customEarnings.Where(x => !WageCalculator.IsEarningCheckHourlyType(x.Type)));

            return headers;
        }

        public static IEnumerable<BenefitHeader> GetBenefitsHeaders(IEnumerable<CheckPayroll> payrolls)
        {
            // Benefits are keyed by description, with DistinctBy keeping the first occurrence, and
            // a null description becomes an empty-string header.
            return payrolls.SelectMany(x => x.Items)
               .SelectMany(x => x.Benefits)
               .DistinctBy(x => x.Description)
               .Select(x => new BenefitHeader(x.Description ?? ""));
        }

        public static IEnumerable<DeductionHeader> GetDeductionHeaders(IEnumerable<CheckPayroll> payrolls)
        {
            return payrolls.SelectMany(x => x.Items)
               .SelectMany(x => x.Deductions)
               .DistinctBy(x => x.Description)
               .Select(x => new DeductionHeader(x.Description));
        }

        public static IEnumerable<TaxHeader> GetTaxHeaders(IEnumerable<CheckPayroll> payrolls)
        {
            // Distinct is applied per payer, so a tax id paid by both employee and company yields
            // two headers, told apart by the payer description in parentheses.
            TaxHeader[] employeeTaxes = payrolls.SelectMany(x => x.Items)
               .SelectMany(x => x.Taxes)
               .Where(x => x.Payer == CheckTaxPayer.Employee)
               .DistinctBy(x => x.Tax)
               .Select(x => new TaxHeader() { Id = x.Tax, Payer = x.Payer, Description = x.Description + " (" + x.Payer.Description() + ")" }).ToArray();

            TaxHeader[] companyTaxes = payrolls.SelectMany(x => x.Items)
               .SelectMany(x => x.Taxes)
               .Where(x => x.Payer == CheckTaxPayer.Company)
               .DistinctBy(x => x.Tax)
               .Select(x => new TaxHeader() { Id = x.Tax, Payer = x.Payer, Description = x.Description + " (" + x.Payer.Description() + ")" }).ToArray();

            // Employee taxes are listed ahead of company taxes regardless of the order they appear
            // in the payrolls.
            List<TaxHeader> all = new List<TaxHeader>();
            all.AddRange(employeeTaxes);
            all.AddRange(companyTaxes);
            return all;
        }
    }
}
