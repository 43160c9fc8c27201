/*
 * Declares an empty component class with no members or rendering logic.
 */
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Merchant.Transactions;

public class _Imports : ComponentBase
{

}
