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

        private IServiceLocator locator;
        private bool reachedEnd;

        public void RegisterLocator(IServiceLocator locator)
        {
            this.locator = locator;
        }

        public bool HasReachedEnd()
        {
            return this.reachedEnd;
        }

        public void Update()
        {
            throw new System.NotImplementedException();
        }
    }
}
