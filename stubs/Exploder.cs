// Stand-in for the explosion asset's Exploder base class (outside code), written from this game's
// calls: the radius and duration its components read, and the start that notifies them.
using UnityEngine;

public class Exploder : MonoBehaviour
{
    public float radius = 10f;
    public float explodeDuration = 1f;

    void Start()
    {
        foreach (var component in gameObject.GetComponents<ExploderComponent>())
        {
            if (component.enabled)
            {
                component.onExplosionStarted(this);
            }
        }
    }
}
