/*
 * Fills one achievement row from an AchievementData and passes on its claim and share clicks.
 * SetInfo must run first. It writes each text to a main label and to its ds twin, picks the icon,
 * and stores the id and image link. OnClickButton and ShareAchievementToFB later use that id and
 * link.
 */
using UnityEngine;
using aswangapocalypse;

namespace aswangapocalypse {
public class AchievementItemUI : MonoBehaviour {

	public UILabel achievementName;
	public UILabel description;
	public UILabel priceLabel;
	public UILabel current;
	public UILabel max;

	public UILabel descriptionds;
	public UILabel priceLabelds;
	public UILabel currentds;
	public UILabel maxds;

	public UISprite isDone;
	public UISprite achievementIcon;

	public GameObject claimButton;
	private int id;
	private string imageurl;

  //declare a delegate/function type
  public delegate void OnClickClaim(int id);
  //create an event of this function type
  public event OnClickClaim onClickClaimBtn;

  string[] iconName = {"coin-achivement", "monster-achivement", "PU-achivement"};


  public void SetInfo(AchievementData ad, int newId){
  	achievementName.text = ad.name;
  	description.text  = ad.description;
  	descriptionds.text  = ad.description;
	priceLabel.text = ad.price.ToString();
	priceLabelds.text = ad.price.ToString();
	current.text = ad.currentCount.ToString();
	currentds.text = ad.currentCount.ToString();
	max.text = "/" + ad.maxCount.ToString();
	maxds.text = "/" + ad.maxCount.ToString();

	// The enum value is cast straight to an index into iconName, so only types with value 0, 1 or
	// 2 find a sprite.
	achievementIcon.spriteName = iconName[(int)ad.achivementType];

	imageurl = ad.url;
	id = newId;
	 // An unfinished achievement loses its claim button, while a finished one keeps the button and
	 // hides its progress counts instead.
	 if(!ad.isDone) {
		 HideClaimButtonAndStatus();
	 } else {
		
		current.gameObject.SetActive(false);
		max.gameObject.SetActive(false);
	 }
  }

  public void OnClickButton(){
	if (onClickClaimBtn != null)
	{
		onClickClaimBtn(id);
		
		current.gameObject.SetActive(true);
		max.gameObject.SetActive(true);
	}
  }

  void HideClaimButtonAndStatus(){
  	claimButton.SetActive(false);

  }

  public void ShareAchievementToFB(){
	  FacebookManager.Instance.CallFeedAchievement(achievementName.text, imageurl);

  }

}
}
