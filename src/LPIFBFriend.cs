/*
 * Holds a friend's id and name, both empty until set, and prints them joined by a colon.
 */
using UnityEngine;


//------------------------------------------------------------------------------
public class LPIFBFriend {
  public string id = string.Empty;
  public string name = string.Empty;

  //------------------------------------------------------------------------------	
  public LPIFBFriend() {
  }

  //------------------------------------------------------------------------------
  public override string ToString() {
    // An id "42" and name "Ann" give "42:Ann".
    return id + LANRITORHelper.COLON + name;
  }
}
