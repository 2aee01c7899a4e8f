/*
 * Holds the number, name, status, colour, document object id and owning model that model objects
 * share, with several internal aliases that all read and write the same number or name field. The
 * copy constructor carries over number, name, dummy flag, colour, status and model, but not the
 * Guid, so a copy starts unlinked from any document object. TagAttributes names a document object
 * through genName and stores the object's ToString text under the model's user string key.
 * deleteObj later removes that document object by its Guid and then forgets the Guid.
 */
using System;
using System.Collections.Generic;
using Rhino;
using Rhino.DocObjects;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Base of every numbered model object: number, name, status, document object and owning model.
    /// </summary>
    public class StructObj : IStructObj
    {
        public enum STATUS { ACTIVE, EXTERNAL, NONE }
        internal static string ProductKey;
        public int mID;
        public string mName = "";
        internal bool mIsDummy;
        internal System.Drawing.Color mObjectColour = System.Drawing.Color.Empty;
        public STATUS Status { get; set; } = STATUS.ACTIVE;
        public Guid Guid { get; set; } = Guid.Empty;
        public StructureAnalysisModel ModelContext { get; set; }
        public int ID { get { return mID; } set { mID = value; } }
        public string Name { get { return mName; } set { mName = value; } }
        /// <summary>
        /// mNum, mIndex and CaseNumber are the same storage as ID, so setting any one of them
        /// renumbers the object. Title likewise shares mName.
        /// </summary>
        internal int mNum { get { return mID; } set { mID = value; } }
        internal int mIndex { get { return mID; } set { mID = value; } }
        internal int CaseNumber { get { return mID; } set { mID = value; } }
        internal string Title { get { return mName; } set { mName = value; } }
        internal System.Drawing.Color mColour { get { return mObjectColour; } set { mObjectColour = value; } }
        internal string constructLabel { get { return mID.ToString() + ": " + mName; } }

        public StructObj() { }
        /// <summary>
        /// A null name becomes "" here, but the Name setter stores whatever it is given.
        /// </summary>
        public StructObj(int id, string name) { mID = id; mName = name ?? ""; }
        public StructObj(StructObj o)
        {
            if (o == null) return;
            mID = o.mID; mName = o.mName; mIsDummy = o.mIsDummy; mObjectColour = o.mObjectColour; Status = o.Status; ModelContext = o.ModelContext;
        }

        /// <summary>
        /// Splits one record into its comma separated fields.
        /// </summary>
        internal static List<string> getFields(string str) { return TextFields.commaDelimitedSplit(str); }

        /// <summary>
        /// The prefix is the runtime type name, so a StructObj with mID 7 and an empty name gives
        /// "StructObj7". Subclasses override genNamePref to change the prefix.
        /// </summary>
        public virtual string genName() { return string.IsNullOrEmpty(mName) ? genNamePref() + mID.ToString() : mName; }
        public virtual string genNamePref() { return GetType().Name; }

        /// <summary>
        /// Names the document object and tags it with the object's record text.
        /// </summary>
        internal void TagAttributes(ObjectAttributes atts)
        {
            atts.Name = genName();
            atts.SetUserString(StructureAnalysisModel.UserStringKey, ToString());
        }
        /// <summary>IFC profile of the object's cross-section; null for objects without one.</summary>
        internal virtual ZenviNia.Ifc.IfcProfileDef GetIFC(ZenviNia.Ifc.DatabaseIfc db, double scale) { return null; }
        public virtual bool deleteObj(RhinoDoc doc, bool removeHigher) { return deleteObj(doc); }
        /// <summary>
        /// Gives false when there is no document, the Guid is empty or the delete fails. The Guid
        /// is cleared in every case, so a second call gives false.
        /// </summary>
        public virtual bool deleteObj(RhinoDoc doc)
        {
            bool ok = doc != null && Guid != Guid.Empty && doc.Objects.Delete(Guid, true);
            Guid = Guid.Empty;
            return ok;
        }
        static StructObj() { ProductKey = ProductInfo.ProductName; }
    }
}
