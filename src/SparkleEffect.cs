using UnityEngine;

public class SparkleEffect : MonoBehaviour {
    // Create new Sparkle particle
    public GameObject sparkle;

    Ray ray;
    RaycastHit hit;

    // Set camera for sprarkle
    public Camera cam;

    // Use this for initialization    
    void Start()
    {
       
    }
	
	// Update is called once per frame
	void Update()
    {
        // Mouse button detection and create sparkle on mouse cursor
        if (Input.GetMouseButtonDown(0))
        {
            // The particle is spawned at the raw click point and then moved, so the position set
            // further down is the one that counts.
            GameObject sparkleUI = (GameObject)Instantiate(sparkle, cam.ScreenToWorldPoint(Input.mousePosition), Quaternion.identity);
            
            Vector3 mousePosition = cam.ScreenToWorldPoint(Input.mousePosition);
            
            // Forces z to -2 so the spark sits in front of the UI plane regardless of camera
            // depth.
            mousePosition.z = -2f;

            mousePosition.x = mousePosition.x + 0.05f;

            mousePosition.y = mousePosition.y + 0.1f;
            
            // set SparkleUI parent
            sparkleUI.transform.parent = cam.transform.parent;

            // set Particle scale
            sparkleUI.transform.localScale = new Vector3(200,200,1);
    
            sparkleUI.transform.position = mousePosition;
        }
    }
}
