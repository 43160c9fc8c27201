/*
 * Declares regenerating a business's timekeeping code. The path is built per business, so Code(b)
 * yields "b/timekeeping/code".
 */
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Timekeeping;

public interface ITimekeepingService
{
    Task<HttpResult<string>> RegenerateCode(Guid? businessId);

    public static class Endpoints
    {
        static string BasePath(Guid? businessId) => $"{businessId}/timekeeping";

        public static string Code(Guid? businessId) => $"{BasePath(businessId)}/code";
    }

}
