/*
 * Turns a tap or left click into an "AoClicar" message sent to the 2D collider under the pointer.
 * Touch platforms use only the first touch's Began phase, skipped when it is over UI; the editor
 * and web players use the mouse; any other platform is not polled.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AoClicarController : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WSAPlayerARM) {
			if (Input.touchCount > 0) {
				if (Input.GetTouch (0).phase == TouchPhase.Began) {
					if (IsPointerOverGameObject (Input.GetTouch (0).fingerId))
					    return;
					checkTouch (Input.GetTouch (0).position);
				}
			}
		}else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer) {
			if (Input.GetMouseButtonDown(0)) {
				checkTouch (Input.mousePosition);
			}
		}
	}

	bool IsPointerOverGameObject(int fingerId){
		EventSystem eventSystem = EventSystem.current;
		return eventSystem.IsPointerOverGameObject(fingerId); 
	}

	void checkTouch( Vector3 posicao ) {
		// Only x and y of the world point are kept because Physics2D.OverlapPoint tests a 2D
		// point; where colliders overlap, it returns just one of them.
		Vector3 wp = Camera.main.ScreenToWorldPoint(posicao);
		Vector2 touchPos = new Vector2(wp.x, wp.y);
		Collider2D colliderObjeto = Physics2D.OverlapPoint(touchPos);
		
		if (colliderObjeto)
			colliderObjeto.transform.gameObject.SendMessage("AoClicar", 0, SendMessageOptions.DontRequireReceiver);
	}
}
