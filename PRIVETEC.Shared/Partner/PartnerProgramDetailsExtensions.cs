/*
 * Gives PartnerProgramDetails a field-by-field copy so callers can edit a program's categories,
 * permission flags, sender details and portal URLs without changing the source instance.
 */
namespace PRIVETEC.Shared.Partner;

public static class PartnerProgramDetailsExtensions
{
    /// <summary>
    /// Builds a new instance through an object initializer; each listed property is assigned from
    /// the source, so any property left out of this list keeps its default in the copy. A null
    /// program throws NullReferenceException, because an extension method can be called on a null
    /// receiver.
    /// </summary>
    public static PartnerProgramDetails Copy(this PartnerProgramDetails program)
    {
        return new PartnerProgramDetails
        {
            PayrollProgramCategory     = program.PayrollProgramCategory,
            MerchantProgramCategory    = program.MerchantProgramCategory,
            IsWhitelabeled             = program.IsWhitelabeled,
            CanManagePayroll           = program.CanManagePayroll,
            CanOnboardPayroll          = program.CanOnboardPayroll,
            CanAccessPayrollData       = program.CanAccessPayrollData,
            CanManageMerchant          = program.CanManageMerchant,
            CanOnboardMerchant         = program.CanOnboardMerchant,
            CanAccessMerchantData      = program.CanAccessMerchantData,
            CanManageBusinesses        = program.CanManageBusinesses,
            CanManageBusinessUsers     = program.CanManageBusinessUsers,
            SenderName                 = program.SenderName,
            SenderAddress              = program.SenderAddress,
            SenderCity                 = program.SenderCity,
            SenderState                = program.SenderState,
            SenderZip                  = program.SenderZip,
            SenderEmail                = program.SenderEmail,
            SupportEmail               = program.SupportEmail,
            BusinessPortalUrl          = program.BusinessPortalUrl,
            CorporatePortalUrl         = program.CorporatePortalUrl,
            EmployeePortalUrl          = program.EmployeePortalUrl,
            ClockPortalUrl             = program.ClockPortalUrl
        };
    }
}
