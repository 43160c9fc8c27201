/*
 * Carries the editable details of a business in an update request, and can be filled from a
 * BusinessModel and checked by BusinessRequestValidator.
 */
using PRIVETEC.Shared.Models.General;

namespace PRIVETEC.Shared.Business;

public class UpdateBusinessRequest : IBusinessRequest
{
    [System.Text.Json.Serialization.JsonIgnore]
    public BusinessRequestValidator Validator { get; } = new();

    public UpdateBusinessRequest()
    {
    }

    public UpdateBusinessRequest( BusinessModel business)
    {
        // Fills every property from the model, exactly as calling ToRequest later would.
        ToRequest(business);
    }

    public Guid? BusinessPId { get; set; }
    public string? LegalName { get; set; } = null!;
    public string? DbaName { get; set; }
    public EmailModel? PrimaryEmail { get; set; }
    public PhoneModel? PrimaryPhone { get; set; }
    public AddressModel? PrimaryAddress { get; set; }

    [System.Text.Json.Serialization.JsonIgnore]
    public FluentValidation.Results.ValidationResult ValidationResult => Validator.Validate(this);

    public void ToRequest(BusinessModel business)
    {
        BusinessPId = business.PublicId;
        LegalName = business.LegalName;
        DbaName = business.DBAName;
        // If the business has no primary email, phone or address, a new model linked to its public
        // id is used instead, so these three are set even when the business has none.
        PrimaryEmail = business.PrimaryEmail ?? EmailModel.WithBusinessId(business?.PublicId, true);
        PrimaryPhone = business.PrimaryPhone ?? PhoneModel.WithBusinessId(business?.PublicId, true);
        PrimaryAddress = business.PrimaryAddress ?? AddressModel.WithBusinessId(business?.PublicId, true);
    }
}
