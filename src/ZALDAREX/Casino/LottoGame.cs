/*
 * A serializable holder that groups three Spine skeleton animations so they can be assigned
 * together in the inspector.
 */
using Spine.Unity;

namespace ZALDAREX.Casino
{
    [System.Serializable]
    public class LottoGame
    {
        public SkeletonAnimation spine_machine;
        public SkeletonAnimation spine_girl;
        public SkeletonAnimation spine_jackpotEvent;
    }
}
