using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Plaid.DTOs;

/// <summary>
/// The metadata Plaid Link hands to its onSuccess callback with the public token: the bank chosen,
/// the accounts selected and the link session. The JSON names are Plaid Link's own.
/// </summary>
public class LinkMetadata
{
    [JsonPropertyName("institution")]
    public LinkInstitution? Institution { get; set; }

    [JsonPropertyName("accounts")]
    public List<LinkAccount> Accounts { get; set; } = new();

    [JsonPropertyName("link_session_id")]
    public string? LinkSessionId { get; set; }

    public class LinkInstitution
    {
        [JsonPropertyName("name")]
        public string? Name { get; set; }

        [JsonPropertyName("institution_id")]
        public string? InstitutionId { get; set; }
    }

    public class LinkAccount
    {
        [JsonPropertyName("id")]
        public string? Id { get; set; }

        [JsonPropertyName("name")]
        public string? Name { get; set; }

        [JsonPropertyName("mask")]
        public string? Mask { get; set; }

        [JsonPropertyName("type")]
        public string? Type { get; set; }

        [JsonPropertyName("subtype")]
        public string? Subtype { get; set; }
    }
}
