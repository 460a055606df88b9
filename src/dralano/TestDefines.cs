using UnityEngine;
using System.Linq;


namespace dralano
{
	/* 
	 * Tests that defines from the plugin code are actually found by Unity if they are defined in this project
	 * If they are not defined then you shouldnt see the related message
	 * in the debug console output
	 */ 

	public class TestDefines : MonoBehaviour 
	{
		public TestDefines()
		{
		}
		
		#if LANRITOR_FB_ENABLED
		/* 
		 * Defines from scripting defines code are seemingly found
		 */

		void Start() {
			Debug.Log("checking defines...");
			  
			  LANRITORDebug.Log("LANRITOR_FB_ENABLED is defined!");
		}
		#endif
	}
}
