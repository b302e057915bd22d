/*
 * Title phase that shows its button on RunPhase, or at Start when isShowWhenStart is set, and
 * hides it on NextPhase. OnPressed shows the wait-login loading text, then calls the assigned
 * responseHandle with a success result carrying null data. The setter-only property must be
 * assigned before any press.
 */
using UnityEngine;

public class SocialButton : TitlePhase
{
    public GameObject button;

    protected ResponseHandle.Handle m_ResponseHandle;

    public ResponseHandle.Handle responseHandle
    {
        set { m_ResponseHandle = value; }
    }

    protected override void Start()
    {
        base.Start();
        NGUITools.SetActive(button, isShowWhenStart && true);
    }

    void Update()
    {
    }

    public override void RunPhase()
    {
        base.RunPhase();
        NGUITools.SetActive(button, true);
    }

    void OnPressed(GameObject sender)
    {
        string stringCode = SocialPlatformDefines.eStringCode.Social_WaitLogin.ToString();
        Loading.Create(stringCode);

        ResponseResult result = new ResponseResult();
        result.InitSuccess(null);
        m_ResponseHandle(result);
    }

    public override void NextPhase()
    {
        base.NextPhase();
        NGUITools.SetActive(button, false);
    }
}
