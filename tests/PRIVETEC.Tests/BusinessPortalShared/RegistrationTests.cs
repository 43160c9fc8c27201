/*
 * Checks that a registration user with every other field filled in fails validation only on the
 * terms. Once TermsAccepted is set, the same user passes.
 */
using PRIVETEC.BusinessPortal.Shared.Registration;
using Xunit;

namespace PRIVETEC.Tests.BusinessPortalShared;

public class RegistrationTests
{
    [Fact]
    public void Account_step_cannot_go_on_until_the_terms_are_accepted()
    {
        var user = new RegistrationUser
        {
            FirstName = "Ada",
            LastName = "Lovelace",
            Email = "ada@example.com",
            Phone = "555-0100",
            Password = "Secret#123",
            ConfirmPassword = "Secret#123"
        };

        // ValidationResult is read again after the change, so the test expects it to reflect the
        // current field values on each read.
        Assert.Equal([RegistrationUserValidator.TERMS_NOT_ACCEPTED], user.ValidationResult.Errors.Select(e => e.ErrorMessage));

        user.TermsAccepted = true;
        Assert.True(user.ValidationResult.IsValid);
    }
}
