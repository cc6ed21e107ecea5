/*
 * Records one saved view: the scroll location, the zoom factor and the container task whose
 * contents were shown. Both constructors set all three values, and the two-argument form leaves
 * the container null.
 */
using ElbeRix.ScriptStudio.Core.Tasks;
using System.Drawing;

namespace ElbeRix.ScriptStudio.Core.Navigation
{
    internal class NavigationHistoryPosition
    {
        private Point _location = new Point(0, 0);
        internal Point Location
        {
            get { return _location; }
            set { _location = value; }
        }

        private float _zoomFactor = 1.0f;
        internal float ZoomFactor
        {
            get { return _zoomFactor; }
            set { _zoomFactor = value; }
        }

        private ContainerTaskCore _parentContainerTask;
        internal ContainerTaskCore ParentContainerTask
        {
            get { return _parentContainerTask; }
            set { _parentContainerTask = value; }
        }

        /// <summary>
        /// For positions with no container shown; chains to the full constructor with null.
        /// </summary>
        internal NavigationHistoryPosition(Point location, float zoomFactor)
            : this(location, zoomFactor, null)
        {
        }

        internal NavigationHistoryPosition(Point location, float zoomFactor, ContainerTaskCore parentContainerTask)
        {
            Location = location;
            ZoomFactor = zoomFactor;
            ParentContainerTask = parentContainerTask;
        }
    }
}
