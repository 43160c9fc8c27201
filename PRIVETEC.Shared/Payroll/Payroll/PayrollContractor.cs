using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Payroll.Earning;
using PRIVETEC.Shared.Payroll.Wage;
using System;
using System.Collections.Generic;
 


namespace PRIVETEC.Shared.Payroll.Payroll
{
    /// <summary>
    /// This class mirrors a CheckContractorListItem serverside.
    /// </summary>
    public record PayrollContractor(Guid ContractorPId, string CheckContractorId, string Name, string BusinessName, string Email,
    PRIVETEC.Shared.Addresses.Address Address, decimal? DefaultPayRate, WagePeriod? DefaultWagePeriod, PayrollDepartment Department, IEnumerable<PayrollWorkplace> Workplaces);

}
