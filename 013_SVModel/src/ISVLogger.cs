/*
 * Abstracts trace logging behind one method that takes a message string.
 */
namespace SVModel
{
    public interface ISVLogger
    {
        void TraceLog(string message);
    }
}
