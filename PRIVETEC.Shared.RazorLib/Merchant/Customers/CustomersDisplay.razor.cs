using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Merchant.Customers;

public partial class CustomersDisplay : ComponentBase
{

}
