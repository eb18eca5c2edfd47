using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;
using UnityEngine.EventSystems;
/// <summary>
/// Componente de câmera que permite o uso da tela para ampliar, reduzir e mover a mesma dentro dos limites da cidade.	
/// </summary>
public class TouchCamera : MonoBehaviour
{
    //Input tracking
    private Vector2?[] oldTouchPositions = { null, null };
    private Vector2 oldTouchVector;
    private float oldTouchDistance;

    private Slider slider;
    void Start()
    {
        slider = ControleNavBar.Instance().zoomSlider.GetComponent<Slider>();

    }
    void Update()
    {

        if (ControleJardim.Instance().isModoJardimAtivo)
        {
            return;
        }
        //Se nenhum toque for feito reiniciamos os posicionamentos
        if (Input.touchCount == 0)
        {
            oldTouchPositions[0] = null;
            oldTouchPositions[1] = null;
        }
        else
        {
            //Move a camera se apenas uma touch foi capturada
            if (Input.touchCount == 1)
            {
                // Touches over UI are left to the UI.
                if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                {
                    return;
                }
                // A finger that holds still returns early without touching the saved positions.
                if (Input.GetTouch(0).phase == TouchPhase.Stationary)
                {
                    return;
                }
                //Caso não seja segunda chamada
                if (oldTouchPositions[0] == null || oldTouchPositions[1] != null)
                {
                    oldTouchPositions[0] = Input.GetTouch(0).position;
                    oldTouchPositions[1] = null;
                }
                else      //Caso seja segunda chamada
                {
                    Vector2 newTouchPosition = Input.GetTouch(0).position;
                    // Converts the pixel delta to world units: orthographicSize*2 world units span
                    // pixelHeight pixels.
                    transform.position += transform.TransformDirection((oldTouchPositions[0].Value - newTouchPosition) * GetComponent<Camera>().orthographicSize / GetComponent<Camera>().pixelHeight * 2f);

                    oldTouchPositions[0] = newTouchPosition;

                    limitaCantos(GetComponent<Camera>().orthographicSize);
                }
            }
            else
            {
                if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId)
                    || EventSystem.current.IsPointerOverGameObject(Input.GetTouch(1).fingerId))
                {
                    return;
                }
                if (Input.GetTouch(0).phase == TouchPhase.Stationary || Input.GetTouch(1).phase == TouchPhase.Stationary)
                {
                    return;
                }
                //Move o zoom se duas touches foram capturadas
                Vector2 screen = new Vector2(GetComponent<Camera>().pixelWidth, GetComponent<Camera>().pixelHeight);

                //Caso não seja segunda chamada
                if (oldTouchPositions[1] == null)
                {
                    oldTouchPositions[0] = Input.GetTouch(0).position;
                    oldTouchPositions[1] = Input.GetTouch(1).position;
                    oldTouchVector = (Vector2)(oldTouchPositions[0] - oldTouchPositions[1]);
                    oldTouchDistance = oldTouchVector.magnitude;
                }
                else    //Caso seja segunda chamada
                {
                    Vector2[] newTouchPositions = {
                          Input.GetTouch(0).position,
                          Input.GetTouch(1).position
                        };
                    Vector2 newTouchVector = newTouchPositions[0] - newTouchPositions[1];
                    float newTouchDistance = newTouchVector.magnitude;

                    // Moves the camera onto the old pinch midpoint before scaling, and the step
                    // after moves it back by the new midpoint, so the point between the fingers
                    // stays put during the zoom.
                    transform.position += transform.TransformDirection((oldTouchPositions[0].Value + oldTouchPositions[1].Value - screen) * GetComponent<Camera>().orthographicSize / screen.y);

                    //Ajusta o zoom da camera de acordo com o delta de distancia do toque
                    GetComponent<Camera>().orthographicSize *= oldTouchDistance / newTouchDistance;

                    //Follow pinch
                    transform.position -= transform.TransformDirection((newTouchPositions[0] + newTouchPositions[1] - screen) * GetComponent<Camera>().orthographicSize / screen.y);

                    //Salva as informações sobre o toque para ser utilizada novamente na segunda chamada
                    oldTouchPositions[0] = newTouchPositions[0];
                    oldTouchPositions[1] = newTouchPositions[1];
                    oldTouchVector = newTouchVector;
                    oldTouchDistance = newTouchDistance;

                    //Limita o zoom
                    GetComponent<Camera>().orthographicSize = Mathf.Clamp(GetComponent<Camera>().orthographicSize, 5, 15);
                    // Keeps the zoom slider in step with the pinch.
                    slider.value = GetComponent<Camera>().orthographicSize;
                }
                limitaCantos(GetComponent<Camera>().orthographicSize);
            }
        }


    }
    //Limita os cantos da tela de acordo com o tamanho da cidade
    public void limitaCantos(float zoomCamera)
    {
        float x = Mapa.Instance().sizeX * 2;
        if (Mapa.Instance().sizeX == 4) //4x4
        {
            x = 20 - zoomCamera;
        }
        else if (Mapa.Instance().sizeX == 6)//6x6
        {
            x = 30 - zoomCamera;
        }
        else if (Mapa.Instance().sizeX == 8)//8x8
        {
            x = 42 - zoomCamera;
        }
        if (ControleAlvo.Instance().ativo)
        {
        }
        float newX = Mathf.Clamp(Camera.main.transform.position.x, -x, x);
        // e.g. 8 map at size 10: y from 5 to 37.
        float yMax = Mapa.Instance().sizeX * 4 + 15 - zoomCamera;
        float newY = Mathf.Clamp(Camera.main.transform.position.y, zoomCamera - 5, yMax);
        Camera.main.transform.position = new Vector3(newX, newY, Camera.main.transform.position.z);
    }
}
