/*
 * Error codes for API failures; DefaultError is value 0, so an unset ApiError reads as
 * DefaultError.
 */
namespace PRIVETEC.Shared.Enums;

public enum ApiError
{
    DefaultError,
    InvalidPassword,
    InvalidCredentials,
    InvalidInputData,
    AlreadyExists,
    DoesNotExist,
    NotAuthorized,
    Forbidden,
    InternalServerError,
}
