using System.Collections.Generic;
using Fenralor.Utils.Services;
using UnityEngine;

namespace Fenralor.Utils.AI
{
    /// <summary>
    /// Walks the entity's root along its waypoints; HasReachedEnd once the last one is reached.
    /// </summary>
    public class EntityPathService : LocalService, IUpdatable, ILocatorInteractor
    {
        [SerializeField] private List<Vector3> waypoints = new List<Vector3>();
        [SerializeField] private float speed = 2f;

        private Transform root;
        private int next;

        public void RegisterLocator(IServiceLocator locator)
        {
            this.root = locator.Get<GraphicService>().RootObject.transform;
        }

        /// <summary>
        /// Gets whether the last waypoint has been reached.
        /// </summary>
        public bool HasReachedEnd()
        {
            return this.next >= this.waypoints.Count;
        }

        public void Update()
        {
            if (this.HasReachedEnd())
            {
                return;
            }
            this.root.position = Vector3.MoveTowards(this.root.position, this.waypoints[this.next], this.speed * Time.deltaTime);
            if (this.root.position == this.waypoints[this.next])
            {
                this.next++;
            }
        }
    }
}
