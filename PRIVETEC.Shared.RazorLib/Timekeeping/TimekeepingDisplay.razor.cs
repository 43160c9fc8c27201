using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Timekeeping
{
    public partial class TimekeepingDisplay : ComponentBase
    {
    }
}
