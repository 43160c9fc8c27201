/*
 * Renders a payroll reports page with two parts: a menu of four download tiles and a tabbed panel
 * of report and document grids. Each tile calls a handler that raises the shared LoadOverlay flag,
 * awaits one CSV query on DocumentQueries, and then lowers the flag. The overlay component at the
 * end of the render tree reads that flag. The two role parameters are passed straight through to
 * the AuthorizationView wrappers inside the five tabs. The page holds no data of its own; each
 * grid component is opened without parameters and gets nothing from this page.
 */
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Document;
using PRIVETEC.Shared.RazorLib.PayrollReport.DataGrids;
using PRIVETEC.Shared.RazorLib.PayrollReport.Tables;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.MenuArea;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.PayrollReport;

/// <summary>
/// Reports page generic over the app's role enum, so each host passes its own roles for report
/// access and document access. Download tiles are not role-gated here; only the tab contents are.
/// </summary>
public class PayrollReportsDisplay<TRole> : ComponentBase
    where TRole : Enum
{
    /// <summary>
    /// Source of every download on this page. The handlers only await its calls and read no result,
    /// so what each file contains and how it reaches the user is decided inside DocumentQueries.
    /// </summary>
    [Inject] public DocumentQueries DocumentQueries { get; set; } = null!;
    
    /// <summary>
    /// Used only as the Role of the first tab's AuthorizationView. EditorRequired makes the Razor
    /// compiler warn when a caller leaves it out. At runtime an omitted value stays default(TRole),
    /// the enum's zero value.
    /// </summary>
    [Parameter, EditorRequired] public TRole ViewReportsRole { get; set; } = default!;
    
    /// <summary>
    /// Shared by all four document tabs, so those tabs cannot be gated separately unless more role
    /// parameters are added.
    /// </summary>
    [Parameter, EditorRequired] public TRole ViewDocumentsRole { get; set; } = default!;
    
    private bool LoadingData { get; set; }
    
    /// <summary>
    /// One flag serves all four download handlers. It is only read when this component renders, by
    /// the LoadingOverlay at the end of the tree.
    /// </summary>
    private bool LoadOverlay { get; set; }
    
    /// <summary>
    /// Each download shows the overlay for the duration of the request. The overlay is lowered only
    /// after the await completes normally, so an exception leaves it raised.
    /// </summary>
    private async Task DownloadEmployeeJournal()
    {
        LoadOverlay = true;
        await DocumentQueries.EmployeeJournalCsv(false, true);
        LoadOverlay = false;
    }
    
    private async Task DownloadContractorJournal()
    {
        LoadOverlay = true;
        await DocumentQueries.ContractorJournalCsv(false, true);
        LoadOverlay = false;
    }
    
    private async Task DownloadW2PreviewReport()
    {
        LoadOverlay = true;
        // The four positional flags and the null int are passed through unchanged. Their meaning
        // is defined by DocumentQueries, so check its signature before reordering them.
        await DocumentQueries.W2PreviewCsv(default(int?), true, false, true);
        LoadOverlay = false;
    }
    
    /// <summary>
    /// Like the W-2 call, this passes a null int? first and then its flags unchanged. Keep the
    /// argument order as DocumentQueries declares it.
    /// </summary>
    private async Task DownloadW4ExemptReport()
    {
        LoadOverlay = true;
        await DocumentQueries.W4ExemptStatusCsv(default(int?), false, true);
        LoadOverlay = false;
    }

    /// <summary>
    /// Sequence numbers are hard-coded literals, each unique within this method, so the renderer
    /// can match frames between renders. When adding markup, give it new numbers rather than
    /// computing them at runtime.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // LoadingData is never set to true in this class, so as written the grid branch is always
        // the one rendered.
        if (!LoadingData)
        {
            // The grid has two full-width items stacked vertically: the download menu first, then
            // the tabbed area.
            builder.OpenComponent<MudGrid>(0);
            builder.AddComponentParameter(1, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<MudItem>(2);
                grid.AddComponentParameter(3, "xs", 12);
                grid.AddComponentParameter(4, "ChildContent", (RenderFragment)(item =>
                {
                    // Each tile passes a handler method group as a Func<Task> to OnClickAsync.
                    // Adding a download therefore means adding a handler method plus a tile with
                    // fresh sequence numbers.
                    item.OpenComponent<MenuArea>(5);
                    item.AddComponentParameter(6, "ChildContent", (RenderFragment)(menu =>
                    {
                        // Tiles appear in the order they are opened here: employee journal,
                        // contractor journal, W-2 preview, W-4 exempt.
                        menu.OpenComponent<TileButton>(7);
                        menu.AddComponentParameter(8, "OnClickAsync", new Func<Task>(DownloadEmployeeJournal));
                        menu.AddComponentParameter(9, "ChildContent", (RenderFragment)(text => text.AddContent(10, "Download Employee Payroll Journal")));
                        menu.CloseComponent();

                        menu.OpenComponent<TileButton>(11);
                        menu.AddComponentParameter(12, "OnClickAsync", new Func<Task>(DownloadContractorJournal));
                        menu.AddComponentParameter(13, "ChildContent", (RenderFragment)(text => text.AddContent(14, "Download Contractor Payroll Journal")));
                        menu.CloseComponent();

                        menu.OpenComponent<TileButton>(15);
                        menu.AddComponentParameter(16, "OnClickAsync", new Func<Task>(DownloadW2PreviewReport));
                        menu.AddComponentParameter(17, "ChildContent", (RenderFragment)(text => text.AddContent(18, "Download W-2 Preview Report")));
                        menu.CloseComponent();

                        menu.OpenComponent<TileButton>(19);
                        menu.AddComponentParameter(20, "OnClickAsync", new Func<Task>(DownloadW4ExemptReport));
                        menu.AddComponentParameter(21, "ChildContent", (RenderFragment)(text => text.AddContent(22, "Download W-4 Exempt Report")));
                        menu.CloseComponent();
                    }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();

                // xs 12 makes this item span the full row at every breakpoint, so the tabs always
                // sit below the menu rather than beside it.
                grid.OpenComponent<MudItem>(23);
                grid.AddComponentParameter(24, "xs", 12);
                grid.AddComponentParameter(25, "ChildContent", (RenderFragment)(item =>
                {
                    // The paper supplies the only shadow around the tabs (Elevation 8). The tabs
                    // themselves use Elevation 0 so the two shadows do not stack.
                    item.OpenComponent<MudPaper>(26);
                    item.AddComponentParameter(27, "Class", "mt-4");
                    item.AddComponentParameter(28, "Elevation", 8);
                    item.AddComponentParameter(29, "ChildContent", (RenderFragment)(paper =>
                    {
                        // PanelClass pt-12 adds top padding inside every tab panel, which
                        // separates each grid from the tab header row.
                        paper.OpenComponent<MudTabs>(30);
                        paper.AddComponentParameter(31, "Elevation", 0);
                        paper.AddComponentParameter(32, "PanelClass", "pt-12");
                        paper.AddComponentParameter(33, "ChildContent", (RenderFragment)(tabs =>
                        {
                            // The first tab shows ReportsTable and is the only one gated by
                            // ViewReportsRole.
                            tabs.OpenComponent<MudTabPanel>(34);
                            tabs.AddComponentParameter(35, "Text", "All Reports");
                            tabs.AddComponentParameter(36, "ChildContent", (RenderFragment)(panel =>
                            {
                                // Each tab panel wraps its content in an AuthorizationView, so tab
                                // headers stay visible to everyone and only the panel content
                                // depends on the role. The first tab uses the reports role and the
                                // other four share the documents role.
                                panel.OpenComponent<AuthorizationView<TRole>>(37);
                                panel.AddComponentParameter(38, "Role", ViewReportsRole);
                                panel.AddComponentParameter(39, "ChildContent", (RenderFragment)(view =>
                                {
                                    view.OpenComponent<ReportsTable>(40);
                                    view.CloseComponent();
                                }));
                                panel.CloseComponent();
                            }));
                            tabs.CloseComponent();

                            // The remaining four tabs differ only in title, grid component and
                            // sequence numbers. Each grid is opened with no parameters, so nothing
                            // here filters or scopes its data.
                            tabs.OpenComponent<MudTabPanel>(41);
                            tabs.AddComponentParameter(42, "Text", "Authorization Docs");
                            tabs.AddComponentParameter(43, "ChildContent", (RenderFragment)(panel =>
                            {
                                panel.OpenComponent<AuthorizationView<TRole>>(44);
                                panel.AddComponentParameter(45, "Role", ViewDocumentsRole);
                                panel.AddComponentParameter(46, "ChildContent", (RenderFragment)(view =>
                                {
                                    view.OpenComponent<CompanyAuthorizationDocumentsDataGrid>(47);
                                    view.CloseComponent();
                                }));
                                panel.CloseComponent();
                            }));
                            tabs.CloseComponent();

                            tabs.OpenComponent<MudTabPanel>(48);
                            tabs.AddComponentParameter(49, "Text", "Company Tax Docs");
                            tabs.AddComponentParameter(50, "ChildContent", (RenderFragment)(panel =>
                            {
                                panel.OpenComponent<AuthorizationView<TRole>>(51);
                                panel.AddComponentParameter(52, "Role", ViewDocumentsRole);
                                panel.AddComponentParameter(53, "ChildContent", (RenderFragment)(view =>
                                {
                                    view.OpenComponent<CompanyTaxDocumentsDataGrid>(54);
                                    view.CloseComponent();
                                }));
                                panel.CloseComponent();
                            }));
                            tabs.CloseComponent();

                            tabs.OpenComponent<MudTabPanel>(55);
                            tabs.AddComponentParameter(56, "Text", "Employee Tax Docs");
                            tabs.AddComponentParameter(57, "ChildContent", (RenderFragment)(panel =>
                            {
                                panel.OpenComponent<AuthorizationView<TRole>>(58);
                                panel.AddComponentParameter(59, "Role", ViewDocumentsRole);
                                panel.AddComponentParameter(60, "ChildContent", (RenderFragment)(view =>
                                {
                                    view.OpenComponent<EmployeeDocumentsDataGrid>(61);
                                    view.CloseComponent();
                                }));
                                panel.CloseComponent();
                            }));
                            tabs.CloseComponent();

                            tabs.OpenComponent<MudTabPanel>(62);
                            tabs.AddComponentParameter(63, "Text", "Contractor Tax Docs");
                            tabs.AddComponentParameter(64, "ChildContent", (RenderFragment)(panel =>
                            {
                                panel.OpenComponent<AuthorizationView<TRole>>(65);
                                panel.AddComponentParameter(66, "Role", ViewDocumentsRole);
                                panel.AddComponentParameter(67, "ChildContent", (RenderFragment)(view =>
                                {
                                    view.OpenComponent<ContractorDocumentsDataGrid>(68);
                                    view.CloseComponent();
                                }));
                                panel.CloseComponent();
                            }));
                            tabs.CloseComponent();
                        }));
                        paper.CloseComponent();
                    }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            builder.CloseComponent();
        }
        else
        {
            // When this branch renders, the menu and tabs are not built at all, so no download
            // tile can be clicked.
            builder.OpenComponent<LoadingData>(69);
            builder.CloseComponent();
        }

        // The overlay is rendered outside the if/else, so it can cover either the grid or the
        // loading placeholder. Its sequence numbers continue after the placeholder's so both
        // branches keep distinct numbers.
        builder.OpenComponent<LoadingOverlay>(70);
        // The value is read from LoadOverlay on each render. Because of this, the overlay appears
        // or disappears only when this component re-renders after the flag changes.
        builder.AddComponentParameter(71, "Loading", LoadOverlay);
        builder.CloseComponent();
    }
}
