using System;
using System.Collections.Generic;
using JsonFx.Json;
using SimpleJSON;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.avatar;
using com.shephertz.app42.paas.sdk.csharp.customcode;
using com.shephertz.app42.paas.sdk.csharp.pushNotification;
using com.shephertz.app42.paas.sdk.csharp.social;
using com.shephertz.app42.paas.sdk.csharp.storage;
using com.shephertz.app42.paas.sdk.csharp.upload;
using com.shephertz.app42.paas.sdk.csharp.user;

public class LANRITORApp42Plugin : LANRITORPlugin
{
    public static readonly string NEED_COMPONENT = "ERROR, add LANRITORApp42Plugin script component to this gameobject to enable app42 plugin functionality";
    public static readonly string NO_DEVICE_TOKEN = "ERROR, no push device token received yet";

    #region PUBLIC

    //constants
    // const, as the AdminDataContent models read them in their constructors
    public const string COLLECTION_ADMIN_DATA_CLIENT_VER = "clientVersion";
    public const string COLLECTION_ADMIN_DATA_BITCOIN_REWARD_TRIGGER = "bitcoinRewardTrigger";

    // properties
    /// <summary>
    /// One ServiceAPI per (userName, appIndex), under ConstructServiceAPIDictionaryKey. StartPlugin registers it; any
    /// other call gets or creates it, so calls for a user other than the one started work too.
    /// </summary>
    public static Dictionary<string, ServiceAPI> serviceAPIs = new Dictionary<string, ServiceAPI>();
    /// <summary>
    /// Set by the native push plug-in through OnPushDeviceToken; kept across Reset, as it belongs to the device.
    /// </summary>
    public static string pushDeviceToken = string.Empty;

    #endregion PUBLIC
    #region PRIVATE

    //constants
    // the key of the admin documents
    internal const string DATA_CONTENT = "dataContent";
    private static readonly string FILE_VERSION_SEPARATOR = "_";

    private static LANRITORPluginEventHandler OnNotificationInit;
    private static LANRITORPluginEventHandler OnNotificationReceived;

    #endregion PRIVATE

    #region FUNC

    #region PUBLIC

    public static string ConstructServiceAPIDictionaryKey(string userName, string appIndex)
    {
        return userName + LANRITORHelper.COLON + appIndex;
    }

    public static bool IsAppInitialized(string userName, int appIndex)
    {
        return serviceAPIs.ContainsKey(ConstructServiceAPIDictionaryKey(userName, appIndex.ToString()));
    }

    /// <summary>
    /// Checks the connection once, then registers the ServiceAPI. OnSuccess(string dictionary key);
    /// OnFail(NEED_COMPONENT) or OnFail(LANRITORNoInternetConnectionError).
    /// </summary>
    public static void StartPlugin(string userName, int appIndex, LANRITORPluginEventHandler OnSuccess, LANRITORPluginEventHandler OnFail)
    {
        // sanity check
        if (!isApp42Enabled || LANRITORPluginMonobehaviourInstance == null)
        {
            LANRITORDebug.Log(NEED_COMPONENT);
            OnFail(NEED_COMPONENT);
            return;
        }

        LANRITORPluginMonobehaviourInstance.StartCoroutine(CheckInternetConnection(LANRITORPluginMonobehaviourInstance, delegate(bool isConnected) {
            if (!isConnected)
            {
                OnFail(new LANRITORNoInternetConnectionError());
                return;
            }
            GetServiceAPI(userName, appIndex);
            OnSuccess(ConstructServiceAPIDictionaryKey(userName, appIndex.ToString()));
        }));
    }

    // backend and admin

    /// <summary>
    /// Adds the admin documents (AdminDataContentVersion, then AdminDataContentBitcoinNextTrigger) to the app's admin
    /// collection when missing; existing ones are kept. OnSuccess(Storage of the trigger document).
    /// </summary>
    public static void InitializeAppBackend(string userName, int appIndex, LANRITORPluginEventHandler OnSuccess, LANRITORPluginEventHandler OnFail)
    {
        InsertAdminDataIfMissing(userName, appIndex, new AdminDataContentVersion(), delegate(object data) {
            InsertAdminDataIfMissing(userName, appIndex, new AdminDataContentBitcoinNextTrigger(), OnSuccess, OnFail);
        }, OnFail);
    }

    /// <summary>
    /// OnSuccess(bool): whether clientVersion equals the stored version of this platform.
    /// </summary>
    public static void CheckClientVersion(string userName, int appIndex, string clientVersion, LANRITORPluginEventHandler OnSuccess, LANRITORPluginEventHandler OnFail)
    {
        FindUserDataByKeyValue(userName, appIndex, null, LANRITORApp42PluginConfig.adminCollection[appIndex], DATA_CONTENT, COLLECTION_ADMIN_DATA_CLIENT_VER, delegate(object data) {
            OnSuccess(GetPlatformVersion(Document<AdminDataContentVersion>((Storage)data)) == clientVersion);
        }, OnFail);
    }

    // users

    /// <summary>
    /// Creates the user, then logs it in. OnSuccess(User) with its sessionId.
    /// </summary>
    public static void CreateUser(string userName, int appIndex, string newUserName, string newPassword, string newEmail, LANRITORPluginEventHandler OnSuccess, LANRITORPluginEventHandler OnFail)
    {
        UserService userService = Prepare(GetServiceAPI(userName, appIndex).BuildUserService(), appIndex, null);

        UnityCallBack callback = new UnityCallBack();
        callback.OnCallbackSuccess = delegate(object data) {
            // a created user has no session yet
            userService.Authenticate(newUserName, newPassword, CallBack(OnSuccess, OnFail));
        };
        callback.OnCallbackFail = OnFail;

        userService.CreateUser(newUserName, newPassword, newEmail, callback);
    }

    /// <summary>
    /// OnSuccess(User) with its sessionId.
    /// </summary>
    public static void LoginUser(string userName, int appIndex, string loginUserName, string loginPassword, LANRITORPluginEventHandler OnSuccess, LANRITORPluginEventHandler OnFail)
    {
        UserService userService = Prepare(GetServiceAPI(userName, appIndex).BuildUserService(), appIndex, null);
        userService.Authenticate(loginUserName, loginPassword, CallBack(OnSuccess, OnFail));
    }

    /// <summary>
    /// OnSuccess(App42Response).
    /// </summary>
    public static void LogoutUser(string userName, int appIndex, string sessionId, LANRITORPluginEventHandler OnSuccess, LANRITORPluginEventHandler OnFail)
    {
        UserService userService = Prepare(GetServiceAPI(userName, appIndex).BuildUserService(), appIndex, null);
        userService.Logout(sessionId, CallBack(OnSuccess, OnFail));
    }

    // storage, in the app's database

    /// <summary>
    /// OnSuccess(Storage) with the saved documents.
    /// </summary>
    public static void UpdateOrInsertUserDataByKeyValue(string userName, int appIndex, string sessionId, string collection, string key, string value, string jsonDoc, LANRITORPluginEventHandler OnSuccess, LANRITORPluginEventHandler OnFail)
    {
        StorageService storageService = Prepare(GetServiceAPI(userName, appIndex).BuildStorageService(), appIndex, sessionId);
        storageService.SaveOrUpdateDocumentByKeyValue(LANRITORApp42PluginConfig.databaseNames[appIndex], collection, key, value, jsonDoc, CallBack(OnSuccess, OnFail));
    }

    /// <summary>
    /// OnSuccess(Storage) with the matching documents; none: OnFail(App42NotFoundException).
    /// </summary>
    public static void FindUserDataByKeyValue(string userName, int appIndex, string sessionId, string collection, string key, string value, LANRITORPluginEventHandler OnSuccess, LANRITORPluginEventHandler OnFail)
    {
        StorageService storageService = Prepare(GetServiceAPI(userName, appIndex).BuildStorageService(), appIndex, sessionId);
        storageService.FindDocumentByKeyValue(LANRITORApp42PluginConfig.databaseNames[appIndex], collection, key, value, CallBack(OnSuccess, OnFail));
    }

    /// <summary>
    /// OnSuccess(Storage) with the inserted document.
    /// </summary>
    public static void InsertUserData(string userName, int appIndex, string sessionId, string collection, string jsonDoc, LANRITORPluginEventHandler OnSuccess, LANRITORPluginEventHandler OnFail)
    {
        StorageService storageService = Prepare(GetServiceAPI(userName, appIndex).BuildStorageService(), appIndex, sessionId);
        storageService.InsertJSONDocument(LANRITORApp42PluginConfig.databaseNames[appIndex], collection, jsonDoc, CallBack(OnSuccess, OnFail));
    }

    // custom code and files

    /// <summary>
    /// OnSuccess(App42Response) of the custom code.
    /// </summary>
    public static void DoCustomCode(string userName, int appIndex, string sessionId, string customCodeName, JSONClass jsonBody, LANRITORPluginEventHandler OnSuccess, LANRITORPluginEventHandler OnFail)
    {
        CustomCodeService customCodeService = Prepare(GetServiceAPI(userName, appIndex).BuildCustomCodeService(), appIndex, sessionId);
        customCodeService.RunJavaCode(customCodeName, jsonBody, CallBack(OnSuccess, OnFail));
    }

    /// <summary>
    /// The file of a version is uploaded as fileName + "_" + version (fileName alone when the version is empty).
    /// OnSuccess(string url).
    /// </summary>
    public static void GetFileUrlByVersion(string userName, int appIndex, string fileName, string version, LANRITORPluginEventHandler OnSuccess, LANRITORPluginEventHandler OnFail)
    {
        UploadService uploadService = Prepare(GetServiceAPI(userName, appIndex).BuildUploadService(), appIndex, null);
        string versionedFileName = string.IsNullOrEmpty(version) ? fileName : fileName + FILE_VERSION_SEPARATOR + version;

        UnityCallBack callback = new UnityCallBack();
        callback.OnCallbackSuccess = delegate(object data) {
            Upload upload = (Upload)data;
            OnSuccess(upload.GetFileList()[0].GetUrl());
        };
        callback.OnCallbackFail = OnFail;

        uploadService.GetFileByName(versionedFileName, callback);
    }

    // facebook through app42 (OnSuccess(App42Response) unless said otherwise)

    public static void LinkUserToFB(string userName, int appIndex, string fbid, string fbAccessToken, LANRITORPluginEventHandler OnSuccess, LANRITORPluginEventHandler OnFail)
    {
        SocialService socialService = Prepare(GetServiceAPI(userName, appIndex).BuildSocialService(), appIndex, null);
        socialService.LinkUserFacebookAccount(userName, fbAccessToken, CallBack(OnSuccess, OnFail));
    }

    public static void ShareLinkOnFB(string userName, int appIndex, string fbAccessToken, string link, string message, LANRITORPluginEventHandler OnSuccess, LANRITORPluginEventHandler OnFail)
    {
        SocialService socialService = Prepare(GetServiceAPI(userName, appIndex).BuildSocialService(), appIndex, null);
        socialService.FacebookLinkPost(fbAccessToken, link, message, CallBack(OnSuccess, OnFail));
    }

    public static void ShareLinkOnFBWithThumbnail(string userName, int appIndex, string fbAccessToken, string link, string message, string pictureUrl, string fileName, string description, LANRITORPluginEventHandler OnSuccess, LANRITORPluginEventHandler OnFail)
    {
        SocialService socialService = Prepare(GetServiceAPI(userName, appIndex).BuildSocialService(), appIndex, null);
        socialService.FacebookLinkPostWithCustomThumbnail(fbAccessToken, link, message, pictureUrl, fileName, description, CallBack(OnSuccess, OnFail));
    }

    public static void UpdateFBStatus(string userName, int appIndex, string fbid, string fbAccessToken, string status, LANRITORPluginEventHandler OnSuccess, LANRITORPluginEventHandler OnFail)
    {
        SocialService socialService = Prepare(GetServiceAPI(userName, appIndex).BuildSocialService(), appIndex, null);
        socialService.UpdateFacebookStatus(userName, status, CallBack(OnSuccess, OnFail));
    }

    public static void PostToWall(string userName, int appIndex, string fbAccessToken, string fileName, string filePath, string message, LANRITORPluginEventHandler OnSuccess, LANRITORPluginEventHandler OnFail)
    {
        SocialService socialService = Prepare(GetServiceAPI(userName, appIndex).BuildSocialService(), appIndex, null);
        socialService.FacebookPublishStream(fbAccessToken, fileName, filePath, message, CallBack(OnSuccess, OnFail));
    }

    /// <summary>
    /// OnSuccess(Avatar).
    /// </summary>
    public static void UpdateAvatarFromFB(string userName, int appIndex, string fbid, string fbAccessToken, string avatarName, string avatarDescription, LANRITORPluginEventHandler OnSuccess, LANRITORPluginEventHandler OnFail)
    {
        AvatarService avatarService = Prepare(GetServiceAPI(userName, appIndex).BuildAvatarService(), appIndex, null);
        avatarService.CreateAvatarFromFacebook(avatarName, userName, fbAccessToken, avatarDescription, CallBack(OnSuccess, OnFail));
    }

    /// <summary>
    /// OnSuccess(Avatar); none: OnFail(App42NotFoundException).
    /// </summary>
    public static void GetAvatar(string userName, int appIndex, string fbid, string fbAccessToken, string avatarName, LANRITORPluginEventHandler OnSuccess, LANRITORPluginEventHandler OnFail)
    {
        AvatarService avatarService = Prepare(GetServiceAPI(userName, appIndex).BuildAvatarService(), appIndex, null);
        avatarService.GetAvatarByName(avatarName, userName, CallBack(OnSuccess, OnFail));
    }

    /// <summary>
    /// OnSuccess(Avatar) that was deleted; none: OnFail(App42NotFoundException).
    /// </summary>
    public static void DeleteAvatar(string userName, int appIndex, string fbid, string fbAccessToken, string avatarName, LANRITORPluginEventHandler OnSuccess, LANRITORPluginEventHandler OnFail)
    {
        AvatarService avatarService = Prepare(GetServiceAPI(userName, appIndex).BuildAvatarService(), appIndex, null);
        avatarService.DeleteAvatarByName(avatarName, userName, CallBack(OnSuccess, OnFail));
    }

    // push notifications

    /// <summary>
    /// Called with the device token (string) when it arrives.
    /// </summary>
    public static void SetNotificationInitCallback(LANRITORPluginEventHandler OnInit)
    {
        OnNotificationInit = OnInit;
    }

    /// <summary>
    /// Called with the message (string) of each push received.
    /// </summary>
    public static void SetNotificationReceivedCallback(LANRITORPluginEventHandler OnReceived)
    {
        OnNotificationReceived = OnReceived;
    }

    /// <summary>
    /// Stores pushDeviceToken for the user. OnSuccess(App42Response); no token yet: OnFail(NO_DEVICE_TOKEN).
    /// </summary>
    public static void RegisterDeviceToken(string userName, int appIndex, string sessionId, string deviceType, LANRITORPluginEventHandler OnSuccess, LANRITORPluginEventHandler OnFail)
    {
        if (string.IsNullOrEmpty(pushDeviceToken))
        {
            OnFail(NO_DEVICE_TOKEN);
            return;
        }
        PushNotificationService pushService = Prepare(GetServiceAPI(userName, appIndex).BuildPushNotificationService(), appIndex, sessionId);
        pushService.StoreDeviceToken(userName, pushDeviceToken, deviceType, CallBack(OnSuccess, OnFail));
    }

    /// <summary>
    /// OnSuccess(App42Response).
    /// </summary>
    public static void UnRegisterAllDeviceTokens(string userName, int appIndex, string sessionId, LANRITORPluginEventHandler OnSuccess, LANRITORPluginEventHandler OnFail)
    {
        PushNotificationService pushService = Prepare(GetServiceAPI(userName, appIndex).BuildPushNotificationService(), appIndex, sessionId);
        pushService.DeleteAllDevices(userName, CallBack(OnSuccess, OnFail));
    }

    /// <summary>
    /// OnSuccess(App42Response).
    /// </summary>
    public static void SendPushNotification(string userName, int appIndex, string sessionId, string targetUserName, string message, LANRITORPluginEventHandler OnSuccess, LANRITORPluginEventHandler OnFail)
    {
        PushNotificationService pushService = Prepare(GetServiceAPI(userName, appIndex).BuildPushNotificationService(), appIndex, sessionId);
        pushService.SendPushMessageToUser(targetUserName, message, CallBack(OnSuccess, OnFail));
    }

    // messages from the native push plug-in (UnitySendMessage to this component)

    public void OnPushDeviceToken(string deviceToken)
    {
        pushDeviceToken = deviceToken;
        if (OnNotificationInit != null)
        {
            OnNotificationInit(deviceToken);
        }
    }

    public void OnPushNotificationReceived(string message)
    {
        if (OnNotificationReceived != null)
        {
            OnNotificationReceived(message);
        }
    }

    #endregion PUBLIC
    #region PRIVATE

    internal static ServiceAPI GetServiceAPI(string userName, int appIndex)
    {
        string key = ConstructServiceAPIDictionaryKey(userName, appIndex.ToString());
        ServiceAPI serviceAPI;
        if (!serviceAPIs.TryGetValue(key, out serviceAPI))
        {
            serviceAPI = new ServiceAPI(LANRITORApp42PluginConfig.apiKeys[appIndex], LANRITORApp42PluginConfig.secretKeys[appIndex]);
            serviceAPIs[key] = serviceAPI;
        }
        return serviceAPI;
    }

    // the app's admin key when it has one, and the user's session when given
    private static T Prepare<T>(T service, int appIndex, string sessionId) where T : App42Service
    {
        if (!string.IsNullOrEmpty(LANRITORApp42PluginConfig.adminKeys[appIndex]))
        {
            service.SetAdminKey(LANRITORApp42PluginConfig.adminKeys[appIndex]);
        }
        if (!string.IsNullOrEmpty(sessionId))
        {
            service.SetSessionId(sessionId);
        }
        return service;
    }

    private static UnityCallBack CallBack(LANRITORPluginEventHandler OnSuccess, LANRITORPluginEventHandler OnFail)
    {
        UnityCallBack callback = new UnityCallBack();
        callback.OnCallbackSuccess = OnSuccess;
        callback.OnCallbackFail = OnFail;
        return callback;
    }

    private static void InsertAdminDataIfMissing(string userName, int appIndex, AdminDataContent adminData, LANRITORPluginEventHandler OnSuccess, LANRITORPluginEventHandler OnFail)
    {
        string collection = LANRITORApp42PluginConfig.adminCollection[appIndex];
        FindUserDataOrNull(userName, appIndex, null, collection, DATA_CONTENT, adminData.dataContent, delegate(Storage storage) {
            if (storage != null)
            {
                OnSuccess(storage);
                return;
            }
            InsertUserData(userName, appIndex, null, collection, JsonWriter.Serialize(adminData), OnSuccess, OnFail);
        }, OnFail);
    }

    // FindUserDataByKeyValue with null for "no such document" instead of OnFail(App42NotFoundException)
    internal static void FindUserDataOrNull(string userName, int appIndex, string sessionId, string collection, string key, string value, Action<Storage> OnResult, LANRITORPluginEventHandler OnFail)
    {
        FindUserDataByKeyValue(userName, appIndex, sessionId, collection, key, value, delegate(object data) {
            OnResult((Storage)data);
        }, delegate(object data) {
            if (data is App42NotFoundException)
            {
                OnResult(null);
                return;
            }
            OnFail(data);
        });
    }

    // the first document, or null when there is none
    internal static T Document<T>(Storage storage) where T : class
    {
        return storage == null ? null : JsonReader.Deserialize<T>(storage.GetJsonDocList()[0].GetJsonDoc());
    }

    internal static string GetPlatformVersion(AdminDataContentVersion versions)
    {
#if UNITY_IPHONE
        return versions.ios_ver;
#elif UNITY_ANDROID
        return versions.android_ver;
#elif UNITY_STANDALONE_OSX
        return versions.mac_ver;
#else
        return versions.win_ver;
#endif
    }

    public static void Reset()
    {
        serviceAPIs.Clear();
        OnNotificationInit = null;
        OnNotificationReceived = null;
    }

    #endregion PRIVATE

    #endregion FUNC
}
