/*
 * Mediator that initialises its GameCoreView when registered and passes the shared game-over
 * signal to the view's OnGameOver, ignoring the coin count the signal carries. The listener is
 * removed in OnRemove, so a removed view is not called.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace aswangapocalypse
{
    /// <summary>
    /// GameCore Mediator.
    /// </summary>
    public class GameCoreMediator : Mediator
    {
        [Inject]
        public GameCoreView view { get; set; }

        [Inject]
        public OnGameOverSignal gameOverSignal { get; set; }

        #region implemented abstract members of Mediator

        public override void OnRegister()
        {
            view.Init();
            gameOverSignal.AddListener(OnGameOver);
        }

        public override void OnRemove()
        {
            gameOverSignal.RemoveListener(OnGameOver);
        }

        #endregion

        private void OnGameOver (int coinCount)
        {
            view.OnGameOver();
        }
    }
}
