// Stand-in for the Proyecto26 REST client's RequestException (the library is not here): why a
// request was rejected. The message is Unity's error text ("Request timeout", "Cannot connect to
// destination host", "HTTP/1.1 404 Not Found").
using System;

namespace Proyecto26
{
    public class RequestException : Exception
    {
        public RequestException(string message, bool isHttpError, bool isNetworkError, long statusCode, string response)
            : base(message)
        {
            IsHttpError = isHttpError;
            IsNetworkError = isNetworkError;
            StatusCode = statusCode;
            Response = response;
        }

        public bool IsHttpError { get; private set; }
        public bool IsNetworkError { get; private set; }
        public long StatusCode { get; private set; }
        public string Response { get; private set; }
    }
}
