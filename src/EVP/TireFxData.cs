/*
 * Per-wheel tire effect state: the last marks renderer and index, the last particle emitter and
 * time, and slip time; -1 means none yet.
 */
namespace EVP
{
    public class TireFxData
    {
        // managed
        public TireMarksRenderer    lastRenderer;
        public float                marksDelta;
        public int                  lastMarksIndex      = -1;
        public TireParticleEmitter  lastEmitter;
        public float                lastParticleTime    = -1;
        public float                slipTime;
    }
}
