/*
 * Plays sound effects by choosing a clip by its enum value and one of two sources, so two effects
 * in different halves of the clip list can overlap.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
namespace aswangapocalypse
{
    public class AudioPlayerView : View
    {
        public AudioSource[] audioSource;
        private AudioSource currentPlayer;
        public AudioClip[] clips;

        internal void Init(int isSFXOn)
        {

            for (int i = 0; i < audioSource.Length; i++)
            {
                // The setting's integer is used directly as volume, so 0 is silent and 1 is full.
                audioSource[i].volume = isSFXOn;
            }
        }
        public void PlaySfx(SFX_TYPE sfx)
        {
            int clipIndex = (int)sfx;
             // Integer halving: with 10 clips, indices 6 to 9 use source 0 and indices 0 to 5 use
             // source 1.
             if(clipIndex>clips.Length/2)
            {
                currentPlayer = audioSource[0];
            }
             else
             {
                 currentPlayer = audioSource[1];
             }
            currentPlayer.clip = clips[clipIndex];
            currentPlayer.Play();
        }
    }
}
