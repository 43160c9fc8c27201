/*
 * Flattens a workplace DTO into an immutable record. A missing PublicId throws when its Value is
 * read, while the other fields pass through unchecked.
 */
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using System;

namespace PRIVETEC.Shared.Payroll.Payroll;

public record PayrollWorkplace(Guid WorkplacePId, string CheckWorkplaceId, string Name, Address Address);

public static class PayrollWorkplaceExtensions
{
    public static PayrollWorkplace ToPayrollWorkplace(this WorkplaceDto workplace) =>
        new(workplace.PublicId!.Value, workplace.CheckWorkplaceId!, workplace.Name!, workplace.Address!);
}
