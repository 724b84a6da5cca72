/*
 * Extends MDCDispatchMessage with the event and run names as plain text.
 */
namespace SVModel { 
    public class MDCDispatchMessageExt : MDCDispatchMessage {
        public string EventName { get; set; }
        public string RunName { get; set; }
    }
}
