/*
 * Holds a single URL string, with no checks on its form.
 */
namespace PRIVETEC.Shared.Models.Check
{
    public class CheckLink
    {
        public string Url { get; set; }
    }
}
