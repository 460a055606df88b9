/*
 * Connects the wardrobe view to the catalog manager and the equip signal. OnRegister loads the
 * catalog before view.Init so the view reads filled arrays. Equip choices go through
 * OnChangeEquip, which dispatches the signal and logs a metric, while try-ons are dispatched
 * directly with no metric.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace aswangapocalypse {
	public class WardrobeMediator : Mediator {
		
		[Inject]
		public WardrobeView view{get;set;}
		
		[Inject]
		public IWardrobeManager wardrobeManager {
			get;
			set;
		}

        [Inject]
        public OnEquipItemSignal onEquip
        {
            get;
            set;
        }
		
		[Inject]
		public IGameEventMetricsManager metricManager {
			get;
			set;
		}
		
		public override void OnRegister(){
			
			//Load Wardrobe items
			
			wardrobeManager.InitItems();
			
			view.onEquipItem.AddListener(OnChangeEquip);
			view.onTryItem.AddListener(onEquip.Dispatch);
	
			view.Init(wardrobeManager);
		}
		
		public override void OnRemove() {
			view.onEquipItem.RemoveListener(OnChangeEquip);
			view.onTryItem.RemoveListener(onEquip.Dispatch);
		}
		
		private void OnChangeEquip(int id) {
            onEquip.Dispatch(id);
			// The view sends index+1 for an equip and 0 for an unequip; 5 logs the name at index
			// 4, and 0 logs the name at index 0.
			if(id > 0) {
				metricManager.RegisterActionByUser(
					GAME_EVENTS.EQUIPPED,
					wardrobeManager.GetNameByIndex(id-1)
				);
			}
			else {
				metricManager.RegisterActionByUser(
					GAME_EVENTS.EQUIPPED,
					wardrobeManager.GetNameByIndex(0)
				);	
			}
		}
	}
}
