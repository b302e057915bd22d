/*
 * Holds the HTTP, secure HTTP and log server addresses plus a log game code, all set on the
 * component and exposed read-only.
 */
using UnityEngine;

public class Glocalization_Server : MonoBehaviour
{
    public string m_HttpServerIP;
    public string m_SecureHttpServerIP;
    public string m_LogServerIP;
    public string m_LogGameCode;

    public string httpServerIP
    {
        get { return m_HttpServerIP; }
    }

    public string secureHttpServerIP
    {
        get { return m_SecureHttpServerIP; }
    }

    public string logServerIP
    {
        get { return m_LogServerIP; }
    }

    public string logGameCode
    {
        get { return m_LogGameCode; }
    }
}
