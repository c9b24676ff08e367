using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class DragRigidbodyBrainScene : MonoBehaviour
    {
        public GameObject touchObj;
        public float spring = 10;
        float distance;

        /// <summary>
        /// Pressing on a non-kinematic body makes it touchObj. While the button is held the body is
        /// pulled toward the point under the mouse at the distance it was picked at; released, it is
        /// dropped.
        /// </summary>
        private void Update()
        {
            if (!Input.GetMouseButton(0))
            {
                touchObj = null;
                return;
            }
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit) && hit.rigidbody != null && !hit.rigidbody.isKinematic)
            {
                touchObj = hit.rigidbody.gameObject;
                distance = hit.distance;
            }
            if (touchObj != null)
            {
                Rigidbody r = touchObj.GetComponent<Rigidbody>();
                r.velocity = (ray.GetPoint(distance) - r.position) * spring;
            }
        }
    }
}
