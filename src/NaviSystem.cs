/*
 * Pans the main camera in steps of one fifth of its orthographic size, so a zoomed-out view moves
 * farther per press; size 10 gives steps of 2 units. After each step limitaCantos clamps x to plus
 * or minus sizeX*2 from Mapa, replaced by 5, 15 or 27 for sizes 4, 6 and 8, and y to between 0 and
 * sizeX*5.
 */
using UnityEngine;

public class NaviSystem : MonoBehaviour {

	private Camera _camera;
	float scale = 1f;

	void Start () {
		_camera = Camera.main;
	}

	public void left(){
		Vector3 posicao = _camera.transform.position;
		scale = (_camera.orthographicSize )/5;
		_camera.transform.position = new Vector3 (posicao.x - scale, posicao.y, posicao.z);
		limitaCantos ();
	}

	public void right(){
		Vector3 posicao = _camera.transform.position;
		scale = (_camera.orthographicSize )/5;
		_camera.transform.position = new Vector3 (posicao.x + scale, posicao.y, posicao.z);
		limitaCantos ();
	}

	public void up(){
		Vector3 posicao = _camera.transform.position;
		scale = (_camera.orthographicSize )/5;
		_camera.transform.position = new Vector3 (posicao.x, posicao.y + scale, posicao.z);
		limitaCantos ();
	}

	public void down(){
		Vector3 posicao = _camera.transform.position;
		scale = (_camera.orthographicSize )/5;
		_camera.transform.position = new Vector3 (posicao.x, posicao.y - scale, posicao.z);
		limitaCantos ();
	}

	public void limitaCantos(){
		float sizeX = Mapa.Instance ().sizeX * 2.0f;
		if (Mapa.Instance ().sizeX == 4) {
			sizeX = 5f;
		} else if (Mapa.Instance ().sizeX == 6) {
			sizeX = 15f;
		} else if(Mapa.Instance ().sizeX == 8){
			sizeX = 27f;
		}


		if (ControleAlvo.Instance().ativo) {
		}
		float x = Mathf.Clamp( Camera.main.transform.position.x, -sizeX, sizeX );

		// For sizeX 6 the camera may rise to y 30 but never go below 0.
		float sizeY = (Mapa.Instance ().sizeX)*5;
		float y = Mathf.Clamp( Camera.main.transform.position.y, 0, sizeY);
		Camera.main.transform.position = new Vector3(x, y, Camera.main.transform.position.z);
	}
}
