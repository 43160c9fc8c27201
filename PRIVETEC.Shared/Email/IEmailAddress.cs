/*
 * The smallest contract for a type that exposes a settable email string.
 */
namespace PRIVETEC.Shared.Email;

public interface IEmailAddress
{
    string Email { get; set; }
}
