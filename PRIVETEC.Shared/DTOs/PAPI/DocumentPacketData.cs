using PRIVETEC.Shared.Enums.PAPI;
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.DTOs.PAPI
{
    public class DocumentPacketData
    {
        public DocumentPacketData()
        {
            // Defaults are English and US dollars, with empty sub-objects so Required passes
            // before filling.
            Language = Enums.PAPI.Language.English; 
            DisplayedCurrency = Currency.USD;
            VendorInfo = new VendorInfo();
            SalesPersonContact = new SalesPersonContact();
            ScarecrowApplication = new ScarecrowApplication();
            // Starts as a bare object, which serializes as an empty JSON object.
            BankAccountDetailsMap = new object();
        }
        /// <summary>
        /// The gateway will use this value to determine which contract documents should be inserted into the transaction.
        /// Currently supported languages are:
        /// English
        /// Spanish
        /// Japanese
        /// Korean
        /// German
        /// </summary>
        [Required]
        public Language Language { get; set; }

        /// <summary>
        /// This declares the currency used for the Document Packet Generation.
        /// </summary>
        [Required]
        public Currency DisplayedCurrency { get; set; }

        /// <summary>
        /// This is used if you are an ISO and your bank has requested that your CSR is on all of the paperwork that is sent to them.
        /// </summary>
        [Required]
        public VendorInfo VendorInfo { get; set; }

        /// <summary>
        /// This is the contact for the merchant and will be listed as the affiliate name in reports.
        /// </summary>
        [Required]
        public SalesPersonContact SalesPersonContact { get; set; }

        /// <summary>
        /// This is the entire merchant and processing details so that the paper document packet can be generated. Be careful of character limits.
        /// </summary>
        [Required]
        public ScarecrowApplication ScarecrowApplication { get; set; }

        [Required]
        public object BankAccountDetailsMap { get; set; }

        /// <summary>
        /// Blanks the account numbers and every principal and shareholder id number in place, for
        /// example before the object is stored or logged. Throws NullReferenceException if
        /// BankAccounts, any of its three accounts, Principal, its Ids or AdditionalShareholders is
        /// null.
        /// </summary>
        public void ClearSensitiveData()
        {
            ScarecrowApplication.BankAccounts.Chargeback.AccountNumber = null;
            ScarecrowApplication.BankAccounts.Deposit.AccountNumber = null;
            ScarecrowApplication.BankAccounts.Billing.AccountNumber = null;

            ScarecrowApplication.Principal.Ids.ForEach(x => x.IdNumber = null);
            ScarecrowApplication.AdditionalShareholders.ForEach(x => x.Ids.ForEach(y => y.IdNumber = null));
        }
        
    }
}
