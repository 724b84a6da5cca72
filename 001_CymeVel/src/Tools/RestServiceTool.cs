/*
 * Provides one shared HttpClient through a lazily created singleton and sends blocking GET
 * requests whose JSON bodies are deserialized into a requested class type.
 */
using System;
using System.Net.Http;
using Newtonsoft.Json;

namespace CymeVel.Tools
{
    public sealed class RestServiceTool
    {
        private static volatile RestServiceTool _restServiceTool;
        private static object mutex = new Object();
        private readonly HttpClient _httpClient;

        private RestServiceTool()
        {
            _httpClient = new HttpClient();
        }

        public static RestServiceTool Create()
        {
            if(_restServiceTool == null)
            {
                lock(mutex)
                {
                    // Checked again inside the lock because another thread may have created the
                    // instance between the first check and taking the lock.
                    if(_restServiceTool == null)
                    {
                        _restServiceTool = new RestServiceTool();
                    }
                }
            }

            return _restServiceTool;
        }

        public T Get<T>(Uri BaseAddress, string parameters) where T : class
        {
            // The base address is set only on the first call; later calls keep it and ignore their
            // BaseAddress argument.
            if(_httpClient.BaseAddress == null)
            {
                _httpClient.BaseAddress = BaseAddress;
            }

            HttpResponseMessage response = _httpClient.GetAsync(parameters).Result;

            // Any non-success status yields null instead of an exception, so callers must check
            // for null.
            if(response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<T>(response.Content.ReadAsStringAsync().Result);
            }
            else
            {
                return null;
            }
        }
    }
}
