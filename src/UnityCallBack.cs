/*
 * Adapts App42 callbacks to plugin event handlers, forwarding each response or exception.
 */
using System;
using com.shephertz.app42.paas.sdk.csharp;



public class UnityCallBack : App42CallBack {

    public LANRITORPlugin.LANRITORPluginEventHandler OnCallbackSuccess;
    public LANRITORPlugin.LANRITORPluginEventHandler OnCallbackFail;

    public void OnSuccess(object response) {

        OnCallbackSuccess(response);
    }


    /// <summary>
    /// Logs, then hands the exception object itself to the fail handler.
    /// </summary>
    public void OnException(Exception e) {

        LANRITORDebug.Log("Exception : " + e);
        OnCallbackFail(e);
    }
}
