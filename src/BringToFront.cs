/*
 * Each time this is enabled it becomes its parent's last child, so UI draws it on top.
 */
using UnityEngine;


public class BringToFront : MonoBehaviour {

	void OnEnable ()
	{
		transform.SetAsLastSibling ();
	}
}
