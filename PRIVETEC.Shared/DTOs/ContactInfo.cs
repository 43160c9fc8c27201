/*
 * Holds a contact's email addresses, phone numbers and postal addresses as lists, all starting
 * empty. For each list it exposes the entry flagged IsPrimary as a computed property that is left
 * out of JSON.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Models.General;

namespace PRIVETEC.Shared.DTOs
{
    public class ContactInfo
    {
        public ContactInfo()
        {
            EmailAddresses = new List<EmailModel>();
            PhoneNumbers = new List<PhoneModel>();
            this.Addresses = new List<AddressModel>();
        }

        // Collections
        public List<EmailModel> EmailAddresses { get; set; }
        public List<PhoneModel> PhoneNumbers { get; set; }
        public List<AddressModel> Addresses { get; set; }

        // Convenience
        [JsonIgnore]
        public EmailModel PrimaryEmail => EmailAddresses?.FirstOrDefault(x => x.IsPrimary);

        /// <summary>
        /// Each Primary getter returns null when its list is null, empty or has no IsPrimary entry.
        /// If several entries are flagged, the first one in list order wins.
        /// </summary>
        [JsonIgnore]
        public PhoneModel PrimaryPhone => PhoneNumbers?.FirstOrDefault(x => x.IsPrimary);

        [JsonIgnore]
        public AddressModel PrimaryAddress => Addresses?.FirstOrDefault(x => x.IsPrimary);
    }
}
