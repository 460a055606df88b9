/*
 * Counts frame time up to lifeSpan seconds, then sets the animator's isDisappearing trigger;
 * OnDisappear destroys parentGO rather than just this object.
 */
using UnityEngine;
using System.Collections;

public class PowerUpLifeSpanAnimator : MonoBehaviour
{
    private Animator animator;
    public float lifeSpan;
    public GameObject parentGO;

	void Start ()
    {
        animator = GetComponent<Animator>();
        StartCoroutine(TimerLifeSpan());
	}
	
	void Update ()
    {
	}

    public void OnDisappear()
    {
        Destroy(parentGO);
    }

    IEnumerator TimerLifeSpan()
    {
        float timer = 0;
        while (timer < lifeSpan)
        {
            timer += Time.deltaTime;
            yield return 0;
        }
        animator.SetTrigger("isDisappearing");
    }
}
