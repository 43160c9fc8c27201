/*
 * Registration store action records: reset the account, replace the request, set the current step.
 */
using PRIVETEC.BusinessPortal.Shared.Registration;

namespace PRIVETEC.BusinessPortal.Client.Store.RegistrationUseCase.Actions;

public record ResetRegisterAccountAction;

public record UpdateRegistrationRequest(RegistrationRequest RegistrationRequest);

public record UpdateRegistrationStepAction(RegistrationStep RegistrationStep);
