using UnityEngine;

namespace Fenralor.Utils.Curves
{
    /// <summary>
    /// Basic curve interface
    /// </summary>
	public interface ICurve
	{
        /// <summary>
        /// The origin of the curve
        /// </summary>
        Vector3 origin { get; }

        /// <summary>
        /// The destination of the curve
        /// </summary>
        Vector3 destination { get; }

        /// <summary>
        /// The (approximate) length of the curve in world space units
        /// </summary>
        float length { get; }

        /// <summary>
        /// Evaluate the position on the curve
        /// </summary>
        /// <param name="time">The time to evaluate</param>
        /// <returns>A point this curve passes through</returns>
        Vector3 Evaluate(float time);

        /// <summary>
        /// Evaluates the tangent at a certain point on the curve.
        /// </summary>
        /// <param name="time">The time to evaluate</param>
        /// <returns>The direction of this curve at a point</returns>
        Vector3 Derivative(float time);

        /// <summary>
        /// Approximates the length of the curve to find the adjustment for a certain time.
        /// The idea behind this is that long curves will automatically result in 
        /// longer processing time (if the iterations are the same for both)
        /// so that the apex of the curve gets evaluated as much as the 
        /// end or start.
        /// </summary>
        /// <param name="time">The time.</param>
        /// <param name="iterations">The number of iterations done to calculate the adjustment.</param>
        /// <returns></returns>
        float Reparameterize(float time, int iterations);
        /// <summary>
        /// Find the closest point to a point outside the curve on the curve.
        /// This is done by choosing a random point along the curve and
        /// calculateing the difference in distance. After iterations
        /// this result is returned containing all the information needed.
        /// </summary>
        /// <param name="point">The point that is masked and checked against.</param>
        /// <param name="iterations">The amount of iterations to perform. Higher: more accurate; lower: more performant</param>
        /// <returns>The closest point to the supplied point</returns>
        CurveSearchDataset ClosestPointOnCurve(Vector3 point, int iterations);
        /// <summary>
        /// Find the closest point to a line that is not contained by the curve.
        /// This is done by choosing a random point along the curve and
        /// calculateing the difference in distance. After iterations
        /// this result is returned containing all the information needed.
        /// </summary>
        /// <param name="line">The line that is masked and checked against.</param>
        /// <param name="iterations">The amount of iterations to perform. Higher: more accurate; lower: more performant</param>
        /// <returns>The closest point to the supplied line</returns>
        CurveSearchDataset ClosestPointOnCurve(LineUtils.Line line, int iterations);

        /// <summary>
        /// The bounding box of this curve.
        /// </summary>
        /// <param name="iterations">The precision of this bounding box. More iterations -> more accurate; less iterations -> faster.</param>
        Bounds Boundingbox(int iterations);
        /// <summary>
        /// Draw neat gizmos of this curve your inspector is used for the vectors. 
        /// </summary>
        /// <param name="density"></param>
        void DrawGizmos(int density, Color? color = null);
	}
}
