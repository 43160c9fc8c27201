using PRIVETEC.Shared.Client.Navigation;

using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Report.Tables;

public partial class MerchantReportsTable : ComponentBase
{

}
