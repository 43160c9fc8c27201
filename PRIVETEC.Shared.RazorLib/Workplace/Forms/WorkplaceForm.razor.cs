/*
 * Blazor form component bound to a caller-supplied workplace DTO, with the submit callback and
 * button text also supplied by the caller; it maps a time zone picker onto the workplace settings
 * and supplies search results for that picker.
 */
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Utilities.Search;
using FluentValidation.Results;
using Microsoft.AspNetCore.Components;
using NodaTime;

namespace PRIVETEC.Shared.RazorLib.Workplace.Forms;

public partial class WorkplaceForm : ComponentBase
{
    [Parameter, EditorRequired] public WorkplaceDto Workplace { get; set; } = default!;
    [Parameter, EditorRequired] public Func<Task> OnSubmitAsync { get; set; } = null!;
    [Parameter, EditorRequired] public string ButtonText { get; set; } = null!;
    
    public DateTimeZone? Timezone
    {
        get => Workplace.Settings.DateTimeZone;
        // Only the zone's Id is stored; assigning null clears the stored default.
        set => Workplace.Settings.DefaultTimeZoneId = value?.Id;
    }
    
    private readonly string _nameHelper = "e.g. \"New York Office\" or \"Main Office\" or \"Testing Site\"";
    
    public async Task<IEnumerable<DateTimeZone>> SearchTimezones(string value)
    {
        // Returns the search result without awaiting, so the task is already complete.
        return TimezoneSearch.SearchTimezone(value, true);
    }
}
