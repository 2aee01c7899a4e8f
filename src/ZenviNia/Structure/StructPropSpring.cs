/*
 * Describes a spring property by its kind, axis number, damping and colour. Per-freedom stiffness
 * and curve values sit in six-slot arrays, alongside lock-up limits and an optional stiffness
 * matrix. Every public constructor chains to the private one for the shared fields and then fills
 * only the values its kind uses; everything else stays zero or null.
 */
using System.Drawing;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Spring property: kind, axis number, stiffness per degree of freedom (x, y, z, xx, yy, zz), the
    /// curve number given with each, lock-up limits, stiffness matrix and damping.
    /// </summary>
    public class StructPropSpring : StructObj
    {
        public enum AXIALTYPE { TENSION, COMPRESSION, BOTH }
        public enum TYPE { TRANSLATIONAL, ROTATIONAL, GENERAL, MATRIX, LOCKUP, AXIAL, AX_COMPRESSION, AX_TENSION }
        internal TYPE mType;
        internal int mAxis;
        /// <summary>
        /// Slots 0 to 2 hold the x, y and z translations, and slots 3 to 5 hold the xx, yy and zz
        /// rotations. The two constructors that fill several slots follow this order.
        /// </summary>
        internal double[] mStiffness = new double[6], mCurve = new double[6];
        internal double mPositiveLockUp, mNegativeLockUp, mDamping;
        internal StructSpringMatrix mMatrix;
        StructPropSpring(int id, string name, Color colour, int axis, TYPE type, double damping) : base(id, name)
        {
            mObjectColour = colour;
            mAxis = axis;
            mType = type;
            mDamping = damping;
        }
        public StructPropSpring(int id, string name, Color colour, int axis, StructSpringMatrix matrix, double damping) : this(id, name, colour, axis, TYPE.MATRIX, damping) { mMatrix = matrix; }
        /// <summary>
        /// A single stiffness goes into slot 0 only; the other five stay zero.
        /// </summary>
        public StructPropSpring(int id, string name, Color colour, int axis, TYPE type, double stiffness, double damping) : this(id, name, colour, axis, type, damping) { mStiffness[0] = stiffness; }
        public StructPropSpring(int id, string name, Color colour, int axis, TYPE type, double positiveLockUp, double negativeLockUp, double stiffness, double damping) : this(id, name, colour, axis, type, damping)
        {
            mPositiveLockUp = positiveLockUp;
            mNegativeLockUp = negativeLockUp;
            mStiffness[0] = stiffness;
        }
        /// <summary>
        /// The flag picks the half of the arrays that is filled. Translational writes slots 0 to 2;
        /// rotational writes slots 3 to 5, so its cx lands in mCurve[3]. Each curve value comes
        /// before its stiffness in the arguments here, the reverse of the six-freedom constructor.
        /// </summary>
        public StructPropSpring(int id, string name, Color colour, int axis, bool translational, double cx, double x, double cy, double y, double cz, double z, double damping)
            : this(id, name, colour, axis, translational ? TYPE.TRANSLATIONAL : TYPE.ROTATIONAL, damping)
        {
            int o = translational ? 0 : 3;
            mCurve[o] = cx; mStiffness[o] = x; mCurve[o + 1] = cy; mStiffness[o + 1] = y; mCurve[o + 2] = cz; mStiffness[o + 2] = z;
        }
        public StructPropSpring(int id, string name, Color colour, int axis, TYPE type, double x, double cx, double y, double cy, double z, double cz,
            double xx, double cxx, double yy, double cyy, double zz, double czz, double damping) : this(id, name, colour, axis, type, damping)
        {
            // Both arrays are replaced whole rather than written slot by slot.
            mStiffness = new double[] { x, y, z, xx, yy, zz };
            mCurve = new double[] { cx, cy, cz, cxx, cyy, czz };
        }
    }
}
