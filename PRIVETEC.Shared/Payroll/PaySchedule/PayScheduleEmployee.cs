/*
 * Positional record for an employee assigned to a pay schedule, with contact details and residence
 * address.
 */
using PRIVETEC.Shared.Addresses;

namespace PRIVETEC.Shared.Payroll.PaySchedule;

public record PayScheduleEmployee(Guid PublicId, string FullName, string Email, Address Residence);
