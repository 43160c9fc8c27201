/*
 * Holds the provider name, website, support and partner email addresses and a clock portal host as
 * compile-time constants, and builds mailto links from those addresses.
 */
namespace PRIVETEC.Shared.Definitions;

public static class ContactInformation
{
    public const string PROVIDER = "Corvana";

    public const string PROVIDER_WEBSITE = "https://corvana.example";
    public const string SUPPORT_EMAIL = "support@corvana.example";
    /// <summary>
    /// A constant interpolated string adds the mailto scheme to SUPPORT_EMAIL at compile time, so
    /// changing the address also changes this link.
    /// </summary>
    public const string SUPPORT_EMAIL_MAIL_TO = $"mailto:{SUPPORT_EMAIL}";
    public const string PARTNERS_SUPPORT_EMAIL = "partners@corvana.example";
    public const string PARTNERS_SUPPORT_EMAIL_MAIL_TO = $"mailto:{PARTNERS_SUPPORT_EMAIL}";
    
    public const string CLOCK_PORTAL = "clock.corvana.example";
}
