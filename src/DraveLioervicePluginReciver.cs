/*
 * Turns each native callback string into a ResponseResult and sends it to the matching
 * DraveLioervice response method, after logging the raw argument when debug logging is on. Success
 * callbacks call InitSuccess, mostly with no payload. Failure callbacks call InitFail with the raw
 * argument as the message. The system-info callback is the one that also writes shared state: it
 * parses a JSON payload through SystemInfoUnit into SocialPlatformDataBase.systemData, which
 * Generic_HTTP.getHeader later reads for its TimeZone header. Game Center callbacks set
 * CRSystem.istGameCenterLogin before they dispatch, and the security callback skips ResponseResult
 * entirely.
 */
using UnityEngine;
using System;

/// <summary>
/// Receives native SDK callbacks by method name and turns each into a ResponseResult passed to
/// DraveLioervice. Renaming a public callback breaks the native side, which calls it by that name.
/// </summary>
public class DraveLioervicePluginReciver : PluginReciver
{
    /// <summary>
    /// Backing field for the lazily created singleton; being protected, subclasses can read or
    /// assign it.
    /// </summary>
    protected static DraveLioervicePluginReciver ms_Instance = null;
    /// <summary>
    /// The first access creates the receiver through MakeInstance, and every later access returns
    /// that same object.
    /// </summary>
    public static DraveLioervicePluginReciver instance
    {
        get
        {
            if (ms_Instance == null)
            {
                ms_Instance = MakeInstance<DraveLioervicePluginReciver>();
            }

            return ms_Instance;
        }
    }

    /// <summary>
    /// The type parameter lets a subclass be created in place of the base receiver; the instance
    /// property itself always asks for the base type.
    /// </summary>
    public static T MakeInstance<T>()
        where T : DraveLioervicePluginReciver
    {
        return NNUtil.MakeGameObject<T>("DraveLioervice_PluginReciver", true);
    }
    /// <summary>
    /// Read-only view over the system-info JSON. Each property looks its key up in mJson on every
    /// access and returns a string, so numeric fields such as freememory must be parsed by the
    /// caller.
    /// </summary>
    [System.Serializable]
    public class SystemInfoUnit
    {
        private readonly JSONObject mJson;

        public SystemInfoUnit(string jsonString)
        {
            // Debug.Break pauses the Editor on an empty payload; the constructor then goes on to
            // build the JSONObject from the same string.
            if (string.IsNullOrEmpty(jsonString))
            {
                Debug.LogError("jsonString is empty.");
                Debug.Break();
            }

            mJson = new JSONObject(jsonString);
        }

        public string country
        {
            get
            {
                return mJson.GetString("country");
            }
        }

        public string language
        {
            get
            {
                return mJson.GetString("language");
            }
        }

        public string localtime
        {
            get
            {
                return mJson.GetString("localtime");
            }
        }

        public string timezone
        {
            get
            {
                return mJson.GetString("timezone");
            }
        }

        public string totalmemory
        {
            get
            {
                return mJson.GetString("totalmemory");
            }
        }

        public string freememory
        {
            get
            {
                return mJson.GetString("freememory");
            }
        }

        public string usedmemory
        {
            get
            {
                return mJson.GetString("usedmemory");
            }
        }
    }

    /// 공지사항 닫히는 이벤트
    public virtual void OnOkShowNotice(string arg)
    {
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log(name + "OnOkShowNotice Click :" + arg);

        // The argument is only logged; the notice response always carries a plain success.
        ResponseResult handle = new ResponseResult();
        handle.InitSuccess();

        if (handle == null)
        {
            if (Glocalization.instance.spec.isDebugLog)
                Debug.Log("OnOkShowNotice() ResponseResult is null");
        }
        else if (Glocalization.instance.spec.isDebugLog)
        {
            Debug.Log("OnOkShowNotice() ResponseResult is not null");
        }
        DraveLioervice.instance.ShowNotice_Response(handle);
    }

    /// WebView가 닫히는 이벤트
    public virtual void OnCloseWebview(string arg)
    {
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log(name + "OnOkWebview Click :" + arg);

        // As with the notice, closing the webview always reports success, and the argument does
        // not reach the response.
        ResponseResult handle = new ResponseResult();
        handle.InitSuccess();
        DraveLioervice.instance.Webview_Response(handle);
    }

    public virtual void SucceedSystemInfo(string arg)
    {
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log(name + "SucceedSystemInfo :" + arg);

        // Expects arg to be a JSON object with country, language, localtime, timezone and memory
        // keys.
        SystemInfoUnit systemInfoUnit = new SystemInfoUnit(arg);
        // The four values are stored before SystemInfo_Response runs, so code reacting to that
        // response can already read them; timezone also feeds the TimeZone header of every request
        // built by Generic_HTTP.getHeader.
        SocialPlatformDataBase.instance.systemData.country = systemInfoUnit.country;
        SocialPlatformDataBase.instance.systemData.language = systemInfoUnit.language;
        SocialPlatformDataBase.instance.systemData.localtime = systemInfoUnit.localtime;
        SocialPlatformDataBase.instance.systemData.timezone = systemInfoUnit.timezone;

        ResponseResult handle = new ResponseResult();
        handle.InitSuccess();
        DraveLioervice.instance.SystemInfo_Response(handle);

        if (Application.platform == RuntimePlatform.Android)
        {
            // Runs only on Android and after the response has been sent; long.Parse throws if
            // freememory is not an integer string. Example: "200000000" parses to 200000000, below
            // 262000000, so quality is forced to Low, while "300000000" leaves the setting
            // unchanged.
            long nFreeMemory = long.Parse(systemInfoUnit.freememory);

            // 가용 메모리가 250 MB 이하인 경우
            if (nFreeMemory < 262000000)
            {
                CRSystem.instance.CommandForceQualitySetting(PlayOption.eQuality.Low);
            }
        }
    }
    public virtual void FailedSystemInfo(string arg)
    {
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log(name + "FailedSystemInfo :" + arg);

        // Failure still goes to SystemInfo_Response, with arg as the fail message, and systemData
        // is left as it was.
        ResponseResult handle = new ResponseResult();
        handle.InitFail(arg);
        DraveLioervice.instance.SystemInfo_Response(handle);
    }

    /// GameCenter Login Result Function
    public virtual void SucceedGameCenteConnect(string arg)
    {
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log(name + "SucceedGameCenteConnect :" + arg);

        // The login flag is set before the response is dispatched, so the response handler already
        // sees the new state; the Initialize payload carries the result kind.
        CRSystem.istGameCenterLogin = true;
        TelnoTro.Initialize recvValue = new TelnoTro.Initialize(TelnoTro.eGameCenterLoginResult.Success);
        ResponseResult handle = new ResponseResult();
        handle.InitSuccess(recvValue);
        DraveLioervice.instance.ConnectGameCenter_Response(handle);
    }
    public virtual void FailedGameCenteConnect(string arg)
    {
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log(name + "FailedGameCenteConnect :" + arg);

        // Cleared before dispatch, as on the success path; the failure carries both arg and an
        // Initialize payload marked Fail.
        CRSystem.istGameCenterLogin = false;
        TelnoTro.Initialize recvValue = new TelnoTro.Initialize(TelnoTro.eGameCenterLoginResult.Fail);
        ResponseResult handle = new ResponseResult();
        handle.InitFail(arg,recvValue);
        DraveLioervice.instance.ConnectGameCenter_Response(handle);
    }

    public virtual void SucceedFaceBookInviteMessage(string arg)
    {
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log(name + "FaceBookInviteMessage :" + arg);

        ResponseResult handle = new ResponseResult();
        handle.InitSuccess();
        // Unlike score and achievement, invite success and failure go to two separate
        // DraveLioervice response methods.
        DraveLioervice.instance.SucceedFaceBookInviteMessage_Response(handle);
    }
    public virtual void FailFaceBookInviteMessage(string arg)
    {
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log(name + "FailFaceBookInviteMessage :" + arg);

        ResponseResult handle = new ResponseResult();
        handle.InitFail(arg);
        DraveLioervice.instance.FailFaceBookInviteMessage_Response(handle);
    }

    public virtual void SuccessReview(string arg)
    {
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log(name + "SuccessReview :" + arg);

        ResponseResult handle = new ResponseResult();
        handle.InitSuccess();
        DraveLioervice.instance.SuccessReview_Response(handle);
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log("SuccessReview :end");
    }
    public virtual void FailReview(string arg)
    {
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log(name + "FailReview :" + arg);

        ResponseResult handle = new ResponseResult();
        handle.InitFail(arg);
        DraveLioervice.instance.FailReview_Response(handle);
    }

    public virtual void SucceedSendScore(string arg)
    {
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log(name + "SucceedSendScore :" + arg);

        ResponseResult handle = new ResponseResult();
        handle.InitSuccess();
        // Success and failure both land in SendScore_Response, which has to tell them apart from
        // the ResponseResult state.
        DraveLioervice.instance.SendScore_Response(handle);
    }
    public virtual void FailedSendScore(string arg)
    {
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log(name + "FailedSendScore :" + arg);

        ResponseResult handle = new ResponseResult();
        handle.InitFail(arg);
        DraveLioervice.instance.SendScore_Response(handle);
    }

    public virtual void SucceedSendAchievement(string arg)
    {
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log(name + "SucceedSendAchievement :" + arg);

        ResponseResult handle = new ResponseResult();
        handle.InitSuccess();
        // Same single entry point for success and failure as score sending.
        DraveLioervice.instance.SendAchievement_Response(handle);
    }
    public virtual void FailedSendAchievement(string arg)
    {
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log(name + "FailedSendAchievement :" + arg);

        ResponseResult handle = new ResponseResult();
        handle.InitFail(arg);
        DraveLioervice.instance.SendAchievement_Response(handle);
    }

    public virtual void SendNmssDetectCallBack(string arg)
    {
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log(name + "SendNmssDetectCallBack :" + arg);

        // The raw argument is passed on unparsed to DraveLioerviceManager.SecurityInfoData, and no
        // ResponseResult is built.
        DraveLioerviceManager.instance.SecurityInfoData(arg);
    }
}
