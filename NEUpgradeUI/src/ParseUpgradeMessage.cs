/*
 * Turns reply strings from the upgrade service into MessageData records and pulls typed payloads
 * out of them. ParseJson reads status and data, maps known status words to response types, and
 * otherwise identifies customized-data replies by the data's type field. ParseDataJson then
 * deserializes the data of the four status replies into upgradeStatusData.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace NEUpgradeUI
{
    class ParseUpgradeMessage
    {
        /// <summary>
        /// Keys must match the status string exactly, with the same case and spelling; any other
        /// status falls through to the data "type" check in ParseJson.
        /// </summary>
        private static readonly Dictionary<string, MessageCallBackData.MessageResponseType> StatusDic = new Dictionary<string, MessageCallBackData.MessageResponseType>()
        {
            { "IDLE", MessageCallBackData.MessageResponseType.status_idle_type},
            { "COMPELETE", MessageCallBackData.MessageResponseType.status_complete_type},
            { "ERROR", MessageCallBackData.MessageResponseType.status_error_type},
            { "PERFORMING", MessageCallBackData.MessageResponseType.status_perform_type}
        };

        public class upgradeStatusData
        {
            public string defaultMessage { get; set; }
        }

        /// <summary>
        /// Only status response types deserialize m_data; any other type returns default(T). The
        /// cast goes through object, so a T other than upgradeStatusData throws
        /// InvalidCastException, which the catch turns into default(T).
        /// </summary>
        public T ParseDataJson<T>(MessageCallBackData.MessageData data)
        {
            T ret = default(T);
            JsonSerializerSettings jsonSettings = new JsonSerializerSettings()
            {
                NullValueHandling = NullValueHandling.Ignore,
                MissingMemberHandling = MissingMemberHandling.Ignore
            };

            try
            {
                switch (data.m_responseType)
                {
                    case MessageCallBackData.MessageResponseType.status_idle_type:
                    case MessageCallBackData.MessageResponseType.status_complete_type:
                    case MessageCallBackData.MessageResponseType.status_error_type:
                    case MessageCallBackData.MessageResponseType.status_perform_type:
                        ret = (T)(object)JsonConvert.DeserializeObject<upgradeStatusData>(data.m_data, jsonSettings);
                        break;
                    default:
                        break;
                }
            }
            catch
            {
                return ret;
            }

            return ret;
        }

        /// <summary>
        /// Example: status "PERFORMING" gives status_perform_type. A status not in StatusDic whose
        /// data has type "customizedData" gives customized_data_type. Data with another type value
        /// returns a record left at none_upgrade_response_type, and data without a type member
        /// returns null. An empty input string also returns null.
        /// </summary>
        public MessageCallBackData.MessageData ParseJson(string jsonData, MessageCallBackData.MessageType lastMsgType)
        {
            if (jsonData == "")
            {
                return null;
            }

            JObject jsonObject = JObject.Parse(jsonData);

            MessageCallBackData.MessageData messageData = new MessageCallBackData.MessageData();
            messageData.m_rawData = jsonData;
            messageData.m_type = lastMsgType;
            messageData.m_status = jsonObject["status"].ToString();

            if (jsonObject.ContainsKey("data"))
            {
                // ToString on the data token yields its JSON text, which the status-lookup
                // fallback re-parses as an object when the status is unknown.
                messageData.m_data = jsonObject["data"].ToString();
            }
            else
            {
                messageData.m_data = "";
            }

            if (StatusDic.ContainsKey(messageData.m_status))
            {
                messageData.m_responseType = StatusDic[messageData.m_status];
            }
            else
            {
                JObject dataObject = JObject.Parse(messageData.m_data);
                if(dataObject.ContainsKey("type"))
                {
                    if("customizedData" == dataObject["type"].ToString())
                    {
                        messageData.m_responseType = MessageCallBackData.MessageResponseType.customized_data_type;
                    }
                }
                else
                {
                    return null;
                }
            }

            return messageData;
        }
    }
}
