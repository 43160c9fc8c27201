/*
 * Holds a postal address in the snake_case JSON shape of the payroll payload, with DataAnnotations
 * rules for required fields and maximum lengths, and derived one-line display strings. It can be
 * built empty, copied from any IAddress, or cloned with Copy. The display properties are read-only
 * and marked JsonIgnore, so they never reach the serialized payload.
 */
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Enums;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Check
{
    public class CheckAddress : IAddress
    {
        public CheckAddress() { }
        /// <summary>
        /// Copies every IAddress member, so the Country default of US is replaced by the source's
        /// value even when that value is null.
        /// </summary>
        public CheckAddress(IAddress address)
        {
            Street1 = address.Street1;
            Street2 = address.Street2;

            City = address.City;
            Zipcode = address.Zipcode;
            State = address.State;

            Country = address.Country;
        }

        [Required(ErrorMessage = "Street address line 1 is required")]
        [MaxLength(200, ErrorMessage = "Street address line 1 cannot be longer than 200 characters")]
        [JsonPropertyName("line1")]
        public string? Street1 { get; set; }

        [MaxLength(200, ErrorMessage = "Street address line 2 cannot be longer than 200 characters")]
        [JsonPropertyName("line2")]
        public string? Street2 { get; set; }

        [Required(ErrorMessage = "City is required")]
        [MaxLength(100, ErrorMessage = "City cannot be longer than 100 characters")]
        [JsonPropertyName("city")]
        public string? City { get; set; }

        [Required(ErrorMessage = "Postal code is required")]
        [MaxLength(32, ErrorMessage = "Postal code cannot be longer than 32 characters")]
        [JsonPropertyName("postal_code")]
        public string? Zipcode { get; set; }

        [Required(ErrorMessage = "State is required")]
        [JsonPropertyName("state")]
        public USState? State { get; set; }

        [Required(ErrorMessage = "Country is required")]
        [JsonPropertyName("country")]
        public Country? Country { get; set; } = Enums.Country.US;

        [JsonIgnore]
        public string AddressLine1 => Street1 + (Street2 != null ? " " + Street2 : "");

        [JsonIgnore]
        public string AddressLine2 => $"{City}, {State}, {Zipcode}, {Country}";

        [JsonIgnore]
        public string FullAddress => AddressLine1 + " " + AddressLine2;

        public CheckAddress Copy()
        {
            return new CheckAddress
            {
                Street1 = Street1,
                Street2 = Street2,
                City = City,
                Zipcode = Zipcode,
                State = State,
                Country = Country
            };
        }
    }
}
