using System;
using System.Collections;
using UnityEngine;

namespace EduUtils.Visual
{
    /// <summary>
    /// Sits on an effect object: once the effect has lasted its duration, it reports that and
    /// removes the object.
    /// </summary>
    public class ParticleSystemCleaner : MonoBehaviour
    {
        [SerializeField]
        float duration = 1f;

        public event Action<ParticleSystemEvent> ParticleSystemDone;

        IEnumerator Start()
        {
            yield return new WaitForSeconds(duration);
            ParticleSystemDone?.Invoke(new ParticleSystemEvent(this));
            Destroy(gameObject);
        }
    }
}
