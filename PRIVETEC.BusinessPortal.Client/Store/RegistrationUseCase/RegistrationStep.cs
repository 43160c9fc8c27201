/*
 * Lists the two registration steps, each carrying Description attribute text.
 */
using System.ComponentModel;
using PRIVETEC.Shared.Client;
namespace PRIVETEC.BusinessPortal.Client.Store.RegistrationUseCase;
public enum RegistrationStep
{
    [Description("Account")]
    LoginInfo,
    [Description("Business")]
    BusinessInfo
}
