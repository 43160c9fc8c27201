// Part of the stand-in for the portal's API (see Program.cs), not the real API.
namespace PortalApi;

/// <summary>
/// Stands in for the mail server: each message the API would e-mail (confirmation, password reset,
/// e-mail change links) is written to the log and kept here, listed by GET /stand-in/outbox?to=ADDRESS.
/// </summary>
public class Outbox
{
    private readonly List<SentMessage> _messages = [];
    private readonly ILogger<Outbox> _logger;

    public Outbox(ILogger<Outbox> logger) => _logger = logger;

    public void Send(string to, string subject, string link)
    {
        var message = new SentMessage(to, subject, link, DateTime.UtcNow);
        lock (_messages)
            _messages.Add(message);
        _logger.LogInformation("Mail to {To}: {Subject}: {Link}", to, subject, link);
    }

    public List<SentMessage> For(string? to)
    {
        lock (_messages)
            return _messages
                .Where(m => to is null || string.Equals(m.To, to, StringComparison.OrdinalIgnoreCase))
                .ToList();
    }
}

public record SentMessage(string To, string Subject, string Link, DateTime SentUtc);
