// Stand-in for the Unity engine's navigation: an agent walks straight on x and z toward its destination.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Component
    {
        public float speed = 3.5f;
        Vector3 destination;
        bool hasDestination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasDestination = true;
            // This always returns true; Unity's agent returns false when the destination request
            // fails.
            return true;
        }

        internal void Move(float step)
        {
            Vector3 position = transform.position;
            Vector3 way = new Vector3(destination.x - position.x, 0, destination.z - position.z);
            float distance = way.magnitude;
            if (!hasDestination || distance < 1e-4f) return;
            transform.rotation = Quaternion.Euler(0, Mathf.Atan2(way.x, way.z) * Mathf.Rad2Deg, 0);
            transform.position = position + way * (Mathf.Clamp(speed * step, 0, distance) / distance);
        }
    }
}
