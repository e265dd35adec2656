/*
 * Running sample sum and count kept for one quality level.
 */
namespace Assets.Scripts
{
    internal struct QualityData
    {
        public short QualityLevel;
        public float SampleSum;
        public float SampleCount;
    }
}
