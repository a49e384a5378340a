using System;
using UnityEngine;

namespace Fenralor.Utils.Services
{
    /// <summary>
    /// Names the input axes the game reads.
    /// </summary>
    public class InputMappingService : IService
    {
        /// <summary>
        /// The names of the movement axes.
        /// </summary>
        [Serializable]
        public class InputMapping
        {
            [SerializeField] private string horizontalAxis = "Horizontal";
            [SerializeField] private string verticalAxis = "Vertical";

            public string HorizontalAxis { get { return this.horizontalAxis; } }
            public string VerticalAxis { get { return this.verticalAxis; } }
        }

        [SerializeField] private InputMapping mapping = new InputMapping();

        /// <summary>
        /// Gets the mapping now in use.
        /// </summary>
        public InputMapping GetCurrentMapping()
        {
            return this.mapping;
        }
    }
}
