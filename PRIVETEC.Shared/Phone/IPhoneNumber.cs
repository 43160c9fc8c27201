/*
 * Minimal contract exposing one settable phone string.
 */
namespace PRIVETEC.Shared.Phone;

public interface IPhoneNumber
{
    string Phone { get; set; }
}
