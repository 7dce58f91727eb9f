/*
 * Carries the ParticleSystemCleaner whose effect ended to its ParticleSystemDone handlers.
 */
namespace EduUtils.Visual
{
    public class ParticleSystemEvent
    {
        public ParticleSystemCleaner Target { get; private set; }

        public ParticleSystemEvent(ParticleSystemCleaner target)
        {
            Target = target;
        }
    }
}
