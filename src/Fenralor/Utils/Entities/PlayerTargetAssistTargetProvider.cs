/*
 * Chooses the alive entity with the configured tag that the player is aiming at, and recomputes
 * the choice on every read of TargetEntity. Each candidate is scored by how closely its flattened
 * direction matches the aim and by its distance inside a range that widens toward the centre of
 * the aim. The highest score wins. Update mirrors whether a target exists into the animator's
 * combat_range flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game;
using Fenralor.Utils.AI;
using Fenralor.Utils.Combat;
using Fenralor.Utils.Serialization;
using Fenralor.Utils.Services;
using Math = System.Math;

namespace Fenralor.Utils.Entities
{
    public class PlayerTargetAssistTargetProvider : LocalService, ITargetProvider, IGizmo, IUpdatable
    {
        [UnityEngine.SerializeField] [DataTag("EntityTag")] private string targetTag;
        private GlobalInputService inputService;
        /// <summary>
        /// This stays 0 until ReconfigureRanges is called, so by default only targets within 90
        /// degrees of the aim qualify.
        /// </summary>
        private float minDot;
        private GraphicService graphics;
        private EntityFilter entityFilter;
        private EntityDatabase entityDatabase;
        private AnimatorService animatorService;
        private EntityFilter cameraFilter;
        private InputMappingService inputMapping;

        private float range_focal = 10f;
        private float range_peripheral = 3f;
        private float range_close = 1f;

        public PlayerTargetAssistTargetProvider(GraphicService graphics, EntityDatabase entityDatabase, GlobalInputService inputService, AnimatorService animatorService, InputMappingService inputMapping)
        {
            this.graphics = graphics;
            this.inputService = inputService;
            this.entityDatabase = entityDatabase;
            // The camera filter is created here, so the entity database must already be usable
            // when the factory builds this provider.
            this.cameraFilter = entityDatabase.GetAnyTagFilter("Tags/Camera");
            this.animatorService = animatorService;
            this.inputMapping = inputMapping;
        }
        
        struct TargetWeighting
        {
            public Entity entity;
            public float weight;

            public TargetWeighting(Entity entity, float weight)
            {
                this.entity = entity;
                this.weight = weight;
            }
        }

        /// <summary>
        /// The list is reused on every pass: it is cleared at the start and left sorted by
        /// descending weight.
        /// </summary>
        List<TargetWeighting> targetWeights = new List<TargetWeighting>();


        private UnityEngine.Transform cameraTransform
        {
            get
            {
                // The first camera-tagged entity supplies the view frame; if there is none, no
                // target can be chosen.
                var cameraEntity = this.cameraFilter.FirstOrDefault();
                if (cameraEntity == null)
                    return null;

                return cameraEntity.Transform();
            }
        }

        public Entity TargetEntity
        {
            get
            {
                // Each read runs a full weighting pass over all candidates, so several reads in
                // one frame repeat that work.
                UpdateTargets();
                if (this.targetWeights.Any())
                    return this.targetWeights.FirstOrDefault().entity;

                return null;
            }
        }
        

        public void Update()
        {
            animatorService.SetBool("combat_range", this.TargetEntity != null);
        }
        
        public override void OnActivate()
        {
            base.OnActivate();

            // The predicate reads targetTag through this instance, so it uses whatever value the
            // field holds when the database evaluates it.
            entityFilter = this.entityDatabase.GetFilter((e) => {
                return e.HasTag(targetTag) &&
                       e.IsAlive();
            });
        }
        
        public override void OnDeactivate()
        {
            base.OnDeactivate();
            entityDatabase.UnsubscribeFilter(entityFilter);
        }
        

        public void ReconfigureRanges(string targetTag,float range_focal, float range_peripheral, float range_close, float minDot)
        {
            this.targetTag = targetTag;
            this.range_focal = range_focal;
            this.range_peripheral = range_peripheral;
            this.range_close = range_close;
            this.minDot = minDot;
        }

        void UpdateTargets()
        {
            WeightTargets(entityFilter);
        }

        void WeightTargets(IEnumerable<Entity> targets)
        {
            this.targetWeights.Clear();
            if (this.cameraTransform == null)
                return;
            
            float v = inputService.GetAxis(inputMapping.GetCurrentMapping().VerticalAxis);
            float h = inputService.GetAxis(inputMapping.GetCurrentMapping().HorizontalAxis);
            var h_worldDirection = (this.cameraTransform.forward * v + this.cameraTransform.right * h).normalized;

            // With no stick input, the player's own facing becomes the aim. Otherwise the aim is
            // the camera-relative stick direction.
            if (UnityEngine.Mathf.Approximately(v, 0) && UnityEngine.Mathf.Approximately(h,0))
            {
                h_worldDirection = this.graphics.RootObject.transform.forward;
            }
            else
            {
                h_worldDirection = (this.cameraTransform.forward * v + this.cameraTransform.right * h).normalized;
            }
                

            foreach (var target in targets)
            {
                var rootObject = target.Services.Get<GraphicService>().RootObject;

                var distanceWorldDirectionRaw = (rootObject.transform.position - this.graphics.RootObject.transform.position);
                var distanceWorldDirectionFlat = distanceWorldDirectionRaw.FlattenY();
                var distanceWorldDirectionNormalized = distanceWorldDirectionFlat.normalized;

                float dot = UnityEngine.Vector3.Dot(h_worldDirection, distanceWorldDirectionNormalized);
                if (dot < minDot) continue;

                // t maps the dot product from [minDot, 1] to [0, 1]; with minDot -1, a target
                // straight ahead gets t = 1 and one directly to the side gets t = 0.5.
                float t =  UnityEngine.Mathf.InverseLerp(minDot, 1, dot);

                float rangeMax = range_close;
                // The cutoff grows with t squared from range_peripheral to range_focal; with 1.5
                // and 5, t = 1 gives 5 and t = 0.5 gives 1.5 + 3.5 × 0.25 = 2.375.
                float rangeMin = UnityEngine.Mathf.Lerp(range_peripheral, range_focal, (t*t));

                float distance = distanceWorldDirectionFlat.magnitude;
                if (distance > rangeMin) continue;

                // InverseLerp from the cutoff down to range_close clamps to [0, 1], so anything
                // inside range_close scores 1. A target ahead at distance 3, with cutoff 5 and
                // close range 1, gets 0.5.
                float lerpValue = UnityEngine.Mathf.InverseLerp(rangeMin, rangeMax, distance);
                float weight = t * lerpValue;

                TargetWeighting weighting = new TargetWeighting(target, weight);

                targetWeights.Add(weighting);
            }

            // Descending order puts the best candidate first for TargetEntity; List.Sort is
            // unstable, so equal weights keep no fixed order.
            targetWeights.Sort((TargetWeighting a, TargetWeighting b) => { return b.weight.CompareTo(a.weight); });
        }

        public void OnDrawGizmo()
        {
        }
    }
}
