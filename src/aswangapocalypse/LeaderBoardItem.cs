using UnityEngine;

namespace aswangapocalypse
{
	/// <summary>
	/// Holds the NGUI widgets for one leaderboard row; the DS labels pair with name, score and
	/// rank.
	/// </summary>
	public class LeaderBoardItem : MonoBehaviour 
	{
		public UILabel		name;
		public UILabel		nameDS;
		public UILabel		score;
		public UILabel		scoreDS;
		public UILabel		currentPot;
		public UILabel		rank;
		public UILabel		rankDS;
		public UITexture	profilePic;

		// Use this for initialization
		void Start () 
		{
		}
		
		// Update is called once per frame
		void Update () 
		{
		}
	}
}
