using UnityEngine;

public class VW_BackExit : MonoBehaviour
{
	// Update is called once per frame
	void Update ()
	{
	    if (Input.GetKeyDown(KeyCode.Escape))
	        Application.Quit();
	}
}
