namespace ZenviNia.Structure
{
    /// <summary>
    /// Master-slave constraint: the slave node follows the master in the restrained freedoms.
    /// </summary>
    public class StructConstraint : StructObj
    {
        internal int mMaster, mSlave;
        internal StructNodeRestraint mRestraint;
        public StructConstraint(int master, int index, StructNodeRestraint restraint) { mMaster = master; mSlave = index; mRestraint = restraint; }
        /// <summary>Record as read back by the model reader: slave, master, six F (tied) or R codes.</summary>
        public override string ToString()
        {
            return mSlave.ToString() + "," + mMaster.ToString() + "," + (mRestraint ?? new StructNodeRestraint()).ToString();
        }
    }
}
