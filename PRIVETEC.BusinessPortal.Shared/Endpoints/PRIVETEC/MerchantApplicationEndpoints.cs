/*
 * Relative API routes for the merchant application actions: create, get one, get all, update and
 * delete. Each route is the controller name joined to the action by a slash.
 */
namespace PRIVETEC.BusinessPortal.Shared.Endpoints.PRIVETEC;

internal class MerchantApplicationEndpoints
{
    private const string _controller = "MerchantApplication";
    public const string Create = $"{_controller}/Create";
    public const string Get = $"{_controller}/Get";
    public const string GetAll = $"{_controller}/GetAll";
    public const string Update = $"{_controller}/Update";
    public const string Delete = $"{_controller}/Delete";
}
