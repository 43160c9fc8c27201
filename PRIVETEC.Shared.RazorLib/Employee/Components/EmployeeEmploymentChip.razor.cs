/*
 * Renders a small label-style MudBlazor chip that shows "Employed" in green when the employee has
 * no termination date, and "Terminated" in the default colour otherwise.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Validators;
using Fluxor;
using FluentValidation;
using Blazored.LocalStorage;
using Blazored.SessionStorage;

namespace PRIVETEC.Shared.RazorLib.Employee.Components;
public class EmployeeEmploymentChip : ComponentBase
{
	[Parameter, EditorRequired]
	public EmployeeDto Employee { get; set; } = null!;

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<MudChip<string>>(0);
		// A null Employee counts as having no termination date, so it also shows as employed.
		builder.AddComponentParameter(1, "Color", Employee?.TerminationDate is null ? Color.Success : Color.Default);
		builder.AddComponentParameter(2, "Label", true);
		builder.AddComponentParameter(3, "Size", Size.Small);
		// Sequence numbers 0–5 must stay fixed and unique so Blazor's diffing can match frames
		// between renders.
		builder.AddAttribute(4, "ChildContent", (RenderFragment)(content =>
		{
			content.AddContent(5, Employee?.TerminationDate is null ? "Employed" : "Terminated");
		}));
		builder.CloseComponent();
	}
}
