using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// List that shuffles in place with the seeded UnityEngine.Random, so a saved seed deals the same
/// map again.
/// </summary>
public class MyList<T> : List<T>
{
    public void Shuffle()
    {
        for (int i = Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            T aux = this[i];
            this[i] = this[j];
            this[j] = aux;
        }
    }
}
