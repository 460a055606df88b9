/// <summary>
/// Admin data payloads whose constructors stamp dataContent with a collection name from
/// LANRITORApp42Plugin; the version type starts all four platforms at 0.0.1.
/// </summary>
public class AdminDataContentBitcoinNextTrigger : AdminDataContent
{
 
    public string nextTrigger;

	public AdminDataContentBitcoinNextTrigger()
	{
		nextTrigger = string.Empty;
		// Runs after the base constructor, so this replaces the client-version collection name it
		// set.
		dataContent = LANRITORApp42Plugin.COLLECTION_ADMIN_DATA_BITCOIN_REWARD_TRIGGER;
	}
}

public class AdminDataContentVersion : AdminDataContent
{
  public string ios_ver;
  public string android_ver;
  public string mac_ver;
  public string win_ver;

  public AdminDataContentVersion()
  {
    ios_ver = "0.0.1";
    android_ver = "0.0.1";
    mac_ver = "0.0.1";
    win_ver = "0.0.1";
  }
}

public class AdminDataContent
{

  public string dataContent;
  public AdminDataContent()
  {
    dataContent = LANRITORApp42Plugin.COLLECTION_ADMIN_DATA_CLIENT_VER;
  }
}
