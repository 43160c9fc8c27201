/*
 * Shared error text, including a combined message, built once, that reads "Something went wrong,
 * please try again".
 */
namespace PRIVETEC.Shared.Helpers;

public class ExceptionHandler
{
    public const string PleaseTryAgainActionMsg = "Please try again";
    public const string DefaultErrorMsg = "Something went wrong";

    public static readonly string DefaultErrorMsg_PleaseTryAgain = $"{DefaultErrorMsg}, {PleaseTryAgainActionMsg.ToLower()}";
}
