/*
 * Admin table that lists the business users held in the Fluxor BusinessUserState. On
 * initialization it fetches only if that list is still null, while RefreshData always refetches
 * through BusinessUserQueries.GetAll and toggles the table's loading flag around the call. The
 * toolbar holds an add button, a search field that drives FilterFunc, and a refresh button. Each
 * row has a view button that selects that user through SessionManager and then opens the view
 * drawer. Both drawers are rendered at the end of every render, and their captured references are
 * what Create and View call into.
 */
using PRIVETEC.BusinessPortal.Client.Pages.Admin.Drawers.BusinessUser;
using PRIVETEC.BusinessPortal.Client.Pages.Admin.Forms.BusinessUser;
using PRIVETEC.BusinessPortal.Client.Shared.Drawers;
using PRIVETEC.BusinessPortal.Client.State;
using PRIVETEC.Shared.Client.Store.Queries.Users;
using PRIVETEC.Shared.Client.Store.Store.Users.BusinessUserCase;
using PRIVETEC.Shared.Models.Account;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.Client.Pages.Admin.Tables.BusinessUser
{

    public class BusinessUsersTable : SessionStateComponent
    {
        /// <summary>
        /// An empty string means no filtering. The clear button sets this to null, which FilterFunc
        /// also treats as no filter.
        /// </summary>
        string _searchString = "";
        /// <summary>
        /// This and the next field are assigned by reference capture during rendering. Create and
        /// View can only be triggered from rendered buttons, so the references are set by then.
        /// </summary>
        AddBusinessUserDrawer _addBusinessUserDrawer = default!;
        ViewBusinessUserDrawer _viewBusinessUserDrawer = default!;
        [Inject] public BusinessUserQueries BusinessUserQueries { get; set; } = default!;
        [Inject] public IState<BusinessUserState> BusinessUserState { get; set; } = default!;
        public bool LoadingData { get; set; }
        protected override async Task OnInitializedAsync()
        {
            // While GetAll is pending, this await lets Blazor render once with LoadingData already
            // true, so the table first appears in its loading state.
            await LoadData();

            await base.OnInitializedAsync();
        }
        public async Task LoadData()
        {
            // Null means the list has never been fetched. An empty list counts as loaded and is
            // not refetched automatically; only RefreshData forces a new fetch.
            if (BusinessUserState.Value.BusinessUsers == null)
            {
                await RefreshData();
            }
        }
        public async Task RefreshData()
        {
            LoadingData = true;
            // The call's result is not read here; the table renders from
            // BusinessUserState.Value.BusinessUsers.
            await BusinessUserQueries.GetAll(null, false, true);
            LoadingData = false;
            // Needed so the render after the await shows LoadingData as false and picks up the
            // current state.
            StateHasChanged();
        }
        
        public void Create()
        {
            _addBusinessUserDrawer.OpenDrawer();
        }
        public async Task View(BusinessUserModel businessUser)
        {
            // OpenDrawer takes no user argument, so the selection is stored through the session's
            // business actions first and the drawer is opened after it.
            SessionManager.BusinessActions.SelectBusinessUser(businessUser);
            await _viewBusinessUserDrawer.OpenDrawer();
        }
        /// <summary>
        /// Prefix match, ignoring case, tried on FullName, then Email, then Id. Searching "jo"
        /// keeps a user named "John Smith" or one with email "jo@…", but not "Mary Jones", because
        /// only the start of each value is compared. A null Id counts as no match.
        /// </summary>
        private bool FilterFunc(BusinessUserModel businessUser)
        {
            if (string.IsNullOrWhiteSpace(_searchString))
                return true;
            if (businessUser.FullName.StartsWith(_searchString, StringComparison.OrdinalIgnoreCase))
                return true;

            if (businessUser.Email.StartsWith(_searchString, StringComparison.OrdinalIgnoreCase))
                return true;

            if (businessUser.Id?.StartsWith(_searchString, StringComparison.OrdinalIgnoreCase) ?? false)
                return true;

            return false;
        }
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudTable<BusinessUserModel>>(0);
            // A null list, meaning nothing has been fetched yet, is swapped for an empty list so
            // the table always receives a collection.
            builder.AddAttribute(1, "Items", BusinessUserState.Value.BusinessUsers ?? new List<BusinessUserModel>());
            builder.AddAttribute(2, "Elevation", 0);
            builder.AddAttribute(3, "Dense", true);
            builder.AddAttribute(4, "Hover", true);
            builder.AddAttribute(5, "Breakpoint", Breakpoint.Sm);
            builder.AddAttribute(6, "Loading", LoadingData);
            // MudTable applies this predicate to each item when it renders, so every change to
            // _searchString that triggers a re-render reapplies the filter.
            builder.AddAttribute(7, "Filter", new Func<BusinessUserModel, bool>(FilterFunc));
            builder.AddAttribute(8, "Height", "100%");
            builder.AddAttribute(9, "ToolBarContent", (RenderFragment)(toolbar =>
            {
                toolbar.OpenComponent<MudButton>(10);
                toolbar.AddAttribute(11, "Variant", Variant.Filled);
                toolbar.AddAttribute(12, "Color", Color.Primary);
                toolbar.AddAttribute(13, "Size", Size.Small);
                toolbar.AddAttribute(14, "Class", "mr-4");
                toolbar.AddAttribute(15, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Create));
                toolbar.AddAttribute(16, "ChildContent", (RenderFragment)(content => content.AddContent(17, "Add Business User")));
                toolbar.CloseComponent();
                toolbar.OpenComponent<MudSpacer>(19);
                toolbar.CloseComponent();
                toolbar.OpenComponent<MudTextField<string>>(21);
                toolbar.AddAttribute(22, "Class", "mt-0 mb-6");
                // With Immediate set, ValueChanged fires on each keystroke rather than on blur, so
                // the table filters while the user types.
                toolbar.AddAttribute(23, "Immediate", true);
                toolbar.AddAttribute(24, "Placeholder", "Search by Id, Name, or Email");
                toolbar.AddAttribute(25, "Adornment", Adornment.Start);
                toolbar.AddAttribute(26, "AdornmentIcon", Icons.Material.Filled.Search);
                toolbar.AddAttribute(27, "AdornmentColor", Color.Info);
                toolbar.AddAttribute(28, "IconSize", Size.Medium);
                toolbar.AddAttribute(29, "Clearable", true);
                toolbar.AddAttribute(30, "OnClearButtonClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { _searchString = null; }));
                toolbar.AddAttribute(31, "Value", _searchString);
                // The callback is created with this component as receiver, so after it stores the
                // value the table re-renders and the filter runs again.
                toolbar.AddAttribute(32, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { _searchString = value; }));
                toolbar.CloseComponent();
                toolbar.OpenComponent<MudTooltip>(34);
                toolbar.AddAttribute(35, "Text", "Refresh the data in the table");
                toolbar.AddAttribute(36, "Placement", Placement.Bottom);
                toolbar.AddAttribute(37, "ChildContent", (RenderFragment)(tooltip =>
                {
                    tooltip.OpenComponent<MudIconButton>(38);
                    tooltip.AddAttribute(39, "Class", "ml-3");
                    tooltip.AddAttribute(40, "Icon", Icons.Material.Filled.Refresh);
                    tooltip.AddAttribute(41, "Color", Color.Info);
                    // Unlike LoadData, this always refetches, even when a list is already loaded.
                    tooltip.AddAttribute(42, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshData));
                    tooltip.CloseComponent();
                }));
                toolbar.CloseComponent();
            }));
            builder.AddAttribute(43, "HeaderContent", (RenderFragment)(header =>
            {
                header.OpenComponent<MudTh>(44);
                header.AddAttribute(45, "ChildContent", (RenderFragment)(th =>
                {
                    th.OpenComponent<MudTableSortLabel<BusinessUserModel>>(46);
                    th.AddAttribute(47, "SortBy", new Func<BusinessUserModel, object>(x => x.FullName));
                    th.AddAttribute(48, "ChildContent", (RenderFragment)(label => label.AddContent(49, "Name")));
                    th.CloseComponent();
                }));
                header.CloseComponent();
                header.OpenComponent<MudTh>(51);
                header.AddAttribute(52, "ChildContent", (RenderFragment)(th =>
                {
                    th.OpenComponent<MudTableSortLabel<BusinessUserModel>>(53);
                    th.AddAttribute(54, "SortBy", new Func<BusinessUserModel, object>(x => x.Email));
                    th.AddAttribute(55, "ChildContent", (RenderFragment)(label => label.AddContent(56, "Email")));
                    th.CloseComponent();
                }));
                header.CloseComponent();
                header.OpenComponent<MudTh>(58);
                header.AddAttribute(59, "ChildContent", (RenderFragment)(th =>
                {
                    th.OpenComponent<MudTableSortLabel<BusinessUserModel>>(60);
                    th.AddAttribute(61, "SortBy", new Func<BusinessUserModel, object>(x => x.Phone));
                    th.AddAttribute(62, "ChildContent", (RenderFragment)(label => label.AddContent(63, "Phone")));
                    th.CloseComponent();
                }));
                header.CloseComponent();
                // An empty header cell lines up with the action column of each row.
                header.OpenComponent<MudTh>(65);
                header.CloseComponent();
            }));
            // For each item, MudTable calls this template with that item as context, producing one
            // row.
            builder.AddAttribute(66, "RowTemplate", (RenderFragment<BusinessUserModel>)(context => row =>
            {
                row.OpenComponent<MudTd>(67);
                row.AddAttribute(68, "ChildContent", (RenderFragment)(td => td.AddContent(69, context.FullName)));
                row.CloseComponent();
                row.OpenComponent<MudTd>(71);
                row.AddAttribute(72, "ChildContent", (RenderFragment)(td => td.AddContent(73, context.Email)));
                row.CloseComponent();
                row.OpenComponent<MudTd>(75);
                row.AddAttribute(76, "ChildContent", (RenderFragment)(td => td.AddContent(77, context.Phone)));
                row.CloseComponent();
                row.OpenComponent<MudTd>(79);
                row.AddAttribute(80, "ChildContent", (RenderFragment)(td =>
                {
                    td.OpenComponent<MudElement>(81);
                    td.AddAttribute(82, "Class", "d-flex justify-end");
                    td.AddAttribute(83, "ChildContent", (RenderFragment)(element =>
                    {
                        element.OpenComponent<MudTooltip>(84);
                        element.AddAttribute(85, "Text", "View Details");
                        element.AddAttribute(86, "ChildContent", (RenderFragment)(tooltip =>
                        {
                            tooltip.OpenComponent<MudFab>(87);
                            tooltip.AddAttribute(88, "Class", "ml-6 my-3");
                            tooltip.AddAttribute(89, "StartIcon", Icons.Material.Filled.Search);
                            tooltip.AddAttribute(90, "Color", Color.Success);
                            tooltip.AddAttribute(91, "Size", Size.Small);
                            // The lambda captures this row's context, so each button opens the
                            // details for its own user.
                            tooltip.AddAttribute(92, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => View(context)));
                            tooltip.CloseComponent();
                        }));
                        element.CloseComponent();
                    }));
                    td.CloseComponent();
                }));
                row.CloseComponent();
            }));
            builder.AddAttribute(93, "PagerContent", (RenderFragment)(pager =>
            {
                // The pager is left out when the list is null or empty.
                if (BusinessUserState.Value.BusinessUsers?.Any() ?? false)
                {
                    pager.OpenComponent<MudTablePager>(94);
                    pager.CloseComponent();
                }
            }));
            builder.CloseComponent();
            // The message block appears only when the list is null or empty and no fetch is
            // running, so it never replaces the table's loading indicator.
            if (!(BusinessUserState.Value.BusinessUsers?.Any() ?? false) && !LoadingData)
            {
                builder.OpenElement(95, "div");
                builder.AddAttribute(96, "class", "d-flex flex-column py-6");
                // A non-null but empty list means a fetch ran and found no users. A null list
                // means nothing has been fetched, so a fetch button is offered instead.
                if (BusinessUserState.Value.BusinessUsers != null)
                {
                    builder.OpenComponent<MudText>(97);
                    builder.AddAttribute(98, "Class", "mx-auto");
                    builder.AddAttribute(99, "Typo", Typo.h6);
                    builder.AddAttribute(100, "ChildContent", (RenderFragment)(text => text.AddContent(101, "No Business Users Found")));
                    builder.CloseComponent();
                }
                else
                {
                    builder.OpenComponent<MudText>(102);
                    builder.AddAttribute(103, "Class", "mb-3 mx-auto");
                    builder.AddAttribute(104, "Typo", Typo.h6);
                    builder.AddAttribute(105, "ChildContent", (RenderFragment)(text => text.AddContent(106, "Business Users Not Loaded")));
                    builder.CloseComponent();
                    builder.OpenComponent<MudButton>(107);
                    builder.AddAttribute(108, "Class", "mx-auto");
                    builder.AddAttribute(109, "Color", Color.Primary);
                    builder.AddAttribute(110, "Variant", Variant.Outlined);
                    // This uses the same RefreshData as the toolbar button, so it shows the
                    // loading state and then re-renders with the fetched list.
                    builder.AddAttribute(111, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshData));
                    builder.AddAttribute(112, "ChildContent", (RenderFragment)(content => content.AddContent(113, "Fetch BusinessUsers")));
                    builder.CloseComponent();
                }
                builder.CloseElement();
            }
            // Both drawers are part of every render but stay hidden until opened. Their reference
            // captures assign the fields that Create and View use.
            builder.OpenComponent<AddBusinessUserDrawer>(114);
            builder.AddComponentReferenceCapture(115, value => _addBusinessUserDrawer = (AddBusinessUserDrawer)value);
            builder.CloseComponent();
            builder.OpenComponent<ViewBusinessUserDrawer>(117);
            builder.AddComponentReferenceCapture(118, value => _viewBusinessUserDrawer = (ViewBusinessUserDrawer)value);
            builder.CloseComponent();
        }
    }
}
