/*
 * Action records for the document feature: a reset plus one action for each document list. Each
 * update action carries a full replacement list for one kind of document.
 */
using System.Collections.Generic;
using PRIVETEC.Shared.DTOs.Check.Document;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.DocumentCase.Actions;

public record ResetDocumentStateAction;

public record UpdateCompanyAuthorizationDocumentsAction(List<CheckCompanyAuthorizationDocument> CompanyAuthorizationDocuments);

public record UpdateCompanyTaxDocumentsAction(List<CheckCompanyTaxDocument> CompanyTaxDocuments);

public record UpdateEmployeeTaxDocumentsAction(List<CheckEmployeeTaxDocument> EmployeeTaxDocuments);

public record UpdateContractorTaxDocumentsAction(List<CheckContractorTaxDocument> ContractorTaxDocuments);
