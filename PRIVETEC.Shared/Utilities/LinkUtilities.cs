/*
 * Builds mailto: and tel: link strings by prefixing the given value as is, without encoding or
 * checks.
 */
namespace PRIVETEC.Shared.Utilities
{
    public static class LinkUtilities
    {
        public static string MailTo(string email)
        {
            return $"mailto:{email}";
        }

        public static string Tel(string phone)
        {
            return $"tel:{phone}";
        }
    }
}
