using System.Collections.Generic;

namespace SVModel
{
    /// <summary>
    /// Dispatch messages of a day, and the runs that have schedule changes not yet acknowledged.
    /// </summary>
    public class DispatchGetMessagesResponse
    {
        public List<MDCDispatchMessage> DispatchMessages { get; set; }
        public List<int> RunsIdsWithUnAckSchChanges { get; set; }
    }
}
