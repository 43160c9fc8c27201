/*
 * On first initialization, loads the billing statement named by the route's guid, unless the
 * session already holds a selected statement with that public id.
 */
using PRIVETEC.BusinessPortal.Client.State;
using PRIVETEC.BusinessPortal.Client.Utils;
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.BusinessPortal.Client.Pages.Billing
{
  [Route("/statements/{BillingStatementPId:guid}")]
  [Authorize]
  [Layout(typeof(MainLayout))]
  public partial class _ViewBillingStatement : SessionStateComponent
  {
    [Parameter]
    public Guid? BillingStatementPId { get; set; }
    public bool LoadingData { get; set; }

    protected override async Task OnInitializedAsync()
    {
      await base.OnInitializedAsync();

      await LoadData();
    }

    public async Task LoadData()
    {
      if (BillingStatementPId is null)
        return;

      LoadingData = true;

      // A null selection compares unequal to the route id, so the request is made. A matching
      // selection skips the request entirely.
      if (StateModel.BillingData.SelectedBillingStatement?.PublicId != BillingStatementPId)
        await GarridexQuery.GetBillingStatement(BillingStatementPId);

      LoadingData = false;
    }
  }
}
