/*
 * Blazor form component that takes a company record, a submit callback and a button label from its
 * parent, and reports whether submitting is allowed from the record's validity.
 */
using System;
using System.Threading.Tasks;
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Utilities.Search;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Company.Forms;

public partial class CompanyForm : ComponentBase
{
    [Parameter]
    [EditorRequired]
    public CheckCompany Company { get; set; }
    
    [Parameter]
    [EditorRequired]
    public Func<Task> OnSubmitAsync { get; set; }

    [Parameter]
    [EditorRequired]
    public string ButtonText { get; set; }
    
    /// <summary>
    /// This is recomputed on each read from Company, so a null Company throws here.
    /// </summary>
    public bool CanSubmit => Company.IsValid;
}
