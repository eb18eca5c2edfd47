/*
 * Marks a street crossing object with its position in the map matrix.
 */
using UnityEngine;

public class RuaCruzamento : MonoBehaviour 
{
	public Vector2 posicaoMatriz;
}
