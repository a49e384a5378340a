/*
 * Adds a kinematic capsule collider under the entity's graphic root on activation, on a
 * configurable physics layer. Its size, centre and layer come from serialized fields that the
 * constructor does not set.
 */
using Fenralor.Utils.AI;
using UnityEngine;

namespace Game
{
    public class PhysicsBumper : LocalService
    {
        [SerializeField]
        private string layerName;
        [SerializeField]
        private float height;
        [SerializeField]
        private float radius;
        [SerializeField]
        private Vector3 center;
        private GameObject graphic;

        public PhysicsBumper(GameObject graphic)
        {
            this.graphic = graphic;
        }

        public override void OnActivate()
        {
            base.OnActivate();

            // Each OnActivate call creates another child object with zero local position and
            // rotation.
            var go = new GameObject("physicsBumper");
            var trans = go.transform;
            trans.parent = graphic.transform;
            trans.localPosition = Vector3.zero;
            trans.localRotation = Quaternion.identity;

            CapsuleCollider capsule = go.AddComponent<CapsuleCollider>();
            capsule.center = this.center;
            capsule.radius = this.radius;
            capsule.height = this.height;

            var rb = go.AddComponent<Rigidbody>();
            // Kinematic and gravity-free, so the body follows the graphic's transform instead of
            // being moved by physics.
            rb.isKinematic = true;
            rb.useGravity = false;

            go.SetLayerRecursively(LayerMask.NameToLayer(this.layerName));
        }
    }
}
