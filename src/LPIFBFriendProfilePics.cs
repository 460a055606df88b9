using UnityEngine;

using System.Collections.Generic;

using JsonFx.Json;

//------------------------------------------------------------------------------
public class LPIFBFriendProfilePics {
  /// <summary>
  /// Key = user_id
  /// Value = LPIFBUserProfilePic
  /// </summary>
  public Dictionary<string, LPIFBUserProfilePic> data = new Dictionary<string, LPIFBUserProfilePic>();

  //------------------------------------------------------------------------------
  public LPIFBFriendProfilePics() {
	}
}
