/*
 * Quits the running application when this object receives a mouse press.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour
{
	public void OnMouseDown()
	{		
		Application.Quit();
	}		
}
