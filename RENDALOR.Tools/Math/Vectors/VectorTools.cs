using System.Windows.Media.Media3D;
using RENDALOR.Math.Base;

namespace RENDALOR.Math.Vectors
{
    /// <summary>
    /// Helpers on 3-D vectors.
    /// </summary>
    public static class VectorTools
    {
        /// <summary>
        /// The vector (0, 0, 0).
        /// </summary>
        public static Vector3D ZeroVector()
        {
            return new Vector3D(0.0, 0.0, 0.0);
        }

        /// <summary>
        /// True when the three points lie on one line: the cross product of b - a and c - a is zero.
        /// </summary>
        public static bool Collinear(Vector3D a, Vector3D b, Vector3D c)
        {
            var cross = Vector3D.CrossProduct(b - a, c - a);
            return MathBase.EqualToZero(Vector3D.DotProduct(cross, cross));
        }
    }
}
