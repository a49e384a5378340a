using System;

namespace Fenralor.Utils.Nodes {
	/// <summary>
	/// Classifies a node or condition type, e.g. "FLOW".
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class ClassificationAttribute : Attribute {
		public ClassificationAttribute(string classification) {
			this.Classification = classification;
		}

		public string Classification { get; private set; }
	}
}
