/*
 * Shows exactly one of three ship objects each time this object is enabled, chosen by the
 * PlayerPrefs string "FallingShip": "2" or "3" selects the second or third ship, while "1", a
 * missing key or any other value shows the first.
 */
using UnityEngine;

public class DetermineFallingShip : MonoBehaviour
{
    public GameObject ship1, ship2, ship3;

    private void OnEnable()
    {
        // This runs on every enable, so a changed preference takes effect the next time the object
        // is activated.
        if (PlayerPrefs.GetString("FallingShip") == "1")
        {
            ship1.SetActive(true);
            ship2.SetActive(false);
            ship3.SetActive(false);
        }
        else if (PlayerPrefs.GetString("FallingShip") == "2")
        {
            ship1.SetActive(false);
            ship2.SetActive(true);
            ship3.SetActive(false);
        }
        else if (PlayerPrefs.GetString("FallingShip") == "3")
        {
            ship1.SetActive(false);
            ship2.SetActive(false);
            ship3.SetActive(true);
        }
        else
        {
            ship1.SetActive(true);
            ship2.SetActive(false);
            ship3.SetActive(false);
        }
    }
}
