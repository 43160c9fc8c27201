/*
 * Action records that the business reducers match by type to replace the filter, the list, the
 * selection or one business, or to reset.
 */
using PRIVETEC.Shared.Business;
using PRIVETEC.Shared.Models.General;

namespace PRIVETEC.Shared.Client.Store.Store.General.BusinessCase.Actions
{
    public record UpdateBusinessFilterAction(BusinessFilter Filter);

    public record UpdateBusinessesAction(List<BusinessModel>? Businesses);

    public record SelectBusinessAction(BusinessModel? Business);

    public record UpdateBusinessAction(BusinessModel? Business);

    public record ResetBusinessStateAction();
}
