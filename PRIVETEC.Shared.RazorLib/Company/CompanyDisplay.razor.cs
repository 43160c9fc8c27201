/*
 * Lays out a full-height column with a raised paper card holding the company overview, then a
 * management menu that takes the remaining height and groups panels into three labelled sections.
 * The component holds no state: both parameters are only passed on. IsThirdParty goes to the
 * overview and to the bank account, tax setup and filing authorization panels, while the role goes
 * to every generic panel. Nesting comes entirely from the order of the Open and Close calls in
 * BuildRenderTree, so each Open must be matched by its Close inside the same fragment.
 */
using PRIVETEC.Shared.RazorLib.Company.Components;
using PRIVETEC.Shared.RazorLib.Company.Menu;
using PRIVETEC.Shared.RazorLib.Shared.ManagementMenu;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Company;

/// <summary>
/// CascadingTypeParameter lets generic child components written in markup inside this one infer
/// TRole from this component's type argument instead of stating it.
/// </summary>
[CascadingTypeParameter(nameof(TRole))]
public class CompanyDisplay<TRole> : ComponentBase where TRole : Enum
{
    /// <summary>
    /// Forwarded unchanged to the bank account, tax setup, employee setup, filing authorization and
    /// accounting integration panels.
    /// </summary>
    [Parameter, EditorRequired] public TRole OnboardCompanyRole { get; set; }
    [Parameter, EditorRequired] public bool IsThirdParty { get; set; }

    /// <summary>
    /// Sequence numbers are fixed literals that the renderer uses to match frames between renders.
    /// They must stay constant for each call site and rise in source order, so new frames should
    /// take unused numbers rather than renumbering existing ones. Gaps such as the missing 8 or 16
    /// do no harm.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex flex-column h-100");

        builder.OpenComponent<MudPaper>(2);
        builder.AddComponentParameter(3, "Class", "mb-4 pa-4");
        // The elevation and bottom margin set the overview card apart from the menu below it.
        builder.AddComponentParameter(4, "Elevation", 8);
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(paper =>
        {
            paper.OpenComponent<CompanyOverview>(6);
            paper.AddComponentParameter(7, "IsThirdParty", IsThirdParty);
            paper.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<ManagementMenu>(9);
        // flex-grow-1 makes the menu fill the height left in the h-100 flex column opened above.
        builder.AddComponentParameter(10, "Class", "flex-grow-1");
        builder.AddAttribute(11, "ChildContent", (RenderFragment)(menu =>
        {
            menu.OpenComponent<ManagementMenuSection>(12);
            menu.AddComponentParameter(13, "Section", "Company Details");
            menu.AddAttribute(14, "ChildContent", (RenderFragment)(section =>
            {
                // Gets no parameters, so it renders the same for every role and third-party
                // setting.
                section.OpenComponent<CompanyInformationPanel>(15);
                section.CloseComponent();

                section.OpenComponent<BankAccountPanel<TRole>>(17);
                section.AddComponentParameter(18, "OnboardCompanyRole", OnboardCompanyRole);
                section.AddComponentParameter(19, "IsThirdParty", IsThirdParty);
                section.CloseComponent();
            }));
            menu.CloseComponent();

            menu.OpenComponent<ManagementMenuSection>(21);
            menu.AddComponentParameter(22, "Section", "Company Management");
            menu.AddAttribute(23, "ChildContent", (RenderFragment)(section =>
            {
                section.OpenComponent<WorkplacesPanel>(24);
                section.CloseComponent();
                section.OpenComponent<DepartmentsPanel>(26);
                section.CloseComponent();
                section.OpenComponent<PaySchedulesPanel>(28);
                section.CloseComponent();
                section.OpenComponent<EarningCodesPanel>(30);
                section.CloseComponent();
            }));
            menu.CloseComponent();

            menu.OpenComponent<ManagementMenuSection>(32);
            menu.AddComponentParameter(33, "Section", "Company Onboarding");
            menu.AddAttribute(34, "ChildContent", (RenderFragment)(section =>
            {
                section.OpenComponent<TaxSetupPanel<TRole>>(35);
                section.AddComponentParameter(36, "OnboardCompanyRole", OnboardCompanyRole);
                section.AddComponentParameter(37, "IsThirdParty", IsThirdParty);
                section.CloseComponent();

                // Employee setup and accounting integration get only the role; IsThirdParty is not
                // passed to them.
                section.OpenComponent<EmployeeSetupPanel<TRole>>(39);
                section.AddComponentParameter(40, "OnboardCompanyRole", OnboardCompanyRole);
                section.CloseComponent();

                section.OpenComponent<FilingAuthorizationPanel<TRole>>(42);
                section.AddComponentParameter(43, "OnboardCompanyRole", OnboardCompanyRole);
                section.AddComponentParameter(44, "IsThirdParty", IsThirdParty);
                section.CloseComponent();

                section.OpenComponent<AccountingIntegrationPanel<TRole>>(46);
                section.AddComponentParameter(47, "OnboardCompanyRole", OnboardCompanyRole);
                section.CloseComponent();
            }));
            menu.CloseComponent();
        }));
        builder.CloseComponent();

        builder.CloseElement();
    }
}
