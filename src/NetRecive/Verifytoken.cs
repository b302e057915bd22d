/*
 * Handles the token-check reply. SetVerifytoken copies the token held by this object into the
 * shared HTTP instance, logging the old value and then the new one when debug logging is on.
 */
namespace NetRecive
{
    public class Verifytoken : NetReciveData
    {
        public enum eType
        {
            MaxCount,
        }

        public Verifytoken() : base()
        {
        }

        public void SetVerifytoken()
        {
            if (Glocalization.instance.spec.isDebugLog)
            {
                UnityEngine.Debug.Log("SetVerifytoken HTTP.instance.token start  =" + HTTP.instance.token);
            }

            HTTP.instance.token = token;

            if (Glocalization.instance.spec.isDebugLog)
            {
                UnityEngine.Debug.Log("SetVerifytoken HTTP.instance.token =" + HTTP.instance.token);
            }
        }
    }
}
