/*
 * On a left mouse click it casts a ray from the main camera through the cursor. If the ray hits a
 * collider, it places this object just off the hit surface and passes this transform to
 * setTargetOn through a "SetTarget" message.
 */
using UnityEngine;

namespace UnityStandardAssets.SceneUtils
{
    public class PlaceTargetWithMouse : MonoBehaviour
    {

        public GameObject setTargetOn;

        public float surfaceOffset = 1.5f;


        private void Update()
        {
            if (!Input.GetMouseButtonDown(0))
            {
                return;
            }

            // We need to actually hit an object

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (!Physics.Raycast(ray, out hit))
            {
                return;
            }

            // The offset runs along the surface normal. A hit at (0,0,0) on an upward-facing floor
            // with the default 1.5 places the object at (0,1.5,0).
            transform.position = hit.point + hit.normal * surfaceOffset;

            if (setTargetOn != null)
            {
                setTargetOn.SendMessage("SetTarget", transform);
            }
        }
    }
}
