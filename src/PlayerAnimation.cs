using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Walks only to points[0]; once its path is ready and within 1 unit of it, the Animator is
/// disabled, freezing the current pose.
/// </summary>
public class PlayerAnimation : MonoBehaviour
{
    public Transform[] points;
    NavMeshAgent agent;
    // Start is called before the first frame update
    void Start()
    {
        agent = gameObject.GetComponent<NavMeshAgent>();
        agent.destination = points[0].position;
    }

    // Update is called once per frame
    void Update()
    {
        if (!agent.pathPending && agent.remainingDistance <= 1)
        {
            gameObject.GetComponent<Animator>().enabled = false;
        }
    }
}
