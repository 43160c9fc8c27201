/*
 * Renders the admin page at /admin: a role-gated view shows either a loading indicator or a grid
 * with a business details card and a business users table. On initialization, if the Fluxor
 * business state has no selected business, the page calls BusinessQueries.Get and sets LoadingData
 * while it awaits. BuildRenderTree passes BuildAuthorizedContent to CustomAuthView as
 * AuthorizedContent and a RequiresAuthRole fragment as NotAuthorizedContent.
 * BuildAuthorizedContent then chooses between the spinner and BuildGridContent from LoadingData.
 */
using PRIVETEC.BusinessPortal.Client.Pages.Admin.Components.Business;
using PRIVETEC.BusinessPortal.Client.Pages.Admin.Tables.BusinessUser;
using PRIVETEC.BusinessPortal.Client.Shared.Auth;
using PRIVETEC.BusinessPortal.Client.Shared.Components;
using PRIVETEC.BusinessPortal.Client.Utils;
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using PRIVETEC.Shared.Client.Store.Queries.Business;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Enums;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using System.Threading.Tasks;
using Size = MudBlazor.Size;

namespace PRIVETEC.BusinessPortal.Client.Pages.Admin;

[Route("/admin")]
[Authorize]
[Layout(typeof(MainLayout))]
public class _Admin : ComponentBase
{
    [Inject]
    public required BusinessQueries BusinessQueries { get; set; }

    [Inject]
    public required IState<BusinessState> BusinessState { get; set; }

    #region Properties
    /// <summary>
    /// True only while LoadData awaits the query, so a render during that await shows the large
    /// loading indicator instead of the grid.
    /// </summary>
    private bool LoadingData { get; set; } = false;

    #endregion

    protected override async Task OnInitializedAsync()
    {
        await LoadData();
        await base.OnInitializedAsync();
    }

    private async Task LoadData()
    {
        LoadingData = true;

        // The query is skipped when a business is already selected, so the existing state is
        // reused.
        if (BusinessState.Value.SelectedBusiness is null)
        {
            await BusinessQueries.Get(null, false, true);
        }

        LoadingData = false;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CustomAuthView>(0);
        // The admin role list comes from AuthorizationMap.Admins and is cast to AuthRole[] for the
        // Roles parameter.
        builder.AddComponentParameter(1, "Roles", (AuthRole[])AuthorizationMap.Admins);
        builder.AddAttribute(2, "AuthorizedContent", (RenderFragment)BuildAuthorizedContent);
        builder.AddAttribute(23, "NotAuthorizedContent", (RenderFragment)(content =>
        {
            content.OpenComponent<RequiresAuthRole>(24);
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void BuildAuthorizedContent(RenderTreeBuilder builder)
    {
        // The grid branch uses sequence numbers 3–20 and the loading branch uses 21–22, so the
        // renderer can tell the two branches apart when it diffs.
        if (!LoadingData)
        {
            builder.OpenComponent<MudGrid>(3);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)BuildGridContent);
            builder.CloseComponent();
            return;
        }

        builder.OpenComponent<LoadingData>(21);
        builder.AddComponentParameter(22, "Size", (Size?)Size.Large);
        builder.CloseComponent();
    }

    private void BuildGridContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudItem>(5);
        // The two items' lg spans are 4 and 8, which total 12 columns, so they sit side by side on
        // large screens. On md and xs screens each item spans 12 and they stack.
        builder.AddComponentParameter(6, "lg", 4);
        builder.AddComponentParameter(7, "md", 12);
        builder.AddComponentParameter(8, "xs", 12);
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<BusinessDetailsCard>(10);
            item.CloseComponent();
        }));
        builder.CloseComponent();

        // This whitespace markup sits between the two grid items.
        builder.AddMarkupContent(11, "\n\n                ");

        builder.OpenComponent<MudItem>(12);
        builder.AddComponentParameter(13, "lg", 8);
        builder.AddComponentParameter(14, "md", 12);
        builder.AddComponentParameter(15, "xs", 12);
        builder.AddAttribute(16, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudPaper>(17);
            item.AddComponentParameter(18, "Elevation", 8);
            item.AddAttribute(19, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<BusinessUsersTable>(20);
                paper.CloseComponent();
            }));
            item.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
