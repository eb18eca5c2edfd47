// A small working replacement for the community PlayerPrefsX script: a Vector2 and int, Vector2
// and Vector3 arrays kept in PlayerPrefs as text. Only the members the game calls; a missing key
// gives an empty array, or a zero Vector2.
using System.Globalization;
using UnityEngine;

public class PlayerPrefsX
{
    /// <summary>
    /// Arrays are kept here as text split by '|', while the community script stores them as Base64
    /// bytes, so prefs it saved do not read back.
    /// </summary>
    public static void SetIntArray(string key, int[] values)
    {
        string[] parts = new string[values.Length];
        for (int i = 0; i < values.Length; i++) parts[i] = values[i].ToString(CultureInfo.InvariantCulture);
        PlayerPrefs.SetString(key, string.Join("|", parts));
    }

    public static int[] GetIntArray(string key)
    {
        float[] numbers = Numbers(key);
        int[] values = new int[numbers.Length];
        for (int i = 0; i < numbers.Length; i++) values[i] = (int)numbers[i];
        return values;
    }

    public static void SetVector2Array(string key, Vector2[] values)
    {
        float[] numbers = new float[values.Length * 2];
        for (int i = 0; i < values.Length; i++) { numbers[i * 2] = values[i].x; numbers[i * 2 + 1] = values[i].y; }
        SetNumbers(key, numbers);
    }

    public static Vector2[] GetVector2Array(string key)
    {
        float[] numbers = Numbers(key);
        Vector2[] values = new Vector2[numbers.Length / 2];
        for (int i = 0; i < values.Length; i++) values[i] = new Vector2(numbers[i * 2], numbers[i * 2 + 1]);
        return values;
    }

    public static void SetVector2(string key, Vector2 value)
    {
        SetVector2Array(key, new[] { value });
    }

    public static Vector2 GetVector2(string key)
    {
        Vector2[] values = GetVector2Array(key);
        return values.Length > 0 ? values[0] : new Vector2();
    }

    public static void SetVector3Array(string key, Vector3[] values)
    {
        float[] numbers = new float[values.Length * 3];
        for (int i = 0; i < values.Length; i++)
        {
            numbers[i * 3] = values[i].x;
            numbers[i * 3 + 1] = values[i].y;
            numbers[i * 3 + 2] = values[i].z;
        }
        SetNumbers(key, numbers);
    }

    public static Vector3[] GetVector3Array(string key)
    {
        float[] numbers = Numbers(key);
        Vector3[] values = new Vector3[numbers.Length / 3];
        for (int i = 0; i < values.Length; i++) values[i] = new Vector3(numbers[i * 3], numbers[i * 3 + 1], numbers[i * 3 + 2]);
        return values;
    }

    static void SetNumbers(string key, float[] numbers)
    {
        string[] parts = new string[numbers.Length];
        for (int i = 0; i < numbers.Length; i++) parts[i] = numbers[i].ToString("R", CultureInfo.InvariantCulture);
        PlayerPrefs.SetString(key, string.Join("|", parts));
    }

    static float[] Numbers(string key)
    {
        string text = PlayerPrefs.GetString(key, "");
        if (text.Length == 0) return new float[0];
        string[] parts = text.Split('|');
        float[] numbers = new float[parts.Length];
        for (int i = 0; i < parts.Length; i++) numbers[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
        return numbers;
    }
}
