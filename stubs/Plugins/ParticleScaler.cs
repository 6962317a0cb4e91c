// Working replacement for the Particle Scaler asset component: a change of particleScale rescales the particle systems below it.
using UnityEngine;

public class ParticleScaler : MonoBehaviour
{
    public float particleScale = 1f;
    float mApplied = 1f;

    void Update()
    {
        if (particleScale == mApplied || particleScale <= 0f)
        {
            return;
        }
        float ratio = particleScale / mApplied;
        foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
        {
            if (ps.transform != transform)
            {
                ps.transform.localScale *= ratio;
            }
        }
        mApplied = particleScale;
    }
}
