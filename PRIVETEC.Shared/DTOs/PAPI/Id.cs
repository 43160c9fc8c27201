using PRIVETEC.Shared.Enums.PAPI;
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.DTOs.PAPI
{
    public class Id
    {
        public Id()
        {
            // Issuing country defaults to the United States in both constructors.
            IssuingCountry = ElavonCountry.UnitedStates;
        }

        public Id(IdType type)
        {
            IssuingCountry = ElavonCountry.UnitedStates;
            IdType = type; 
        }
        [Required]
        [MaxLength(30)]
        public string? IdNumber { get; set; }

        /// <summary>
        /// The Elavon DR3 generation code for the document.
        /// </summary>
        [Required]
        public IdType? IdType { get; set; }

        /// <summary>
        /// Dates and issuer details are optional.
        /// </summary>
        public Date? IssueDate { get; set; }

        public Date? ExpiryDate { get; set; }

        public ElavonCountry? IssuingCountry { get; set; }

        public ElavonState? IssuingState { get; set; }

        /// <summary>
        /// The Elavon DR3 generation name for the document.
        /// </summary>
        public String? IdName { get; set; }

        /// <summary>
        /// Issuing Agency (e.g., CA DMV).
        /// </summary>
        public string? IssuingAgency { get; set; }
    }
}
