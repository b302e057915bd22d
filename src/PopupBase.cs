/*
 * Supplies the shared base for popups that report a result through a delegate: PopupResult carries
 * a result type and an optional parameter, and PopupBase creates popup prefabs under the
 * Popup-tagged parent, registers them with GameCore and releases them through it.
 */
using System;
using UnityEngine;

public class PopupStd
{
    public delegate void ResultHandle( PopupResult Result );
    /// <summary>
    /// Exposes Ok as a constant so callers can compare against PopupResult.eResultType.Ok through
    /// PopupStd.
    /// </summary>
    public static class eResultType { public const PopupResult.eResultType Ok = PopupResult.eResultType.Ok; }
}

public class PopupResult
{
    public enum eResultType
    {
        Ok,
        Cancel,
        Done,
        /// <summary>
        /// Do is an alias sharing Ok's value, so a result set to Do compares equal to Ok.
        /// </summary>
        Do = Ok
    }

    protected eResultType m_ResultType;
    public eResultType resultType
    {
        set { m_ResultType = value; }
        get { return m_ResultType; }
    }

    protected System.Object ResultParam;
    public System.Object resultParam
    {
        set { ResultParam = value; }
        get { return ResultParam; }
    }
}


public class PopupBase : MonoBehaviour 
{    
    protected PopupStd.ResultHandle m_ResultHandle;
    /// <summary>
    /// One result object is reused for every SendResult call, so a handler that keeps it will see
    /// later calls overwrite its type and parameter.
    /// </summary>
    protected PopupResult m_Result = new PopupResult();

    protected void SendResult(PopupResult.eResultType ResultType, System.Object param = null)
    {
      
        // Without a handler the result is dropped and m_Result is left unchanged.
        if (m_ResultHandle == null)
            return;

        m_Result.resultType = ResultType;
        m_Result.resultParam = param;

        m_ResultHandle(m_Result);
    }

    protected internal GameObject SetPopup(string _resourcePath)
    {
        GameObject _PopupObj = Instantiate(Resources.Load(_resourcePath)) as GameObject;
        GameObject _PopUpObject = GameObject.FindGameObjectWithTag("Popup");

        if (_PopUpObject != null)
        {
            // common                        
            _PopupObj.transform.parent = _PopUpObject.transform;
            // SceneChange 과정에서 화면이 위로 잠깐 튀는 현상을 해결하기 위함.
            _PopupObj.transform.localPosition = new Vector3(0, 0, -10);
            _PopupObj.transform.localRotation = Quaternion.identity;
            _PopupObj.transform.localScale = Vector3.one;

        }

        CRSystem.GameCore.AddGameObject(_PopupObj);

        return _PopupObj;
    }

    protected GameObject SetPopupWithPosition(string _resourcePath, Vector3 _localPosition)
    {
        GameObject _PopupObj = SetPopup(_resourcePath);

        // The position and scale overloads apply their values after SetPopup, replacing its
        // default z -10 and unit scale.
        _PopupObj.transform.localPosition = _localPosition;

        return _PopupObj;
    }

    protected GameObject SetPopupWithScale(string _resourcePath, Vector3 _localScale)
    {
        GameObject _PopupObj = SetPopup(_resourcePath);

        _PopupObj.transform.localScale = _localScale;

        return _PopupObj;
    }

    protected GameObject SetPopup(string _resourcePath, Vector3 _localPosition, Vector3 _localScale)
    {
        GameObject _PopupObj = SetPopup(_resourcePath);

        _PopupObj.transform.localPosition = _localPosition;
        _PopupObj.transform.localScale = _localScale;

        return _PopupObj;
    }

    protected void DestroyObj( GameObject  _ReleaseObj  )
    {
        CRSystem.GameCore.Release( _ReleaseObj );
    }
}
