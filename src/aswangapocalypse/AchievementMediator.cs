/*
 * Sets up the achievement screen on registration: it reloads the manager's saved state and then
 * hands the manager to the view, which builds its rows from it.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
namespace aswangapocalypse
{
    public class AchievementMediator : Mediator
    {
              
        [Inject]
        public AchievementView view { get; set; }

        [Inject]
        public IAchievementManager achievementManager { get; set; }

        [Inject]
        public IPlayer player { get; set; }

        public override void OnRegister()
        {
            // Rebuilds every entry from prefs, which replaces any in-memory progress this manager
            // held.
            achievementManager.InitValues();
            view.Init(achievementManager);
        }

        public override void OnRemove()
        {
        }
    }
}
