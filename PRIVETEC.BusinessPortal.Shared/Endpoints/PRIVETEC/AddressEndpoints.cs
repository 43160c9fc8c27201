/*
 * Relative API routes for creating, updating and deleting addresses.
 */
namespace PRIVETEC.BusinessPortal.Shared.Endpoints.PRIVETEC;

public class AddressEndpoints
{
    private const string _controller = "Address";
    public const string Create = $"{_controller}/Create";
    public const string Update = $"{_controller}/Update";
    public const string Delete = $"{_controller}/Delete";
}
