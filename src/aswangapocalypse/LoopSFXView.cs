/*
 * Plays one clip at a time on this object's AudioSource, choosing the clip by enum value; a new
 * play replaces the clip already loaded.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
namespace aswangapocalypse
{
    public class LoopSFXView : View
    {
        private AudioSource audioSource;        
        public AudioClip[] clips;

        internal void Init(int isSFXOn)
        {
            audioSource = this.GetComponent<AudioSource>();
            audioSource.volume = isSFXOn;
        }

        public void PlayLoop(LOOP_SFX_TYPE lst)
        {
            audioSource.clip = clips[(int)lst];
            audioSource.Play();
        }

        public void StopLoop(LOOP_SFX_TYPE lst)
        {
            // A stop for an older loop does not cut off the loop that replaced it, because only
            // the loaded clip is compared.
            if (audioSource.clip == clips[(int)lst])
            {
                audioSource.Stop();
            }
        }
    }
}
