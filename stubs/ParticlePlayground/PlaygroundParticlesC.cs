// Stand-in for the Particle Playground asset: a component holding its emission state and turbulence.
using UnityEngine;

namespace ParticlePlayground
{
    public class PlaygroundParticlesC : MonoBehaviour
    {
        public bool emit = true;
        public float turbulenceStrength;
    }
}
