public class LANRITORFacebookPlugin : LANRITORPlugin
{
    // const, so LANRITORFacebookPluginConfig's static readonly scopes can be built from them
    public const string PERMISSION_EMAIL = "email";
    public const string PERMISSION_PUBLISH = "publish_actions";
    public const string PERMISSION_USER_FRIENDS = "user_friends";

    public static readonly string NEED_COMPONENT = "ERROR, add LANRITORFacebookPlugin script component to this gameobject to enable facebook plugin functionality";
    public static readonly string INIT_FAILED = "ERROR, facebook did not initialize";

    #region FUNC

    #region PUBLIC

    /// <summary>
    /// Initializes FB. OnSuccess(null) when init completes, OnHideUnity(bool isGameShown) when FB shows or hides the
    /// game, OnFail(string) when the component is missing or FB is still not initialized.
    /// </summary>
    public static void StartPlugin(LANRITORPluginEventHandler OnSuccess, LANRITORPluginEventHandler OnHideUnity, LANRITORPluginEventHandler OnFail)
    {
        // sanity check
        if (!isFacebookEnabled)
        {
            LANRITORDebug.Log(NEED_COMPONENT);
            OnFail(NEED_COMPONENT);
            return;
        }

        FB.Init(delegate() {
            if (FB.IsInitialized)
            {
                OnSuccess(null);
            }
            else
            {
                OnFail(INIT_FAILED);
            }
        }, delegate(bool isGameShown) {
            OnHideUnity(isGameShown);
        });
    }

    /// <summary>
    /// Logs in with the standard permissions. OnSuccess(string result text) once FB.UserId and FB.AccessToken are set,
    /// OnFail(string error), OnCancelled(string result text) when the user did not log in.
    /// </summary>
    public static void Login(LANRITORPluginEventHandler OnSuccess, LANRITORPluginEventHandler OnFail, LANRITORPluginEventHandler OnCancelled)
    {
        FB.Login(LANRITORFacebookPluginConfig.STANDARD_PERMISSIONS_SCOPE, delegate(FBResult result) {
            if (result.Error != null)
            {
                OnFail(result.Error);
            }
            else if (!FB.IsLoggedIn)
            {
                OnCancelled(result.Text);
            }
            else
            {
                OnSuccess(result.Text);
            }
        });
    }

    #endregion PUBLIC
    #region PRIVATE

    public static void Reset()
    {
        if (FB.IsLoggedIn)
        {
            FB.Logout();
        }
    }

    #endregion PRIVATE

    #endregion FUNC
}
