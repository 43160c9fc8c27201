/*
 * Copies a log search request field by field.
 */
namespace PRIVETEC.Shared.Infrastructure.Logs.HttpRequest;

public static class HttpRequestLogRequestExtensions
{
    public static HttpRequestLogRequest Copy(this HttpRequestLogRequest request)
    {
        // Scalar fields are copied by value, but the four id lists are the same list objects as in
        // the source, so changing a list through the copy also changes the original. The copy gets
        // its own new Validator from its initializer.
        return new HttpRequestLogRequest()
        {
            Source = request.Source,
            IpAddress = request.IpAddress,
            Method = request.Method,
            Route = request.Route,
            Status = request.Status,
            MinElapsedMilliseconds = request.MinElapsedMilliseconds,
            MaxElapsedMilliseconds = request.MaxElapsedMilliseconds,
            RequestedAfter = request.RequestedAfter,
            RequestedBefore = request.RequestedBefore,
            UserIds = request.UserIds,
            BusinessPIds = request.BusinessPIds,
            CorporationPIds = request.CorporationPIds,
            PartnerPIds = request.PartnerPIds
        };
    }
}
