//------------------------------------------------------------------------------
public static class LANRITORFacebookPluginConfig {
  //------------------------------------------------------------------------------
	public static readonly string STANDARD_PERMISSIONS_SCOPE = 
    LANRITORFacebookPlugin.PERMISSION_EMAIL + LANRITORHelper.COMMA + 
    LANRITORFacebookPlugin.PERMISSION_PUBLISH + LANRITORHelper.COMMA + 
    LANRITORFacebookPlugin.PERMISSION_USER_FRIENDS;

  //------------------------------------------------------------------------------
	public static readonly string REQUIRED_PERMISSIONS_SCOPE =
    LANRITORFacebookPlugin.PERMISSION_EMAIL;

  //------------------------------------------------------------------------------
  public static int FRIENDS_GET_LIMIT = 10;
}
