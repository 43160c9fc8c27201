/*
 * Backs a merchant batch report filter form by reading and writing the filter's date range and its
 * list of selected business public ids. The businesses supplied by the parent are split into
 * unselected and selected sets, each sorted by legal name. Picking a business in the autocomplete
 * adds its id, and deselecting removes it. Loading the businesses is left to the parent callback,
 * with a flag set while it runs.
 */
using PRIVETEC.Shared.Models.General;
using MudBlazor;
using FluentValidation;
using FluentValidation.Results;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.AspNetCore.Authorization;
using Microsoft.JSInterop;
using Blazored.LocalStorage;
using Blazored.SessionStorage;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using PRIVETEC.Shared.Enums.Garridex;

namespace PRIVETEC.Shared.RazorLib.Report.Forms.Merchant;

public partial class BatchFilterForm : ComponentBase
{
    [Parameter, EditorRequired] public List<BusinessModel> Businesses { get; set; }
    [Parameter, EditorRequired] public Func<Task> OnLoadBusinesses { get; set; }
    [Parameter, EditorRequired] public PRIVETEC.Shared.Filters.Merchant.MultiBusinessBatchFilter BatchFilter { get; set; }
    [Parameter, EditorRequired] public Func<Task> OnSubmitAsync { get; set; }
    [Parameter, EditorRequired] public string ButtonText { get; set; }

    private bool LoadingBusinesses { get; set; } = false;

    #region Autocomplete Handler
    private async Task LoadBusinesses()
    {
        LoadingBusinesses = true;

        await OnLoadBusinesses();

        LoadingBusinesses = false;
    }

    private DateRange SearchDateRange
    {
        // Builds a new DateRange on every read, and the setter splits a chosen range back into the
        // filter's start and end dates.
        get => new DateRange(BatchFilter.StartDate, BatchFilter.EndDate);
        set
        {
            BatchFilter.StartDate = value.Start;
            BatchFilter.EndDate = value.End;
        }
    }

    private BusinessModel Business
    {
        // The getter always returns null, so the picker stays empty after each pick, while the
        // setter appends the picked business's public id.
        get => null;
        set => BatchFilter.BusinessPIds.Add(value.PublicId);
    }

    private IEnumerable<BusinessModel> AvailableBusinesses
    {
        // A business is available when its id is not yet selected. If the filter or its id list is
        // null, the `?? false` leaves nothing available.
        get => Businesses?
            .Where(b => BatchFilter?.BusinessPIds?.All(pId => pId != b.PublicId) ?? false)
            .OrderBy(x => x.LegalName)
            .ToList() 
            ?? new List<BusinessModel>();
    }

    private IEnumerable<BusinessModel> SelectedBusinesses
    {
        // With ids {A} and businesses A and B, this yields [A] while AvailableBusinesses yields
        // [B].
        get => Businesses?
            .Where(b => BatchFilter?.BusinessPIds?.Any(pId => b.PublicId == pId) ?? false)
            .OrderBy(x => x.LegalName)
            .ToList()
            ?? new List<BusinessModel>();
    }

    private async Task<IEnumerable<BusinessModel>> SearchBusinesses(string value)
    {
        // Searches only unselected businesses, so a business that is already picked is not offered
        // again.
        return PRIVETEC.Shared.Utilities.Search.BusinessSearch.Search(AvailableBusinesses, value);
    }

    private void DeselectBusiness(BusinessModel business)
    {
        // RemoveAll drops every copy of the id, including duplicates.
        BatchFilter.BusinessPIds.RemoveAll(pId => pId == business.PublicId);
    }
    #endregion

}
