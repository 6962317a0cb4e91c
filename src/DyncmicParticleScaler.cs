/*
 * A ParticleScaler added at run time, with the base scale that buff effects multiply by their size.
 */
public class DyncmicParticleScaler : ParticleScaler
{
    public float ParticleScaleBase = 1f;
}
