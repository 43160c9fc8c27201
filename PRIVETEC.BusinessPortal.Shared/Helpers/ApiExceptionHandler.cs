/*
 * Turns an ApiError value into a message for the user. The constructor fills the subject
 * properties that some message templates use. ExtractErrorMessage reads those subjects and any
 * Custom message each time it is called, so properties changed after construction take effect on
 * the next call. The static Get methods build the generated text, and callers can also use them
 * directly without an instance.
 */
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Helpers;
using System.Net.Http.Json;
using System.Text.Json;

namespace PRIVETEC.BusinessPortal.Shared.Helpers;

/// <summary>
/// Maps ApiError codes to user-facing text; a Custom message, when set, wins over the generated
/// one.
/// </summary>
public class ApiExceptionHandler : ExceptionHandler
{
    #region Constructors

    /// <summary>
    /// Public so callers can use the phrase on its own; DefaultErrorMsg_RefreshData lowercases it,
    /// giving "refresh the data" after the comma.
    /// </summary>
    public const string RefreshDataActionMsg = "Refresh the data";

    /// <summary>
    /// Blank or whitespace subjects fall back to defaults, e.g. InvalidCredentials gives "Invalid
    /// credentials".
    /// </summary>
    public ApiExceptionHandler(
        string? invalidCredentialsSubject = null,
        string? invalidInputDataSubject = null,
        string? alreadyExistsSubject = null,
        string? doesNotExistSubject = null,
        string? subject = null)
    {
        // Configure default values
        InvalidCredentialsSubject = string.IsNullOrWhiteSpace(invalidCredentialsSubject) ? "credentials" : invalidCredentialsSubject;
        // For example, a null argument makes InvalidInputData read "Invalid parameters".
        InvalidInputDataSubject = string.IsNullOrWhiteSpace(invalidInputDataSubject) ? "parameters" : invalidInputDataSubject;
        // With the "This" default, AlreadyExists reads "This already exists" and DoesNotExist
        // reads "This does not exist".
        AlreadyExistsSubject = string.IsNullOrWhiteSpace(alreadyExistsSubject) ? "This" : alreadyExistsSubject;
        DoesNotExistSubject = string.IsNullOrWhiteSpace(doesNotExistSubject) ? "This" : doesNotExistSubject;

        // Override with global setter if provided
        if (!string.IsNullOrWhiteSpace(subject))
        {
            // A non-blank subject replaces these two subjects even when their own arguments were
            // given, and leaves the credential and input-data subjects alone. For example, subject
            // "Customer" gives "Customer already exists" and "Customer does not exist".
            AlreadyExistsSubject = subject;
            DoesNotExistSubject = subject;
        }
    }
    #endregion

    #region Properties

    /// <summary>
    /// Only the constructor argument is read; this property is not assigned by it and not used in
    /// the messages.
    /// </summary>
    public string? Subject { get; set; }
    /// <summary>
    /// These stay settable; if one is set to null later, the interpolation in the templates turns
    /// it into an empty string, e.g. "Invalid ".
    /// </summary>
    public string? InvalidCredentialsSubject { get; set; }
    public string? InvalidInputDataSubject { get; set; }
    public string? AlreadyExistsSubject { get; set; }
    public string? DoesNotExistSubject { get; set; }
    /// <summary>
    /// The Custom messages are null until they are assigned. The ?? operator falls back only on
    /// null, so an empty string set here is returned as the message.
    /// </summary>
    public string CustomDefaultErrorMsg { get; set; }
    public string CustomInvalidPasswordMsg { get; set; }
    public string CustomInvalidCredentialsMsg { get; set; }
    public string CustomInvalidInputDataMsg { get; set; }
    public string CustomAlreadyExistsMsg { get; set; }
    public string CustomDoesNotExistMsg { get; set; }
    public string CustomNotAuthorizedMsg { get; set; }
    public string CustomForbiddenMsg { get; set; }
    public string CustomInternalServerErrorMsg { get; set; }

    #endregion

    #region Methods

    /// <summary>
    /// Each known code checks its Custom property first and builds generated text only when that
    /// property is null.
    /// </summary>
    public string ExtractErrorMessage(ApiError apiError)
    {
        // Unknown enum values get the same text as Default but ignore CustomDefaultErrorMsg.
        return apiError switch
        {
            ApiError.DefaultError => CustomDefaultErrorMsg ?? GetDefaultErrorMsg(),
            ApiError.InvalidPassword => CustomInvalidPasswordMsg ?? GetInvalidPasswordMsg(),
            ApiError.InvalidCredentials => CustomInvalidCredentialsMsg ?? GetInvalidCredentialsMsg(InvalidCredentialsSubject!),
            ApiError.InvalidInputData => CustomInvalidInputDataMsg ?? GetInvalidInputDataMsg(InvalidInputDataSubject!),
            ApiError.AlreadyExists => CustomAlreadyExistsMsg ?? GetAlreadyExistsMsg(AlreadyExistsSubject!),
            ApiError.DoesNotExist => CustomDoesNotExistMsg ?? GetDoesNotExistsMsg(DoesNotExistSubject!),
            ApiError.NotAuthorized => CustomNotAuthorizedMsg ?? GetNotAuthorizedMsg(),
            ApiError.Forbidden => CustomForbiddenMsg ?? GetForbiddenMsg(),
            ApiError.InternalServerError => CustomInternalServerErrorMsg ?? GetInternalServerErrorMsg(),
            _ => "Something went wrong"
        };
    }

    public static string GetDefaultErrorMsg() => "Something went wrong";
    public static string GetInvalidPasswordMsg() => $"Invalid password";
    /// <summary>
    /// Credential and input-data errors share the "Invalid {subject}" template and differ only in
    /// their subject.
    /// </summary>
    public static string GetInvalidCredentialsMsg(string subject) => $"Invalid {subject}";
    public static string GetInvalidInputDataMsg(string subject) => $"Invalid {subject}";
    public static string GetAlreadyExistsMsg(string subject) => $"{subject} already exists";
    public static string GetDoesNotExistsMsg(string subject) => $"{subject} does not exist";
    public static string GetNotAuthorizedMsg() => $"Not authorized. Contact administrator";
    public static string GetForbiddenMsg() => $"Access blocked. Contact administrator";
    /// <summary>
    /// Internal server errors reuse DefaultErrorMsg_PleaseTryAgain instead of a literal of their
    /// own.
    /// </summary>
    public static string GetInternalServerErrorMsg() => DefaultErrorMsg_PleaseTryAgain;
    /// <summary>
    /// Evaluates to "Something went wrong, refresh the data".
    /// </summary>
    public static readonly string DefaultErrorMsg_RefreshData = $"Something went wrong, {RefreshDataActionMsg.ToLower()}";
    #endregion
}
