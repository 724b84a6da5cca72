/*
 * Serializes a SignalRQueueMessage with Newtonsoft.Json and posts the resulting text to the queue
 * named "signalr" through the injected IAzQueue.
 */
using System.Threading.Tasks;
using SVInfrastructure.SvShared.Azure;
using Newtonsoft.Json;
using SVInfrastructure.SvShared.SignalR.Models;

namespace SVInfrastructure.SvShared.SignalR
{
    public class SignalRService : ISignalRService
    {
        private const string QUEUE_NAME = "signalr";
        private readonly IAzQueue _azQueue;

        public SignalRService(IAzQueue azQueue)
        {
            _azQueue = azQueue;
        }

        public async Task EnqueueSignalRMessageAsync(SignalRQueueMessage message)
        {
            var messageStr = JsonConvert.SerializeObject(message);
            // No token is passed, so the default token is used and the send cannot be cancelled
            // from here.
            await _azQueue.EnqueueAsync(QUEUE_NAME, messageStr);
        }
    }
}
