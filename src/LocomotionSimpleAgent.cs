/*
 * Lets a NavMeshAgent plan the path while Animator root motion moves the character. Update
 * measures how far the agent's simulated position is from the transform, smooths that offset into
 * a local velocity and aims the LookAt target along the steering direction. OnAnimatorMove then
 * applies the animation's root position at the agent's height.
 */
using UnityEngine;

[RequireComponent (typeof (NavMeshAgent))]
[RequireComponent (typeof (Animator))]
public class LocomotionSimpleAgent : MonoBehaviour {
        public bool shouldMove;

        private Animator anim;            // referencia para el objeto animator

        private LookAt lookAt;

        private Transform tr;
        private NavMeshAgent agent;
        [Range (0.1f, 1f)]
        [Header ("FACTOR DE DESPLAZAMIENTO")]
        public float factor = 0.9f;
        private Vector2 smoothDeltaPosition = Vector2.zero;
        private Vector2 velocity = Vector2.zero;

        // Use this for initialization
        void Start () {
                anim = GetComponent<Animator> ();
                agent = GetComponent<NavMeshAgent> ();
                // With updatePosition off, the agent only simulates nextPosition and leaves moving
                // the transform to OnAnimatorMove.
                agent.updatePosition = false;

                lookAt = GetComponent<LookAt> ();

                tr = transform;
        }

        // Update is called once per frame
        private void Update () {

                if (!anim.enabled) {
                        return;
                }

                if (anim == null) {
                        return;
                }

                Vector3 worldDeltaPosition = agent.nextPosition - tr.position;

                // Map 'worldDeltaPosition' to local space
                float dx = Vector3.Dot (transform.right, worldDeltaPosition);
                float dy = Vector3.Dot (transform.forward, worldDeltaPosition);
                Vector2 deltaPosition = new Vector2(dx, dy);

                // Low-pass filter the deltaMove
                float smooth = Mathf.Min(1.0f, Time.deltaTime/0.15f);
                // Uses a 0.15 s time constant: at 60 fps smooth is about 0.11, so the filtered
                // offset moves about 11% toward the new delta each frame.
                smoothDeltaPosition = Vector2.Lerp (smoothDeltaPosition, deltaPosition, smooth);


                // Update velocity if time advances
                if (Time.deltaTime > 1e-5f) {
                        // The guard above keeps a near-zero frame time from dividing; the result
                        // is in local units per second.
                        velocity = smoothDeltaPosition / Time.deltaTime;
                }

                lookAt.lookAtTargetPosition = agent.steeringTarget + tr.forward;

                // Pull character towards agent
                if (worldDeltaPosition.sqrMagnitude > agent.radius * agent.radius) {
                        // When the agent gets more than one radius away, it is pulled back to the
                        // character so the two stay within a radius of each other.
                        agent.nextPosition = tr.position;
                }
        }

        void OnAnimatorMove () {
                // Update position based on animation movement using navigation surface height
                Vector3 position = anim.rootPosition;
                // Horizontal motion comes from the animation and height from the navmesh, so the
                // character follows slopes.
                position.y = agent.nextPosition.y;

                transform.position = position;
        }
}
