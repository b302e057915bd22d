/*
 * Builds the POST body for the logout endpoint. The constructor registers the path, a reply object
 * and the method through Init, and writeData nests the token and account sequence inside a
 * "logoutReq" object. The reply class defines no getters.
 */
using UnityEngine;

using static NetDispatcher;

namespace NetQuery
{
    public class Logout : NetQueryData
    {
        public Logout()
        {
            // A new reply object is created for each request instance, so replies are not shared
            // between instances.
            Init("/user/auth/logout/", new NetRecive.Logout(), eHTTPMethodType.POST);
        }

        public void writeData()
        {
            writer.WriteObjectStart();
            {
                writer.WritePropertyName("logoutReq");
                writer.WriteObjectStart();
                {
                    Generic_HTTP.PushToken(writer);
                    Generic_HTTP.PushAccuntSeq(writer);
                }
                writer.WriteObjectEnd();
            }
            writer.WriteObjectEnd();
        }

        public void Build()
        {
            this.writeData();
        }
        /// <summary>
        /// Send only calls Build, which writes the body; nothing else happens in this class.
        /// </summary>
        public void Send() { Build(); }
    }
}

namespace NetRecive
{
    public class Logout : NetReciveData
    {
        public Logout()
        {

        }

        public enum eType
        {
            MaxCount,
        }
    }
}
