/*
 * Plays this object's AudioSource when initialized, using the setting's integer as volume, so 0
 * mutes it and 1 is full volume.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
namespace aswangapocalypse
{
    public class BGMPlayerView : View
    {
        private AudioSource audioSource;        
        public AudioClip[] clips;

        internal void Init(int isBGMOn)
        {
            audioSource = this.GetComponent<AudioSource>();
            audioSource.volume = isBGMOn;
            audioSource.Play();
        }
    }
}
