/*
 * Holds one JSON payload and message type and passes both to MessageHandler.Instance.SendJsonStr,
 * with a timeout that defaults to 3000.
 */
using System.IO.Pipes;
using System.Security.Principal;

namespace NetExtender
{
    class VpnMessage
    {
        private string m_jsonData;
        private MessageCallBackData.MessageType m_type;

        public VpnMessage(string json, MessageCallBackData.MessageType type)
        {
            m_jsonData = json;
            m_type = type;
        }

        public bool SendVpnMessage(int timeout = 3000)
        {
            return MessageHandler.Instance.SendJsonStr(m_jsonData, m_type, timeout);
        }
    }
}
