/*
 * Connects the game to App42 storage and a public bitcoin exchange-rate service through static
 * methods that wrap App42 calls in success and fail handlers. Awake fills the shared admin user
 * name, app index and coroutine target only while they are unset, and the storage, authentication
 * and rate calls read them, so a component must have woken first. Bank state is written to BANK by
 * InitializeBankData and read back into bitCoinBank by GetBitCoinData; awards are inserted into
 * UserWallets. Reset clears the coroutine target.
 */
using System.Collections;
using UnityEngine;
using JsonFx.Json;
using SimpleJSON;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;
using com.shephertz.app42.paas.sdk.csharp.game;

public class LANRITORBitcoinPlugin : LANRITORPlugin
{
    public static readonly string NEED_COMPONENT = "ERROR, add LANRITORBitcoinPlugin script component to this gameobject to enable bitcoin plugin functionality";
    public static readonly string NEED_APP42_COMPONENT = "ERROR, add LANRITORApp42Plugin script component to this gameobject to enable bitcoin plugin functionality";
    public static readonly string BITCOIN_ERROR = "error";

    //bitcoin collection

    #region PUBLIC

    //constants
    public static readonly string COLLECTION_BITCOIN_USER = "BitCoinUser";

    // properties
    public static string adminUserName;
    /// <summary>
    /// Slot in the LANRITORApp42PluginConfig arrays; assigned only inside Awake's first branch, so
    /// it stays 0 if adminUserName was already filled.
    /// </summary>
    public static int app42BitcoinAppIndex;
    /// <summary>
    /// MonoBehaviour that runs this static class's coroutines.
    /// </summary>
    public static MonoBehaviour coroutineTarget;
    /// <summary>
    /// Last bank record read by GetBitCoinData.
    /// </summary>
    public static ModelBank bitCoinBank;

    #endregion PUBLIC
    #region PRIVATE

    //constants
    private static readonly string COLLECTION_USER_WALLET = "UserWallets";
    private static readonly string COLLECTION_BANK = "BANK";

    public static readonly string NAME = "name";
    private static readonly string NAME_VAL = "lanritor";

    #endregion PRIVATE


    /// <summary>
    /// Calls the base Awake first, then sets the statics only when unset, so later instances keep
    /// the first values.
    /// </summary>
    public new void Awake()
    {
        base.Awake();

        if (string.IsNullOrEmpty(adminUserName))
        {
            app42BitcoinAppIndex = (int)LANRITORApp42PluginConfig.APPS.BITCOIN_WALLET;
            adminUserName = LANRITORApp42PluginConfig.adminUserName[app42BitcoinAppIndex];
        }

        if (coroutineTarget == null)
        {
            coroutineTarget = this;
        }
    }

    #region FUNC

    #region PUBLIC

    /// <summary>
    /// Checks the bitcoin and App42 components in that order, reports only the first missing one
    /// through OnFail, then returns.
    /// </summary>
    public static void StartPlugin(LANRITORPluginEventHandler OnSuccess, LANRITORPluginEventHandler OnFail)
    {
        // sanity check
        if (!isBitcoinEnabled)
        {
            LANRITORDebug.Log(NEED_COMPONENT);
            OnFail(NEED_COMPONENT);
            return;
        }
        if (!isApp42Enabled)
        {
            LANRITORDebug.Log(NEED_APP42_COMPONENT);
            OnFail(NEED_APP42_COMPONENT);
            return;
        }
    }

    // utilities
    public static void InitializeBankData(LANRITORPluginEventHandler OnSuccess, LANRITORPluginEventHandler OnFail)
    {

        ModelBank modelBank = new ModelBank();
        modelBank.name = NAME_VAL;
        modelBank.amount = "0";
        // The document is passed with key NAME and value NAME_VAL, the same pair GetBitCoinData
        // searches by.
        string jsonDoc = JsonWriter.Serialize(modelBank);

        LANRITORPluginEventHandler SuccessEvent = null;
        LANRITORPluginEventHandler FailEvent = null;

        SuccessEvent = delegate(object data) {
            // The App42 response is cast to Storage; any other type throws InvalidCastException.
            Storage storage = (Storage)data;
            OnSuccess(storage);
        };

        FailEvent = delegate(object data) {
            OnFail(data);
        };

        // create bank data
        LANRITORApp42Plugin.UpdateOrInsertUserDataByKeyValue(adminUserName, app42BitcoinAppIndex, string.Empty, COLLECTION_BANK,
        NAME, NAME_VAL, jsonDoc, SuccessEvent, FailEvent);
    }

    public static void GetBitCoinData(LANRITORPluginEventHandler OnSuccess, LANRITORPluginEventHandler OnFail)
    {

        LANRITORPluginEventHandler SuccessEvent = null;
        LANRITORPluginEventHandler FailEvent = null;

        SuccessEvent = delegate(object data) {
            Storage storage = (Storage)data;
            // Only the first document in the response list is read.
            string responseJson = storage.GetJsonDocList()[0].GetJsonDoc();
            // Cached in the static bitCoinBank before OnSuccess receives it.
            bitCoinBank = JsonReader.Deserialize<ModelBank>(responseJson);
            OnSuccess(bitCoinBank);
        };

        FailEvent = delegate(object data) {
            OnFail(data);
        };

        LANRITORApp42Plugin.FindUserDataByKeyValue(adminUserName, app42BitcoinAppIndex, string.Empty, COLLECTION_BANK,
		NAME, NAME_VAL, SuccessEvent, FailEvent);
    }

    /// <summary>
    /// Signs in the configured admin user with the password at the same app index; the wrapper
    /// forwards App42's response or exception to the caller.
    /// </summary>
    public static void AuthenticateUserFirst(LANRITORPluginEventHandler OnSuccess, LANRITORPluginEventHandler OnFail)
    {
        UnityCallBack callback = new UnityCallBack();
        callback.OnCallbackSuccess = delegate(object data) {
            OnSuccess(data);
        };
        callback.OnCallbackFail = delegate(object data) {
            OnFail(data);
        };
        aswangapocalypse.BitCoinManager.Instance.us.Authenticate(adminUserName, LANRITORApp42PluginConfig.adminPassword[app42BitcoinAppIndex], callback);
    }
    #region BITCOIN

    /// <summary>
    /// Needs coroutineTarget, which is null before any Awake and after Reset.
    /// </summary>
    public static void GetConversionRates(int usDollarVal, LANRITORPluginEventHandler OnSuccess, LANRITORPluginEventHandler OnFail)
    {
        coroutineTarget.StartCoroutine(IEGetConversionRates(usDollarVal, OnSuccess, OnFail));
    }

    protected static IEnumerator IEGetConversionRates(int usDollarVal, LANRITORPluginEventHandler OnSuccess, LANRITORPluginEventHandler OnFail)
    {
        // The dollar amount is appended to the query, e.g. 100 ends it with value=100; using
        // disposes the request after the handlers run.
        using (WWW www = new WWW(LANRITORBitcoinPluginConfig.BLOCKCHAIN_BITCOIN_EXCHANGE_RATES_URL + usDollarVal))
        {
            // wait for www to finish downloading 
            yield return www;

            // A null error means success; the raw response text is passed on unparsed.
            if (www.error == null)
            {
                // call back success event
                OnSuccess(www.text);
            }
            else
            {
                // call back fail event
                OnFail(www.error);

            }
        }
    }

    public static void AcquireBitCoinsForAddress(string bitcoinAddress, float amount, LANRITORPluginEventHandler OnSuccess, LANRITORPluginEventHandler OnFail)
    {

        // data
        ModelUserWallet modelUserWallet = new ModelUserWallet();
        modelUserWallet.address = bitcoinAddress;
        // float.ToString and DateTime.ToString use the current culture, so number and date formats
        // vary with device locale.
        modelUserWallet.amount = amount.ToString();
        modelUserWallet.timestamp = LANRITORHelper.GetUTCTimeStampNow().ToString();
        modelUserWallet.gmtDate = System.DateTime.UtcNow.ToString();

        string jsonDoc = JsonWriter.Serialize(modelUserWallet);

        LANRITORPluginEventHandler SuccessEvent = null;
        LANRITORPluginEventHandler FailEvent = null;

        SuccessEvent = delegate(object data) {
            Storage storage = (Storage)data;
            OnSuccess(storage);
        };

        FailEvent = delegate(object data) {
            OnFail(data);
        };

        // insert user wallet
        LANRITORApp42Plugin.InsertUserData(adminUserName, app42BitcoinAppIndex, string.Empty, COLLECTION_USER_WALLET, jsonDoc,
                                          SuccessEvent, FailEvent);
    }

    /// <summary>
    /// Adds the call name to the caller's jsonBody in place, then runs the custom code with the
    /// caller's user, app index and session rather than the admin ones.
    /// </summary>
    public static void AwardTopRankers(string userName, int appIndex, string sessionId, JSONClass jsonBody, LANRITORPluginEventHandler OnSuccess, LANRITORPluginEventHandler OnFail)
    {
        jsonBody.Add("call", "awardtoprankers");
        LANRITORApp42Plugin.DoCustomCode(userName, appIndex, sessionId, "BitcoinCustomBackend", jsonBody, OnSuccess, OnFail);
    }


    
    #endregion BITCOIN

    #endregion PUBLIC
    #region PRIVATE

    /// <summary>
    /// Clearing coroutineTarget lets the next Awake reassign it; until then GetConversionRates has
    /// no target.
    /// </summary>
    public static void ResetVars(){
        coroutineTarget = null;
    }

    public static void Reset()
    {
        ResetVars();
    }


    #endregion PRIVATE

    #endregion FUNC

}

#region CLASSES
/// <summary>
/// Bank record serialized by JsonFx; amount is kept as a string.
/// </summary>
public class ModelBank
{
    public string name;
    public string amount;

    public ModelBank()
    {
    }

    public override string ToString()
    {
        return "name: " + name
        + ", amount: " + amount
        ;
    }
}

/// <summary>
/// One amount for an address, with the UTC timestamp and date it was recorded.
/// </summary>
class ModelUserWallet
{
    public string address;
    public string amount;
    public string timestamp;
    public string gmtDate;

    public ModelUserWallet()
    {
    }

    public override string ToString()
    {
        return "address: " + address
        + ", amount: " + amount
        + ", timestamp: " + timestamp
        + ", gmtDate: " + gmtDate;

    }
}
class ModelBitcoinUser
{
    public string name;
    public string fbid;
    public string bitcoinAddress;

    public ModelBitcoinUser()
    {
    }
}
#endregion CLASSES
