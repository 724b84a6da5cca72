/*
 * Defines only the tags for outgoing socket messages, as an enum.
 */
namespace SVModel
{
    public class SocketMessageOut
    {
        public enum MessageType
        {
            LOGINOK, LOGINFAIL, GMSG, MSGOK, GRT, TKL, LOGOFFOK, TOMOK
        }
    }
}
