/*
 * Holds the input for adding a business: optional corporation and accountant identifiers, names
 * and one primary email, phone and address. It is checked by the shared business request rules and
 * turned into a business model by GetModel.
 */
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Models.General;
using FluentValidation;
using FluentValidation.Results;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Business;

public class AddBusinessRequest : IBusinessRequest
{
    public AddBusinessRequest() { }
    public AddBusinessRequest(Guid? accountantPId)
    {
        AccountantPId = accountantPId;
    }
    public Guid? CorporationPId { get; set; }
    public Guid? AccountantPId { get; set; }
    public string? LegalName { get; set; }
    public string? DbaName { get; set; }
    public EmailModel PrimaryEmail { get; set; } = new(true);
    public PhoneModel PrimaryPhone { get; set; } = new(true);
    public AddressModel PrimaryAddress { get; set; } = new(true);
    [JsonIgnore]
    public BusinessRequestValidator Validator { get; } = new();
    [JsonIgnore]
    public ValidationResult ValidationResult => Validator.Validate(this);
    /// <summary>
    /// Each primary contact becomes the only entry of its list on the model, and the accountant
    /// identifier goes both to the constructor and to the property.
    /// </summary>
    public BusinessModel GetModel()
    {
        return new BusinessModel(AccountantPId)
        {
            CorporationPId = CorporationPId,
            AccountantPId = AccountantPId,
            LegalName = LegalName,
            DBAName = DbaName,
            Emails = [PrimaryEmail],
            Phones = [PrimaryPhone],
            Addresses = [PrimaryAddress],
        };
    }
}
