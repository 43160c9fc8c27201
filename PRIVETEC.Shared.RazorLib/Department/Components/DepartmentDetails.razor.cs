/*
 * Builds a read-only department detail view directly with RenderTreeBuilder calls instead of
 * markup. BuildRenderTree emits a heading, a divider, a grid of general information and a tab set.
 * The grid and tab contents are passed as RenderFragment delegates, so the MudBlazor components
 * call back into RenderGeneralInformation and RenderTabs with their own builders. Both tabs feed
 * one generic table helper, giving it the list plus accessors for name, email and active flag, so
 * employees and contractors share a single layout.
 */
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Department;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Department.Components;

public class DepartmentDetails : ComponentBase
{
	/// <summary>
	/// Rendering is skipped entirely while this is null.
	/// </summary>
	[Parameter, EditorRequired]
	public DepartmentDto Department { get; set; }
	/// <summary>
	/// These are re-read from Department on every access, so they track whatever lists the current
	/// parameter holds.
	/// </summary>
	private List<EmployeeDto>? Employees => Department?.Employees;
	private List<ContractorDto>? Contractors => Department?.Contractors;

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		if (Department == null)
			return;

		builder.OpenElement(0, "div");
		// RenderText reserves sequences 1 through 4 (sequence to sequence+3), which is why the
		// divider starts at 5.
		RenderText(builder, 1, "General Information", Typo.subtitle1, "fw-bold");

		builder.OpenComponent<MudDivider>(5);
		builder.AddComponentParameter(6, "Class", "mt-1 mb-2");
		builder.CloseComponent();

		builder.OpenComponent<MudGrid>(7);
		builder.AddComponentParameter(8, "Class", "mb-12");
		// Inside the delegate the builder is MudGrid's own child content, so sequence numbers
		// restart at 0 there.
		builder.AddComponentParameter(9, "ChildContent", (RenderFragment)RenderGeneralInformation);
		builder.CloseComponent();

		builder.OpenComponent<MudTabs>(10);
		builder.AddComponentParameter(11, "Elevation", 0);
		builder.AddComponentParameter(12, "ChildContent", (RenderFragment)RenderTabs);
		builder.CloseComponent();
		builder.CloseElement();
	}

	private void RenderGeneralInformation(RenderTreeBuilder builder)
	{
		builder.OpenComponent<MudItem>(0);
		// The item takes half the row from the small breakpoint up and the full row on extra-small
		// screens.
		builder.AddComponentParameter(1, "sm", 6);
		builder.AddComponentParameter(2, "xs", 12);
		builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(item =>
		{
			RenderText(item, 0, "Name", Typo.body1, "fw-bold");
			// Sequence 4 starts after the label's block of 0 to 3.
			RenderText(item, 4, Department.Name, Typo.body1);
		}));
		builder.CloseComponent();

		builder.OpenComponent<MudItem>(4);
		builder.AddComponentParameter(5, "sm", 6);
		builder.AddComponentParameter(6, "xs", 12);
		builder.AddComponentParameter(7, "ChildContent", (RenderFragment)(item =>
		{
			RenderText(item, 0, "Active Status", Typo.subtitle1, "fw-bold");
			item.OpenComponent<DepartmentActiveChip>(4);
			item.AddComponentParameter(5, "Department", Department);
			item.CloseComponent();
		}));
		builder.CloseComponent();

		builder.OpenComponent<MudItem>(8);
		builder.AddComponentParameter(9, "xs", 12);
		builder.AddComponentParameter(10, "ChildContent", (RenderFragment)(item =>
		{
			RenderText(item, 0, "Address", Typo.body1, "fw-bold");
			if (Department.Workplace != null)
			{
				// The null-conditional chain yields null when Address is missing, and that null is
				// passed on as the text.
				RenderText(item, 4, Department.Workplace?.Address?.AddressLine1, Typo.body1);
				RenderText(item, 8, Department.Workplace?.Address?.AddressLine2, Typo.body1);
			}
			else
			{
				RenderText(item, 12, "No Workplace Assigned", Typo.body1);
			}
		}));
		builder.CloseComponent();
	}

	private void RenderTabs(RenderTreeBuilder builder)
	{
		builder.OpenComponent<MudTabPanel>(0);
		// The tab title carries the list size; three employees gives "Employees (3)".
		builder.AddComponentParameter(1, "Text", $"Employees ({Employees.Count})");
		builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(panel =>
			RenderPeopleTable(panel, Employees, () => Department.Employees.Count,
				employee => employee.FullName, employee => employee.Email, employee => employee?.Active ?? false)));
		builder.CloseComponent();

		builder.OpenComponent<MudTabPanel>(3);
		builder.AddComponentParameter(4, "Text", $"Contractors ({Contractors.Count})");
		builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(panel =>
			RenderPeopleTable(panel, Contractors, () => Department.Contractors.Count,
				contractor => contractor.FullName, contractor => contractor.Email, contractor => contractor?.Active ?? false)));
		builder.CloseComponent();
	}

	/// <summary>
	/// Generic over the row type; the caller supplies accessors so the table needs no knowledge of
	/// employee or contractor fields.
	/// </summary>
	private static void RenderPeopleTable<TItem>(RenderTreeBuilder builder, IEnumerable<TItem>? items, Func<int> count,
		Func<TItem, object?> name, Func<TItem, object?> email, Func<TItem, bool> active)
	{
		builder.OpenComponent<MudTable<TItem>>(0);
		builder.AddComponentParameter(1, "Items", items);
		builder.AddComponentParameter(2, "Breakpoint", Breakpoint.None);
		builder.AddComponentParameter(3, "Hover", true);
		builder.AddComponentParameter(4, "Striped", false);
		builder.AddComponentParameter(5, "Elevation", 0);
		builder.AddComponentParameter(6, "Dense", true);
		builder.AddComponentParameter(7, "HeaderContent", (RenderFragment)(header =>
		{
			RenderCell<MudTh>(header, 0, cell => cell.AddContent(0, "Name"));
			RenderCell<MudTh>(header, 2, cell => cell.AddContent(0, "Email"));
			RenderCell<MudTh>(header, 4, cell => cell.AddContent(0, "Active"));
		}));
		// MudTable calls this once per item, passing that item as context to build the row's three
		// cells.
		builder.AddComponentParameter(8, "RowTemplate", (RenderFragment<TItem>)(context => row =>
		{
			RenderCell<MudTd>(row, 0, cell => cell.AddContent(0, name(context)));
			RenderCell<MudTd>(row, 2, cell => cell.AddContent(0, email(context)));
			RenderCell<MudTd>(row, 4, cell =>
			{
				cell.OpenComponent<MudChip<string>>(0);
				// active is evaluated separately for the colour and for the label text.
				cell.AddComponentParameter(1, "Color", active(context) ? Color.Success : Color.Default);
				cell.AddComponentParameter(2, "Label", true);
				cell.AddComponentParameter(3, "Size", Size.Small);
				cell.AddComponentParameter(4, "ChildContent", (RenderFragment)(chip => chip.AddContent(0, active(context) ? "Active" : "Inactive")));
				cell.CloseComponent();
			});
		}));
		builder.AddComponentParameter(9, "PagerContent", (RenderFragment)(pager =>
		{
			// The pager appears only above ten rows: 11 people show it, 10 do not.
			if (count() > 10)
			{
				pager.OpenComponent<MudTablePager>(0);
				pager.CloseComponent();
			}
		}));
		builder.CloseComponent();
	}

	/// <summary>
	/// Uses sequence and sequence+1, so callers space their cells by two (0, 2, 4).
	/// </summary>
	private static void RenderCell<TCell>(RenderTreeBuilder builder, int sequence, RenderFragment content) where TCell : IComponent
	{
		builder.OpenComponent<TCell>(sequence);
		builder.AddComponentParameter(sequence + 1, "ChildContent", content);
		builder.CloseComponent();
	}

	/// <summary>
	/// Always claims four sequence slots. When cssClass is null, the Class slot is skipped rather
	/// than reused, keeping the Typo and content numbers fixed.
	/// </summary>
	private static void RenderText(RenderTreeBuilder builder, int sequence, object? text, Typo typo, string? cssClass = null)
	{
		builder.OpenComponent<MudText>(sequence);
		if (cssClass != null)
			builder.AddComponentParameter(sequence + 1, "Class", cssClass);
		builder.AddComponentParameter(sequence + 2, "Typo", typo);
		builder.AddComponentParameter(sequence + 3, "ChildContent", (RenderFragment)(content => content.AddContent(0, text)));
		builder.CloseComponent();
	}
}
