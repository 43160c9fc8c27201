/*
 * Groups the billing, deposit, chargeback and lease bank accounts under upper-case JSON names. The
 * nested BankAccount type holds an account number, a routing code, funding settings and a country.
 * The constructor creates the three required accounts, and each new BankAccount defaults to United
 * States, gross funding and next-day tape.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Enums.PAPI;

namespace PRIVETEC.Shared.DTOs.PAPI
{
    public class BankAccounts
    {
        public BankAccounts()
        {
            Deposit = new BankAccount();
            Billing = new BankAccount();
            Chargeback = new BankAccount();
        }

        [Required]
        [JsonPropertyName("BILLING")]
        public BankAccount Billing { get; set; }

        [Required]
        [JsonPropertyName("DEPOSIT")]
        public BankAccount Deposit { get; set; }

        [Required]
        [JsonPropertyName("CHARGEBACK")]
        public BankAccount Chargeback { get; set; }

        /// <summary>
        /// Lease is not required and the constructor does not create it, so it stays null until
        /// assigned.
        /// </summary>
        [JsonPropertyName("LEASE")]
        public BankAccount Lease { get; set; }

       

        public class BankAccount
        {
            public BankAccount()
            {
                Country = ElavonCountry.UnitedStates;
                FundingMethod = Enums.PAPI.FundingMethod.Gross;
                TapeId = FundingType.NextDay;
            }

            [Required] public FundingType TapeId { get; set; }

            [Required]
            public string AccountNumber { get; set; }

            [Required]
            [JsonPropertyName("sortCode")]
            [DisplayName("Account ABA Routing Nummber")]
            public string SortCode { get; set; }
            
            [Required]
            public FundingMethod? FundingMethod { get; set; }

            [Required]
            public ElavonCountry? Country { get; set; }
            
            /// <summary>
            /// Returns true only when TapeId is TrueDaily and null otherwise, never false. With the
            /// default NextDay tape it is null.
            /// </summary>
            public bool? TrueDaily => TapeId == FundingType.TrueDaily ? true : (bool?)null;
        }
    }
}
