using UnityEngine;

/// <summary>
/// Keeps the first instance of this object alive across scene loads and destroys any later copy.
/// </summary>
public class DontDestroyOnLoad : MonoBehaviour
{
    static Object instance = null;

    void Awake()
    {
        //Check if another Instance is found. If Instance is not found it leads to the instance less object calling this function
        //and its current instance being assigned to it. If already found, then unlike the static one, the current instance gets destroyed.
        if (instance != null)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// Clearing the static reference lets a later copy take over if the kept one is ever destroyed.
    /// </summary>
    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
