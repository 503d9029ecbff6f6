// Stand-in for Unity's Matrix4x4: the transform matrix GUI.matrix holds.
namespace UnityEngine
{
    /// <summary>A 4x4 matrix (mRowColumn); built by TRS as Unity does.</summary>
    public struct Matrix4x4
    {
        public float m00, m01, m02, m03;
        public float m10, m11, m12, m13;
        public float m20, m21, m22, m23;
        public float m30, m31, m32, m33;

        public static Matrix4x4 identity { get { return TRS(Vector3.zero, Quaternion.identity, Vector3.one); } }

        /// <summary>Translation, then rotation, then scale: columns are the scaled rotated axes.</summary>
        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            Vector3 ax = q * new Vector3(s.x, 0f, 0f), ay = q * new Vector3(0f, s.y, 0f), az = q * new Vector3(0f, 0f, s.z);
            Matrix4x4 m = new Matrix4x4();
            m.m00 = ax.x; m.m01 = ay.x; m.m02 = az.x; m.m03 = pos.x;
            m.m10 = ax.y; m.m11 = ay.y; m.m12 = az.y; m.m13 = pos.y;
            m.m20 = ax.z; m.m21 = ay.z; m.m22 = az.z; m.m23 = pos.z;
            m.m33 = 1f;
            return m;
        }
    }
}
