/*
 * Exposes the most recently started instance through the static Instance property.
 */
using UnityEngine;

public class ManagerScript : MonoBehaviour
{
    public static ManagerScript Instance { get; private set; }

    public static int Counter { get; private set; }

    private void Start()
    {
        Instance = this;
    }
}
