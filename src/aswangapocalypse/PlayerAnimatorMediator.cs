/*
 * Connects the equip signal to the player animator view while the mediator is registered. It
 * forwards the item id to OnSetEquipped only while the parent object is active.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace aswangapocalypse
{
	public class PlayerAnimatorMediator : Mediator
	{
		[Inject]
		public PlayerAnimatorView view{ get; set; }

		[Inject]
		public OnEquipItemSignal onEquip{ get; set; }

		public override void OnRegister ()
		{
			onEquip.AddListener (OnChangeEquip);
		}

		public override void OnRemove ()
		{
			onEquip.RemoveListener (OnChangeEquip);
		}

		public void OnChangeEquip (int id)
		{
			if (transform.parent.gameObject.activeSelf) {
				view.OnSetEquipped (id);
			}
		}
	}
}
