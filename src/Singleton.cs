using UnityEngine;

/// <summary>
/// Base for behaviours of which the scene holds one. Instance is the live one, found when first
/// asked, so it is there as soon as the object exists, and null while there is none.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            // A destroyed instance compares equal to null, so a new one is looked for.
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
    }
}
