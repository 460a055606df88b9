/*
 * Unity start hook that creates a MainUIContext rooted at this view.
 */
using UnityEngine;

namespace aswangapocalypse 
{
	public class MainMenuBootStrap : strange.extensions.context.impl.ContextView 
	{
		void Start()
		{
			context = new MainUIContext(this);
		}
	}
}
