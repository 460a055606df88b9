/*
 * Pairs a permission name with its status string, both empty by default, and renders them as name,
 * colon separator, status.
 */
using UnityEngine;


//------------------------------------------------------------------------------
public class LPIFBPermission {
  public string permission = string.Empty;
  public string status = string.Empty;

  //------------------------------------------------------------------------------	
  public LPIFBPermission() {
  }

  //------------------------------------------------------------------------------
  public override string ToString() {
    return permission + LANRITORHelper.COLON + status;
  }
}
