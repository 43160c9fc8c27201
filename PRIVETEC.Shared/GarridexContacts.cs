/*
 * Support and sales addresses, each paired with a mailto link built from it at compile time.
 */
namespace PRIVETEC.Shared;

public static class GarridexContacts
{
    public const string EMAIL_SUPPORT = "support@paycompany.example";
    public const string MAILTO_EMAIL_SUPPORT = $"mailto:{EMAIL_SUPPORT}";
    public const string EMAIL_SALES = "sales@paycompany.example";
    public const string MAILTO_EMAIL_SALES = $"mailto:{EMAIL_SALES}";
}
