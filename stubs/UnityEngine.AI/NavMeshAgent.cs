// Stand-in for UnityEngine.AI: a NavMeshAgent moves its transform straight toward its destination
// every frame at its speed while enabled and not stopped.
namespace UnityEngine.AI
{
    public class NavMeshPath { }

    public class NavMeshAgent : Behaviour, IStep
    {
        public float speed = 3.5f;
        bool isStopped;
        Vector3 target;
        bool hasTarget;

        public Vector3 destination
        {
            get => target;
            set { target = value; hasTarget = true; }
        }
        public bool pathPending => false;
        public float remainingDistance => hasTarget ? Vector3.Distance(transform.position, target) : 0;
        public void Stop() => isStopped = true;
        public void Resume() => isStopped = false;

        void IStep.Step(float dt)
        {
            if (destroyed || !hasTarget || isStopped ) return;
            transform.position = Vector3.MoveTowards(transform.position, target, speed * dt);
        }
    }
}
