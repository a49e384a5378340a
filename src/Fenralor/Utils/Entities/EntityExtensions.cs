using System.Linq;
using Fenralor.Utils.AI;
using UnityEngine;

namespace Fenralor.Utils.Entities
{
    /// <summary>
    /// Helpers that read an entity's services. On a null entity the numbers are 0.
    /// </summary>
    public static class EntityExtensions
    {
        public static bool HasTag(this Entity entity, string tag)
        {
            return entity != null && entity.Tags.Contains(tag);
        }

        /// <summary>
        /// Gets whether the entity still exists and its health, if it has any, is above 0.
        /// </summary>
        public static bool IsAlive(this Entity entity)
        {
            var localServices = entity == null ? null : entity.Services as LocalServices;
            if (!localServices)
            {
                return false;
            }
            var health = localServices.Find<HealthService>();
            return health == null || health.HealthPoints > 0;
        }

        public static HealthService HealthService(this Entity entity)
        {
            return entity == null ? null : entity.Services.Get<HealthService>();
        }

        /// <summary>
        /// Gets the entity's health points as a share of its maximum.
        /// </summary>
        public static float HealthPercentage(this Entity entity)
        {
            var health = entity.HealthService();
            return health == null || health.HealthPointsMax <= 0 ? 0f : (float)health.HealthPoints / health.HealthPointsMax;
        }

        public static GameObject RootObject(this Entity entity)
        {
            return entity.Services.Get<GraphicService>().RootObject;
        }

        public static Transform Transform(this Entity entity)
        {
            return entity.RootObject().transform;
        }

        public static Vector3 Position(this Entity entity)
        {
            return entity.Transform().position;
        }

        /// <summary>
        /// Destroys the entity's GameObject.
        /// </summary>
        public static void Destroy(this Entity entity)
        {
            Object.Destroy(entity.Services.Get<LocalServices>().gameObject);
        }
    }
}
