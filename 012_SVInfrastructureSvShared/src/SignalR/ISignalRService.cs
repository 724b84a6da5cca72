/*
 * Contract for handing a SignalRQueueMessage off to be queued asynchronously.
 */
using SVInfrastructure.SvShared.SignalR.Models;
using System.Threading.Tasks;

namespace SVInfrastructure.SvShared.SignalR
{
    public interface ISignalRService
    {
        Task EnqueueSignalRMessageAsync(SignalRQueueMessage message);
    }
}
