/*
 * Fluxor feature that holds the workplace list and the chosen workplace. It starts with both
 * unset.
 */
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.WorkplaceCase;

public class WorkplaceState(List<WorkplaceDto>? workplaces = null, WorkplaceDto? selectedWorkplace = null) : Feature<WorkplaceState>
{
    public List<WorkplaceDto>? Workplaces { get; set; } = workplaces;
    public WorkplaceDto? SelectedWorkplace { get; set; } = selectedWorkplace;

    public override string GetName() => "Workplace State";

    /// <summary>
    /// Fluxor uses this as the starting state, and the reset reducer builds the same empty state.
    /// </summary>
    protected override WorkplaceState GetInitialState() => new();
}
