/*
 * Holds a profile picture's url, empty until set, and whether it is a silhouette.
 */
using UnityEngine;


//------------------------------------------------------------------------------
public class LPIFBUserProfilePic {
  public string url = string.Empty;
  public bool is_silhouette;

  //------------------------------------------------------------------------------	
  public LPIFBUserProfilePic() {
  }
}
