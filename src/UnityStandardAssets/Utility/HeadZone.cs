/*
 * Each physics step, if the dragger's touchObj is within 5 units of this zone and tagged mashinka
 * or inst, lifts it at 12 units per second up to a cap and zeroes its velocities so it hovers
 * instead of falling.
 */
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class HeadZone : MonoBehaviour
    {
        
        public DragRigidbodyBrainScene dragger;
        private void FixedUpdate()
        {
            if (dragger.touchObj != null)
            {
                float dist = (dragger.touchObj.transform.position - transform.position).magnitude;
                if(dist < 5)
                {
                    Rigidbody r = dragger.touchObj.GetComponent<Rigidbody>();
                    if(r.tag == "mashinka")
                    {
                        // The caps differ: mashinka stops rising at y 4.25 and inst at 4.15. The
                        // lift can pass the cap by one step, 0.24 at a 0.02 s step.
                        if(r.position.y < 4.25f)
                        {
                            r.position += new Vector3(0, 12 * Time.deltaTime, 0);
                        }
                        r.velocity = Vector3.zero;
                        r.angularVelocity = Vector3.zero;
                    }
                    if (r.tag == "inst")
                    {
                        if (r.position.y < 4.15f)
                        {
                            r.position += new Vector3(0, 12 * Time.deltaTime, 0);
                        }
                        r.velocity = Vector3.zero;
                        r.angularVelocity = Vector3.zero;
                    }
                }
            }
        }
    }
}
