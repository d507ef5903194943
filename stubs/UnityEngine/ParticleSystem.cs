// Stands in for the Unity engine's ParticleSystem. Nothing is drawn and no caller reads particles back, so only the
// emission switch is kept; Play, Stop and Clear have nothing to change.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool enableEmission { get; set; } = true;
        public void Play() { }
        public void Stop() { }
        public void Clear() { }
    }
}
