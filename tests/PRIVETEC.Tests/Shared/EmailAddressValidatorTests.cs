/*
 * Checks EmailAddressValidator against a minimal IEmailAddress: an empty or malformed value fails
 * with its own message, and a well-formed one passes.
 */
using PRIVETEC.Shared.Email;
using Xunit;

namespace PRIVETEC.Tests.Shared;

public class EmailAddressValidatorTests
{
    /// <summary>
    /// The interface needs only Email, which starts empty so that the validator sees a value rather
    /// than null.
    /// </summary>
    private sealed class Address : IEmailAddress
    {
        public string Email { get; set; } = "";
    }

    [Theory]
    [InlineData("", "Email is required")]
    [InlineData("not-an-address", "Invalid Email")]
    public void Refuses_an_empty_or_malformed_email_with_its_message(string email, string message)
    {
        var result = new EmailAddressValidator().Validate(new Address { Email = email });

        Assert.Contains(result.Errors, e => e.ErrorMessage == message);
    }

    [Fact]
    public void Accepts_a_well_formed_email()
    {
        Assert.True(new EmailAddressValidator().Validate(new Address { Email = "owner@example.com" }).IsValid);
    }
}
