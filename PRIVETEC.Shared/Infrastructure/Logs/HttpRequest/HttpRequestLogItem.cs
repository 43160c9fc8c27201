/*
 * A listed request log entry with its id, leaving out the IP address and user id.
 */
namespace PRIVETEC.Shared.Infrastructure.Logs.HttpRequest;

public record HttpRequestLogItem(
    long Id,
    SourceApplication Source,
    string Method,
    string Route,
    int Status,
    long ElapsedMilliseconds,
    DateTimeOffset RequestedAt);
