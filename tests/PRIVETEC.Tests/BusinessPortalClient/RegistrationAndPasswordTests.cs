using PRIVETEC.BusinessPortal.Client.Store.RegistrationUseCase;
using PRIVETEC.BusinessPortal.Client.Store.RegistrationUseCase.Actions;
using PRIVETEC.BusinessPortal.Client.Validation;
using Xunit;

namespace PRIVETEC.Tests.BusinessPortalClient;

public class RegistrationAndPasswordTests
{
    /// <summary>
    /// /register: moving from account info to business info keeps what the user entered; a reset
    /// starts over at account info with an empty request.
    /// </summary>
    [Fact]
    public void Registration_step_keeps_the_entered_request_and_reset_starts_over()
    {
        var state = new RegistrationState();
        state.RegistrationRequest.User.FirstName = "Ada";

        var businessStep = RegistrationReducers.UpdateRegistrationStepAction(state,
            new UpdateRegistrationStepAction(RegistrationStep.BusinessInfo));

        Assert.Equal(RegistrationStep.BusinessInfo, businessStep.RegistrationStep);
        Assert.Same(state.RegistrationRequest, businessStep.RegistrationRequest);

        var reset = RegistrationReducers.ResetRegisterAccountAction(businessStep, new ResetRegisterAccountAction());

        Assert.Equal(RegistrationStep.LoginInfo, reset.RegistrationStep);
        Assert.NotSame(state.RegistrationRequest, reset.RegistrationRequest);
    }

    /// <summary>
    /// /account change password and /password-reset: every rule a weak password breaks is
    /// reported, and a strong one passes.
    /// </summary>
    [Fact]
    public void Password_validator_reports_each_broken_rule()
    {
        var validator = new PasswordValidator();

        var weak = validator.Validation("abc");
        var strong = validator.Validation("Abcdef1!");

        Assert.Equal(new[]
        {
            "Passwords must contain at least 8 characters.",
            "Your password must contain at least one uppercase letter.",
            "Your password must contain at least one number.",
            "Your password must contain at least one (!@#$%^&*()).",
        }, weak);
        Assert.Empty(strong);
    }
}
