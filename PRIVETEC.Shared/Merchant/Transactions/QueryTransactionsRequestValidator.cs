using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PRIVETEC.Shared.Extensions;
using FluentValidation;

namespace PRIVETEC.Shared.Merchant.Transactions;

/// <summary>
/// QueryTransactionsRequestValidator
/// Provides validation rules for query transactions requests.
/// </summary>
public class QueryTransactionsRequestValidator : AbstractValidator<QueryTransactionsRequest>
{
    /// <summary>
    /// Represents the maximum allowed length for a first name in a query transactions request.
    /// </summary>
    private const int FIRST_NAME_MAX_LENGTH = 50;

    /// <summary>
    /// Represents the maximum length of a last name in transactions query validation.
    /// </summary>
    private const int LAST_NAME_MAX_LENGTH = 50;

    /// <summary>
    /// Represents the error message returned when the start date or end date is missing in a validation process.
    /// </summary>
    private const string START_OR_END_REQUIRED = "Start Date or End Date is required";

    /// <summary>
    /// Error message used when the Card Last 4 field exceeds the maximum allowed length.
    /// </summary>
    private static readonly string CardLast4MaxLengthExceeded = $"Card Last 4 cannot be longer than {CARD_LAST_4_MAX_LENGTH} characters";

    /// <summary>
    /// Error message returned when the first name length exceeds the maximum allowed limit.
    /// </summary>
    private static readonly string FirstNameMaxLengthExceeded = $"First Name cannot be longer than {FIRST_NAME_MAX_LENGTH} characters";

    /// <summary>
    /// Error message returned when the Last Name exceeds the maximum allowed length.
    /// This message is used to inform the user that the length of the Last Name has surpassed the predefined limit.
    /// </summary>
    private static readonly string LastNameMaxLengthExceeded = $"Last Name cannot be longer than {LAST_NAME_MAX_LENGTH} characters";

    /// <summary>
    /// Represents the maximum allowed length of a date range in the validation.
    /// </summary>
    private const int DATE_RANGE_LENGTH_DAYS = 31;

    /// <summary>
    /// Error message shown when validation detects that the selected date range exceeds the allowed length.
    /// </summary>
    private static readonly string DateRangeLengthExceeded = $"Date Range cannot be over {DATE_RANGE_LENGTH_DAYS} days";

    /// <summary>
    /// Represents the maximum number of characters allowed for the last four digits of a card number.
    /// </summary>
    private const int CARD_LAST_4_MAX_LENGTH = 4;

    /// <summary>
    /// Represents the validation error message returned when the "Card Last 4" field does not meet the required format.
    /// This constant is used in the QueryTransactionsRequestValidator to ensure the validity of the last 4 digits
    /// of the card via regular expression checks. The message typically indicates that the provided input is invalid.
    /// </summary>
    private const string CARD_LAST_4_INVALID = "Card Last 4 is invalid";

    /// <summary>
    /// Represents the error message returned when the minimum amount is not less than the maximum amount in a transaction query.
    /// </summary>
    private const string MIN_MAX_AMOUNT_INVALID = "Minimum Amount must be less than Maximum Amount";

    /// <summary>
    /// Error message indicating that the date range is invalid because the starting date is not before the ending date.
    /// </summary>
    private const string DATE_RANGE_INVALID = "Start Date must be before than End Date";

    /// <summary>
    /// Indicates a validation error message when searches are attempted with future dates,
    /// which is not allowed in the transaction validation process.
    /// </summary>
    private const string CANNOT_SEARCH_FUTURE = "Start and End Dates cannot be after today's date";

    /// <summary>
    /// Provides validation rules for query transactions requests.
    /// Validates transaction query filters including amount range, date range,
    /// string field length limits, and field format constraints to ensure
    /// all requests conform to acceptable standards before processing.
    /// </summary>
    public QueryTransactionsRequestValidator()
    {
        // Only a set Minimum and Maximum are compared, so a missing bound never fails; equal
        // amounts pass, so 10 to 10 searches one exact amount.
        RuleFor(x => x)
            .Must(x => !x.MinAmount.HasValue || !x.MaxAmount.HasValue || x.MinAmount <= x.MaxAmount)
            .WithMessage(MIN_MAX_AMOUNT_INVALID);

        // The first check fails both when neither date is given and when Start is after End, so a
        // reversed range reports the required-date message as well as the range message.
        RuleFor(x => x)
            .Must(x =>
                (x.SearchStartDate.HasValue
                    || x.SearchEndDate.HasValue)
                && (!x.SearchStartDate.HasValue
                || !x.SearchEndDate.HasValue
                || x.SearchStartDate <= x.SearchEndDate))
            .WithMessage(START_OR_END_REQUIRED)
            .Must(x => !x.SearchStartDate.HasValue || !x.SearchEndDate.HasValue || x.SearchStartDate <= x.SearchEndDate)
            .WithMessage(DATE_RANGE_INVALID)
            .Must(x => !x.SearchStartDate.HasValue || !x.SearchEndDate.HasValue ||
                       (x.SearchEndDate.Value.ToDateTimeZeroed() - x.SearchStartDate.Value.ToDateTimeZeroed()).Days <=
                       DATE_RANGE_LENGTH_DAYS)
            .WithMessage(DateRangeLengthExceeded)
            .Must(x =>
                (!x.SearchStartDate.HasValue || x.SearchStartDate.Value.ToDateTimeZeroed() <= DateTime.Today) &&
                (!x.SearchEndDate.HasValue || x.SearchEndDate.Value.ToDateTimeZeroed() <= DateTime.Today))
            .WithMessage(CANNOT_SEARCH_FUTURE);

        // MaximumLength and Matches pass a null value, so an omitted CardLast4 is accepted; an
        // empty string fails the pattern because it needs at least one digit.
        RuleFor(x => x.CardLast4)
            .MaximumLength(CARD_LAST_4_MAX_LENGTH)
            .WithMessage(CardLast4MaxLengthExceeded)
            .Matches(@"^\d+$")
            .WithMessage(CARD_LAST_4_INVALID);

        // A null name passes; only the length is limited.
        RuleFor(x => x.FirstName)
            .MaximumLength(FIRST_NAME_MAX_LENGTH)
            .WithMessage(FirstNameMaxLengthExceeded);

        RuleFor(x => x.LastName)
            .MaximumLength(LAST_NAME_MAX_LENGTH)
            .WithMessage(LastNameMaxLengthExceeded);
    }
    
    /// <summary>
    /// Delegate function that validates a specific property within a request object.
    /// It takes in the request model and the name of the property to validate,
    /// returning a task containing a collection of validation error messages.
    /// </summary>
    /// <remarks>
    /// Used to facilitate modular and reusable validation logic for specific request properties.
    /// The method executes asynchronously and ensures only the designated property is validated.
    /// If validation fails, the returned collection contains error messages describing the issues.
    /// </remarks>
    /// <example>
    /// Property validation can be used in conjunction with form or API input validation workflows.
    /// For instance, validating a specific property like "FirstName" ensures that the input adheres to the
    /// expected constraints and provides feedback for incorrect data.
    /// </example>
    public Func<QueryTransactionsRequest, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
    {
        // IncludeProperties limits the run to rules whose property name matches, so rules built on
        // RuleFor(x => x) are likely skipped when a single field is checked.
        var result = await ValidateAsync(
            ValidationContext<QueryTransactionsRequest>.CreateWithOptions(model, x =>
                x.IncludeProperties(propertyName)));

        // An empty list means the field passed; otherwise every failure message is returned in
        // rule order.
        return result.IsValid ? [] : result.Errors.Select(e => e.ErrorMessage);
    };
}
