/*
 * Maps the fields of a token-generation reply from XML under a "txn" root, or from JSON using the
 * same ssl_ names. Expiration date and country are kept as typed values. String shadow properties
 * convert them in both directions, and only the shadows are serialized.
 */
using System.Text.Json.Serialization;
using System.Xml.Serialization;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Extensions;

namespace PRIVETEC.Shared.Merchant.Lightbox;

[XmlRoot("txn")]
public class GenerateConvergeTokenResponse
{
    [XmlElement("ssl_txn_id")]
    [JsonPropertyName("ssl_txn_id")]
    public string? TransactionId { get; set; }
    
    [XmlElement("ssl_result_message")]
    [JsonPropertyName("ssl_result_message")]
    public string? ResultMessage { get; set; }

    [XmlElement("ssl_token")]
    [JsonPropertyName("ssl_token")]
    public string? Token { get; set; }

    [XmlElement("ssl_token_response")]
    [JsonPropertyName("ssl_token_response")]
    public string? Response { get; set; }
    
    [XmlElement("ssl_email")]
    [JsonPropertyName("ssl_email")]
    public string? Email { get; set; }
    
    [XmlElement("ssl_first_name")]
    [JsonPropertyName("ssl_first_name")]
    public string? FirstName { get; set; }
    
    [XmlElement("ssl_last_name")]
    [JsonPropertyName("ssl_last_name")]
    public string? LastName { get; set; }
    
    [XmlElement("ssl_avs_address")]
    [JsonPropertyName("ssl_avs_address")]
    public string? Street1 { get; set; }
    
    [XmlElement("ssl_address2")]
    [JsonPropertyName("ssl_address2")]
    public string? Street2 { get; set; }
    
    [XmlElement("ssl_city")]
    [JsonPropertyName("ssl_city")]
    public string? City { get; set; }
    
    [XmlElement("ssl_state")]
    [JsonPropertyName("ssl_state")]
    public USState? State { get; set; }
    
    [XmlElement("ssl_avs_zip")]
    [JsonPropertyName("ssl_avs_zip")]
    public string? ZipCode { get; set; }

    [XmlElement("ssl_card_number")]
    [JsonPropertyName("ssl_card_number")]
    public string? MaskedCardNumber { get; set; }

    [XmlElement("ssl_avs_response")]
    [JsonPropertyName("ssl_avs_response")]
    public string? AvsResponse { get; set; }

    [XmlElement("ssl_cvv2_response")]
    [JsonPropertyName("ssl_cvv2_response")]
    public string? CvvResponse { get; set; }

    [XmlElement("ssl_card_short_description")]
    [JsonPropertyName("ssl_card_short_description")]
    public CardBrand? CardBrand { get; set; }

    /// <summary>
    /// Ignored by both serializers; ExpirationDate_XmlSerialized reads and writes it.
    /// </summary>
    [JsonIgnore]
    [XmlIgnore]
    public DateTime? ExpirationDate { get; set; }

    [XmlElement("ssl_exp_date")]
    [JsonPropertyName("ssl_exp_date")]
    public string? ExpirationDate_XmlSerialized
    {
        // Formats as two-digit month then two-digit year, and yields null when no date is set.
        get => ExpirationDate?.ToString("MMyy");
        // A null string leaves ExpirationDate null; otherwise the project's ToDateTime extension
        // parses it with the same MMyy pattern.
        set => ExpirationDate = value?.ToDateTime("MMyy");
    }
    
    /// <summary>
    /// Ignored by both serializers; Country_XmlSerialized carries it.
    /// </summary>
    [JsonIgnore]
    [XmlIgnore]
    public Country? Country { get; set; }

    [XmlElement("ssl_country")]
    [JsonPropertyName("ssl_country")]
    public string? Country_XmlSerialized
    {
        // Converts through the project's XmlName and ToXmlEnum extensions, so the wire text
        // follows the enum's XML naming and not its C# member name.
        get => Country?.XmlName();
        set => Country = value?.ToXmlEnum<Country>();
    }
    
    [XmlElement("ssl_card_type")]
    [JsonPropertyName("ssl_card_type")]
    public CardType? CardType { get; set; }
}
