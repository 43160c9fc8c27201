/*
 * Validates a whole application packet by running ModelValidator.Validate on each nested object
 * and on each item of its lists, and reports true only when every check succeeds. The nested calls
 * are needed because Validator.TryValidateObject checks only the attributes on the object's own
 * properties and does not descend into the objects they hold. IsDocumentPacketDataValid checks the
 * vendor and salesperson data, then hands the scarecrow application to
 * IsScareCrowApplicationValid.
 */
using PRIVETEC.Shared.DTOs.PAPI;

namespace PRIVETEC.Shared.Validators.PAPI
{
    public static class ApplicationValidator
    {
        public static bool IsDocumentPacketDataValid(DocumentPacketData documentPacketData)
        {
            // The list is built in full before All runs, so every check here executes even after
            // an early failure; only the application check is skipped when one of these fails.
            var applicationValid = new List<bool>{

                //Validate vendor info
                ModelValidator.Validate(documentPacketData.VendorInfo).Succeeded,
                ModelValidator.Validate(documentPacketData.VendorInfo.RepresentativeContactNumber).Succeeded,

                //Validate Sales Person contact
                ModelValidator.Validate(documentPacketData.SalesPersonContact).Succeeded,
                ModelValidator.Validate(documentPacketData.SalesPersonContact.Name).Succeeded,
                ModelValidator.Validate(documentPacketData.SalesPersonContact.Phone).Succeeded,

            }.All(x => x);

            return applicationValid ? IsScareCrowApplicationValid(documentPacketData.ScarecrowApplication) : false;
        }

        public static bool IsScareCrowApplicationValid(ScarecrowApplication scarecrowApplication)
        {
            var validResults = new List<bool>();
            // Results are collected instead of returned early, so every section is validated
            // whatever the earlier outcome. Parents are navigated here, outside Validate's
            // exception handling, so each nested object read below, such as Contact or
            // BusinessInfo, must be non-null.
            validResults.Add(ModelValidator.Validate(scarecrowApplication).Succeeded);

            //Contact
            validResults.Add(ModelValidator.Validate(scarecrowApplication.Contact).Succeeded);
            validResults.Add(ModelValidator.Validate(scarecrowApplication.Contact.Name).Succeeded);
            validResults.Add(ModelValidator.Validate(scarecrowApplication.Contact.ContactInfo).Succeeded);

            //BusinessInfo
            validResults.Add(ModelValidator.Validate(scarecrowApplication.BusinessInfo).Succeeded);
            validResults.Add(ModelValidator.Validate(scarecrowApplication.BusinessInfo.BusinessAddress).Succeeded);
            validResults.Add(ModelValidator.Validate(scarecrowApplication.BusinessInfo.AdditionalAddresses).Succeeded);
            validResults.Add(ModelValidator.Validate(scarecrowApplication.BusinessInfo.AdditionalAddresses.Legal).Succeeded);
            validResults.Add(ModelValidator.Validate(scarecrowApplication.BusinessInfo.AdditionalAddresses.Shipping).Succeeded);

            //FinancialInfo
            validResults.Add(ModelValidator.Validate(scarecrowApplication.FinancialInfo).Succeeded);
            validResults.Add(ModelValidator.Validate(scarecrowApplication.FinancialInfo.CustomerServicePhone).Succeeded);

            //BankAccounts
            validResults.Add(ModelValidator.Validate(scarecrowApplication.BankAccounts).Succeeded);
            validResults.Add(ModelValidator.Validate(scarecrowApplication.BankAccounts.Billing).Succeeded);
            validResults.Add(ModelValidator.Validate(scarecrowApplication.BankAccounts.Deposit).Succeeded);
            validResults.Add(ModelValidator.Validate(scarecrowApplication.BankAccounts.Chargeback).Succeeded);

            //EquipmentInfo
            validResults.Add(ModelValidator.Validate(scarecrowApplication.EquipmentInfo).Succeeded);
            // Each list item is validated on its own, and an empty list adds no results, so it
            // cannot fail the application.
            scarecrowApplication.EquipmentInfo.TerminalServices.ForEach(x => validResults.Add(ModelValidator.Validate(x).Succeeded));

            // Each equipment item is checked together with its settings and every one of its
            // pricing items.
            scarecrowApplication.EquipmentInfo.EquipmentItems.ForEach(x =>
            {
                validResults.Add(ModelValidator.Validate(x).Succeeded);
                validResults.Add(ModelValidator.Validate(x.ItemSettings).Succeeded);
                x.PricingItems.ForEach(p => validResults.Add(ModelValidator.Validate(p).Succeeded));
            });

            //CardPricing
            validResults.Add(ModelValidator.Validate(scarecrowApplication.CardPricing).Succeeded);

            //SiteSurvey
            validResults.Add(ModelValidator.Validate(scarecrowApplication.SiteSurvey).Succeeded);

            //BillingStatement
            validResults.Add(ModelValidator.Validate(scarecrowApplication.BillingStatement).Succeeded);

            //Principal
            validResults.Add(ModelValidator.Validate(scarecrowApplication.Principal).Succeeded);
            validResults.Add(ModelValidator.Validate(scarecrowApplication.Principal.DOB).Succeeded);

            scarecrowApplication.Principal.Ids.ForEach(x => validResults.Add(ModelValidator.Validate(x).Succeeded));

            // Shareholders get the same checks as the principal: the record itself, its date of
            // birth and each id.
            scarecrowApplication.AdditionalShareholders.ForEach(x =>
            {
                validResults.Add(ModelValidator.Validate(x).Succeeded);
                validResults.Add(ModelValidator.Validate(x.DOB).Succeeded);
                x.Ids.ForEach(i => validResults.Add(ModelValidator.Validate(i).Succeeded));
            });

            scarecrowApplication.Fees.ForEach(x => validResults.Add(ModelValidator.Validate(x).Succeeded));

            // With the fixed checks above, the list is never empty when All runs.
            return validResults.All(x => x);
        }
    }
}
