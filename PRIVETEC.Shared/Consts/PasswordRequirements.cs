/*
 * Holds password and account-lockout settings plus the message text for each password rule.
 * REQUIREMENTS gathers these messages as a read-only list in the order digit, upper-case,
 * lower-case, non-alphanumeric, length.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PRIVETEC.Shared.Consts;

public static class PasswordRequirements
{
    public const bool REQUIRE_A_DIGIT = true;
    public const bool REQUIRE_AN_UPPERCASE = true;
    public const bool REQUIRE_AN_LOWERCASE = true;
    public const bool REQUIRE_A_NON_ALPHANUMERIC = true;
    public const int MINIMUM_CHARACTERS = 8;
    public const int MAXIMUM_CHARACTERS = 128;
    public const bool LOCKOUT_NEW_USERS = true;
    public const int ATTEMPTS_UNTIL_LOCKOUT = 5;
    public const int LOCKOUT_TIME = 5;
    public const bool REQUIRE_UNIQUE_EMAIL = true;

    public const string REQUIRE_DIGIT = "Must contain at least 1 number";
    public const string REQUIRE_UPPERCASE = "Must contain at least 1 upper-case letter";
    public const string REQUIRE_LOWERCASE = "Must contain at least 1 lower-case letter";
    public const string REQUIRE_NON_ALPHANUMERIC = "Must contain at least 1 non-alphanumeric character (e.g. !@#$)";
    /// <summary>
    /// The count in this text is written out and does not follow MINIMUM_CHARACTERS, so changing
    /// one leaves the other as it is.
    /// </summary>
    public const string REQUIRE_8_CHARACTERS = "Must contain at least 8 characters";

    /// <summary>
    /// ReadOnlyCollection wraps the list, so callers cannot add or remove entries.
    /// </summary>
    public static readonly ReadOnlyCollection<string> REQUIREMENTS = new(new List<string>
    {
        REQUIRE_DIGIT,
        REQUIRE_UPPERCASE,
        REQUIRE_LOWERCASE,
        REQUIRE_NON_ALPHANUMERIC,
        REQUIRE_8_CHARACTERS
    });
}
