/*
 * Keeps chart labels apart by moving a label's Y coordinate up whenever it lies within a gap of an
 * already placed label's Y; X plays no part.
 */
namespace Mivarel.Presentation
{
    /// <summary>
    /// 几何式标签防碰撞（机制4）：仅按标签的 Y 坐标判断与上移。
    /// </summary>
    public static class FundDetailTrendSpliceLabelLayoutPresenter
    {
        /// <summary>
        /// Defaults, in pixels: labels closer than 14 collide, and each collision moves the label
        /// up by 12.
        /// </summary>
        public const double CollisionGapPx = 14d;
        public const double NudgeUpPx = 12d;

        public static double ResolveNonCollidingY(
            double labelY,
            IEnumerable<double> existingYs,
            double gap = CollisionGapPx,
            double nudge = NudgeUpPx)
        {
            // One pass in the given order, each existing Y checked once against the moved target;
            // label 100 with [95, 90] goes to 88, then to 76.
            var targetY = labelY;
            foreach (var otherY in existingYs)
            {
                if (Math.Abs(otherY - targetY) < gap)
                {
                    targetY -= nudge;
                }
            }

            return targetY;
        }

        public static bool CollidesWithAny(
            double labelY,
            IEnumerable<double> existingYs,
            double gap = CollisionGapPx)
        {
            foreach (var otherY in existingYs)
            {
                // The comparison is strict, so labels exactly one gap apart do not collide.
                if (Math.Abs(otherY - labelY) < gap)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
