/*
 * Holds a list of friend entries and renders it as text by joining each entry's ToString output
 * with the comma separator.
 */
using UnityEngine;

using System.Text;
using System.Collections.Generic;
using System.Linq;

using JsonFx.Json;

//------------------------------------------------------------------------------
public class LPIFBFriends {
  public List<LPIFBFriend> data = new List<LPIFBFriend>();

  //------------------------------------------------------------------------------
  public LPIFBFriends() {
  }

  //------------------------------------------------------------------------------
  public override string ToString() {
    StringBuilder json = new StringBuilder();
    for (int i = 0; i < data.Count; i++) {
      // Each entry, including the last, gets a trailing separator, and an empty list yields an
      // empty string.
      json.Append(data[i].ToString() + LANRITORHelper.COMMA);
    }
    return json.ToString();
  }
}
