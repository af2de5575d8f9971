/*
 * Randomly varies the dig animation's playback speed, rerolling it at most every 1.5 seconds.
 */
using UnityEngine;

public class AnimationSpeed : MonoBehaviour
{
    public float NextChange;

    public void FixedUpdate()
    {
        if (Time.time > NextChange)
        {
            animation["dig"].speed = Random.Range(0.4f, 1.1f);
            NextChange = Time.time + 1.5f;
        }
    }
}
