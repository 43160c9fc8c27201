/*
 * One recorded HTTP request: its source, caller IP and user, method, route, status and timing.
 */
namespace PRIVETEC.Shared.Infrastructure.Logs.HttpRequest;

public record HttpRequestLog(
    SourceApplication Source,
    string IpAddress,
    string UserId,
    string Method,
    string Route,
    int Status,
    long ElapsedMilliseconds,
    DateTimeOffset RequestedAt);
