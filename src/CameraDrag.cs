/*
 * Moves the main camera with the mouse. Dragging with the left button pans, clamped to a rectangle
 * that depends on map size, and the scroll wheel zooms the orthographic size within the range of a
 * UI slider that mirrors it. All input is ignored while ControleJardim's garden mode is active.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CameraDrag : MonoBehaviour
{
    private float panSpeed = -25f;
    public float perspectiveZoomSpeed = .5f;    // The rate of change of the field of view in perspective mode.
    public float orthoZoomSpeed = .2f;        // The rate of change of the orthographic size in orthographic mode.

    private Vector3 mouseOrigin;
    private bool isPanning;

    public Slider slider;

    private static CameraDrag cameraDrag;

    /// <summary>
    /// Finds the scene's CameraDrag on first use and caches it; logs an error and returns null if
    /// none exists.
    /// </summary>
    public static CameraDrag Instance()
    {
        if (!cameraDrag)
        {
            cameraDrag = FindObjectOfType(typeof(CameraDrag)) as CameraDrag;
            if (!cameraDrag)
            {
                Debug.LogError("There needs to be one active CameraDrag script on a GameObject in your scene");
            }
        }
        return cameraDrag;
    }

    void Update()
    {
        if (ControleJardim.Instance().isModoJardimAtivo)
        {
            return;
        }
        // A drag starts only when the press is not over a UI element.
        if (Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject())
        {
            mouseOrigin = Input.mousePosition;
            isPanning = true;
        }

        if (!Input.GetMouseButton(0))
        {
            isPanning = false;
        }
        if (isPanning)
        {

            // The offset from the press point, not the per-frame change, is applied every frame,
            // so pan speed grows with how far the pointer is held from where it went down; the
            // negative speed moves the view opposite to the pointer.
            Vector3 translateVector = Camera.main.ScreenToViewportPoint(Input.mousePosition - mouseOrigin);
            transform.Translate(translateVector * Time.deltaTime * panSpeed, Space.Self);

            limitaCantos();
        }
        // Zoom do mouse no editor
        if (Input.GetAxis("Mouse ScrollWheel") > 0f) // forward
        {
            ZoomOrthoCamera(Camera.main.ScreenToWorldPoint(Input.mousePosition), 1f);
        }
        if (Input.GetAxis("Mouse ScrollWheel") < 0f) // backwards
        {
            ZoomOrthoCamera(Camera.main.ScreenToWorldPoint(Input.mousePosition), -1f);
        }

    }

    void ZoomOrthoCamera(Vector3 zoomTowards, float amount)
    {
        float minValue = slider.minValue;
        float maxValue = slider.maxValue;
        // Forward scroll shrinks the orthographic size by 1 to zoom in; the size is then clamped
        // to the slider's range and written back to the slider.
        GetComponent<Camera>().orthographicSize -= amount;
        GetComponent<Camera>().orthographicSize = Mathf.Clamp(GetComponent<Camera>().orthographicSize, minValue, maxValue);
        slider.value = GetComponent<Camera>().orthographicSize;
    }

    public void limitaCantos()
    {

        // Horizontal bound is 5, 15 or 27 for maps of size 4, 6 or 8, otherwise sizeX × 2; the
        // vertical range is 0 to sizeX × 5, so a size 8 map allows x in [−27, 27] and y in [0,
        // 40].
        float x = Mapa.Instance().sizeX * 2;
        if (Mapa.Instance().sizeX == 4) //4x4
        {
            x = 5;
        }
        else if (Mapa.Instance().sizeX == 6)//6x6
        {
            x = 15;
        }
        else if (Mapa.Instance().sizeX == 8)//8x8
        {
            x = 27;
        }
        if (ControleAlvo.Instance().ativo)
        {
        }
        float newX = Mathf.Clamp(Camera.main.transform.position.x, -x, x);
        float y = Mapa.Instance().sizeX * 5;
        float newY = Mathf.Clamp(Camera.main.transform.position.y, 0, y);
        Camera.main.transform.position = new Vector3(newX, newY, Camera.main.transform.position.z);
    }
}
