/*
 * Takes the session state model on initialization and fetches billing statements only while its
 * list is still null, with LoadingData true during the fetch.
 */
using PRIVETEC.BusinessPortal.Client.State;

namespace PRIVETEC.BusinessPortal.Client.Pages.Billing.Tables;

public partial class BillingStatementsTable : SessionStateComponent
{
    public bool LoadingData { get; set; }

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
        await LoadData();
    }

    public async Task LoadData()
    {
        StateModel = SessionState.Value.StateModel;

        // Null means never loaded; an empty list, which RefreshData sets first, counts as loaded
        // and is not fetched again.
        if (StateModel.BillingData.BillingStatements is null)
            await RefreshData();
    }

    public async Task RefreshData()
    {
        StateModel.BillingData.BillingStatements = [];
        
        LoadingData = true;
        await GarridexQuery.GetBillingStatements(showSuccess: false);
        LoadingData = false;
    }
}
