/*
 * Gives one Singleton component through Instance: the first access without one creates a
 * GameObject named Singleton and adds the component, and any Awake overwrites the stored
 * reference.
 */
using UnityEngine;

public class Singleton : MonoBehaviour
{
    private static Singleton instance;

    public static Singleton Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject { name = "Singleton" }.AddComponent<Singleton>();
            }

            return instance;
        }
    }

    private void Awake()
    {
        instance = this;
    }
}
