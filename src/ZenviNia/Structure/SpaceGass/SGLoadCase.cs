/*
 * Load case with type UNDEF, taking its description from the notes.
 */
using Rhino;
using System;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Structure.SpaceGass {
    public class SGLoadCase : StructLoadCase {
        public SGLoadCase(int caseID, string title, string notes) : base(caseID, title, StructLoadCase.TYPE.UNDEF, false) {
            Description = notes;
        }
        public override string ToString()
        {
            // Spaces are stripped so each part is one token. Case 3, title "Dead Load", notes
            // "self weight" gives "3 DeadLoad selfweight ".
            return CaseNumber.ToString() + " " + Title.Replace(" ", "") + " " + Description.Replace(" ", "") + " ";
        }
        internal static string CaseHeader = "";
    }
}
