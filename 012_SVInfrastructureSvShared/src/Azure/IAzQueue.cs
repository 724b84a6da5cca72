/*
 * Contract for posting a text message to a named queue asynchronously.
 */
using System.Threading;
using System.Threading.Tasks;

namespace SVInfrastructure.SvShared.Azure
{
    public interface IAzQueue
    {
        Task EnqueueAsync(string queueName, string message, CancellationToken cancellationToken = default);
    }
}
