/*
 * Applies one of the tex textures to every child SpriteRenderer through a MaterialPropertyBlock.
 * The texture index is the saved currentEquipped value plus one, or 0 when nothing is saved.
 * SetEquipped runs on Awake, OnEnable and Start, and in-game the stored currentId is reapplied
 * every frame.
 */
using UnityEngine;
using System.Collections;
using strange.extensions.mediation.impl;
using CodeStage.AntiCheat.ObscuredTypes;

namespace aswangapocalypse
{
	public class PlayerAnimatorView : View
	{
		Animator animator;
		public Texture2D[] tex;
		public static int currentId;
		public bool isIngame;

		void OnEnable ()
		{
			SetEquipped ();
		}

		public void SetEquipped ()
		{
			currentId = 0;
			if (!ObscuredPrefs.HasKey ("currentEquipped")) {
				StartCoroutine (CoroutineSetMat (0));
			} else {
				// A saved value of 2 selects tex[3], so tex needs one more entry than the highest
				// saved index.
				currentId = ObscuredPrefs.GetInt ("currentEquipped") + 1;
				StartCoroutine (CoroutineSetMat (ObscuredPrefs.GetInt ("currentEquipped") + 1));
			}
		}

		void Awake ()
		{
			SetEquipped ();
		}

		void Start ()
		{
			animator = GetComponentInChildren<Animator> ();
			SetEquipped ();
		}

		public void OnSetEquipped (int id)
		{
			SetMat (id);
		}

		void SetMat (int id)
		{
			SpriteRenderer[] renderer = GetComponentsInChildren<SpriteRenderer> ();

			for (int i = 0; i < renderer.Length; i++) {
				MaterialPropertyBlock block = new MaterialPropertyBlock ();
				block.AddTexture ("_MainTex", tex [id]);
				renderer [i].SetPropertyBlock (block);
			}
		}

		void Update ()
		{
			if (Input.GetKeyDown (KeyCode.A)) {
				SetMat (0);
			}

			if (Input.GetKeyDown (KeyCode.S)) {
				SetMat (1);
			}

			if (Input.GetKeyDown (KeyCode.D)) {
				SetMat (2);
			}

			if (Input.GetKeyDown (KeyCode.W)) {
				SetMat (3);
			}

			if (isIngame) {
				SetMat (currentId);
			}
		}

		public void ResetHit ()
		{
			animator.SetBool ("isHit", false);
		}

		IEnumerator CoroutineSetMat (int id)
		{
			int x = 0;
			// Reapplies the same texture on four consecutive frames.
			while (x < 4) {
				++x;
				SetMat (id);
				yield return 0;
			}
		}
	}
}
