/*
 * A request model that XmlSerializer writes as a txn element, with each property under its ssl_
 * element name, and that data annotations validate. Both constructors run Init, which sets a
 * timestamp invoice number, a US country and a zero amount before any caller values are assigned.
 */
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using PRIVETEC.Shared.Enums;

namespace PRIVETEC.Shared.Merchant.Lightbox;

/// <summary>
/// XmlRoot names the outer element; each XmlElement attribute below names the child element that
/// holds one property's value.
/// </summary>
[XmlRoot("txn")]
public class GenerateConvergeTokenRequest
{
    public GenerateConvergeTokenRequest()
    {
        Init();
    }

    /// <summary>
    /// Applies the same defaults as the parameterless constructor.
    /// </summary>
    public GenerateConvergeTokenRequest(Guid? terminalPId)
    {
        Init();
    }

    /// <summary>
    /// The format string gives a 17-digit UTC value with millisecond resolution: four for the year
    /// and two each for month, day, hour, minute and second, then three for milliseconds.
    /// </summary>
    private void Init()
    {
        // use date as invoice number since we need it fast and it needs to be unique
        InvoiceNumber = DateTime.UtcNow.ToString("yyyyMMddHHmmssfff");
        // Because Country is preset here, its Required check passes unless a caller sets it back
        // to null.
        Country = Enums.Country.US;

        // use 0 when Amount is not used
        Amount = 0M;
    }

    /// <summary>
    /// Required rejects null, empty and whitespace-only strings, because AllowEmptyStrings defaults
    /// to false.
    /// </summary>
    [Required(ErrorMessage = "Invoice Id is required")]
    [XmlElement("ssl_invoice_number")]
    public string InvoiceNumber { get; set; }

    /// <summary>
    /// Range bounds are inclusive, so the 0 that Init assigns passes. Required fails only when
    /// Amount is null.
    /// </summary>
    [Required(ErrorMessage = "An amount is required")]
    [Range(0, Double.MaxValue, ErrorMessage = "Amount must be greater than 0")]
    [XmlElement("ssl_amount")]
    public decimal? Amount { get; set; }

    /// <summary>
    /// MaxLength counts the characters of the string.
    /// </summary>
    [Required(ErrorMessage = "Email is required")]
    [MaxLength(100, ErrorMessage = "Email cannot be more than 100 characters")]
    [XmlElement("ssl_email")]
    public string Email { get; set; } = null!;

    [Required(ErrorMessage = "First name is required")]
    [MaxLength(50, ErrorMessage = "First name cannot be more than 50 characters")]
    [XmlElement("ssl_first_name")]
    public string FirstName { get; set; } = null!;

    [Required(ErrorMessage = "Last name is required")]
    [MaxLength(50, ErrorMessage = "Last name cannot be more than 50 characters")]
    [XmlElement("ssl_last_name")]
    public string LastName { get; set; } = null!;

    /// <summary>
    /// Street1 goes out as ssl_avs_address, next to the ssl_avs_zip element that Zipcode fills.
    /// </summary>
    [Required(ErrorMessage = "Street address is required")]
    [MaxLength(30, ErrorMessage = "Street address cannot be more than 30 characters")]
    [XmlElement("ssl_avs_address")]
    public string Street1 { get; set; } = null!;

    [MaxLength(30, ErrorMessage = "Street address 2 cannot be more than 30 characters")]
    [XmlElement("ssl_address2")]
    public string? Street2 { get; set; }

    [Required(ErrorMessage = "City is required")]
    [MaxLength(30, ErrorMessage = "City cannot be more than 30 characters")]
    [XmlElement("ssl_city")]
    public string City { get; set; } = null!;

    [Required(ErrorMessage = "Zip code is required")]
    [MaxLength(9, ErrorMessage = "Zip code cannot be more than 9 characters")]
    [XmlElement("ssl_avs_zip")]
    public string Zipcode { get; set; } = null!;

    /// <summary>
    /// Both enum properties are nullable, so Required fails only when they hold null.
    /// </summary>
    [Required(ErrorMessage = "State is required")]
    [XmlElement("ssl_state")]
    public USState? State { get; set; }

    [Required(ErrorMessage = "Country is required")]
    [XmlElement("ssl_country")]
    public Country? Country { get; set; }
    
}
