/*
 * Shows one wardrobe row and passes taps on it outward. SetInfo fills the labels and stores the
 * row's grid position, catalog id, price, status and type. Both click handlers send those stored
 * values through their events. The OnSuccess methods later change only the label text and the
 * stored status; they never toggle the buy and equip buttons.
 */
using UnityEngine;

namespace aswangapocalypse {
	public class WardrobeItemUI : MonoBehaviour {
	
		//Elements
		public UILabel wardrobeName;
		public UILabel description;
		public UILabel priceLabel;
		public UILabel buttonLabel;
		public UILabel buttonLabelds;
		public UILabel typeLabel;
		public GameObject btnBuy;
		public GameObject btnEquip;
		
		public int id;
		/// <summary>
		/// Row position in the grid, set by the caller; the view's handlers use it to find this
		/// row's child again.
		/// </summary>
		public int index;
		
		private int actualPrice;

        /// <summary>
        /// 0 means not owned, 1 owned, 2 equipped; it is sent with every click and read back
        /// through GetIsAquired.
        /// </summary>
        private int aquireStatus;
		
		private int equipType;
		
		
		public delegate void OnClickBuy(int index,int id,int isAquired,int type);
		public event OnClickBuy onClickBuyBtn;
		
		public event OnClickBuy OnClickTryButton;
		
		public void SetInfo(int index,string newName, string newDesc, int newId, int newPrice, int isAlradyAquired, int type, string stringType, string atlasName = ""){
			
			wardrobeName.text = newName;
		
			description.text = newDesc;
			
			id = newId;
			
			actualPrice = newPrice;
			
			aquireStatus = isAlradyAquired;
			
			equipType = type;
			
			typeLabel.text = stringType;
			
			this.index = index;
			
			btnBuy.SetActive(true);
			
			btnEquip.SetActive(false);
		
			// Any positive status hides the buy button; status 0 keeps buy shown and equip hidden.
			if( isAlradyAquired > 0) {
				
				btnBuy.SetActive(false);
			
				btnEquip.SetActive(true);
			}
			
			if( isAlradyAquired == 1)
            {
                buttonLabelds.text = buttonLabel.text = "equip";
            }
            else if(isAlradyAquired == 2)
            {
                buttonLabelds.text = buttonLabel.text = "unequip";
            }
			else
            {
                // Reached for status 0 or any value other than 1 or 2; a price of 750 makes the
                // button read "750 coins" over "BUY" and the price label read "750g".
                buttonLabelds.text = buttonLabel.text = newPrice.ToString() + " coins" + "\nBUY";
				priceLabel.text = actualPrice.ToString() + "g";
			}
			
		}
		
		public void OnClickButton(){
		
			if(onClickBuyBtn != null) {
				onClickBuyBtn.Invoke(index,id,aquireStatus,equipType);
			}
		}
		
		public void OnClickTry() {
			if(OnClickTryButton != null) {
				OnClickTryButton.Invoke(index,id,aquireStatus,equipType);
			}
		}
		
		public void OnSuccessBuy() {
			buttonLabel.text = buttonLabelds.text ="equip";
			aquireStatus = 1;
		}
		
		public void OnSuccessEquip() {
			buttonLabel.text = buttonLabelds.text = "equipped";
			aquireStatus = 2;
		}
		
		public void OnSuccessUnEquip() {
		
			buttonLabel.text = buttonLabelds.text = "equip";
			aquireStatus = 1;
		}
		
		public int GetWardrobeType() {
			return equipType;
		}

        public int GetIsAquired()
        {
            return aquireStatus;
        }

	}
}
