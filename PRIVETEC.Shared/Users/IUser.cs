/*
 * User contract: settable Id, optional Email and PhoneNumber, and a get-only FullName.
 */
namespace PRIVETEC.Shared.Users;

public interface IUser
{
    string Id { get; set; }
    string? Email { get; set; }
    string? PhoneNumber { get; set; }
    string FullName { get; }
}
