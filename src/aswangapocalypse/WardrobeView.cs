/*
 * Builds the scrolling wardrobe list and turns row taps into buys, equips, unequips and try-ons.
 * InstantiateItems recreates one row per suit in three passes (equipped, then owned, then not
 * owned) and numbers the rows in grid order, so a handler can find a row again with
 * GetChild(index). OnBuyItem changes status through the manager, stores "currentEquipped" and
 * raises onEquipItem with index+1, or 0 for an unequip; equip and unequip rebuild the list so the
 * rows re-sort. OnEnable centers the grid once on first show and rebuilds the list on later shows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using CodeStage.AntiCheat.ObscuredTypes;

namespace aswangapocalypse {
	public class WardrobeView : View {
		
		IWardrobeManager wardrobeManager;
		public GameObject wardrobeGO;
		public UIGrid parentGrid;
		public UILabel wardrobeStatus;
		public UILabel wardrobeEffect;
		public Signal<int> onEquipItem = new Signal<int>();
		public Signal<int> onTryItem = new Signal<int>();
    	public delegate void OnWardrobeEvent(int price, string wardrobeName, string url);
		public event OnWardrobeEvent onSuccessBuy;
		public event OnWardrobeEvent onFailedBuy;
		
		/// <summary>
		/// False until the first OnEnable; the first show defers to ForceCenterItem, and later
		/// shows rebuild the rows.
		/// </summary>
		private bool dontRunOnFirst = false;


		// Use this for initialization
		void Start () {
			base.Start();
		}
		void OnEnable(){
			if(!dontRunOnFirst){
				dontRunOnFirst = true;
				StartCoroutine(ForceCenterItem());
			}else{
				InstantiateItems();
			    RepositionItems();
			}
			
		}
		
		void DeleteItem() {
			for(int i = 0; i < parentGrid.transform.childCount;i++){
				GameObject.Destroy(parentGrid.transform.GetChild(i).gameObject);			
			}
		
		}
		
		/// <summary>
		/// Must run before the list is first built, since InstantiateItems reads the manager; the
		/// mediator calls it after loading the catalog.
		/// </summary>
		public void Init(IWardrobeManager newWardrobeManager) {
			wardrobeManager = newWardrobeManager;
			InstantiateItems();
		}
		private void InstantiateItems() {
			
			for(int i = parentGrid.transform.childCount - 1; i >= 0;i--){
			
				// Each removal shifts the later children down, so rows are taken from the end.
				Transform row = parentGrid.GetComponent<UIGrid>().GetChild(i);
				parentGrid.RemoveChild(row);
				GameObject.Destroy(row.gameObject);			
			}
			
			// Running row position across all three passes; it must match child order in the grid
			// so that GetChild(index) in OnBuyItem reaches the tapped row.
			int newIndex = 0;
			
			for( int i = 0; i < wardrobeManager.totalCount ; i++ ) {
				if( wardrobeManager.GetAquiredStatusByIndex(i) == 2) {
					GameObject go = GameObject.Instantiate(wardrobeGO);
					parentGrid.AddChild(go.transform);
					go.transform.localScale = Vector3.one;
					go.GetComponent<WardrobeItemUI>().SetInfo(	
						newIndex,
			       	wardrobeManager.GetNameByIndex(i),
						wardrobeManager.GetDescriptionByIndex(i),
						wardrobeManager.GetIDByIndex(i),
						wardrobeManager.GetPriceByIndex(i),
						wardrobeManager.GetAquiredStatusByIndex(i),//row(0 = nr buy, 1 = bought, 2 = EQUIP,
						wardrobeManager.GetEquipTypeByIndex(i),//equip type
						""
						);
					go.GetComponent<WardrobeItemUI>().onClickBuyBtn+=OnBuyItem;
					go.GetComponent<WardrobeItemUI>().OnClickTryButton+=OnTryItem;
					newIndex++;
				}
			}
			for( int i = 0; i < wardrobeManager.totalCount ; i++ ) {
				if( wardrobeManager.GetAquiredStatusByIndex(i) == 1) {
					GameObject go = GameObject.Instantiate(wardrobeGO);
					parentGrid.AddChild(go.transform);
					go.transform.localScale = Vector3.one;
					go.GetComponent<WardrobeItemUI>().SetInfo(
						newIndex,
			       		wardrobeManager.GetNameByIndex(i),
						wardrobeManager.GetDescriptionByIndex(i),
						wardrobeManager.GetIDByIndex(i),
						wardrobeManager.GetPriceByIndex(i),
						wardrobeManager.GetAquiredStatusByIndex(i),//row(0 = nr buy, 1 = bought, 2 = EQUIP,
						wardrobeManager.GetEquipTypeByIndex(i),//equip type
						""
						);
					go.GetComponent<WardrobeItemUI>().onClickBuyBtn+=OnBuyItem;
					go.GetComponent<WardrobeItemUI>().OnClickTryButton+=OnTryItem;
					newIndex++;
				}
			}
			for(int i = 0; i < wardrobeManager.totalCount ; i++ ) {
				
				if( wardrobeManager.GetAquiredStatusByIndex(i) == 0) {
					GameObject go = GameObject.Instantiate(wardrobeGO);
					parentGrid.AddChild(go.transform);
					go.transform.localScale = Vector3.one;
				go.GetComponent<WardrobeItemUI>().SetInfo(	
					newIndex,
			       wardrobeManager.GetNameByIndex(i),
					wardrobeManager.GetDescriptionByIndex(i),
					wardrobeManager.GetIDByIndex(i),
					wardrobeManager.GetPriceByIndex(i),
					wardrobeManager.GetAquiredStatusByIndex(i),//row(0 = nr buy, 1 = bought, 2 = EQUIP,
					wardrobeManager.GetEquipTypeByIndex(i),//equip type
					""
					);
				go.GetComponent<WardrobeItemUI>().onClickBuyBtn += OnBuyItem;
				go.GetComponent<WardrobeItemUI>().OnClickTryButton += OnTryItem;	
					newIndex++;
				}
				
			}
			
			wardrobeStatus.text ="equipped";
			
			// A missing or negative value leaves the effect label unchanged.
			if(ObscuredPrefs.HasKey("currentEquipped") && ObscuredPrefs.GetInt("currentEquipped") >= 0) {
				wardrobeEffect.text = wardrobeManager.GetDescriptionByIndex(ObscuredPrefs.GetInt("currentEquipped"));
			}
			
		}
		
		private void RepositionItems () {
			parentGrid.transform.localPosition = new Vector3(0,3120,0);
		}
		
		IEnumerator ForceCenterItem() {
			// The pivot and layout changes run one frame after OnEnable rather than within it.
			yield return 0;
			parentGrid.transform.parent.GetComponent<UIScrollView>().contentPivot = UIWidget.Pivot.Top;
			parentGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
			parentGrid.pivot = UIWidget.Pivot.Top;
			parentGrid.Reposition();
		}
		
		private void OnBuyItem(int index,int id,int status,int equipType)
        {
			// Buying leaves the row where it is; it moves to the owned group only at the next
			// rebuild.
			if(status == 0) {
				// id also serves as the catalog index, because the manager sets id[i] = i.
				if( wardrobeManager.BuyWardrobe(id) ) {
					parentGrid.transform.GetChild(index).GetComponent<WardrobeItemUI>().OnSuccessBuy();
					if(onSuccessBuy != null) {
						onSuccessBuy.Invoke(wardrobeManager.GetPriceByIndex(id),wardrobeManager.GetNameByIndex(id), wardrobeManager.GetStringURLByIndex(id));
					}
				} else{
					
					if(onFailedBuy != null) {
						onFailedBuy.Invoke(wardrobeManager.GetPriceByIndex(id),wardrobeManager.GetNameByIndex(id), wardrobeManager.GetStringURLByIndex(id));
					}
                    Debug.Log("NOT ENOUGH MONEY");
				}
			} else if(status == 1) {
				
				wardrobeManager.EquipWardrobe(id);
				
				ObscuredPrefs.SetInt("currentEquipped",id);
				
				// The +1 keeps 0 free to mean no suit; choosing index 4 stores 4 and sends 5.
				onEquipItem.Dispatch(id+1);
				
				wardrobeStatus.text ="equipped";
					
				wardrobeEffect.text = wardrobeManager.GetDescriptionByIndex(id);
				
				// Every other row with status 1 or more is set back to 1, in the row and in the
				// manager, so only the chosen suit keeps status 2.
				for(int i = 0; i < parentGrid.transform.childCount; i++) {
					if(parentGrid.transform.GetChild(i).GetComponent<WardrobeItemUI>().id == id) {
						parentGrid.transform.GetChild(i).GetComponent<WardrobeItemUI>().OnSuccessEquip();
					}
					else if(parentGrid.transform.GetChild(i).GetComponent<WardrobeItemUI>().GetIsAquired() >= 1){
						parentGrid.transform.GetChild(i).GetComponent<WardrobeItemUI>().OnSuccessUnEquip();
				
						wardrobeManager.UnEquipWardrobe(parentGrid.transform.GetChild(i).GetComponent<WardrobeItemUI>().id);
					}
				}
				
				// Rebuilds from the manager's statuses so the newly equipped row moves to the top.
				InstantiateItems();
				RepositionItems();
			}
			else if(status == 2) {
				wardrobeManager.UnEquipWardrobe(id);
				
				parentGrid.transform.GetChild(index).GetComponent<WardrobeItemUI>().OnSuccessUnEquip();
				
				// 0 is also catalog index 0, so the next rebuild shows index 0's description as
				// the effect.
				ObscuredPrefs.SetInt("currentEquipped",0);
				
				onEquipItem.Dispatch(0);
				
				wardrobeStatus.text ="equipped";
					
				wardrobeEffect.text = wardrobeManager.GetDescriptionByIndex(0);
				
				InstantiateItems();
				RepositionItems();
			}
		}
		
		/// <summary>
		/// Preview only: the try signal shows the suit, but nothing is saved, no status changes and
		/// no equip is logged.
		/// </summary>
		private void OnTryItem(int index,int id,int status,int equipType) {
			wardrobeStatus.text ="fitting";
					
			wardrobeEffect.text = wardrobeManager.GetDescriptionByIndex(id);
			
			// Uses the same +1 offset as an equip, and the mediator routes it to the same equip
			// signal.
			onTryItem.Dispatch(id+1);
		}
		
	}	
}
