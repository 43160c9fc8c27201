/*
 * Holds a partner's program settings for IWhitelabelConfig: payroll and merchant program
 * categories, a whitelabel flag, and permission flags for what the partner may manage, onboard or
 * access. It also holds optional sender, support and portal details. It is plain data with no
 * behaviour of its own.
 */
using PRIVETEC.Shared.Contracts.Database;
using FluentValidation;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Partner;

public class PartnerProgramDetails : IWhitelabelConfig
{
    /// <summary>
    /// Nullable, so an instance can exist without a partner id, as the default
    /// PartnerDto.PartnerProgram does.
    /// </summary>
    public Guid? PartnerId { get; set; }
    public PartnerProgramCategory PayrollProgramCategory { get; set; }
    public PartnerProgramCategory MerchantProgramCategory { get; set; }
    public bool IsWhitelabeled { get; set; }
    public bool CanManagePayroll { get; set; }
    public bool CanOnboardPayroll { get; set; }
    public bool CanAccessPayrollData { get; set; }
    public bool CanManageMerchant { get; set; }
    public bool CanOnboardMerchant { get; set; }
    public bool CanAccessMerchantData { get; set; }
    public bool CanManageBusinesses { get; set; }
    public bool CanManageBusinessUsers { get; set; }
    public string? SenderName { get; set; }
    public string? SenderAddress { get; set; }
    public string? SenderCity { get; set; }
    public string? SenderState { get; set; }
    public string? SenderZip { get; set; }
    public string? SenderEmail { get; set; }
    public string? SupportEmail { get; set; }
    public string? BusinessPortalUrl { get; set; }
    public string? CorporatePortalUrl { get; set; }
    public string? EmployeePortalUrl { get; set; }
    public string? ClockPortalUrl { get; set; }
}
