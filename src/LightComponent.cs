/*
 * Spawns a light from a prefab at this object when an explosion starts and fades it out over the
 * exploder's duration. onExplosionStarted picks the range, then starts the lightUp coroutine,
 * which holds the spawned light until it destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LightComponent : ExploderComponent {

    public Light lightning;
    public float radius = 0.0f;

    IEnumerator lightUp(Exploder exploder){
        var light = Instantiate(lightning, transform.position, transform.rotation);
        light.transform.parent = transform;
        light.range = radius;
        float startIntencity = light.intensity;
        float startTime = Time.time;
        // Intensity fades linearly from the prefab value to zero over explodeDuration. The light
        // and its object are then destroyed.
        while(exploder.explodeDuration > Time.time - startTime){
            light.intensity = Mathf.Lerp(startIntencity, 0.0f, (Time.time-startTime) / exploder.explodeDuration);
            yield return new WaitForEndOfFrame();
        }
        Destroy(light.gameObject);
        yield return null;
    }
    public override void onExplosionStarted(Exploder exploder)
    {
        // A radius under 0.0001 counts as unset and takes the exploder's radius; the field keeps
        // that value for every later explosion.
        if(radius < 0.0001f){
            radius = exploder.radius;
        }
        StartCoroutine("lightUp", exploder);
    }
}
