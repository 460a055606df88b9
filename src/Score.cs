/*
 * Floating score popup: DisplayScore picks a sprite by index, then a coroutine lifts the object
 * for two seconds and destroys it.
 */
using UnityEngine;
using System.Collections;

public class Score : MonoBehaviour
{
    public Sprite[] spriteSet;
    public SpriteRenderer mySprite;
    public SpriteRenderer mySign;

	void Start () {
	    
	}

	void Update () {
	
	}

    public void DisplayScore(int index)
    {


        mySprite.sprite = spriteSet[index];
        StartCoroutine(DisplayAnimation());
    }

    IEnumerator DisplayAnimation()
    {
        float time = 0;
        while (time < 2f)
        {
            time += Time.deltaTime;
            // The target is only one unit up, so each frame moves min(50·deltaTime, 1): about 0.83
            // units at 60 fps, and capped at 1 below 50 fps.
            this.transform.localPosition = Vector3.MoveTowards(this.transform.localPosition, this.transform.localPosition + Vector3.up, 50 * Time.deltaTime);
            yield return 0;
        }
        Destroy(this.gameObject);
    }
}
