/*
 * Empty base class that request types such as GetAllBatchesRequest derive from.
 */
namespace PRIVETEC.Shared.Requests.Base
{
    public class Request
    {
    }
}
