/*
 * Holds static names and icons shared by the components. The prefix and subcategory come from
 * ggPluginBasic.abrev, and the icon getters read embedded resources.
 */
using System.Drawing;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Names shared by the components: prefix, tab and panel, labels, and icons (blank placeholders).
    /// </summary>
    public static class valroLix
    {
        /// <summary>
        /// These are read once, when the class is first used. Subcategories are formed by appending
        /// to mGHSubCat, for example abrev + "Solver".
        /// </summary>
        public static string mPref = ggPluginBasic.abrev, mGHCat = "ZenviNia", mGHSubCat = ggPluginBasic.abrev;
        public static string mLabelBeam = "Beam", mLabelNode = "Node";
        public static Bitmap mBeamAtt { get { return Properties.Resources.BeamAttribute; } }
        public static Bitmap mBeamRel { get { return Properties.Resources.BeamRelease; } }
        public static Bitmap mCreateList { get { return Properties.Resources.ListCreate; } }
        public static Bitmap mNodeRestraint { get { return Properties.Resources.NodeRestraint; } }
        public static Bitmap mNodeSupport { get { return Properties.Resources.NodeAttribute; } }
        public static Bitmap mAddNode { get { return Properties.Resources.rhPoint; } }
        public static Bitmap mAddBeam { get { return Properties.Resources.rhCurve; } }
        /// <summary>
        /// These two getters make a new blank 24 by 24 bitmap on every read instead of loading a
        /// resource.
        /// </summary>
        public static Bitmap mAddFE { get { return new Bitmap(24, 24); } }
        public static Bitmap mGenFE { get { return new Bitmap(24, 24); } }
    }
}
