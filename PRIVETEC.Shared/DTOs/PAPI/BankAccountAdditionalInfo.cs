/*
 * Holds an optional bank name and branch, plus a nullable DirectDebitAuthorized flag that stays
 * null until set.
 */
namespace PRIVETEC.Shared.DTOs.PAPI
{
    public class BankAccountAdditionalInfo
    {
        public BankAccountAdditionalInfo()
        {
        }

        public string BankName { get; set; }
        
        public string BankBranch { get; set; }
        
        public bool? DirectDebitAuthorized { get; set; }
    }
}
