using Newtonsoft.Json;
using System;
using System.Net.Http;


namespace CymeVel.Tools
{
    /// <summary>
    /// Singleton class instance that provides an HttpClient as typical Rest processor.
    /// This implementation only handles Get
    /// </summary>
    public sealed class RestServiceTool
    {
        /// <summary>
        /// Volatile, so the double-checked lock in Create never hands out a partly built instance.
        /// </summary>
        private static volatile RestServiceTool _restServiceTool;
        private static object mutex = new Object();

        private readonly HttpClient _httpClient;
        private RestServiceTool()
        {
            // One HttpClient is shared by all callers for the life of the process.
            _httpClient = new HttpClient();
        }
        /// <summary>
        /// Method to create RestServiceTool singleton instance
        /// </summary>
        /// <returns>The shared RestServiceTool instance.</returns>
        public static RestServiceTool Create()
        {
            // The check before the lock skips locking once the instance exists. The check inside
            // stops two threads from both creating one.
            if (_restServiceTool == null)
            {
                lock (mutex)
                {
                    if (_restServiceTool == null)
                    {
                        _restServiceTool = new RestServiceTool();
                    }
                }
            }

            return _restServiceTool;
        }

        /// <summary>
        /// Primary Get method used to return
        /// results to the UI.
        /// </summary>
        /// <param name="BaseAddress">Base address used when none is set yet.</param>
        /// <param name="parameters">Relative request path and query.</param>
        /// <returns>The deserialized response, or null when the request fails.</returns>
        public T Get<T>(Uri BaseAddress, string parameters) where T : class
        {
            // Only the first call's address is used. Later calls reuse it whatever address they
            // pass.
            if (_httpClient.BaseAddress == null)
            {
                this._httpClient.BaseAddress = BaseAddress;
            }

            // Blocks until the response arrives. Transport failures surface as an
            // AggregateException, not as null.
            HttpResponseMessage response = _httpClient.GetAsync(parameters).Result;
            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<T>(response.Content.ReadAsStringAsync().Result);
            }
            else
            {
                // Any non-success status returns null instead of throwing, so callers must check
                // for null.
                return default(T);
            }
        }
    }
}
