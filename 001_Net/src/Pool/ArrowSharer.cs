using Arrows;
using Input;
using UnityEngine;

namespace Pool
{
    /// <summary>
    /// The aiming arrows the monsters of an arena share; the container hands it to each monster.
    /// Only the shooter of the turn aims, so one drag indicator and one guide arrow serve them all.
    /// </summary>
    public class ArrowSharer
    {
        public ArrowSharer()
        {
            DragRenderer = DragRenderer.Create();
            CurvedArrow = new GameObject("CurvedArrow").AddComponent<SplineController>();
            CurvedArrow.gameObject.SetActive(false);
        }

        public DragRenderer DragRenderer { get; private set; }

        /// <summary>
        /// Shown while it is active.
        /// </summary>
        public SplineController CurvedArrow { get; private set; }
    }
}
