/*
 * Picks a random position in cadena whose single character equals value, or returns -1 when value
 * does not occur.
 */
using UnityEngine;
using System.Collections.Generic;

public static class StringCAPI
{

    public static int getRandomIndexWithValue(string cadena, string value)
    {
        if(cadena.Contains(value))
        {
            List<int> indexes = new List<int>();
            for (int i = 0; i < cadena.Length; i++)
            {
                if (cadena[i].ToString() == value)
                {
                    indexes.Add(i);
                }
            }
            // For example, "010001" with "0" collects positions 0, 2, 3 and 4, and one of them is
            // returned at random.
            return indexes[UnityEngine.Random.Range(0, indexes.Count)];
        }
        else
        {
            Debug.Log("No existe el valor "+value+" en la cadena "+cadena);
            return -1;
        }
    }
}
