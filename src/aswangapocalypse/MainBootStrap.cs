/*
 * Unity start hook that creates a MainContext rooted at this view.
 */
using UnityEngine;

namespace aswangapocalypse 
{
    public class MainBootStrap : strange.extensions.context.impl.ContextView 
    {
        void Start()
        {
            context = new MainContext(this);
        }
    }
}
