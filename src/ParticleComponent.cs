/*
 * Spawns an effects prefab at this object's position, unrotated, when an explosion starts, then
 * adjusts every particle system in it, the root included.
 */
using UnityEngine;

public class ParticleComponent : ExploderComponent {

    public GameObject explosionEffectsContainer;
    public float scale = 1f;
    public float playbackSpeed = 1f;
    public override void onExplosionStarted(Exploder exploder)
    {
        GameObject explosionEffectsObject =  Instantiate(explosionEffectsContainer, transform.position, 
            Quaternion.identity);
        ParticleSystem[] explosionParticles = explosionEffectsObject.GetComponentsInChildren<ParticleSystem>();
        EditParticle(exploder, explosionParticles);
        
    }
     private void EditParticle(Exploder exploder, ParticleSystem[] explosionParticles){
        foreach(var particle in explosionParticles)
        {
            // scale multiplies start speed, start size and local scale alike, so scale 2 turns a
            // start size of 0.5 into 1; playbackSpeed is set outright rather than multiplied.
            particle.startSpeed *= scale;
            particle.startSize *= scale;
            particle.transform.localScale *= scale;
            particle.playbackSpeed = playbackSpeed;
        }
    }
}
