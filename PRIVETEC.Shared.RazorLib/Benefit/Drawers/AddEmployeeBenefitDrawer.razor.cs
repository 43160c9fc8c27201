/*
 * Shows a drawer for adding a benefit to one employee, optionally derived from a company benefit.
 * The nullable draft Benefit doubles as the open state, and the two autocompletes read and write
 * it through the SelectedEmployee and SelectedCompanyBenefit properties. OpenDrawer either fixes
 * the employee from its argument or lets the user pick one. It fetches the employee and company
 * benefit lists into Fluxor state only when they are not already there. The form edits the draft
 * and calls Create, which submits it through EmployeeBenefitCommands and closes the drawer only on
 * success.
 */
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Benefit;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Benefit;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Employee;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyBenefitCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase;
using PRIVETEC.Shared.DTOs.Check.Benefit;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.RazorLib.Benefit.Forms;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Drawers;
using PRIVETEC.Shared.Requests.Payroll.Employee;
using PRIVETEC.Shared.Search;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Benefit.Drawers;

public class AddEmployeeBenefitDrawer: FluxorComponent
{
	/// <summary>
	/// SVG path markup used as the adornment icon on both autocompletes; clicking it reloads that
	/// autocomplete's list.
	/// </summary>
	private const string RefreshIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17.65 6.35C16.2 4.9 14.21 4 12 4c-4.42 0-7.99 3.58-7.99 8s3.57 8 7.99 8c3.73 0 6.84-2.55 7.73-6h-2.08c-.82 2.33-3.04 4-5.65 4-3.31 0-6-2.69-6-6s2.69-6 6-6c1.66 0 3.14.69 4.22 1.78L13 11h7V4l-2.35 2.35z\"/>";

	[Inject]
	public IState<EmployeeState> EmployeeState { get; set; }
	[Inject]
	public IState<CompanyBenefitState> CompanyBenefitState { get; set; }
	[Inject]
	public EmployeeQueries EmployeeQueries { get; set; }
	[Inject]
	public CompanyBenefitQueries CompanyBenefitQueries { get; set; }
	[Inject]
	public EmployeeBenefitCommands EmployeeBenefitCommands { get; set; }

	private CheckBenefit?							 Benefit				{ get; set; }
	/// <summary>
	/// Set by OpenDrawer; when non-null it wins over any lookup in SelectedEmployee and disables
	/// the employee picker.
	/// </summary>
	public EmployeeDto?								 Employee				{ get; set; }
	private bool									 LoadCompanyBenefits	{ get; set; }
	private bool									 LoadEmployees			{ get; set; }
	private bool									 LoadingData			{ get; set; }
	private bool									 LoadOverlay			{ get; set; }
	/// <summary>
	/// Setting false discards the whole draft, including a linked company benefit and edited
	/// fields; setting true starts over from Employee's id.
	/// </summary>
	private bool									 IsOpen					{ 
		get => this.Benefit is not null;
		set => this.Benefit = value ? new(this.Employee?.CheckEmployeeId) : null;
	}
	/// <summary>
	/// The getter prefers the caller's Employee, otherwise finds the state list entry whose
	/// CheckEmployeeId equals the draft's Employee, giving null if the list is unloaded or nothing
	/// matches. The setter stores only the id in the draft and does nothing while closed; for
	/// example, picking an employee whose CheckEmployeeId is X sets Benefit.Employee to X, and the
	/// getter then finds that entry again.
	/// </summary>
	private EmployeeDto?							 SelectedEmployee		{ 
		get => this.Employee ?? this.EmployeeState.Value.Employees?.FirstOrDefault(x => x.CheckEmployeeId == this.Benefit?.Employee);
		set {
			if (this.Benefit is null)
				return;

			this.Benefit.Employee = value?.CheckEmployeeId;
		}
	}
	/// <summary>
	/// Picking a company benefit replaces the draft with the one GetEmployeeBenefit builds for the
	/// currently selected employee, so values typed into the form before are dropped; if that call
	/// yields null the old draft is kept. Clearing keeps the draft and its values and removes only
	/// the company benefit link. The employee id is read before the assignment, so the new draft
	/// carries it.
	/// </summary>
	private CheckCompanyBenefit?					 SelectedCompanyBenefit	{
		get => this.CompanyBenefitState.Value.CompanyBenefits?.FirstOrDefault(x => x.Id == this.Benefit?.CompanyBenefit);
		set {
			if (this.Benefit is null)
				return;

			this.Benefit = value?.GetEmployeeBenefit(this.SelectedEmployee?.CheckEmployeeId) ?? this.Benefit;

			if (value is null) 
				this.Benefit.CompanyBenefit = null;
		}
	}

	/// <summary>
	/// Employee is assigned before the draft is created, so the draft starts from the argument's
	/// id. LoadingData hides the form until the lists below are present.
	/// </summary>
	public async Task OpenDrawer(EmployeeDto? employee = null){
		this.Employee = employee;
		this.IsOpen = true;
		this.LoadingData = true;
		// This first render shows the drawer with the loading placeholder before any fetch starts.
		this.StateHasChanged();

		// A caller-supplied employee makes the employee list unnecessary; lists already in state
		// are reused, and the refresh adornments are the way to reload them.
		if (this.Employee is null && this.EmployeeState.Value.Employees is null)
			await GetEmployees();

		if (this.CompanyBenefitState.Value.CompanyBenefits is null)
			await GetCompanyBenefits();

		this.LoadingData = false;
		this.StateHasChanged();
	}

	private async Task GetEmployees() {
		this.LoadEmployees = true;
		// updateState stores the result in EmployeeState, which SelectedEmployee and
		// SearchEmployees read; meanwhile LoadEmployees disables the picker and shows a progress
		// bar.
		await EmployeeQueries.GetAll(new GetAllEmployeesRequest(), showSuccess: false, updateState: true);
		this.LoadEmployees = false;
	}

	private async Task GetCompanyBenefits() {
		this.LoadCompanyBenefits = true;
		// Same pattern: results go to CompanyBenefitState, which SelectedCompanyBenefit and
		// SearchCompanyBenefits read.
		await CompanyBenefitQueries.GetAll(showSuccess: false, updateState: true);
		this.LoadCompanyBenefits = false;
	}

	private async Task Create() {
		if (this.Benefit is null)
			return;

		this.LoadOverlay = true;
		// On failure the draft stays open with the user's input.
		if ((await EmployeeBenefitCommands.Add(this.Benefit))
			.Succeeded)
			this.IsOpen = false;

		this.LoadOverlay = false;
	}

	/// <summary>
	/// Filters the list already in state without awaiting anything; the autocomplete's cancellation
	/// token is not used.
	/// </summary>
	private async Task<IEnumerable<EmployeeDto>> SearchEmployees(string value) =>
		EmployeeSearch.Search(this.EmployeeState.Value.Employees, value);

	private async Task<IEnumerable<CheckCompanyBenefit>> SearchCompanyBenefits(string value) =>
		CompanyBenefitSearch.Search(this.CompanyBenefitState.Value.CompanyBenefits, value);

	/// <summary>
	/// Sequence numbers are literal constants so Blazor's diff can match frames between renders;
	/// keep them unique and fixed when adding elements.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder) {
		builder.OpenComponent<Drawer>(0);
		builder.AddComponentParameter(1, "Open", this.IsOpen);
		builder.AddComponentParameter(2, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => { this.IsOpen = value; }));
		builder.AddAttribute(3, "HeaderContent", (RenderFragment)(header => {
			header.OpenElement(4, "div");
			header.AddAttribute(5, "class", "d-flex align-center gap-3 w-100");
			header.OpenComponent<MudText>(6);
			header.AddComponentParameter(7, "Class", "fw-bold");
			header.AddComponentParameter(8, "Typo", Typo.h5);
			header.AddAttribute(9, "ChildContent", (RenderFragment)(text => text.AddContent(10, "Add Employee Benefit")));
			header.CloseComponent();
			header.CloseElement();
		}));
		builder.AddAttribute(11, "DrawerContent", (RenderFragment)(content => {
			content.OpenElement(12, "div");
			content.AddAttribute(13, "class", "d-flex flex-column h-100");
			// While OpenDrawer is fetching, the LoadingData component replaces both pickers and
			// the form.
			if (!this.LoadingData) {
				if (this.Benefit is not null) {
					content.OpenElement(14, "div");
					content.AddAttribute(15, "class", "mb-12");
					content.OpenComponent<MudAutocomplete<EmployeeDto>>(16);
					content.AddComponentParameter(17, "Label", "Assigned Employee");
					content.AddComponentParameter(18, "Required", true);
					content.AddComponentParameter(19, "Immediate", true);
					content.AddComponentParameter(20, "SearchFunc", (Func<string, CancellationToken, Task<IEnumerable<EmployeeDto>>>)((value, token) => this.SearchEmployees(value)));
					content.AddComponentParameter(21, "ToStringFunc", (Func<EmployeeDto, string>)(e => e.FullName));
					content.AddComponentParameter(22, "MaxItems", (int?)50);
					content.AddComponentParameter(23, "Margin", Margin.Dense);
					content.AddComponentParameter(24, "AnchorOrigin", Origin.BottomCenter);
					content.AddComponentParameter(25, "Variant", Variant.Outlined);
					content.AddComponentParameter(26, "SelectValueOnTab", true);
					content.AddComponentParameter(27, "TransformOrigin", Origin.BottomCenter);
					content.AddComponentParameter(28, "Adornment", Adornment.End);
					content.AddComponentParameter(29, "AdornmentColor", Color.Info);
					content.AddComponentParameter(30, "AdornmentIcon", RefreshIcon);
					content.AddComponentParameter(31, "OnAdornmentClick", EventCallback.Factory.Create<MouseEventArgs>(this, this.GetEmployees));
					// An employee fixed by the caller cannot be changed here.
					content.AddComponentParameter(32, "Disabled", this.LoadEmployees || this.Employee is not null);
					content.AddComponentParameter(33, "Value", this.SelectedEmployee);
					// Routes through the SelectedEmployee setter, which writes only the id into
					// the draft.
					content.AddComponentParameter(34, "ValueChanged", EventCallback.Factory.Create<EmployeeDto>(this, value => { this.SelectedEmployee = value; }));
					content.CloseComponent();
					if (this.LoadEmployees) {
						content.OpenComponent<MudProgressLinear>(35);
						content.AddComponentParameter(36, "Color", Color.Primary);
						content.AddComponentParameter(37, "Indeterminate", true);
						content.CloseComponent();
					}
					content.CloseElement();

					content.OpenElement(38, "div");
					content.AddAttribute(39, "class", "mb-12");
					content.OpenComponent<MudAutocomplete<CheckCompanyBenefit>>(40);
					content.AddComponentParameter(41, "Label", "Company Benefit (Optional)");
					content.AddComponentParameter(42, "Required", true);
					content.AddComponentParameter(43, "Immediate", true);
					content.AddComponentParameter(44, "SearchFunc", (Func<string, CancellationToken, Task<IEnumerable<CheckCompanyBenefit>>>)((value, token) => this.SearchCompanyBenefits(value)));
					content.AddComponentParameter(45, "ToStringFunc", (Func<CheckCompanyBenefit, string>)(e => e.Description));
					content.AddComponentParameter(46, "MaxItems", (int?)50);
					content.AddComponentParameter(47, "Margin", Margin.Dense);
					content.AddComponentParameter(48, "AnchorOrigin", Origin.BottomCenter);
					content.AddComponentParameter(49, "Variant", Variant.Outlined);
					content.AddComponentParameter(50, "SelectValueOnTab", true);
					content.AddComponentParameter(51, "TransformOrigin", Origin.BottomCenter);
					content.AddComponentParameter(52, "Adornment", Adornment.End);
					content.AddComponentParameter(53, "AdornmentColor", Color.Info);
					content.AddComponentParameter(54, "AdornmentIcon", RefreshIcon);
					content.AddComponentParameter(55, "OnAdornmentClick", EventCallback.Factory.Create<MouseEventArgs>(this, this.GetCompanyBenefits));
					content.AddComponentParameter(56, "Disabled", this.LoadCompanyBenefits);
					content.AddComponentParameter(57, "Clearable", true);
					// Clearing calls the SelectedCompanyBenefit setter with null, which unlinks
					// the company benefit but leaves the draft's other values.
					content.AddComponentParameter(58, "OnClearButtonClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { this.SelectedCompanyBenefit = null; }));
					content.AddComponentParameter(59, "Value", this.SelectedCompanyBenefit);
					// Selecting goes through the SelectedCompanyBenefit setter, which may swap in
					// a new draft object.
					content.AddComponentParameter(60, "ValueChanged", EventCallback.Factory.Create<CheckCompanyBenefit>(this, value => { this.SelectedCompanyBenefit = value; }));
					content.CloseComponent();
					if (this.LoadCompanyBenefits) {
						content.OpenComponent<MudProgressLinear>(61);
						content.AddComponentParameter(62, "Color", Color.Primary);
						content.AddComponentParameter(63, "Indeterminate", true);
						content.CloseComponent();
					}
					content.CloseElement();

					// Benefit is read again on each render, so after a company benefit is picked
					// the form receives the replacement draft.
					content.OpenComponent<EmployeeBenefitForm>(64);
					content.AddComponentParameter(65, "Benefit", this.Benefit);
					content.AddComponentParameter(66, "OnSubmitAsync", (Func<Task>)this.Create);
					content.AddComponentParameter(67, "ButtonText", "Add Benefit");
					content.CloseComponent();
				}
			} else {
				content.OpenComponent<LoadingData>(68);
				content.CloseComponent();
			}
			content.CloseElement();
		}));
		builder.CloseComponent();
		// The overlay sits outside the drawer and covers it while Create is running.
		builder.AddMarkupContent(69, "\n\n");
		builder.OpenComponent<LoadingOverlay>(70);
		builder.AddComponentParameter(71, "Loading", this.LoadOverlay);
		builder.CloseComponent();
	}
}
