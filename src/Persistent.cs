/*
 * Singleton base for components. Instance finds an existing T in the scene or creates a hidden
 * GameObject holding a new T. Awake keeps the first instance across scene loads and destroys later
 * duplicates.
 */
using UnityEngine;

public class Persistent<T> : MonoBehaviour where T : Component
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    GameObject go = new GameObject();
                    // HideAndDontSave keeps the created object out of the hierarchy and out of
                    // saved scenes.
                    go.hideFlags = HideFlags.HideAndDontSave;
                    instance = go.AddComponent<T>();
                }
            }
            return instance;
        }
    }

    public virtual void Awake()
    {
        DontDestroyOnLoad(this.gameObject);

        if (instance == null)
        {
            instance = this as T;
        }
        else if (instance != this)
        {
            Destroy(this.gameObject);
        }
    }
}
