// Stand-in for Unity's navigation (namespace UnityEngine.AI): with no navigation mesh, the agent
// walks straight to its destination.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool isStopped;
        Vector3 destination;
        bool hasPath;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        void Update()
        {
            if (!hasPath || isStopped) return;
            Vector3 rest = destination - transform.position;
            float step = speed * Time.deltaTime;
            transform.position = rest.magnitude <= step ? destination : transform.position + rest / rest.magnitude * step;
        }
    }
}
