/*
 * Click handler for an inventory slot. It refuses a heal (id 0) when life is at least 5, a slow
 * (id 1) while a slow is already active, and any power-up once the player is dead. Otherwise it
 * activates the power-up through UIHudView and hides its parent.
 */
using UnityEngine;

namespace aswangapocalypse
{
    public class InventoryButton : MonoBehaviour
    {
        public int id;
        public UIHudView mother;

        void Start()
        {

        }

        void Update()
        {

        }

        public void ActivatePowerUp()
        {
            switch (id)
            {
                case 0:
                    if (mother.player.life >= 5)
                        return;
                    break;
                case 1:
                    if (PowerUpSlowView.isBeingUsed)
                        return;
                    break;
            }
            if (mother.player.life <= 0 || mother.player.isDead)
                return;


            mother.ActivateInventoryPowerUp(id);

            transform.parent.gameObject.SetActive(false);
        }
    }
}
