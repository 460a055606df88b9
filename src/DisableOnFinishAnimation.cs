/*
 * Deactivates the parent object and then raises OnEndAnim. AchievementView subscribes to OnEndAnim
 * before it plays the chest animation and unsubscribes inside its own handler.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class DisableOnFinishAnimation : MonoBehaviour
{
    public delegate void animEvent();
    event animEvent endAnimHandler;
    public event animEvent OnEndAnim
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            endAnimHandler += value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            endAnimHandler -= value;
        }
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void DisableFinishAnimation()
    {
        transform.parent.gameObject.SetActive(false);
        // Without subscribers the event is null, and calling it then would throw, so the call is
        // skipped.
        if (endAnimHandler != null)
        {
            endAnimHandler();
        }
    }
}
