/*
 * Builds one child GameObject with a UI Image for each sprite in icons during Awake, naming the
 * children icon0, icon1 and so on.
 */
using UnityEngine;

public class IconPreview : MonoBehaviour
{
    public Sprite[] icons;

    /// <summary>
    /// Reassigned on every loop pass, so after Awake it refers only to the last child created.
    /// </summary>
    private GameObject icon;

    // Use this for initialization
    void Awake()
    {
        for (int i = 0; i < icons.Length; i++)
        {
            icon = new GameObject("icon" + i);
            icon.transform.SetParent(gameObject.transform);
            icon.AddComponent<RectTransform>();
            icon.AddComponent<UnityEngine.UI.Image>();
            icon.GetComponent<UnityEngine.UI.Image>().sprite = icons[i];
        }
    }


    // Update is called once per frame
    void Update ()
    {
		
	}
}
