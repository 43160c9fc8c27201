// Stand-in for the Toolbelt.Blazor.HttpClientInterceptor package, which no registry here serves: an
// HttpClient wrapped by EnableIntercept raises IHttpClientInterceptor.BeforeSendAsync before each request
// it sends, so a handler can change the request (its headers) before it goes out.
using Microsoft.Extensions.DependencyInjection;

namespace Toolbelt.Blazor
{
    public class HttpClientInterceptorEventArgs : EventArgs
    {
        public HttpClientInterceptorEventArgs(HttpRequestMessage request) => Request = request;

        public HttpRequestMessage Request { get; }
    }

    public delegate Task HttpClientInterceptorEventHandler(object? sender, HttpClientInterceptorEventArgs e);

    public interface IHttpClientInterceptor
    {
        event HttpClientInterceptorEventHandler? BeforeSendAsync;
    }

    public class HttpClientInterceptor : IHttpClientInterceptor
    {
        public event HttpClientInterceptorEventHandler? BeforeSendAsync;

        internal async Task InvokeBeforeSendAsync(HttpRequestMessage request)
        {
            if (BeforeSendAsync is null) return;
            foreach (HttpClientInterceptorEventHandler handler in BeforeSendAsync.GetInvocationList())
                await handler(this, new HttpClientInterceptorEventArgs(request));
        }
    }

    internal class InterceptingHandler : DelegatingHandler
    {
        private readonly HttpClientInterceptor _interceptor;
        private readonly HttpMessageInvoker _inner;

        public InterceptingHandler(HttpClientInterceptor interceptor, HttpMessageInvoker inner)
        {
            _interceptor = interceptor;
            _inner = inner;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            await _interceptor.InvokeBeforeSendAsync(request);
            // The wrapped HttpClient refuses a request message another client has already sent, so
            // it is handed a copy (headers and browser fetch options included).
            var forward = new HttpRequestMessage(request.Method, request.RequestUri)
            {
                Content = request.Content,
                Version = request.Version,
                VersionPolicy = request.VersionPolicy
            };
            foreach (var header in request.Headers)
                forward.Headers.TryAddWithoutValidation(header.Key, header.Value);
            foreach (var option in request.Options)
                ((IDictionary<string, object?>)forward.Options)[option.Key] = option.Value;
            return await _inner.SendAsync(forward, cancellationToken);
        }
    }
}

namespace Toolbelt.Blazor.Extensions.DependencyInjection
{
    public static class HttpClientInterceptorExtensions
    {
        public static IServiceCollection AddHttpClientInterceptor(this IServiceCollection services) =>
            services.AddScoped<HttpClientInterceptor>()
                .AddScoped<IHttpClientInterceptor>(sp => sp.GetRequiredService<HttpClientInterceptor>());

        /// <summary>
        /// A client over the given one that raises the scope's interceptor before each request; its
        /// base address, headers and timeout are copied from the given client.
        /// </summary>
        public static HttpClient EnableIntercept(this HttpClient httpClient, IServiceProvider services)
        {
            var interceptor = services.GetRequiredService<HttpClientInterceptor>();
            var client = new HttpClient(new InterceptingHandler(interceptor, httpClient), false)
            {
                BaseAddress = httpClient.BaseAddress,
                Timeout = httpClient.Timeout
            };
            foreach (var header in httpClient.DefaultRequestHeaders)
                client.DefaultRequestHeaders.TryAddWithoutValidation(header.Key, header.Value);
            return client;
        }
    }
}
