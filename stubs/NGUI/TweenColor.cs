// Stand-in for NGUI's TweenColor (plain): a tween of a widget's colour.
using UnityEngine;

public class TweenColor : UITweener
{
}
