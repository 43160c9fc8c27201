/*
 * Renders the company form of payroll onboarding by building the render tree in code. Each input
 * reads a property of the company held in CompanyState and writes changes straight back onto that
 * same object through its ValueChanged callback. The footer's save button stays disabled until the
 * company reports itself valid. Saving adds or updates the company depending on whether it already
 * has an Id, showing the loading overlay while the call runs. After a successful save it hands the
 * next step back to the parent.
 */
using System.Linq.Expressions;
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Company;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyCase;
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Models.General;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.TabSteps;
using PRIVETEC.Shared.RazorLib.Utilities.Onboard;
using PRIVETEC.Shared.Utilities.Search;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.OnboardPayroll.Steps;

/// <summary>
/// Onboarding step that edits the CompanyState company in place through field callbacks and saves
/// it on "Save And Continue"; on a successful save it reports CheckOnboardingStep.Workplaces to the
/// parent, which moves onboarding on.
/// </summary>
public class CompanyStep : FluxorComponent
{
	[Inject]
	public CompanyCommands CompanyCommands { get; set; }

	[Inject]
	public IState<BusinessState> BusinessState { get; set; }

	/// <summary>
	/// Holds the company object that every field below mutates in place; edits are plain property
	/// assignments on CompanyState.Value.Company.
	/// </summary>
	[Inject]
	public IState<CompanyState> CompanyState { get; set; }

	/// <summary>
	/// Awaited only after a successful save, and always with CheckOnboardingStep.Workplaces.
	/// </summary>
	[Parameter, EditorRequired]
	public Func<CheckOnboardingStep, Task> UpdateCheckOnboardingStep { get; set; }
	
	/// <summary>
	/// Called directly by the Previous Step button with no save, so edits stay only on the
	/// in-memory company.
	/// </summary>
	[Parameter, EditorRequired]
	public Action ActivatePreviousTab { get; set; }

	/// <summary>
	/// True only while SaveCompany awaits Add or Update. Because the handler is an EventCallback on
	/// this component, Blazor re-renders at the first await and again on completion, so the overlay
	/// shows and then hides.
	/// </summary>
	private bool LoadOverlay { get; set; } = false;

	private BusinessModel Business => BusinessState.Value.SelectedBusiness;
	/// <summary>
	/// Null until CompanyState has loaded a company; the panel then renders nothing and the save
	/// button stays disabled.
	/// </summary>
	private CheckCompany? Company => CompanyState.Value.Company;

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<TabStepsPanel>(0);
		builder.AddComponentParameter(1, "Title", "Company");
		builder.AddComponentParameter(2, "Header", "Company Information");
		// Status and IsDisabled are taken from the Company step of the selected business.
		builder.AddComponentParameter(3, "Status", PayrollQuestionnaireUtilities.GetStepStatus(Business, CheckOnboardingStep.CompanyInfo));
		builder.AddComponentParameter(4, "IsDisabled", PayrollQuestionnaireUtilities.GetDisabledStatus(Business, CheckOnboardingStep.CompanyInfo));
		builder.AddAttribute(5, "SubheaderContent", (RenderFragment)(subheader =>
			subheader.AddMarkupContent(0, "Tell us about this company. We'll use this information to generate federal and state documents.")));
		// Passed as method groups so both fragments rerun on every render and read the current
		// Company values.
		builder.AddAttribute(6, "PanelContent", (RenderFragment)BuildPanelContent);
		builder.AddAttribute(7, "FooterContent", (RenderFragment)BuildFooterContent);
		builder.CloseComponent();

		builder.OpenComponent<LoadingOverlay>(8);
		builder.AddComponentParameter(9, "Loading", LoadOverlay);
		builder.CloseComponent();
	}

	private void BuildPanelContent(RenderTreeBuilder builder)
	{
		// The field lambdas below read the Company property when they run, not a captured copy, so
		// they always see the current state object.
		if (Company is null)
			return;

		AddSectionHeader(builder, "General Information");
		AddGrid(builder, grid =>
		{
			// The widths are xs, sm and md columns out of 12: full width on extra-small, half from
			// sm up, and no md override.
			AddItem(grid, 12, 6, null, field => AddTextField(field, "Business Legal Name",
				() => Company.LegalName, Company.LegalName, value => Company.LegalName = value,
				required: true));

			// Optional fields get a clear button that sets the property to null; required fields
			// get none.
			AddItem(grid, 12, 6, null, field => AddTextField(field, "Doing Business As (DBA)",
				() => Company.TradeName, Company.TradeName, value => Company.TradeName = value,
				clear: () => Company.TradeName = null));

			AddItem(grid, 12, 6, 6, field => AddSelect(field, "Business Type",
				() => Company.BusinessType, Company.BusinessType, value => Company.BusinessType = value,
				Enum.GetValues<CheckBusinessType>()));

			// Options are sorted by enum name, not by the description shown, with Other removed
			// and appended last. Displayed labels may therefore not look alphabetical if
			// descriptions differ from names.
			AddItem(grid, 12, 6, 6, field => AddSelect(field, "Industry",
				() => Company.Industry, Company.Industry, value => Company.Industry = value,
				Enum.GetValues<CheckIndustry>()
					.OrderBy(industry => industry.ToString())
					.Where(industry => industry != CheckIndustry.Other)
					.Append(CheckIndustry.Other)));

			AddItem(grid, 12, 6, null, field => AddSelect(field, "Default Payroll Frequency",
				() => Company.PayFrequency, Company.PayFrequency, value => Company.PayFrequency = value,
				Enum.GetValues<CheckPayFrequency>()));

			// Built inline because StartDate is a DateTime? and fits neither the text nor the enum
			// helper.
			AddItem(grid, 12, 6, null, field =>
			{
				field.OpenComponent<MudDatePicker>(0);
				field.AddComponentParameter(1, "Label", "First Payday");
				field.AddComponentParameter(2, "PickerVariant", PickerVariant.Dialog);
				field.AddComponentParameter(3, "Required", true);
				field.AddComponentParameter(5, "For", (Expression<Func<DateTime?>>)(() => Company.StartDate));
				field.AddComponentParameter(6, "DateFormat", "MMM dd, yyyy");
				// Recomputed from the local clock on every render. A render on the 10th at 09:00
				// allows picking from the 14th at 09:00 onward. An already stored earlier
				// StartDate is not changed.
				field.AddComponentParameter(7, "MinDate", (DateTime?)DateTime.Now.AddDays(4));
				field.AddComponentParameter(8, "Variant", Variant.Outlined);
				field.AddComponentParameter(9, "Margin", Margin.Dense);
				field.AddComponentParameter(10, "Date", Company.StartDate);
				field.AddComponentParameter(11, "DateChanged", EventCallback.Factory.Create<DateTime?>(this, value => Company.StartDate = value));
				field.CloseComponent();
			});
		});

		AddSectionHeader(builder, "Contact Information");
		AddGrid(builder, grid =>
		{
			AddItem(grid, 12, null, null, field => AddTextField(field, "Website",
				() => Company.Website, Company.Website, value => Company.Website = value,
				clear: () => Company.Website = null));

			AddItem(grid, 12, 6, 6, field => AddTextField(field, "Business Email",
				() => Company.Email, Company.Email, value => Company.Email = value,
				required: true, inputType: InputType.Email));

			AddItem(grid, 12, 6, 6, field => AddTextField(field, "Business Phone",
				() => Company.Phone, Company.Phone, value => Company.Phone = value,
				required: true, inputType: InputType.Telephone, mask: new PatternMask("0000000000")));

			// Company.Address must be non-null whenever Company is; these lambdas dereference it
			// without a check.
			AddItem(grid, 12, 6, 6, field => AddTextField(field, "Street 1",
				() => Company.Address.Street1, Company.Address.Street1, value => Company.Address.Street1 = value,
				required: true));

			AddItem(grid, 12, 6, 6, field => AddTextField(field, "Street 2",
				() => Company.Address.Street2, Company.Address.Street2, value => Company.Address.Street2 = value,
				clear: () => Company.Address.Street2 = null));

			AddItem(grid, 12, 6, 4, field => AddTextField(field, "City",
				() => Company.Address.City, Company.Address.City, value => Company.Address.City = value,
				required: true));

			AddItem(grid, 12, 6, 4, AddStateField);

			AddItem(grid, 12, 6, 4, field => AddTextField(field, "Zipcode",
				() => Company.Address.Zipcode, Company.Address.Zipcode, value => Company.Address.Zipcode = value,
				required: true));
		});
	}

	private void BuildFooterContent(RenderTreeBuilder builder)
	{
		builder.OpenComponent<MudButton>(0);
		builder.AddComponentParameter(1, "Class", "ml-auto");
		builder.AddComponentParameter(2, "Variant", Variant.Text);
		builder.AddComponentParameter(3, "Color", Color.Info);
		builder.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ActivatePreviousTab));
		builder.AddAttribute(5, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(0, "Previous Step")));
		builder.CloseComponent();

		builder.OpenComponent<MudSpacer>(6);
		builder.CloseComponent();

		builder.OpenComponent<MudButton>(7);
		builder.AddComponentParameter(8, "Class", "ml-auto");
		builder.AddComponentParameter(9, "Variant", Variant.Filled);
		builder.AddComponentParameter(10, "Color", Color.Primary);
		builder.AddComponentParameter(11, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveCompany));
		// Disabled unless IsValid is exactly true; a null Company gives null, which is not true,
		// so the button is disabled.
		builder.AddComponentParameter(12, "Disabled", Company?.IsValid != true);
		builder.AddAttribute(13, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(0, "Save And Continue")));
		builder.CloseComponent();
	}

	private static void AddSectionHeader(RenderTreeBuilder builder, string title)
	{
		builder.OpenComponent<MudText>(0);
		builder.AddComponentParameter(1, "Class", "fw-bold");
		builder.AddComponentParameter(2, "Typo", Typo.subtitle1);
		builder.AddAttribute(3, "ChildContent", (RenderFragment)(content => content.AddContent(0, title)));
		builder.CloseComponent();

		builder.OpenComponent<MudDivider>(4);
		builder.AddComponentParameter(5, "Class", "mt-1 mb-4");
		builder.CloseComponent();
	}

	private static void AddGrid(RenderTreeBuilder builder, RenderFragment items)
	{
		builder.OpenComponent<MudGrid>(0);
		builder.AddComponentParameter(1, "Class", "mb-12");
		builder.AddAttribute(2, "ChildContent", items);
		builder.CloseComponent();
	}

	/// <summary>
	/// Breakpoint parameters are added only when given, so MudItem keeps its own default for an
	/// omitted sm or md. Each parameter keeps a fixed sequence number so render diffing stays
	/// aligned when some are skipped.
	/// </summary>
	private static void AddItem(RenderTreeBuilder builder, int xs, int? sm, int? md, RenderFragment content)
	{
		builder.OpenComponent<MudItem>(0);
		if (md.HasValue)
			builder.AddComponentParameter(1, "md", md.Value);
		if (sm.HasValue)
			builder.AddComponentParameter(2, "sm", sm.Value);
		builder.AddComponentParameter(3, "xs", xs);
		builder.AddAttribute(4, "ChildContent", content);
		builder.CloseComponent();
	}

	/// <summary>
	/// forField points MudBlazor at the bound property for its validation and required marking,
	/// value supplies the current text, and setValue writes each change back.
	/// </summary>
	private void AddTextField(RenderTreeBuilder builder, string label, Expression<Func<string>> forField, string value,
		Action<string> setValue, bool required = false, Action? clear = null, InputType? inputType = null, IMask? mask = null)
	{
		builder.OpenComponent<MudTextField<string>>(0);
		builder.AddComponentParameter(1, "Label", label);
		if (required)
			builder.AddComponentParameter(2, "Required", true);
		// Immediate makes the field raise ValueChanged while typing rather than on blur.
		// Company.IsValid and the save button therefore update as the user types.
		builder.AddComponentParameter(3, "Immediate", true);
		builder.AddComponentParameter(4, "For", forField);
		if (mask is not null)
			builder.AddComponentParameter(5, "Mask", mask);
		builder.AddComponentParameter(6, "Variant", Variant.Outlined);
		builder.AddComponentParameter(7, "Margin", Margin.Dense);
		if (inputType.HasValue)
			builder.AddComponentParameter(8, "InputType", inputType.Value);
		if (clear is not null)
		{
			builder.AddComponentParameter(9, "Clearable", true);
			builder.AddComponentParameter(10, "OnClearButtonClick", EventCallback.Factory.Create<MouseEventArgs>(this, clear));
		}
		builder.AddComponentParameter(11, "Value", value);
		// Creating the callback with this as receiver makes the component re-render after each
		// change, which re-evaluates the save button's Disabled state.
		builder.AddComponentParameter(12, "ValueChanged", EventCallback.Factory.Create(this, setValue));
		builder.CloseComponent();
	}

	/// <summary>
	/// The bound type is the nullable enum so an unset property shows an empty selection; every
	/// select built here is marked required. Item text comes from EnumExtensions.Description rather
	/// than the enum name.
	/// </summary>
	private void AddSelect<TEnum>(RenderTreeBuilder builder, string label, Expression<Func<TEnum?>> forField, TEnum? value,
		Action<TEnum?> setValue, IEnumerable<TEnum> options) where TEnum : struct, Enum
	{
		builder.OpenComponent<MudSelect<TEnum?>>(0);
		builder.AddComponentParameter(1, "Label", label);
		builder.AddComponentParameter(2, "Required", true);
		builder.AddComponentParameter(3, "Immediate", true);
		builder.AddComponentParameter(4, "For", forField);
		builder.AddComponentParameter(5, "Variant", Variant.Outlined);
		builder.AddComponentParameter(6, "Margin", Margin.Dense);
		builder.AddComponentParameter(7, "AnchorOrigin", Origin.BottomCenter);
		builder.AddComponentParameter(8, "TransformOrigin", Origin.BottomCenter);
		builder.AddComponentParameter(9, "Value", value);
		builder.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create(this, setValue));
		builder.AddAttribute(11, "ChildContent", (RenderFragment)(list =>
		{
			// options is enumerated each time this fragment renders, so a LINQ query such as the
			// Industry list runs again on every render.
			foreach (var option in options)
			{
				list.OpenComponent<MudSelectItem<TEnum?>>(0);
				list.AddComponentParameter(1, "Value", (TEnum?)option);
				list.AddAttribute(2, "ChildContent", (RenderFragment)(text => text.AddContent(0, EnumExtensions.Description(option))));
				list.CloseComponent();
			}
		}));
		builder.CloseComponent();
	}

	private void AddStateField(RenderTreeBuilder builder)
	{
		// Passes the typed text to StateSearch.Search; the cancellation token is accepted but not
		// passed on.
		Func<string, CancellationToken, Task<IEnumerable<USState?>>> search = (value, token) => StateSearch.Search(value);

		builder.OpenComponent<MudAutocomplete<USState?>>(0);
		builder.AddComponentParameter(1, "Label", "State");
		builder.AddComponentParameter(2, "Required", true);
		builder.AddComponentParameter(3, "Immediate", true);
		builder.AddComponentParameter(4, "For", (Expression<Func<USState?>>)(() => Company.Address.State));
		builder.AddComponentParameter(5, "SearchFunc", search);
		// StateName supplies the text both for suggestions and for the selected value shown in the
		// input.
		builder.AddComponentParameter(6, "ToStringFunc", (Func<USState?, string>)StateName);
		builder.AddComponentParameter(7, "Margin", Margin.Dense);
		// Lets Tab commit the highlighted suggestion; MaxItems caps the suggestion list at 50
		// entries.
		builder.AddComponentParameter(8, "SelectValueOnTab", true);
		builder.AddComponentParameter(9, "Variant", Variant.Outlined);
		builder.AddComponentParameter(10, "MaxItems", (int?)50);
		builder.AddComponentParameter(11, "Value", Company.Address.State);
		builder.AddComponentParameter(12, "ValueChanged", EventCallback.Factory.Create<USState?>(this, value => Company.Address.State = value));
		builder.CloseComponent();
	}

	private static string StateName(USState? state) => EnumExtensions.Description(state);

	/// <summary>
	/// Runs only from the save button. It sets the overlay flag around the awaited command and
	/// moves onboarding forward only on success.
	/// </summary>
	private async Task SaveCompany()
	{
		if (Company is null)
			return;
		
		LoadOverlay = true;
		// A null, empty or whitespace Id means the company has not been created yet, so Add is
		// called; any other Id calls Update.
		var response = string.IsNullOrWhiteSpace(Company.Id)
			? await CompanyCommands.Add(Company, true, true)
			: await CompanyCommands.Update(Company, true, true);
		LoadOverlay = false;

		// On failure nothing else happens here: the step stays open with the edited values kept on
		// the company object.
		if (response.Succeeded)
		{
			await UpdateCheckOnboardingStep.Invoke(CheckOnboardingStep.Workplaces);
		}
	}
}
