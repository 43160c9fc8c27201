/*
 * Declares one parameterless asynchronous call returning a CheckLink in an HttpResult.
 */
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Check;

namespace PRIVETEC.Shared.Client.Payroll.Benefit;

public interface IBenefitsProviderService
{
    Task<HttpResult<CheckLink>> GetComponentLink();
}
