/*
 * Renders a hand-built MudBlazor form that edits the CheckCompanyBenefit passed in by the parent,
 * with a SubmitFormButton below it. Text, date, select and numeric inputs write straight into
 * Benefit through ValueChanged callbacks, and the form validates each field by calling
 * Benefit.Validator.ValidateValue. Three wrapper properties keep mutually exclusive Benefit fields
 * consistent: picking a contribution period clears the flat contribution fields, clearing the
 * period clears the period amounts, and each percent toggle clears whichever unit it hides. Which
 * inputs appear depends on Benefit.Period and the two percent flags, so each change re-renders
 * into a different branch.
 */
using System.Linq.Expressions;
using PRIVETEC.Shared.DTOs.Check.Benefit;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using FluentValidation.Results;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Benefit.Forms;

public class CompanyBenefitForm : ComponentBase
{
	/// <summary>
	/// The model is edited in place, not copied, so the parent sees every change; the wrapper
	/// setters below dereference it, so it must be set before any of them run.
	/// </summary>
	[Parameter, EditorRequired]
	public CheckCompanyBenefit Benefit { get; set; } = null!;
	[Parameter, EditorRequired]
	public string ButtonText { get; set; } = null!;
	/// <summary>
	/// Forwarded unchanged to SubmitFormButton; this component never invokes it itself.
	/// </summary>
	[Parameter, EditorRequired]
	public Func<Task> OnSubmitAsync { get; set; } = null!;

	/// <summary>
	/// Set by the reference capture on the end-date picker during render and used only by that
	/// picker's Clear action, which exists only once the picker has rendered.
	/// </summary>
	private MudDatePicker _endPicker = null!;
	/// <summary>
	/// Percent-mode flags are UI state held only here, not on Benefit; both start false, so the
	/// dollar-amount inputs show first whatever Benefit already holds.
	/// </summary>
	private bool _companyContributePercent;
	private bool _employeeContributePercent;

	/// <summary>
	/// Switching mode keeps only the unit being switched to, so Benefit never carries both an
	/// amount and a percent for the company side. For example, with Amount 50 and Percent null,
	/// turning this on gives Amount null and Percent null, and the user then enters a fresh
	/// percent.
	/// </summary>
	public bool CompanyContributePercent
	{
		get => _companyContributePercent;
		set
		{
			_companyContributePercent = value;

			// The old value survives only in the unit that stays visible; the other unit is
			// cleared.
			Benefit.CompanyContributionAmount = value ? null : Benefit.CompanyContributionAmount;
			Benefit.CompanyContributionPercent = value ? Benefit.CompanyContributionPercent : null;
		}
	}

	/// <summary>
	/// Mirrors CompanyContributePercent for the employee fields: true clears
	/// EmployeeContributionAmount, false clears EmployeeContributionPercent.
	/// </summary>
	public bool EmployeeContributePercent
	{
		get => _employeeContributePercent;
		set 
		{
			_employeeContributePercent = value;

			Benefit.EmployeeContributionAmount = value ? null : Benefit.EmployeeContributionAmount;
			Benefit.EmployeeContributionPercent = value ? Benefit.EmployeeContributionPercent : null;
		}
	}

	/// <summary>
	/// Chooses between two input modes: a per-period amount pair, or a contribution pair that may
	/// each be dollars or percent. The period select binds here rather than to Benefit.Period so
	/// this clearing runs on every change.
	/// </summary>
	public CheckBenefitPeriod? BenefitPeriod
	{
		get => Benefit.Period;
		set
		{
			Benefit.Period = value;

			// Example: choosing any period wipes all four contribution fields, even when switching
			// from one period to another; clearing the period back to null instead wipes the two
			// period amounts, so only the visible mode's fields keep values.
			if (value != null)
			{
				Benefit.CompanyContributionAmount = null;
				Benefit.CompanyContributionPercent = null;

				Benefit.EmployeeContributionAmount = null;
				Benefit.EmployeeContributionPercent = null;
			}
			else
			{
				Benefit.CompanyPeriodAmount = null;
				Benefit.EmployeePeriodAmount = null;
			}
		}
	}

	/// <summary>
	/// Sequence numbers are fixed literals because the Blazor diff matches frames by them; any
	/// added frame needs a number unused elsewhere in this method, and each of the two mode
	/// branches uses its own numbers so switching replaces the inputs rather than reusing them.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<MudForm>(0);
		builder.AddComponentParameter(1, "Model", Benefit);
		// The explicit delegate cast is needed because the parameter value is untyped and a method
		// group has no delegate type of its own; MudForm then calls it with the model and the
		// property name of each field it validates.
		builder.AddComponentParameter(2, "Validation", (Func<object, string, Task<IEnumerable<string>>>)Benefit.Validator.ValidateValue);
		builder.AddAttribute(3, "ChildContent", (RenderFragment)(form =>
		{
			form.OpenComponent<MudText>(4);
			form.AddComponentParameter(5, "Class", "fw-bold");
			form.AddComponentParameter(6, "Typo", Typo.subtitle1);
			form.AddAttribute(7, "ChildContent", (RenderFragment)(text => text.AddContent(8, "General Information")));
			form.CloseComponent();

			form.OpenComponent<MudDivider>(10);
			form.AddComponentParameter(11, "Class", "mt-1 mb-4");
			form.CloseComponent();

			form.OpenComponent<MudGrid>(13);
			form.AddComponentParameter(14, "Class", "mb-12");
			form.AddAttribute(15, "ChildContent", (RenderFragment)(grid =>
			{
				grid.OpenComponent<MudItem>(16);
				grid.AddComponentParameter(17, "xs", 12);
				grid.AddAttribute(18, "ChildContent", (RenderFragment)(item =>
				{
					item.OpenComponent<MudTextField<string>>(19);
					item.AddComponentParameter(20, "Label", "Description");
					item.AddComponentParameter(21, "Variant", Variant.Outlined);
					item.AddComponentParameter(22, "Margin", Margin.Dense);
					// The For expression names the Benefit property this field edits, which
					// MudBlazor uses to pair the field with its validation messages.
					item.AddComponentParameter(23, "For", (Expression<Func<string>>)(() => Benefit.Description));
					item.AddComponentParameter(24, "Required", true);
					// Immediate pushes each keystroke through ValueChanged instead of waiting for
					// the field to lose focus.
					item.AddComponentParameter(25, "Immediate", true);
					item.AddComponentParameter(26, "Value", Benefit.Description);
					item.AddComponentParameter(27, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Benefit.Description = value));
					item.CloseComponent();
				}));
				grid.CloseComponent();

				grid.OpenComponent<MudItem>(29);
				grid.AddComponentParameter(30, "sm", 6);
				grid.AddComponentParameter(31, "xs", 12);
				grid.AddAttribute(32, "ChildContent", (RenderFragment)(item =>
				{
					item.OpenComponent<MudDatePicker>(33);
					item.AddComponentParameter(34, "Label", "Start Date");
					item.AddComponentParameter(35, "PickerVariant", PickerVariant.Dialog);
					item.AddComponentParameter(36, "Required", true);
					item.AddComponentParameter(37, "For", (Expression<Func<DateTime?>>)(() => Benefit.EffectiveStart));
					item.AddComponentParameter(38, "DateFormat", "MMM dd, yyyy");
					item.AddComponentParameter(39, "Variant", Variant.Outlined);
					item.AddComponentParameter(40, "Margin", Margin.Dense);
					// Start is capped by the current end date and, below, end is floored by the
					// start date; a null on either side leaves the other unbounded. With an end of
					// Mar 10, the start picker rejects Mar 11, and each change re-renders so the
					// other bound updates.
					item.AddComponentParameter(41, "MaxDate", Benefit.EffectiveEnd);
					item.AddComponentParameter(42, "Date", Benefit.EffectiveStart);
					item.AddComponentParameter(43, "DateChanged", EventCallback.Factory.Create<DateTime?>(this, value => Benefit.EffectiveStart = value));
					item.CloseComponent();
				}));
				grid.CloseComponent();

				grid.OpenComponent<MudItem>(45);
				grid.AddComponentParameter(46, "sm", 6);
				grid.AddComponentParameter(47, "xs", 12);
				grid.AddAttribute(48, "ChildContent", (RenderFragment)(item =>
				{
					item.OpenComponent<MudDatePicker>(49);
					item.AddComponentParameter(50, "Label", "End Date (optional)");
					item.AddComponentParameter(51, "PickerVariant", PickerVariant.Dialog);
					item.AddComponentParameter(52, "For", (Expression<Func<DateTime?>>)(() => Benefit.EffectiveEnd));
					item.AddComponentParameter(53, "AutoClose", true);
					item.AddComponentParameter(54, "DateFormat", "MMM dd, yyyy");
					item.AddComponentParameter(55, "Variant", Variant.Outlined);
					item.AddComponentParameter(56, "Margin", Margin.Dense);
					item.AddComponentParameter(57, "MinDate", Benefit.EffectiveStart);
					item.AddComponentParameter(58, "Date", Benefit.EffectiveEnd);
					item.AddComponentParameter(59, "DateChanged", EventCallback.Factory.Create<DateTime?>(this, value => Benefit.EffectiveEnd = value));
					// Custom picker actions replace the default buttons; the fragment ignores its
					// picker context and reaches the picker through _endPicker instead.
					item.AddAttribute(60, "PickerActions", (RenderFragment<MudPicker<DateTime?>>)(context => actions =>
					{
						actions.OpenComponent<MudButton>(61);
						// Clearing goes through the picker itself so its displayed value resets
						// along with Benefit.EffectiveEnd, letting the user drop the optional end
						// date.
						actions.AddComponentParameter(62, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { _endPicker.ClearAsync(true); }));
						actions.AddAttribute(63, "ChildContent", (RenderFragment)(button => button.AddContent(64, "Clear")));
						actions.CloseComponent();
					}));
					// Runs on every render, reassigning the field to the current picker instance.
					item.AddComponentReferenceCapture(65, value => _endPicker = (MudDatePicker)value);
					item.CloseComponent();
				}));
				grid.CloseComponent();

				grid.OpenComponent<MudItem>(67);
				grid.AddComponentParameter(68, "sm", 6);
				grid.AddComponentParameter(69, "xs", 12);
				grid.AddAttribute(70, "ChildContent", (RenderFragment)(item =>
				{
					item.OpenComponent<MudSelect<CheckBenefitType?>>(71);
					item.AddComponentParameter(72, "Label", "Type");
					item.AddComponentParameter(73, "Required", true);
					item.AddComponentParameter(74, "Immediate", true);
					item.AddComponentParameter(75, "For", (Expression<Func<CheckBenefitType?>>)(() => Benefit.BenefitType));
					item.AddComponentParameter(76, "Variant", Variant.Outlined);
					item.AddComponentParameter(77, "Margin", Margin.Dense);
					item.AddComponentParameter(78, "Value", Benefit.BenefitType);
					item.AddComponentParameter(79, "ValueChanged", EventCallback.Factory.Create<CheckBenefitType?>(this, value => Benefit.BenefitType = value));
					item.AddAttribute(80, "ChildContent", (RenderFragment)(select =>
					{
						// Options are sorted by their Description text, so the dropdown reads
						// alphabetically by label rather than in enum declaration order.
						foreach (var type in Enum.GetValues<CheckBenefitType>().OrderBy(x => x.Description()))
						{
							select.OpenComponent<MudSelectItem<CheckBenefitType?>>(81);
							// Each value is typed as the nullable item type the select is declared
							// with, so it compares equal to Benefit.BenefitType.
							select.AddComponentParameter(82, "Value", (CheckBenefitType?)type);
							select.AddAttribute(83, "ChildContent", (RenderFragment)(option => option.AddContent(84, type.Description())));
							select.CloseComponent();
						}
					}));
					item.CloseComponent();
				}));
				grid.CloseComponent();
			}));
			form.CloseComponent();

			form.OpenComponent<MudText>(86);
			form.AddComponentParameter(87, "Class", "fw-bold");
			form.AddComponentParameter(88, "Typo", Typo.subtitle1);
			form.AddAttribute(89, "ChildContent", (RenderFragment)(text => text.AddContent(90, "Contribution Information")));
			form.CloseComponent();

			form.OpenComponent<MudDivider>(92);
			form.AddComponentParameter(93, "Class", "mt-1 mb-4");
			form.CloseComponent();

			form.OpenComponent<MudGrid>(95);
			form.AddComponentParameter(96, "Class", "mb-12");
			form.AddAttribute(97, "ChildContent", (RenderFragment)(grid =>
			{
				grid.OpenComponent<MudItem>(98);
				grid.AddComponentParameter(99, "xs", 12);
				grid.AddAttribute(100, "ChildContent", (RenderFragment)(item =>
				{
					// Clearable lets the user set the period back to null, which switches the
					// section back to contribution inputs through the BenefitPeriod setter.
					item.OpenComponent<MudSelect<CheckBenefitPeriod?>>(101);
					item.AddComponentParameter(102, "Label", "Contribution Period (Optional)");
					item.AddComponentParameter(103, "Immediate", true);
					item.AddComponentParameter(104, "For", (Expression<Func<CheckBenefitPeriod?>>)(() => Benefit.Period));
					item.AddComponentParameter(105, "Variant", Variant.Outlined);
					item.AddComponentParameter(106, "Margin", Margin.Dense);
					item.AddComponentParameter(107, "Clearable", true);
					item.AddComponentParameter(108, "Value", BenefitPeriod);
					item.AddComponentParameter(109, "ValueChanged", EventCallback.Factory.Create<CheckBenefitPeriod?>(this, value => BenefitPeriod = value));
					item.AddAttribute(110, "ChildContent", (RenderFragment)(select =>
					{
						// Unlike the type list, periods appear in enum declaration order.
						foreach (var period in Enum.GetValues<CheckBenefitPeriod>())
						{
							select.OpenComponent<MudSelectItem<CheckBenefitPeriod?>>(111);
							select.AddComponentParameter(112, "Value", (CheckBenefitPeriod?)period);
							select.AddAttribute(113, "ChildContent", (RenderFragment)(option => option.AddContent(114, period.Description())));
							select.CloseComponent();
						}
					}));
					item.CloseComponent();
				}));
				grid.CloseComponent();

				// With a period chosen, the section shows company and employee amounts per period;
				// without one, it shows the contribution inputs, each with its percent toggle.
				if (Benefit.Period.HasValue)
				{
					grid.OpenComponent<MudItem>(115);
					grid.AddComponentParameter(116, "sm", 6);
					grid.AddComponentParameter(117, "xs", 12);
					grid.AddAttribute(118, "ChildContent", (RenderFragment)(item =>
					{
						item.OpenElement(119, "div");
						item.AddAttribute(120, "class", "d-flex align-center w-100");
						item.OpenComponent<MudNumericField<decimal?>>(121);
						item.AddComponentParameter(122, "Label", "Company Period Amount");
						item.AddComponentParameter(123, "Required", true);
						item.AddComponentParameter(124, "Immediate", true);
						// Amounts cannot go below zero; no upper bound is set for dollar values.
						item.AddComponentParameter(125, "Min", (decimal?)0m);
						item.AddComponentParameter(126, "For", (Expression<Func<decimal?>>)(() => Benefit.CompanyPeriodAmount));
						item.AddComponentParameter(127, "Variant", Variant.Outlined);
						item.AddComponentParameter(128, "Margin", Margin.Dense);
						item.AddComponentParameter(129, "HideSpinButtons", true);
						item.AddComponentParameter(130, "AdornmentText", "$");
						item.AddComponentParameter(131, "AdornmentColor", Color.Primary);
						item.AddComponentParameter(132, "Adornment", Adornment.Start);
						item.AddComponentParameter(133, "Value", Benefit.CompanyPeriodAmount);
						item.AddComponentParameter(134, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => Benefit.CompanyPeriodAmount = value));
						item.CloseComponent();
						item.CloseElement();
					}));
					grid.CloseComponent();

					grid.OpenComponent<MudItem>(136);
					grid.AddComponentParameter(137, "sm", 6);
					grid.AddComponentParameter(138, "xs", 12);
					grid.AddAttribute(139, "ChildContent", (RenderFragment)(item =>
					{
						item.OpenElement(140, "div");
						item.AddAttribute(141, "class", "d-flex align-center w-100");
						item.OpenComponent<MudNumericField<decimal?>>(142);
						item.AddComponentParameter(143, "Label", "Employee Period Amount");
						item.AddComponentParameter(144, "Required", true);
						item.AddComponentParameter(145, "Immediate", true);
						item.AddComponentParameter(146, "Min", (decimal?)0m);
						item.AddComponentParameter(147, "For", (Expression<Func<decimal?>>)(() => Benefit.EmployeePeriodAmount));
						item.AddComponentParameter(148, "Variant", Variant.Outlined);
						item.AddComponentParameter(149, "Margin", Margin.Dense);
						item.AddComponentParameter(150, "HideSpinButtons", true);
						item.AddComponentParameter(151, "AdornmentText", "$");
						item.AddComponentParameter(152, "AdornmentColor", Color.Primary);
						item.AddComponentParameter(153, "Adornment", Adornment.Start);
						item.AddComponentParameter(154, "Value", Benefit.EmployeePeriodAmount);
						item.AddComponentParameter(155, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => Benefit.EmployeePeriodAmount = value));
						item.CloseComponent();
						item.CloseElement();
					}));
					grid.CloseComponent();
				}
				else
				{
					grid.OpenComponent<MudItem>(156);
					grid.AddComponentParameter(157, "sm", 6);
					grid.AddComponentParameter(158, "xs", 12);
					grid.AddAttribute(159, "ChildContent", (RenderFragment)(item =>
					{
						item.OpenElement(160, "div");
						item.AddAttribute(161, "class", "d-flex align-center w-100");
						// Percent mode uses a double field limited to 0 through 100 with a
						// trailing % sign; amount mode uses a decimal field floored at 0 with a
						// leading $. The two have different generic types and sequence numbers, so
						// toggling swaps one component for the other instead of converting the
						// value.
						if (CompanyContributePercent)
						{
							item.OpenComponent<MudNumericField<double?>>(162);
							item.AddComponentParameter(163, "Label", "Company Contribution");
							item.AddComponentParameter(164, "Required", true);
							item.AddComponentParameter(165, "Immediate", true);
							item.AddComponentParameter(166, "Min", (double?)0d);
							item.AddComponentParameter(167, "Max", (double?)100d);
							item.AddComponentParameter(168, "For", (Expression<Func<double?>>)(() => Benefit.CompanyContributionPercent));
							item.AddComponentParameter(169, "Variant", Variant.Outlined);
							item.AddComponentParameter(170, "Margin", Margin.Dense);
							item.AddComponentParameter(171, "HideSpinButtons", true);
							item.AddComponentParameter(172, "AdornmentText", "%");
							item.AddComponentParameter(173, "AdornmentColor", Color.Primary);
							item.AddComponentParameter(174, "Adornment", Adornment.End);
							item.AddComponentParameter(175, "Value", Benefit.CompanyContributionPercent);
							item.AddComponentParameter(176, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => Benefit.CompanyContributionPercent = value));
							item.CloseComponent();
						}
						else
						{
							item.OpenComponent<MudNumericField<decimal?>>(177);
							item.AddComponentParameter(178, "Label", "Company Contribution");
							item.AddComponentParameter(179, "Required", true);
							item.AddComponentParameter(180, "Immediate", true);
							item.AddComponentParameter(181, "Min", (decimal?)0m);
							item.AddComponentParameter(182, "For", (Expression<Func<decimal?>>)(() => Benefit.CompanyContributionAmount));
							item.AddComponentParameter(183, "Variant", Variant.Outlined);
							item.AddComponentParameter(184, "Margin", Margin.Dense);
							item.AddComponentParameter(185, "HideSpinButtons", true);
							item.AddComponentParameter(186, "AdornmentText", "$");
							item.AddComponentParameter(187, "AdornmentColor", Color.Primary);
							item.AddComponentParameter(188, "Adornment", Adornment.Start);
							item.AddComponentParameter(189, "Value", Benefit.CompanyContributionAmount);
							item.AddComponentParameter(190, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => Benefit.CompanyContributionAmount = value));
							item.CloseComponent();
						}
						// The checkbox writes through CompanyContributePercent, so the hidden unit
						// is cleared before the re-render shows the other field.
						item.OpenComponent<MudTooltip>(191);
						item.AddComponentParameter(192, "Text", "Contribute a percent");
						item.AddAttribute(193, "ChildContent", (RenderFragment)(tooltip =>
						{
							tooltip.OpenComponent<MudCheckBox<bool>>(194);
							tooltip.AddComponentParameter(195, "Class", "ml-4");
							tooltip.AddComponentParameter(196, "Color", Color.Primary);
							tooltip.AddComponentParameter(197, "Value", CompanyContributePercent);
							tooltip.AddComponentParameter(198, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => CompanyContributePercent = value));
							tooltip.CloseComponent();
						}));
						item.CloseComponent();
						item.CloseElement();
					}));
					grid.CloseComponent();

					grid.OpenComponent<MudItem>(200);
					grid.AddComponentParameter(201, "sm", 6);
					grid.AddComponentParameter(202, "xs", 12);
					grid.AddAttribute(203, "ChildContent", (RenderFragment)(item =>
					{
						item.OpenElement(204, "div");
						item.AddAttribute(205, "class", "d-flex align-center w-100");
						// Same switch as the company field, driven by EmployeeContributePercent
						// and writing the employee properties.
						if (EmployeeContributePercent)
						{
							item.OpenComponent<MudNumericField<double?>>(206);
							item.AddComponentParameter(207, "Label", "Employee Contribution");
							item.AddComponentParameter(208, "Required", true);
							item.AddComponentParameter(209, "Immediate", true);
							item.AddComponentParameter(210, "Min", (double?)0d);
							item.AddComponentParameter(211, "Max", (double?)100d);
							item.AddComponentParameter(212, "For", (Expression<Func<double?>>)(() => Benefit.EmployeeContributionPercent));
							item.AddComponentParameter(213, "Variant", Variant.Outlined);
							item.AddComponentParameter(214, "Margin", Margin.Dense);
							item.AddComponentParameter(215, "HideSpinButtons", true);
							item.AddComponentParameter(216, "AdornmentText", "%");
							item.AddComponentParameter(217, "AdornmentColor", Color.Primary);
							item.AddComponentParameter(218, "Adornment", Adornment.End);
							item.AddComponentParameter(219, "Value", Benefit.EmployeeContributionPercent);
							item.AddComponentParameter(220, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => Benefit.EmployeeContributionPercent = value));
							item.CloseComponent();
						}
						else
						{
							item.OpenComponent<MudNumericField<decimal?>>(221);
							item.AddComponentParameter(222, "Label", "Employee Contribution");
							item.AddComponentParameter(223, "Required", true);
							item.AddComponentParameter(224, "Immediate", true);
							item.AddComponentParameter(225, "Min", (decimal?)0m);
							item.AddComponentParameter(226, "For", (Expression<Func<decimal?>>)(() => Benefit.EmployeeContributionAmount));
							item.AddComponentParameter(227, "Variant", Variant.Outlined);
							item.AddComponentParameter(228, "Margin", Margin.Dense);
							item.AddComponentParameter(229, "HideSpinButtons", true);
							item.AddComponentParameter(230, "AdornmentText", "$");
							item.AddComponentParameter(231, "AdornmentColor", Color.Primary);
							item.AddComponentParameter(232, "Adornment", Adornment.Start);
							item.AddComponentParameter(233, "Value", Benefit.EmployeeContributionAmount);
							item.AddComponentParameter(234, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => Benefit.EmployeeContributionAmount = value));
							item.CloseComponent();
						}
						// Toggles EmployeeContributePercent, whose setter clears the unused
						// employee unit before the field swaps.
						item.OpenComponent<MudTooltip>(235);
						item.AddComponentParameter(236, "Text", "Contribute a percent");
						item.AddAttribute(237, "ChildContent", (RenderFragment)(tooltip =>
						{
							tooltip.OpenComponent<MudCheckBox<bool>>(238);
							tooltip.AddComponentParameter(239, "Class", "ml-4");
							tooltip.AddComponentParameter(240, "Color", Color.Primary);
							tooltip.AddComponentParameter(241, "Value", EmployeeContributePercent);
							tooltip.AddComponentParameter(242, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => EmployeeContributePercent = value));
							tooltip.CloseComponent();
						}));
						item.CloseComponent();
						item.CloseElement();
					}));
					grid.CloseComponent();
				}
			}));
			form.CloseComponent();
		}));
		builder.CloseComponent();

		// The submit button sits outside the MudForm; the mt-auto margin pushes it to the bottom
		// when the parent lays out its children as a flex column.
		builder.OpenElement(244, "div");
		builder.AddAttribute(245, "class", "mt-auto");
		builder.OpenComponent<SubmitFormButton>(246);
		// Read at render time, so the button sees a fresh validation result only when this
		// component re-renders, which each input change above triggers.
		builder.AddComponentParameter(247, "ValidationResult", (ValidationResult)Benefit.ValidationResult);
		builder.AddComponentParameter(248, "OnSubmitAsync", OnSubmitAsync);
		builder.AddComponentParameter(249, "ButtonText", ButtonText);
		builder.CloseComponent();
		builder.CloseElement();
	}
}
