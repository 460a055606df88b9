/*
 * View type with no members that DestroyWhenGameEndsMediator is bound to.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace aswangapocalypse
{
    public class DestroyWhenGameEndsView : View
    {
    }
}
