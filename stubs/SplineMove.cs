// Stand-in for the SWS path plug-in's splineMove: walks its object along its waypoints, looping.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public Transform[] waypoints;
        public float speed = 1f;
        int next;
        bool paused;
        float pauseLeft;

        void Update()
        {
            if (paused)
            {
                // A pause of 0 seconds lasts until Resume().
                if (pauseLeft <= 0 || (pauseLeft -= Time.deltaTime) > 0)
                {
                    return;
                }
                paused = false;
            }
            if (waypoints == null || waypoints.Length == 0)
            {
                return;
            }
            // Moves in straight lines at a constant speed between waypoint transforms and loops
            // back to the first, while the plug-in tweens along its path.
            Vector3 toTarget = waypoints[next].position - transform.position;
            float step = speed * Time.deltaTime;
            if (toTarget.magnitude <= step)
            {
                transform.position = waypoints[next].position;
                next = (next + 1) % waypoints.Length;
            }
            else
            {
                transform.position = transform.position + toTarget * (step / toTarget.magnitude);
            }
        }

        public void Pause(float seconds = 0f)
        {
            paused = true;
            pauseLeft = seconds;
        }

        public void Resume()
        {
            paused = false;
        }
    }
}
