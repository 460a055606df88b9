/*
 * Defines an error object that carries a no-internet message, and a Unity component that records
 * shared plugin state on Awake. The first instance to wake becomes a static MonoBehaviour
 * reference, and static flags are set when Facebook, App42 or Bitcoin plugin components are on the
 * same GameObject. A coroutine checks connectivity by requesting a fixed page and reports the
 * result through a callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LANRITORNoInternetConnectionError
{
    public string errMessage;
    public LANRITORNoInternetConnectionError()
    {
        // The default message comes from the helper constant; the other constructor uses the
        // caller's text instead.
        errMessage = LANRITORHelper.NO_INTERNET_CONNECTION;
    }

    public LANRITORNoInternetConnectionError(string message)
    {
        errMessage = message;
    }

}

public class LANRITORPlugin : MonoBehaviour, ILPIPlugin
{
    public delegate void LANRITORPluginEventHandler(object data);

    private static bool _isFacebookEnabled = false;
    private static bool _isApp42Enabled = false;
    private static bool _isBitcoinEnabled = false;

    public static readonly string NO_INTERNET = "ERROR, not connected to the internet";
    public static readonly string URL_ONLINE_CHECK = "http://www.this-page-intentionally-left-blank.org/";
    public static readonly string URL_PIXABAY = "http://pixabay.com/static/uploads/photo/2010/12/02/matterhorn-968_150.jpg";

    public static MonoBehaviour LANRITORPluginMonobehaviourInstance;

    public static bool isFacebookEnabled { get { return _isFacebookEnabled; } }
    public static bool isApp42Enabled { get { return _isApp42Enabled; } }
    public static bool isBitcoinEnabled { get { return _isBitcoinEnabled; } }

    protected void Awake()
    {
        // Only the first instance to wake is stored; later instances leave this reference
        // unchanged.
        if ( LANRITORPluginMonobehaviourInstance == null )
        {
            LANRITORPluginMonobehaviourInstance = this;
        }

        // These flags are static and are only ever set to true here, so one component anywhere
        // enables its feature for every instance.
        if ( GetComponent<LANRITORFacebookPlugin>() != null && !_isFacebookEnabled )
        {
            _isFacebookEnabled = true;
            LANRITORDebug.Log("facebook plugin component available");
        }

        if ( GetComponent<LANRITORApp42Plugin>() != null && !_isApp42Enabled )
        {
            _isApp42Enabled = true;
            LANRITORDebug.Log("app42 plugin component available");
        }

        if ( GetComponent<LANRITORBitcoinPlugin>() != null && !_isBitcoinEnabled )
        {   
            _isBitcoinEnabled = true;
            LANRITORDebug.Log("bitcoin plugin component available");
        }

    }

    public static IEnumerator CheckInternetConnection(MonoBehaviour target, Action<bool> action)
    {
        // Polls once per frame until the cache system is ready, and only then clears the cache.
        while (!Caching.ready)
            yield return null;

        Caching.CleanCache();

        WWW www = new WWW(URL_ONLINE_CHECK);
        yield return www;
        // Any request error, not only a lack of connection, makes the callback receive false.
        if (www.error != null)
        {
            LANRITORDebug.Log(www.error);
            action(false);
        }
        else
        {
            action(true);
        }
        // Disposal happens after the callback, so the action runs before the request is released.
        www.Dispose();
    }
}
