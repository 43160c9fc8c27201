/*
 * Holds the business filter, the loaded businesses and the selected business as Fluxor feature
 * state. The reducers rebuild it through the optional constructor arguments. GetInitialState and
 * ResetState both produce an empty default instance.
 */
using PRIVETEC.Shared.Business;
using PRIVETEC.Shared.Enums.Garridex;
using PRIVETEC.Shared.Models.General;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;

public class BusinessState(
    BusinessFilter? filter = null,
    List<BusinessModel>? businesses = null,
    BusinessModel? selectedBusiness = null) : Feature<BusinessState>
{
    /// <summary>
    /// A null filter becomes a fresh default, so Filter is non-null after construction.
    /// </summary>
    public BusinessFilter Filter { get; set; } = filter ?? new BusinessFilter();

    public List<BusinessModel>? Businesses { get; set; } = businesses;

    public BusinessModel? SelectedBusiness { get; set; } = selectedBusiness;

    public override string GetName() => "Business State";

    protected override BusinessState GetInitialState() => new();

    public BusinessState ResetState() => GetInitialState();
}
