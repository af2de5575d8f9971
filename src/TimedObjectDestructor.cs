/*
 * Destroys its game object timeOut seconds after Awake, optionally detaching children first so
 * they survive.
 */
using UnityEngine;

public class TimedObjectDestructor : MonoBehaviour
{
    public float timeOut = 1f;
    public bool detachChildren;

    public void Awake()
    {
        Invoke("DestroyNow", timeOut);
    }

    public void DestroyNow()
    {
        if (detachChildren) transform.DetachChildren();
        Destroy(gameObject);
    }
}
