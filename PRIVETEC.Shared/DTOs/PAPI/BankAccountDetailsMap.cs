/*
 * Declares an empty class whose only member is its constructor.
 */
namespace PRIVETEC.Shared.DTOs.PAPI
{
    public class BankAccountDetailsMap
    {
        public BankAccountDetailsMap()
        {
        }
    }
}
