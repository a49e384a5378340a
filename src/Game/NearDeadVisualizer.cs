/*
 * Warns about low health of the first living entity carrying targetTag. While health is at or
 * below 25% the portrait tint ping-pongs each frame between Color and NearDeadColor. Two vignette
 * images fade in as health falls through their ranges. Awake records the vignettes' authored
 * colors as their maximum alpha and makes both transparent. OnDestroy releases the entity filter.
 */
using Fenralor.Utils;
using Fenralor.Utils.Entities;
using Fenralor.Utils.Services;
using SLinq;
using UnityEngine;
using UnityEngine.UI;

namespace Game
{
    public class NearDeadVisualizer : MonoBehaviour
    {
        /// <summary>
        /// Health fraction at or below which the portrait starts pulsing.
        /// </summary>
        public const float LOW_HEALTHWARNING = 0.25f;
        /// <summary>
        /// The primary vignette is off at 0.6 health or above and reaches its full authored alpha
        /// at 0.3. The secondary vignette ramps between 0.245 and 0.2.
        /// </summary>
        private const float PRIMARY_VIGNETTE_RANGE_FLOOR = 0.3f;
        private const float PRIMARY_VIGNETTE_RANGE_CEIL = 0.6f;
        private const float SECONDARY_VIGNETTE_RANGE_FLOOR = 0.2f;
        private const float SECONDARY_VIGNETTE_RANGE_CEIL = 0.245f;

        [SerializeField]
        private UIElement Portrait;

        [SerializeField]
        private Color Color;

        [SerializeField]
        private Color NearDeadColor;

        [SerializeField]
        private float FadeTime = 1f;

        [SerializeField]
        private Image VignettePrimary;

        [SerializeField]
        private Image VignetteSecondary;
        [SerializeField, WeakResource(typeof(EntityTag))] 
        private string targetTag;

        private EntityDatabase entityDatabase;
        private EntityFilter filter;

        /// <summary>
        /// currentFade runs from 0 to 1 through one half of the pulse, and toggle says whether that
        /// half heads toward NearDeadColor (false) or back toward Color (true).
        /// </summary>
        private float currentFade = 0f;
        private bool toggle = false;

        private float primaryVignetteAlpha;
        private float secondaryVignetteAlpha;
        private Color primaryColorBase;
        private Color secondaryColorBase;

        private void Awake()
        {
            GlobalServiceLocator globalServices = GlobalServiceLocator.Instance;
            this.entityDatabase = globalServices.Get<EntityDatabase>();
            this.filter = this.entityDatabase.GetFilter((e) => e.HasTag(this.targetTag) && e.IsAlive());

            // The authored colors are saved before zeroing because their alpha becomes the ceiling
            // used in UpdateVignettes.
            primaryColorBase = VignettePrimary.color;
            secondaryColorBase = VignetteSecondary.color;

            Color p = VignettePrimary.color;
            Color s = VignetteSecondary.color;
            p.a = s.a = 0.0f;
            VignettePrimary.color = p;
            VignetteSecondary.color = s;
        }

        private void Update()
        {
            UpdatePortraitSprite();
            UpdateVignettes();
        }

        private void UpdatePortraitSprite()
        {
            if (this.filter.FirstOrDefault() != null && this.filter.FirstOrDefault().HealthPercentage() <= LOW_HEALTHWARNING)
            {
                // With FadeTime 1, each half of the pulse lasts about one second, so a full pulse
                // takes about two seconds.
                currentFade += Time.deltaTime / FadeTime;
                if (toggle)
                {
                    Color color = Color.Lerp(NearDeadColor, Color, currentFade);
                    this.Portrait.Get<UIElementSpriteColorSetting>("color").SetColor(color);
                }
                else
                {
                    Color color = Color.Lerp(Color, NearDeadColor, currentFade);
                    this.Portrait.Get<UIElementSpriteColorSetting>("color").SetColor(color);
                }

                // At 1 the fade resets and flips direction, and any overshoot past 1 is dropped.
                if (currentFade >= 1)
                {
                    currentFade = 0f;
                    toggle = !toggle;
                }
            }
            else
            {
                // When no entity matches or health is above the threshold, the normal tint is
                // restored and the state reset, so the next warning starts by fading toward
                // NearDeadColor.
                this.Portrait.Get<UIElementSpriteColorSetting>("color").SetColor(Color);
                currentFade = 0f;
                toggle = false;
            }
        }

        private void UpdateVignettes()
        {
            // Targets default to zero so the vignettes fade out when no entity matches.
            primaryVignetteAlpha = 0.0f;
            secondaryVignetteAlpha = 0.0f;
            if (this.filter.FirstOrDefault() != null)
            {
                float currentHealthPercentage = this.filter.FirstOrDefault().HealthPercentage();
                // InverseLerp(ceil, floor, h) is 0 at or above ceil and 1 at or below floor.
                // Example: at health 0.45 the primary gets (0.6 - 0.45) / 0.3 = 0.5 of its base
                // alpha and the secondary gets 0. At 0.2 both reach full alpha.
                primaryVignetteAlpha = Mathf.InverseLerp(PRIMARY_VIGNETTE_RANGE_CEIL, PRIMARY_VIGNETTE_RANGE_FLOOR, currentHealthPercentage) * primaryColorBase.a;
                secondaryVignetteAlpha = Mathf.InverseLerp(SECONDARY_VIGNETTE_RANGE_CEIL, SECONDARY_VIGNETTE_RANGE_FLOOR, currentHealthPercentage) * secondaryColorBase.a;
            }

            Color p = VignettePrimary.color;
            // MoveTowards with Time.deltaTime limits the alpha change to 1 per second, so the
            // vignettes ease toward their target instead of jumping.
            p.a = Mathf.MoveTowards(p.a, primaryVignetteAlpha, Time.deltaTime);
            VignettePrimary.color = p;

            Color s = VignetteSecondary.color;
            s.a = Mathf.MoveTowards(s.a, secondaryVignetteAlpha, Time.deltaTime);
            VignetteSecondary.color = s;
        }
        
        private void OnDestroy()
        {
            this.entityDatabase.UnsubscribeFilter(this.filter);
        }
    }
}
