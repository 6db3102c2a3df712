// Stand-in for the Proyecto26 REST client's RestClient (the library is not here). Sends real HTTP
// with System.Net.Http on a background task; the promise is resolved or rejected on the game thread
// at the start of a frame, as in Unity. 2xx resolves. A network failure or timeout is retried
// (Retries times, RetrySecondsDelay apart), then rejected; an HTTP error status is rejected at once.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using RSG;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.StandIn;

namespace Proyecto26
{
    public static class RestClient
    {
        private static readonly HttpClient s_Http = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };

        public static IPromise<ResponseHelper> Request(RequestHelper options)
        {
            Promise<ResponseHelper> promise = new Promise<ResponseHelper>();
            string url = BuildUrl(options);
            if (options.EnableDebug)
            {
                Debug.Log("RestClient: " + (options.Method ?? "GET") + " " + url);
            }
            Task.Run(async () =>
            {
                Outcome outcome = await SendWithRetries(options, url);
                MainThread.Post(() =>
                {
                    if (outcome.error == null)
                    {
                        promise.Resolve(outcome.response);
                    }
                    else
                    {
                        promise.Reject(outcome.error);
                    }
                });
            });
            return promise;
        }

        public static IPromise<ResponseHelper> Get(string url)
        {
            return Request(new RequestHelper { Uri = url, Method = UnityWebRequest.kHttpVerbGET });
        }

        private struct Outcome
        {
            public ResponseHelper response;
            public RequestException error;
        }

        internal static string BuildUrl(RequestHelper options)
        {
            string url = options.Uri ?? "";
            if (options.Params.Count > 0)
            {
                string query = string.Join("&", options.Params.Select(p => UnityWebRequest.EscapeURL(p.Key) + "=" + UnityWebRequest.EscapeURL(p.Value ?? "")));
                url += (url.Contains("?") ? "&" : "?") + query;
            }
            return url;
        }

        private static async Task<Outcome> SendWithRetries(RequestHelper options, string url)
        {
            for (int attempt = 0; ; attempt++)
            {
                Outcome outcome = await SendOnce(options, url);
                bool networkFailure = outcome.error != null && outcome.error.IsNetworkError;
                if (!networkFailure || attempt >= options.Retries)
                {
                    return outcome;
                }
                if (options.RetrySecondsDelay > 0f)
                {
                    // The wait is in real time. Proyecto26 waits with WaitForSeconds, which
                    // follows Time.timeScale.
                    await Task.Delay(TimeSpan.FromSeconds(options.RetrySecondsDelay));
                }
            }
        }

        private static async Task<Outcome> SendOnce(RequestHelper options, string url)
        {
            using (CancellationTokenSource cts = new CancellationTokenSource())
            {
                if (options.Timeout.HasValue && options.Timeout.Value > 0)
                {
                    cts.CancelAfter(TimeSpan.FromSeconds(options.Timeout.Value));
                }
                try
                {
                    using (HttpRequestMessage msg = BuildMessage(options, url))
                    using (HttpResponseMessage res = await s_Http.SendAsync(msg, cts.Token))
                    {
                        byte[] data = await res.Content.ReadAsByteArrayAsync(cts.Token);
                        ResponseHelper response = new ResponseHelper { StatusCode = (long)res.StatusCode, Data = data };
                        foreach (KeyValuePair<string, IEnumerable<string>> h in res.Headers.Concat(res.Content.Headers))
                        {
                            response.Headers[h.Key] = string.Join(", ", h.Value);
                        }
                        if (res.IsSuccessStatusCode)
                        {
                            return new Outcome { response = response };
                        }
                        response.Error = "HTTP/1.1 " + (int)res.StatusCode + " " + res.ReasonPhrase;
                        return new Outcome { error = new RequestException(response.Error, true, false, response.StatusCode, response.Text) };
                    }
                }
                catch (OperationCanceledException)
                {
                    return Failure("Request timeout");
                }
                catch (HttpRequestException e)
                {
                    SocketException socket = e.InnerException as SocketException;
                    bool unknownHost = socket != null && (socket.SocketErrorCode == SocketError.HostNotFound || socket.SocketErrorCode == SocketError.TryAgain);
                    return Failure(unknownHost ? "Cannot resolve destination host" : "Cannot connect to destination host");
                }
                catch (Exception e) when (e is UriFormatException || e is InvalidOperationException || e is FormatException)
                {
                    return Failure("Cannot connect to destination host");
                }
            }
        }

        private static Outcome Failure(string message)
        {
            return new Outcome { error = new RequestException(message, false, true, 0, null) };
        }

        // A body only when there is one; Content-Type goes with the body.
        private static HttpRequestMessage BuildMessage(RequestHelper options, string url)
        {
            HttpRequestMessage msg = new HttpRequestMessage(new HttpMethod(string.IsNullOrEmpty(options.Method) ? "GET" : options.Method), url);
            byte[] body = options.BodyRaw ?? (string.IsNullOrEmpty(options.BodyString) ? null : Encoding.UTF8.GetBytes(options.BodyString));
            if (body != null && body.Length > 0)
            {
                msg.Content = new ByteArrayContent(body);
                if (!string.IsNullOrEmpty(options.ContentType))
                {
                    msg.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(options.ContentType);
                }
            }
            foreach (KeyValuePair<string, string> h in options.Headers)
            {
                if (!msg.Headers.TryAddWithoutValidation(h.Key, h.Value) && msg.Content != null)
                {
                    msg.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            }
            return msg;
        }
    }
}
