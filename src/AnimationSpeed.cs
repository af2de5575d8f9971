using System;
using UnityEngine;

[Serializable]
public partial class AnimationSpeed : MonoBehaviour
{
    public float NextChange;

    public AnimationSpeed()
    {
    }

    public void FixedUpdate()
    {
        // Changes speed only once Time.time passes NextChange, so every 1.5 seconds.
        if (!(NextChange >= Time.time))
        {
            base.animation["dig"].speed = UnityEngine.Random.Range(0.4f, 1.1f);
            NextChange = Time.time + 1.5f;
        }
    }

    public void Main()
    {
    }
}
