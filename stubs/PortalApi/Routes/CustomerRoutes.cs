// Part of the stand-in for the portal's API (see Program.cs), not the real API.
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Customers.Address;
using PRIVETEC.Shared.Merchant.Customers.Email;
using PRIVETEC.Shared.Merchant.Customers.Phone;

namespace PortalApi.Routes;

/// <summary>
/// Merchant customers as 006's CustomerService, CustomerEmailService, CustomerPhoneService and
/// CustomerAddressService call them (every call a POST): a customer of the signed-in user's business
/// with its e-mails, phones and addresses, one of each primary.
/// </summary>
public static class CustomerRoutes
{
    public static void Map(RouteGroupBuilder api)
    {
        api.MapPost("Customer/Add", (CreateCustomerRequest request, HttpContext context, PortalStore store) =>
            WithCustomers(context, store, (business, customers) =>
            {
                var errors = Checks.Fluent(request.ValidationResult);
                if (errors.Count > 0) return Answers.BadRequest("The customer has errors", errors);
                var customer = new Customer { PublicId = Guid.NewGuid(), BusinessPId = business, Name = request.Name, IsBusiness = request.IsBusiness, Status = CustomerStatus.Active };
                if (!string.IsNullOrWhiteSpace(request.PrimaryEmail?.Email))
                    customer.Emails.Add(new CustomerEmail { PublicId = Guid.NewGuid(), CustomerPId = customer.PublicId, IsPrimary = true, Email = request.PrimaryEmail.Email });
                if (!string.IsNullOrWhiteSpace(request.PrimaryPhone?.Phone))
                    customer.Phones.Add(new CustomerPhone { PublicId = Guid.NewGuid(), CustomerPId = customer.PublicId, IsPrimary = true, Phone = request.PrimaryPhone.Phone });
                if (!string.IsNullOrWhiteSpace(request.PrimaryAddress?.Street1))
                {
                    request.PrimaryAddress.PublicId = Guid.NewGuid();
                    request.PrimaryAddress.CustomerPId = customer.PublicId;
                    request.PrimaryAddress.IsPrimary = true;
                    customer.Addresses.Add(request.PrimaryAddress);
                }
                customers[customer.PublicId.Value] = customer;
                return Answers.Ok(customer);
            }));

        api.MapPost("Customer/Get", (QueryCustomerRequest request, HttpContext context, PortalStore store) =>
            WithCustomer(context, store, request?.CustomerPId, customer => Answers.Ok(customer)));

        api.MapPost("Customer/Query", (QueryCustomersRequest? request, HttpContext context, PortalStore store) =>
            WithCustomers(context, store, (business, customers) => Answers.Ok(customers.Values
                .Where(c => request?.IsBusiness is null || c.IsBusiness == request.IsBusiness)
                .Where(c => request?.Status is null || c.Status == request.Status)
                .OrderBy(c => c.Name)
                .ToList())));

        api.MapPost("Customer/Update", (UpdateCustomerRequest request, HttpContext context, PortalStore store) =>
            WithCustomer(context, store, request?.CustomerPId, customer =>
            {
                var errors = Checks.Fluent(new UpdateCustomerRequestValidator().Validate(request));
                if (errors.Count > 0) return Answers.BadRequest("The customer has errors", errors);
                customer.Name = request.Name;
                customer.IsBusiness = request.IsBusiness;
                customer.Status = request.Status;
                customer.Emails = request.Emails ?? customer.Emails;
                customer.Phones = request.Phones ?? customer.Phones;
                customer.Addresses = request.Addresses ?? customer.Addresses;
                return Answers.Ok(customer);
            }));

        MapChildren<CustomerEmail, CreateCustomerEmailRequest, UpdateCustomerEmailRequest, SetPrimaryCustomerEmailRequest, DeleteCustomerEmailRequest>(api, "CustomerEmail",
            c => c.Emails, e => e.PublicId, (e, primary) => e.IsPrimary = primary, e => e.IsPrimary,
            create => (create.CustomerPId, new CustomerEmail { Email = create.Email }),
            update => (update.CustomerPId, update.CustomerEmailPId), (e, update) => e.Email = update.Email,
            set => (set.CustomerPId, set.CustomerEmailPId), delete => (delete.CustomerPId, delete.CustomerEmailPId),
            (e, itemId, customer) => { e.PublicId = itemId; e.CustomerPId = customer; });

        MapChildren<CustomerPhone, CreateCustomerPhoneRequest, UpdateCustomerPhoneRequest, SetPrimaryCustomerPhoneRequest, DeleteCustomerPhoneRequest>(api, "CustomerPhone",
            c => c.Phones, p => p.PublicId, (p, primary) => p.IsPrimary = primary, p => p.IsPrimary,
            create => (create.CustomerPId, new CustomerPhone { Phone = create.Phone }),
            update => (update.CustomerPId, update.CustomerPhonePId), (p, update) => p.Phone = update.Phone,
            set => (set.CustomerPId, set.CustomerPhonePId), delete => (delete.CustomerPId, delete.CustomerPhonePId),
            (p, itemId, customer) => { p.PublicId = itemId; p.CustomerPId = customer; });

        MapChildren<CustomerAddress, CreateCustomerAddressRequest, UpdateCustomerAddressRequest, SetPrimaryCustomerAddressRequest, DeleteCustomerAddressRequest>(api, "CustomerAddress",
            c => c.Addresses, a => a.PublicId, (a, primary) => a.IsPrimary = primary, a => a.IsPrimary,
            create => (create.CustomerPId, new CustomerAddress { Street1 = create.Street1, Street2 = create.Street2, City = create.City, Zipcode = create.Zipcode, State = create.State, Country = create.Country }),
            update => (update.CustomerPId, update.CustomerAddressPId),
            (a, update) => { a.Street1 = update.Street1; a.Street2 = update.Street2; a.City = update.City; a.Zipcode = update.Zipcode; a.State = update.State; a.Country = update.Country; },
            set => (set.CustomerPId, set.CustomerAddressPId), delete => (delete.CustomerPId, delete.CustomerAddressPId),
            (a, itemId, customer) => { a.PublicId = itemId; a.CustomerPId = customer; });
    }

    /// <summary>
    /// Add, Update, SetPrimary and Delete of one kind of a customer's details. The first one added is
    /// the primary one; the primary one cannot be deleted while others remain.
    /// </summary>
    private static void MapChildren<TItem, TCreate, TUpdate, TSetPrimary, TDelete>(RouteGroupBuilder api, string controller,
        Func<Customer, List<TItem>> list, Func<TItem, Guid?> id, Action<TItem, bool> setPrimary, Func<TItem, bool> isPrimary,
        Func<TCreate, (Guid? Customer, TItem Item)> create,
        Func<TUpdate, (Guid? Customer, Guid? Item)> updateTarget, Action<TItem, TUpdate> update,
        Func<TSetPrimary, (Guid? Customer, Guid? Item)> primaryTarget, Func<TDelete, (Guid? Customer, Guid? Item)> deleteTarget,
        Action<TItem, Guid?, Guid?> setIds)
        where TItem : class
    {
        var what = $"The {controller["Customer".Length..].ToLowerInvariant()}";

        api.MapPost($"{controller}/Add", (TCreate request, HttpContext context, PortalStore store) =>
        {
            var (customerId, item) = create(request);
            return WithCustomer(context, store, customerId, customer =>
            {
                var items = list(customer);
                setIds(item, Guid.NewGuid(), customer.PublicId);
                setPrimary(item, items.Count == 0);
                items.Add(item);
                return Answers.Ok(item);
            });
        });

        api.MapPost($"{controller}/Update", (TUpdate request, HttpContext context, PortalStore store) =>
        {
            var (customerId, itemId) = updateTarget(request);
            return WithCustomer(context, store, customerId, customer =>
            {
                var item = list(customer).FirstOrDefault(x => id(x) == itemId);
                if (item is null) return Answers.NotFound(what);
                update(item, request);
                return Answers.Ok(item);
            });
        });

        api.MapPost($"{controller}/SetPrimary", (TSetPrimary request, HttpContext context, PortalStore store) =>
        {
            var (customerId, itemId) = primaryTarget(request);
            return WithCustomer(context, store, customerId, customer =>
            {
                var items = list(customer);
                if (!items.Any(x => id(x) == itemId)) return Answers.NotFound(what);
                foreach (var item in items) setPrimary(item, id(item) == itemId);
                return Answers.Ok(items);
            });
        });

        api.MapPost($"{controller}/Delete", (TDelete request, HttpContext context, PortalStore store) =>
        {
            var (customerId, itemId) = deleteTarget(request);
            return WithCustomer(context, store, customerId, customer =>
            {
                var items = list(customer);
                var item = items.FirstOrDefault(x => id(x) == itemId);
                if (item is null) return Answers.NotFound(what);
                if (isPrimary(item) && items.Count > 1) return Answers.BadRequest("Make another one primary before deleting this one");
                items.Remove(item);
                return Answers.Ok();
            });
        });
    }

    private static IResult WithCustomers(HttpContext context, PortalStore store, Func<Guid, Dictionary<Guid, Customer>, IResult> answer)
    {
        var me = SignedInUser.Of(context);
        if (me is null) return Answers.Unauthorized();
        lock (store.Gate)
        {
            var business = me.Profile.BusinessPId ?? Guid.Empty;
            if (!store.Customers.TryGetValue(business, out var customers))
                store.Customers[business] = customers = new Dictionary<Guid, Customer>();
            return answer(business, customers);
        }
    }

    private static IResult WithCustomer(HttpContext context, PortalStore store, Guid? customerPId, Func<Customer, IResult> answer) =>
        WithCustomers(context, store, (business, customers) =>
            customerPId is not null && customers.TryGetValue(customerPId.Value, out var customer) ? answer(customer) : Answers.NotFound("The customer"));
}
