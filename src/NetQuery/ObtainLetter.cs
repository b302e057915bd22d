/*
 * Writes the request for the letter-join event endpoint, placing the token, account sequence, a
 * letter list string and a completion value under "eventReq". It exposes the reply's newCarFlag
 * boolean, and Build simply forwards both arguments to writeData.
 */
using LitJson;
using static NetDispatcher;

using UnityEngine;

namespace NetQuery
{
    public class ObtainLetter : NetQueryData
    {
        public ObtainLetter()
        {
            Init("/event/letter/join/", new NetRecive.ObtainLetter(), eHTTPMethodType.POST);
        }

        public void writeData(string letterList, int completeValue)
        {
            writer.WriteObjectStart();
            {
                writer.WritePropertyName("eventReq");
                writer.WriteObjectStart();
                {
                    Generic_HTTP.PushToken(writer);
                    Generic_HTTP.PushAccuntSeq(writer);
                    // letterList is written as one JSON string, not an array, so any joining of
                    // several letters has to happen before the call.
                    writer.WritePropertyName("letterList");
                    writer.Write(letterList);
                    writer.WritePropertyName("completeValue");
                    // completeValue goes out as a JSON number, unchanged.
                    writer.Write(completeValue);
                }
                writer.WriteObjectEnd();
            }
            writer.WriteObjectEnd();
        }

        public void Build(string letterList, int completeValue)
        {
            this.writeData(letterList, completeValue);
        }
    }
}

namespace NetRecive
{
    public class ObtainLetter : NetReciveData
    {
        public ObtainLetter()
        {

        }

        public enum eType
        {
            newCarFlag,
        }

        #region Get

        public bool newCarFlag
        {
            // The JSON key is the enum member's name, so renaming the enum entry changes the key
            // read from the reply.
            get { return jsonData.GetBoolean(eType.newCarFlag.ToString()); }
        }

        #endregion
    }
}
