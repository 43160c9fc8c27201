/*
 * Fluxor feature state holding four separate nullable document lists: company authorization,
 * company tax, employee tax and contractor tax.
 */
using System.Collections.Generic;
using PRIVETEC.Shared.DTOs.Check.Document;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.DocumentCase;

public class DocumentState : Feature<DocumentState>
{
    /// <summary>
    /// Every parameter defaults to null, so new() builds the empty state used at start and on
    /// reset. The reducers pass all four to build each next state.
    /// </summary>
    public DocumentState(List<CheckCompanyAuthorizationDocument>? companyAuthorizationDocuments = null, List<CheckCompanyTaxDocument>? companyTaxDocuments = null, List<CheckEmployeeTaxDocument>? employeeTaxDocuments = null, List<CheckContractorTaxDocument>? contractorTaxDocuments = null)
    {
        CompanyAuthorizationDocuments = companyAuthorizationDocuments;
        CompanyTaxDocuments = companyTaxDocuments;
        EmployeeTaxDocuments = employeeTaxDocuments;
        ContractorTaxDocuments = contractorTaxDocuments;
    }
    public List<CheckCompanyAuthorizationDocument>? CompanyAuthorizationDocuments { get; set; }
    public List<CheckCompanyTaxDocument>? CompanyTaxDocuments { get; set; }
    public List<CheckEmployeeTaxDocument>? EmployeeTaxDocuments { get; set; }
    public List<CheckContractorTaxDocument>? ContractorTaxDocuments { get; set; }

    /// <summary>
    /// Name under which Fluxor registers this feature.
    /// </summary>
    public override string GetName() => "Document State";

    protected override DocumentState GetInitialState() => new();
}
