/*
 * Base for behaviours an Exploder notifies when its explosion starts.
 */
using UnityEngine;

public abstract class ExploderComponent : MonoBehaviour {
    public abstract void onExplosionStarted(Exploder exploder);
    void Start () {
        
    }
}
