/*
 * Moves the entity's transform from its current pose to a camera configuration's position and
 * rotation, either at once or blended over the configuration's BlendTime. Blend records the
 * starting pose and starts a Timer. Update then interpolates by the timer's progress each frame
 * until it expires. RegisterLocator must run before either, since both read the entity through the
 * locator.
 */
using Fenralor.Utils;
using Fenralor.Utils.AI;
using Fenralor.Utils.Entities;
using Fenralor.Utils.Services;
using UnityEngine;

namespace Game
{
    public class OnRailsCamera : LocalService, ILocatorInteractor, IUpdatable
    {
        private IServiceLocator locator;
        private CameraConfiguration configuration;
        private Vector3 fromPosition;
        private Quaternion fromRotation;
        private Timer blend;

        public void RegisterLocator(IServiceLocator locator)
        {
            this.locator = locator;
        }

        public void SetConfiguration(CameraConfiguration configuration)
        {
            this.Blend(configuration, 0f);
        }

        public void BlendConfiguration(CameraConfiguration configuration)
        {
            // A null configuration gives zero seconds and, in Blend, no timer, so the camera stays
            // where it is.
            this.Blend(configuration, configuration != null ? configuration.BlendTime : 0f);
        }

        public void Update()
        {
            if (this.blend == null)
            {
                return;
            }
            var root = this.locator.Get<Entity>().Transform();
            root.position = Vector3.Lerp(this.fromPosition, this.configuration.Position, this.blend.progress);
            root.rotation = Quaternion.Lerp(this.fromRotation, this.configuration.Rotation, this.blend.progress);
            // The final frame still applies the expired timer's progress before the blend is
            // cleared.
            if (this.blend.expired)
            {
                this.blend = null;
            }
        }

        private void Blend(CameraConfiguration configuration, float seconds)
        {
            var root = this.locator.Get<Entity>().Transform();
            this.configuration = configuration;
            this.fromPosition = root.position;
            this.fromRotation = root.rotation;
            // A null configuration clears any running blend and stops the camera in place.
            this.blend = configuration != null ? new Timer(seconds) : null;
            // Runs Update at once so the first interpolation step happens in the same frame as the
            // request.
            this.Update();
        }
    }
}
