/*
 * Connects the SFX signal to AudioPlayerView. On registration it subscribes and sets the view's
 * volume from the SFX setting; on removal it unsubscribes, so a removed view is no longer called.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
namespace aswangapocalypse
{
    public class AudioPlayerMediator : Mediator {

        [Inject]
        public AudioPlayerView view { get; set; }

        [Inject]
        public OnPlaySFXSignal onPlayerSfx { get; set; }

        [Inject]
        public IGameSettings gameSettings { get; set; }

        public override void OnRegister()
        {
            onPlayerSfx.AddListener(PlaySFX);
            view.Init(gameSettings.isSFXOn);
        }

        public override void OnRemove()
        {
            onPlayerSfx.RemoveListener(PlaySFX);
        }

        private void PlaySFX(SFX_TYPE sfx)
        {
            view.PlaySfx(sfx);
        }
    }
}
