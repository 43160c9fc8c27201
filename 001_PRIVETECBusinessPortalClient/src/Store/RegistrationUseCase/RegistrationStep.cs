using System.ComponentModel;
using PRIVETEC.Shared.Client;
using PRIVETEC.Shared.Client.Models;
using PRIVETEC.Shared.Models.Accounting;
using PRIVETEC.Shared.Models.Registration;
using File = PRIVETEC.Shared.Client.Models.File;
namespace PRIVETEC.BusinessPortal.Client.Store.RegistrationUseCase;
/// <summary>
/// Member order matches the wizard's step order, login before business details.
/// </summary>
public enum RegistrationStep
{
    /// <summary>
    /// Description holds the short display label, not the member name.
    /// </summary>
    [Description("Account")]
    LoginInfo,
    [Description("Business")]
    BusinessInfo
}
