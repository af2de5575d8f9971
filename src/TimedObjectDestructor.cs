using System;
using UnityEngine;

[Serializable]
public partial class TimedObjectDestructor : MonoBehaviour
{
    public float timeOut;
    public bool detachChildren;

    public TimedObjectDestructor()
    {
        timeOut = 1f;
    }

    public void Awake()
    {
        Invoke("DestroyNow", timeOut);
    }

    public void DestroyNow()
    {
        // Detaching first keeps the children in the scene when this object is destroyed.
        if (detachChildren) transform.DetachChildren();
        UnityEngine.Object.DestroyObject(gameObject);
    }

    public void Main()
    {
    }
}
