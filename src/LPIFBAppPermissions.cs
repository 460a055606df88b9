/*
 * Holds a list of permission entries and checks whether a named permission, or every permission in
 * the configured required scope, has a status equal to LANRITORHelper.GRANTED.
 * IsRequiredPermissionsAllGranted splits REQUIRED_PERMISSIONS_SCOPE on the comma separator and
 * passes each token to IsPermissionGranted, stopping at the first one that fails.
 */
using UnityEngine;

using System;
using System.Text;
using System.Linq;

using JsonFx.Json;

//------------------------------------------------------------------------------
public class LPIFBAppPermissions {
  /// <summary>
  /// Starts as an empty array rather than null, so the loops run zero times and every
  /// IsPermissionGranted call returns false.
  /// </summary>
  public LPIFBPermission[] data = new LPIFBPermission[0];
	
  //------------------------------------------------------------------------------
  public LPIFBAppPermissions() {
  }

  //------------------------------------------------------------------------------
  public override string ToString() {
    StringBuilder sb = new StringBuilder();		
    for (int i = 0; i < data.Length; i++) {        
      // Every entry, the last included, is followed by the separator; an empty array gives an
      // empty string.
      sb.Append(data[i].ToString() + LANRITORHelper.COMMA);
    }		
    return sb.ToString();
  }

  //------------------------------------------------------------------------------
  public bool IsRequiredPermissionsAllGranted() {
    string[] requiredPermissionsTokens = LANRITORFacebookPluginConfig.REQUIRED_PERMISSIONS_SCOPE.Split(LANRITORHelper.COMMA.ToCharArray());
    for (int i = 0; i < requiredPermissionsTokens.Length; i++) {
      if (!IsPermissionGranted(requiredPermissionsTokens[i])) {
        return false;
      }
    }
    return true;
  }

  //------------------------------------------------------------------------------
  public bool IsPermissionGranted(string permissionToCheck) {
    LPIFBPermission perm = null;
    for (int i = 0; i < data.Length; i++) {
      perm = data[i];
      if (perm.permission.Equals(permissionToCheck)) {
        // Only the first entry with a matching name decides; later duplicates are ignored, and the
        // name match is case-sensitive.
        return perm.status.Equals(LANRITORHelper.GRANTED);
      }
    }
    // A permission with no entry counts as not granted.
    return false;
  }
}
