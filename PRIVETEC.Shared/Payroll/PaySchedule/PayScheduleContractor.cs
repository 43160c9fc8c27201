/*
 * Positional record for a contractor assigned to a pay schedule, with contact details and address.
 */
using PRIVETEC.Shared.Addresses;

namespace PRIVETEC.Shared.Payroll.PaySchedule;

public record PayScheduleContractor(Guid PublicId, string BusinessName,
    string FullName, string Email, Address Address);
