/*
 * Search criteria for HTTP request logs, where every scalar field is optional and the id lists
 * cover users, businesses, corporations and partners. Each instance carries its own
 * HttpRequestLogRequestValidator and checks itself through it.
 */
using System.Text.Json.Serialization;
using FluentValidation.Results;

namespace PRIVETEC.Shared.Infrastructure.Logs.HttpRequest;

public class HttpRequestLogRequest : IValidatable, IHasValidator<HttpRequestLogRequestValidator>
{
    public SourceApplication? Source { get; set; }
    public string? IpAddress { get; set; }
    public List<string> UserIds { get; set; } = new();
    public List<Guid?> BusinessPIds { get; set; } = new();
    public List<Guid?> CorporationPIds { get; set; } = new();
    public List<Guid?> PartnerPIds { get; set; } = new();
    public string? Method { get; set; }
    public string? Route { get; set; }
    public int? Status { get; set; }
    public long? MinElapsedMilliseconds { get; set; }
    public long? MaxElapsedMilliseconds { get; set; }
    public DateTimeOffset? RequestedAfter { get; set; }
    public DateTimeOffset? RequestedBefore { get; set; }

    #region Validation

    /// <summary>
    /// JsonIgnore keeps the validator and its result out of the serialized request.
    /// </summary>
    [JsonIgnore]
    public HttpRequestLogRequestValidator Validator { get; } = new();

    /// <summary>
    /// Every read runs a fresh validation, so the result reflects the current field values.
    /// </summary>
    [JsonIgnore]
    public ValidationResult ValidationResult => Validator.Validate(this);

    #endregion
}
