// Stand-in for PolyNav (2D navigation plug-in): an agent walks straight to its destination at
// maxSpeed; the map and its obstacles hold nothing.
using System;
using UnityEngine;

public class PolyNavAgent : MonoBehaviour
{
    public float maxSpeed = 3.5f;

    public event Action OnNavigationStarted;
    public event Action OnDestinationReached;

    private bool moving;
    private Vector2 goal;
    private Action<bool> reachedCallback;

    // Arrival is found by the next Update, never inside this call.
    public bool SetDestination(Vector2 goal, Action<bool> callback = null)
    {
        this.goal = goal;
        reachedCallback = callback;
        moving = true;
        if (OnNavigationStarted != null)
        {
            OnNavigationStarted();
        }
        return true;
    }

    // Stops where it is; the callback is dropped, not called.
    public void Stop()
    {
        moving = false;
        reachedCallback = null;
    }

    void Update()
    {
        if (!moving)
        {
            return;
        }
        Vector3 position = transform.position;
        float dx = goal.x - position.x;
        float dy = goal.y - position.y;
        float distance = (float)Math.Sqrt(dx * dx + dy * dy);
        float step = maxSpeed * Time.deltaTime;
        if (distance > step)
        {
            transform.position = new Vector3(position.x + dx / distance * step, position.y + dy / distance * step, position.z);
            return;
        }
        transform.position = new Vector3(goal.x, goal.y, position.z);
        moving = false;
        Action<bool> callback = reachedCallback;
        reachedCallback = null;
        if (OnDestinationReached != null)
        {
            OnDestinationReached();
        }
        if (callback != null)
        {
            callback(true);
        }
    }
}

public class PolyNav2D : MonoBehaviour
{
    public void AddObstacle(PolyNavObstacle obstacle)
    {
    }

    public void RemoveObstacle(PolyNavObstacle obstacle)
    {
    }
}

public class PolyNavObstacle : MonoBehaviour
{
}
