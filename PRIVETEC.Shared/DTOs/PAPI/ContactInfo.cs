using PRIVETEC.Shared.Validators;
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.DTOs.PAPI
{
    public class ContactInfo
    {
        /// <summary>
        /// Address and Phone start as empty objects, so Required on Address passes even before any
        /// field is filled.
        /// </summary>
        public ContactInfo()
        {
            Address = new PapiAddress();
            Phone = new Phone();
        }

        [Required]
        public PapiAddress Address { get; set; }

        /// <summary>
        /// If Mobile is not supplied, then Phone is required.
        /// </summary>
        [RequiredIf(nameof(Mobile), null)]
        public Phone? Phone { get; set; }


        /// <summary>
        /// If Phone is not supplied, then Mobile is required.
        /// </summary>
        [RequiredIf(nameof(Phone), null)]
        public Phone? Mobile { get; set; }
        public Phone? Fax { get; set; }

        [Required]
        [EmailAddress]
        public string? EmailAddress { get; set; }
    }
}
