using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.IO;
using System.Windows.Forms;
using Rhino;
using Rhino.Commands;
using Rhino.DocObjects;
using Rhino.Geometry;
using ZenviNia.Structure.Results;
using ZenviNia.Structure.Props;
using ZenviNia.Ifc;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure.SpaceGass;

namespace ZenviNia.Structure
{
    public partial class StructureAnalysisModel : StructureModel
    {
        internal bool pendingRecalc;
        internal static string ScriptFileName;
        internal static string FileDialogFilter;
        internal static string UserStringKey;
        internal static string LayerName;
        internal static string BakeLayerName;
        internal static string TitleSuffix;
        internal bool isLegacyFormat;
        internal bool hasPendingChanges;

        internal string BuildSummary()
        {
            return StringTable.GetString(28691) + BuildInfo.Version + StringTable.GetString(28742) + BuildInfo.Date + StringTable.GetString(28748);
        }
        internal bool ImportLines(List<string> lines, StructObj.STATUS status, bool output, ref List<string> outputList)
        {
            // The first line is the file header. When it carries the header keyword, its trailing
            // characters decide the legacy layout: a space four characters from the end, or a '0'
            // three from the end, marks the file as legacy. The header line needs at least four
            // characters, or the index goes out of range.
            string line = lines[0];
            if (line.ToUpper().StartsWith(StringTable.GetString(28934)))
            {
                int L = line.Length;
                if (line[L - 4] == ' ') isLegacyFormat = true;
                else if (line[L - 3] == '0') isLegacyFormat = true;
            }
            // Unit factors start at the ScaleFactors defaults and are replaced only by keys found
            // on the units line. Sections that come before the units line are parsed with the
            // defaults.
            ScaleFactors sf = new ScaleFactors();
            int len = lines.Count;
            List<SGSubFilter> subfilters = new List<SGSubFilter>();
            List<string> membResults = new List<string>();
            List<string> combinationList = new List<string>();
            int i = 0;
            // The outer loop only recognises section headers. Each section reader advances i past
            // its own data rows, then steps back one. The outer i++ then lands on the row that
            // ended the section, which may itself be the next header.
            for (; i < len; i++)
            {
                line = lines[i];
                if (String.IsNullOrEmpty(line) || TextFields.LineEmpty(line))
                    continue;
                // The units line holds comma-separated "key=value" style entries after a
                // six-character prefix. Each entry sets one conversion factor, and later entries
                // overwrite earlier ones.
                if (line.StartsWith(StringTable.GetString(29052), true, System.Globalization.CultureInfo.CurrentCulture))
                {
                    List<string> strList = TextFields.commaDelimitedSplit(line.Substring(6));
                    for (int j = 0; j < strList.Count; j++)
                    {
                        string[] words = strList[j].Replace(StringTable.GetString(29019), "").Split(StringTable.GetString(29017).ToCharArray());
                        string stripped = words[0];
                        if (stripped.StartsWith(StringTable.GetString(29023), true, System.Globalization.CultureInfo.CurrentCulture))
                        {
                            Units.Length searched = Units.find(words[1], 0.0);
                            cModelSG.mUnits.inputLengthUnit = searched;
                            // Converts model length to metres. For example, if factor_to_metre for
                            // the found unit is 1000, modelToMetreFactor becomes 0.001.
                            sf.modelToMetreFactor = 1.0 / Units.factor_to_metre[(int)searched];
                        }
                        else if (stripped.StartsWith(SGSect.SectionKeyword, true, System.Globalization.CultureInfo.CurrentCulture))
                        {
                            Units.Length search = Units.find(words[1], 0.0);
                            cModelSG.mUnits.inputDepUnit = search;
                            // Section depths can use their own length unit, separate from node
                            // coordinates, so they get their own factor.
                            sf.depthFactor = 1.0 / Units.factor_to_metre[(int)search];
                        }
                        else if (stripped.StartsWith(StringTable.GetString(32426), true, System.Globalization.CultureInfo.CurrentCulture))
                        {
                            Units.Force search = Units.findForce(words[1], 0.0);
                            sf.modelToNewtonsFactor = 1 / Units.factor_from_newtons[(int)search];
                        }
                        else if (stripped.StartsWith(StringTable.GetString(32433), true, System.Globalization.CultureInfo.CurrentCulture))
                        {
                            Units.Stress search = Units.findStress(words[1], 0.0);
                            sf.modelToPascalsFactor = 1 / Units.factor_from_pascal[(int)search];
                        }
                        else if (stripped.StartsWith(StringTable.GetString(32446), true, System.Globalization.CultureInfo.CurrentCulture))
                        {
                            // This is a switch rather than a unit lookup: only the matching
                            // keyword sets the factor to 1000, and any other value leaves the
                            // default.
                            if (String.Compare(words[1], StringTable.GetString(32394), true) == 0)
                                sf.modelToMillimeterFactor = 1000;
                        }
                        else if (stripped.StartsWith(StringTable.GetString(32396), true, System.Globalization.CultureInfo.CurrentCulture))
                        {
                            if (String.Compare(words[1], StringTable.GetString(32407), true) == 0)
                                sf.modelToKNFactor = 1000;
                        }
                        else if (stripped.StartsWith(StringTable.GetString(32413), true, System.Globalization.CultureInfo.CurrentCulture))
                        {
                            if (String.Compare(words[1], StringTable.GetString(32481), true) == 0)
                                sf.modelToGravityFactor = 9.806;
                        }
                    }
                }
                // Every section reader follows the same row rule. An exactly empty string ends the
                // section, whitespace-only lines are skipped, and the first non-data line ends the
                // section without being consumed.
                if (line.StartsWith(StringTable.GetString(32485), true, System.Globalization.CultureInfo.CurrentCulture))
                {
                    i++;
                    while (i < len)
                    {
                        line = lines[i];
                        if (line == "")
                            break;
                        else if (TextFields.LineEmpty(line))
                        {
                            i++;
                            continue;
                        }
                        else if (!TextFields.LineIsData(line))
                            break;
                        SGSubFilter sgsub = SGSubFilter.Parse(line);
                        if (sgsub != null) subfilters.Add(sgsub);
                        i++;
                    }
                    // Steps back so the outer loop's increment revisits the line that ended this
                    // section.
                    i--;
                }
                else if (line.StartsWith(StringTable.GetString(32493), true, System.Globalization.CultureInfo.CurrentCulture))
                {
                    i++;
                    while (i < len)
                    {
                        line = lines[i];
                        if (line == "")
                            break;
                        else if (TextFields.LineEmpty(line))
                        {
                            i++;
                            continue;
                        }
                        else if (!TextFields.LineIsData(line))
                            break;
                        // The label suffix is prepended so StructNode.Parse sees the same text
                        // form it uses elsewhere. Coordinates are scaled to metres as they are
                        // read.
                        StructNode node = StructNode.Parse(this, StructNode.LabelSuffix + line, sf.modelToMetreFactor);
                        cModelSG.arrNodeSG.Add(node);
                        i++;
                    }
                    i--;
                }
                else if (line.StartsWith(StringTable.GetString(32503), true, System.Globalization.CultureInfo.CurrentCulture))
                {
                    i++;
                    while (i < len)
                    {
                        line = lines[i];
                        if (line == "")
                            break;
                        else if (TextFields.LineEmpty(line))
                        {
                            i++;
                            continue;
                        }
                        else if (!TextFields.LineIsData(line))
                            break;
                        List<string> restVals = TextFields.commaDelimitedSplit(line);
                        int index = int.Parse(restVals[0]);
                        // The node table is indexed by node number, not by row position. The
                        // restraint row refers to a node that an earlier node section must already
                        // have added.
                        StructNode node = cModelSG.arrNodeSG[index];
                        if (node != null)
                        {
                            // The restraint code is six characters for X, Y, Z, XX, YY, ZZ. 'F'
                            // means fixed and 'S' means spring, so a code shorter than six
                            // characters throws here.
                            string s = restVals[1].ToUpper();
                            node.restraintValue = new StructNodeRestraint(s[0] == 'F', s[1] == 'F', s[2] == 'F', s[3] == 'F', s[4] == 'F', s[5] == 'F');
                            if (s[0] == 'S' || s[1] == 'S' || s[2] == 'S' || s[3] == 'S' || s[4] == 'S' || s[5] == 'S')
                            {
                                node.supportValue = new StructNodeSupport();
                                // Spring stiffnesses sit in columns 5 to 10, one per restrained
                                // direction, and are converted from model force per length. For
                                // example, 2 with a newton factor of 1000 and a metre factor of 1
                                // gives 2000.
                                if (s[0] == 'S') node.supportValue.X = double.Parse(restVals[5]) * sf.modelToNewtonsFactor / sf.modelToMetreFactor;
                                if (s[1] == 'S') node.supportValue.Y = double.Parse(restVals[6]) * sf.modelToNewtonsFactor / sf.modelToMetreFactor;
                                if (s[2] == 'S') node.supportValue.Z = double.Parse(restVals[7]) * sf.modelToNewtonsFactor / sf.modelToMetreFactor;
                                if (s[3] == 'S') node.supportValue.XX = double.Parse(restVals[8]) * sf.modelToNewtonsFactor / sf.modelToMetreFactor;
                                if (s[4] == 'S') node.supportValue.YY = double.Parse(restVals[9]) * sf.modelToNewtonsFactor / sf.modelToMetreFactor;
                                if (s[5] == 'S') node.supportValue.ZZ = double.Parse(restVals[10]) * sf.modelToNewtonsFactor / sf.modelToMetreFactor;
                            }
                        }
                        i++;
                    }
                    i--;
                }
                else if (line.StartsWith(StringTable.GetString(32504), true, System.Globalization.CultureInfo.CurrentCulture))
                {
                    i++;
                    while (i < len)
                    {
                        line = lines[i];
                        if (line == "")
                            break;
                        else if (TextFields.LineEmpty(line))
                        {
                            i++;
                            continue;
                        }
                        else if (!TextFields.LineIsData(line))
                            break;
                        List<string> vals = TextFields.commaDelimitedSplit(line);
                        // Column 0 is the constrained node and column 1 is its master. Both are
                        // passed to StructConstraint in the order (master, node).
                        int index = int.Parse(vals[0]);
                        int man = int.Parse(vals[1]);
                        StructNodeRestraint restraint = new StructNodeRestraint();
                        string s = vals[2];
                        restraint.X = s[0] == 'F';
                        restraint.Y = s[1] == 'F';
                        restraint.Z = s[2] == 'F';
                        restraint.XX = s[3] == 'F';
                        restraint.YY = s[4] == 'F';
                        restraint.ZZ = s[5] == 'F';
                        cModelSG.MasterNodes.Add(new StructConstraint(man, index, restraint));
                        i++;
                    }
                    i--;
                }
                else if (line.StartsWith(StringTable.GetString(32449), true, System.Globalization.CultureInfo.CurrentCulture))
                {
                    // Headers that share this prefix but match either longer keyword are not
                    // member sections. They fall through without consuming any rows.
                    if (!line.StartsWith(StringTable.GetString(32458), true, System.Globalization.CultureInfo.CurrentCulture) && !line.StartsWith(StringTable.GetString(32468), true, System.Globalization.CultureInfo.CurrentCulture))
                    {
                        i++;
                        while (i < len)
                        {
                            line = lines[i];
                            if (line == "")
                                break;
                            else if (TextFields.LineEmpty(line))
                            {
                                i++;
                                continue;
                            }
                            else if (!TextFields.LineIsData(line))
                                break;
                            Member member = Member.Parse(StringTable.GetString(32296) + line, this);
                            cModelSG.addMember(member);
                            i++;
                        }
                        i--;
                    }
                }
                else if (line.StartsWith(StringTable.GetString(32304), true, System.Globalization.CultureInfo.CurrentCulture))
                {
                    i++;
                    while (i < len)
                    {
                        line = lines[i];
                        if (line == "")
                            break;
                        else if (TextFields.LineEmpty(line))
                        {
                            i++;
                            continue;
                        }
                        else if (!TextFields.LineIsData(line))
                            break;
                        // Member offset rows are only stored here. They are applied after the
                        // loop, once every member exists, because an offset row can come before
                        // its member's section.
                        membResults.Add(line);
                        i++;
                    }
                    i--;
                }
                else if (line.StartsWith(StringTable.GetString(32319), true, System.Globalization.CultureInfo.CurrentCulture))
                {
                    i++;
                    while (i < len)
                    {
                        line = lines[i];
                        if (line == "")
                            break;
                        else if (TextFields.LineEmpty(line))
                        {
                            i++;
                            continue;
                        }
                        else if (!TextFields.LineIsData(line))
                            break;
                        cModelSG.addAreaElement(AreaElement.Parse(AreaElement.LabelSecondary + line, this, sf.depthFactor));
                        i++;
                    }
                    i--;
                }
                else if (line.StartsWith(StringTable.GetString(32256), true, System.Globalization.CultureInfo.CurrentCulture))
                {
                    // Sections from here on increment i in the while condition. They therefore
                    // need no trailing i++ inside the body.
                    while ((++i) < len)
                    {
                        line = lines[i];
                        if (line == "")
                            break;
                        else if (TextFields.LineEmpty(line))
                        {
                            continue;
                        }
                        else if (!TextFields.LineIsData(line))
                            break;
                        StructMaterial material = StructMaterialElasticIso.Parse(StringTable.GetString(32265) + line, sf);
                        cModelSG.arrMatPropSG.Add(material);
                    }
                    i--;
                }
                else if (line.StartsWith(StringTable.GetString(32279), true, System.Globalization.CultureInfo.CurrentCulture))
                {
                    while ((++i) < len)
                    {
                        line = lines[i];
                        if (line == "")
                            break;
                        else if (TextFields.LineEmpty(line))
                        {
                            continue;
                        }
                        else if (!TextFields.LineIsData(line))
                            break;
                        // In the current layout, a section row is followed by extra blocks. Their
                        // count is the run of digits at the end of the row.
                        if (!isLegacyFormat)
                        {
                            int ii = line.Length - 1;
                            while (Char.IsDigit(line[ii]))
                                ii--;
                            // If the row ends with no digits, Substring is empty and int.Parse
                            // throws.
                            int numLines = int.Parse(line.Substring(ii + 1));
                            for (ii = 0; ii < numLines; ii++)
                            {
                                // Each block is three lines plus a number of template lines. That
                                // number is the second comma-separated field of the block's first
                                // line. For example, a first line like "a,2,..." pulls in two more
                                // lines, so the block uses five lines in all.
                                string l1 = lines[i + 1].Trim();
                                string l2 = lines[i + 2].Trim();
                                string l3 = lines[i + 3].Trim();
                                // All block lines are joined to the section row with the
                                // separator, so SGSect.Parse receives one record per section.
                                line += StringTable.GetString(32280) + l1 + StringTable.GetString(32280) + l2 + StringTable.GetString(32280) + l3;
                                int index = 0;
                                char c = l1[index];
                                while (c != ',')
                                    c = l1[++index];
                                int start = ++index;
                                c = l1[index];
                                while (c != ',')
                                    c = l1[++index];
                                int templates = int.Parse(l1.Substring(start, index - start).Trim());
                                for (int j = 0; j < templates; j++)
                                    line += StringTable.GetString(32280) + lines[i + 4 + j];
                                // Skips the consumed block lines so the loop's ++i moves to the
                                // next section row.
                                i += templates;
                                i += 3;
                            }
                        }
                        SGSect section = SGSect.Parse(StringTable.GetString(32285) + line, sf.depthFactor);
                        cModelSG.arrSectPropSG.Add(section);
                    }
                    i--;
                }
                else if (line.StartsWith(StringTable.GetString(32356), true, System.Globalization.CultureInfo.CurrentCulture))
                {
                    while ((++i) < len)
                    {
                        line = lines[i];
                        if (line == "")
                            break;
                        else if (TextFields.LineEmpty(line))
                        {
                            continue;
                        }
                        else if (!TextFields.LineIsData(line))
                            break;
                        List<string> restVals = TextFields.commaDelimitedSplit(line);
                        int loadcase = int.Parse(restVals[0]);
                        int id = int.Parse(restVals[1]);
                        double fres = double.Parse(restVals[2], ggBasic.NumberFormatInfo);
                        // Each combination row adds one load case id and its factor to the
                        // combination keyed by column 0. The first row for a key creates the
                        // combination and registers it in both the combination map and the load
                        // case table.
                        StructLoadCaseCombination combo = cModelSG.hmLoadCombination[loadcase];
                        if (combo == null)
                        {
                            List<int> lcs = new List<int>();
                            List<double> lvals = new List<double>();
                            lcs.Add(id);
                            lvals.Add(fres);
                            combo = new StructLoadCaseCombination(loadcase, "", lcs, lvals);
                            cModelSG.hmLoadCombination.Add(combo);
                            cModelSG.arrLoadCaseSG.Add(combo);
                        }
                        else
                        {
                            combo.CaseIds.Add(id);
                            combo.Factors.Add(fres);
                        }
                    }
                    i--;
                }
                else if (line.StartsWith(StringTable.GetString(32365), true, System.Globalization.CultureInfo.CurrentCulture))
                {
                    while ((++i) < len)
                    {
                        line = lines[i];
                        if (line == "")
                            break;
                        else if (TextFields.LineEmpty(line))
                        {
                            continue;
                        }
                        else if (!TextFields.LineIsData(line))
                            break;
                        // Titles are kept until the loop ends. A title can then name a combination
                        // created later in the file, instead of creating a duplicate plain load
                        // case.
                        combinationList.Add(line);
                    }
                    i--;
                }
                else if (line.StartsWith(StringTable.GetString(32375), true, System.Globalization.CultureInfo.CurrentCulture))
                {
                    // startIndex carries forward within this section. Each new load takes the next
                    // free index after the previous one, so loads in one section get ascending
                    // indices.
                    int startIndex = 1;
                    while ((++i) < len)
                    {
                        line = lines[i];
                        if (line == "")
                            break;
                        else if (TextFields.LineEmpty(line))
                        {
                            continue;
                        }
                        else if (!TextFields.LineIsData(line))
                            break;
                        GravityLoad load = GravityLoad.Parse(StringTable.GetString(32381) + line, sf);
                        load.mIndex = cModelSG.arrLoadSG.NextIndex(startIndex);
                        startIndex = load.mIndex;
                        cModelSG.arrLoadSG.Add(load);
                    }
                    i--;
                }
                else if (line.StartsWith(StringTable.GetString(32336), true, System.Globalization.CultureInfo.CurrentCulture))
                {
                    int startIndex = 1;
                    while ((++i) < len)
                    {
                        line = lines[i];
                        if (line == "")
                            break;
                        else if (TextFields.LineEmpty(line))
                        {
                            continue;
                        }
                        else if (!TextFields.LineIsData(line))
                            break;
                        BeamUdlLoad load = BeamUdlLoad.Parse(StringTable.GetString(32345) + line, sf);
                        load.mIndex = cModelSG.arrLoadSG.NextIndex(startIndex);
                        startIndex = load.mIndex;
                        cModelSG.arrLoadSG.Add(load);
                    }
                    i--;
                }
                else if (line.StartsWith(StringTable.GetString(32678), true, System.Globalization.CultureInfo.CurrentCulture))
                {
                    int startIndex = 1;
                    while ((++i) < len)
                    {
                        line = lines[i];
                        if (line == "")
                            break;
                        else if (TextFields.LineEmpty(line))
                        {
                            continue;
                        }
                        else if (!TextFields.LineIsData(line))
                            break;
                        BeamPointLoad load = BeamPointLoad.Parse(StringTable.GetString(32688) + line, sf);
                        load.mIndex = cModelSG.arrLoadSG.NextIndex(startIndex);
                        startIndex = load.mIndex;
                        cModelSG.arrLoadSG.Add(load);
                    }
                    i--;
                }
                else if (line.StartsWith(StringTable.GetString(32700), true, System.Globalization.CultureInfo.CurrentCulture))
                {
                    int startIndex = 1;
                    while ((++i) < len)
                    {
                        line = lines[i];
                        if (line == "")
                            break;
                        else if (TextFields.LineEmpty(line))
                        {
                            continue;
                        }
                        else if (!TextFields.LineIsData(line))
                            break;
                        TemperatureLoad load = TemperatureLoad.Parse(StringTable.GetString(31884) + line);
                        load.mIndex = cModelSG.arrLoadSG.NextIndex(startIndex);
                        startIndex = load.mIndex;
                        cModelSG.arrLoadSG.Add(load);
                    }
                    i--;
                }
                else if (line.StartsWith(StringTable.GetString(31899), true, System.Globalization.CultureInfo.CurrentCulture))
                {
                    int startIndex = 1;
                    while ((++i) < len)
                    {
                        line = lines[i];
                        if (line == "")
                            break;
                        else if (TextFields.LineEmpty(line))
                        {
                            continue;
                        }
                        else if (!TextFields.LineIsData(line))
                            break;
                        PlanarFaceLoad load = PlanarFaceLoad.Parse(StringTable.GetString(31900) + line, sf);
                        load.mIndex = cModelSG.arrLoadSG.NextIndex(startIndex);
                        startIndex = load.mIndex;
                        cModelSG.arrLoadSG.Add(load);
                    }
                    i--;
                }
                else if (line.StartsWith(StringTable.GetString(31978), true, System.Globalization.CultureInfo.CurrentCulture))
                {
                    int startIndex = 1;
                    while ((++i) < len)
                    {
                        line = lines[i];
                        if (line == "")
                            break;
                        else if (TextFields.LineEmpty(line))
                        {
                            continue;
                        }
                        else if (!TextFields.LineIsData(line))
                            break;
                        StructLoadNode load = StructLoadNode.Parse(StringTable.GetString(31937) + line, sf);
                        load.mIndex = cModelSG.arrLoadSG.NextIndex(startIndex);
                        startIndex = load.mIndex;
                        cModelSG.arrLoadSG.Add(load);
                    }
                    i--;
                }
                else if (line.StartsWith(StringTable.GetString(31959), true, System.Globalization.CultureInfo.CurrentCulture))
                {
                    int startIndex = 1;
                    while ((++i) < len)
                    {
                        line = lines[i];
                        if (line == "")
                            break;
                        else if (TextFields.LineEmpty(line))
                        {
                            continue;
                        }
                        else if (!TextFields.LineIsData(line))
                            break;
                        LumpedMassLoad load = LumpedMassLoad.Parse(StringTable.GetString(31754) + line, sf);
                        // Lumped masses take the next free number of the load table that they
                        // share with the other loads.
                        load.mIndex = cModelSG.arrMassLoadSG.NextIndex(startIndex);
                        startIndex = load.mIndex;
                        cModelSG.arrMassLoadSG.Add(load);
                    }
                    i--;
                }
                else if (line.StartsWith(StringTable.GetString(31766), true, System.Globalization.CultureInfo.CurrentCulture))
                {
                    int startIndex = 1;
                    while ((++i) < len)
                    {
                        line = lines[i];
                        if (line == "")
                            break;
                        else if (TextFields.LineEmpty(line))
                        {
                            continue;
                        }
                        else if (!TextFields.LineIsData(line))
                            break;
                        BeamPrestressLoad load = BeamPrestressLoad.Parse(StringTable.GetString(31847) + line, sf);
                        load.mIndex = cModelSG.arrLoadSG.NextIndex(startIndex);
                        startIndex = load.mIndex;
                        cModelSG.arrLoadSG.Add(load);
                    }
                    i--;
                }
            }
            // A title whose index matches a combination renames it. Otherwise it becomes a plain
            // load case with that index.
            foreach (string s in combinationList)
            {
                List<string> strList = TextFields.commaDelimitedSplit(s);
                int index = int.Parse(strList[0]);
                string strTitle = TextFields.dequoted(strList[1]);
                string descr = strList.Count > 2 ? TextFields.dequoted(strList[2]) : "";
                StructLoadCaseCombination combination = cModelSG.hmLoadCombination[index];
                if (combination != null)
                {
                    combination.mName = strTitle;
                    combination.Description = descr;
                }
                else
                {
                    StructLoadCase lc = new StructLoadCase(index, strTitle, descr);
                    cModelSG.arrLoadCaseSG.Add(lc);
                }
            }
            // Subfilter rows are grouped by filter id only after every row is read. This is
            // because rows of one filter may be spread through the section.
            foreach (SGFilter f in SGFilter.GroupByFilterId(subfilters))
            {
                foreach (StructList sl in f.ConvertToStructLists(this))
                {
                    int index = 1;
                    sl.mIndex = cModelSG.arrListSG.NextIndex(index);
                    index = sl.mIndex;
                    cModelSG.arrListSG.Add(sl);
                }
            }
            // Each offset row is applied independently. A row that throws while parsing is
            // skipped, and the rows after it are still applied.
            foreach (string s in membResults)
            {
                try
                {
                    List<string> strList = TextFields.commaDelimitedSplit(s);
                    int index = int.Parse(strList[0]);
                    bool reverse = string.Compare(strList[1], StringTable.GetString(31852), true) == 0;
                    Member mem = cModelSG.arrElementSG[index];
                    if (mem == null) continue;
                    double x0, y0, z0, x1, y1, z1;
                    // TryParse leaves 0 when a field is unparsable, so a bad coordinate gives a
                    // zero offset rather than skipping the row.
                    double.TryParse(strList[2], out x0);
                    double.TryParse(strList[3], out y0);
                    double.TryParse(strList[4], out z0);
                    double.TryParse(strList[5], out x1);
                    double.TryParse(strList[6], out y1);
                    double.TryParse(strList[7], out z1);
                    if (reverse)
                        mem.mLocalAxisReversed = true;
                    // Element 0 is the start offset and element 1 is the end offset, both taken as
                    // written with no unit scaling.
                    mem.mOffsets = new Vector3d[] { new Vector3d(x0, y0, z0), new Vector3d(x1, y1, z1) };
                }
                catch { }
            }
            // When a recalculation is pending, every node and member is converted by swapping the
            // Y and Z axes. Indices run 1 to Last inclusive, and null slots are skipped.
            if (pendingRecalc)
            {
                int entityStartIndex = cModelSG.arrNodeSG.Last + 1;
                i = 1;
                for (; i < entityStartIndex; i++)
                {
                    StructNode node = cModelSG.arrNodeSG[i];
                    if (node != null) node.SwapYAndZ();
                }
                entityStartIndex = cModelSG.arrElementSG.Last + 1;
                i = 1;
                for (; i < entityStartIndex; i++)
                {
                    Member member = cModelSG.arrElementSG[i];
                    if (member != null) member.SwapYZAxes();
                }
            }
            return true;
        }
        internal string GetDocumentFooter()
        {
            return StringTable.GetString(17693);
        }
        /// <summary>
        /// Returns the first executable found in a matching program folder, or an empty string if
        /// none is found. Program Files is searched before Program Files (x86).
        /// </summary>
        public static string DetectSPACEGASSPath()
        {
            List<string> fromPaths = new List<string>();
            fromPaths.Add(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
            fromPaths.Add(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86));
            foreach (string s in fromPaths)
                foreach (string folder in Directory.GetDirectories(s).OrderByDescending(x => x))
                    if (folder.ToLower().
                        Replace(StringTable.GetString(17763), "").Contains(StringTable.GetString(17761)))
                    {
                        string path = System.IO.Path.Combine(folder, StringTable.GetString(17775));
                        if (System.IO.File.Exists(path))
                            return path;
                        // Two executable names are tried per folder, and the first one that exists
                        // wins.
                        path = System.IO.Path.Combine(folder, StringTable.GetString(17780));
                        if (System.IO.File.Exists(path))
                            return path;
                    }
            return "";
        }

        public bool bakeMovingLoads(string filePath)
        {
            SGMovingLoadFileGenerator movingLoadFile = new SGMovingLoadFileGenerator(this);
            return movingLoadFile.exportFile(filePath);
        }
        public List<StructLoadBeamPrestress> PrestressLoads()
        {
            return cModelSG.arrLoadSG.OfType<StructLoadBeamPrestress>().ToList<StructLoadBeamPrestress>();
        }
        /// <summary>
        /// The results file is written only when the caller waits. The timeout setting is in
        /// minutes and defaults to 2.
        /// </summary>
        internal bool RunSolve(SolveOptions options, bool waitForCompletion, ref string log)
        {
            SGScriptBuilder scriptBuilder = options.ScriptBuilder;
            double timeout = SolviFenUtil.Instance.GetSetting(StringTable.GetString(17754), 2);
            scriptBuilder.WriteResultsFile = waitForCompletion;
            scriptBuilder.setAnalysisTasks(options.AnalysisTasks);
            scriptBuilder.setDesignTasks(options.DesignTasks);
            return ExecuteSpaceGass(scriptBuilder, timeout, ref log);
        }
        internal bool ExecuteSpaceGass(SGScriptBuilder scriptBuilder, double timeout, ref string log)
        {
            string exePath = scriptBuilder.mSGApplicationExePath;
            // A configured path that does not exist triggers the same descending-order search of
            // the program folders. If nothing is found, the exception message includes the
            // configured path.
            if (!File.Exists(exePath))
            {
                string[] files = Directory.GetDirectories(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), StringTable.GetString(17025));
                if (files == null || files.Length == 0)
                    files = Directory.GetDirectories(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), StringTable.GetString(17025));
                if (files != null && files.Length > 0)
                    foreach (string s in files.OrderByDescending(x => x))
                    {
                        exePath = Path.Combine(s, StringTable.GetString(17015));
                        if (File.Exists(exePath)) break;
                        exePath = Path.Combine(s, StringTable.GetString(17021));
                        if (File.Exists(exePath)) break;
                    }
                if (!File.Exists(exePath))
                    throw new Exception(StringTable.GetString(16970) + (string.IsNullOrEmpty(scriptBuilder.mSGApplicationExePath) ? "" : StringTable.GetString(17346) + scriptBuilder.mSGApplicationExePath));
            }
            // OLE alerts are turned off while the external program runs and turned back on before
            // returning.
            Rhino.Runtime.HostUtils.DisplayOleAlerts(false);

            // A leftover results file is deleted first. Otherwise the polling below would see the
            // old file and report success at once. A failed delete is ignored.
            if (scriptBuilder.WriteResultsFile && !string.IsNullOrEmpty(scriptBuilder.ResultsFilePath) && File.Exists(scriptBuilder.ResultsFilePath))
                try
                {
                    File.Delete(scriptBuilder.ResultsFilePath);
                }
                catch
                {

                }
            // The old log is removed so the log read later comes only from this run.
            if (scriptBuilder.CaptureLog && File.Exists(scriptBuilder.mLogFilePath))
            {
                ggBasic.printMessage(StringTable.GetString(17349) + scriptBuilder.mLogFilePath);
                try
                {
                    File.Delete(scriptBuilder.mLogFilePath);
                    ggBasic.printMessage(StringTable.GetString(19152) + scriptBuilder.mLogFilePath);
                }
                catch (Exception ex)
                {
                    ggBasic.printMessage(StringTable.GetString(18560) + scriptBuilder.mLogFilePath + StringTable.GetString(18589) + ex.Message);
                }
            }
            scriptBuilder.writeScript();
            ggBasic.printMessage(StringTable.GetString(18659) + scriptBuilder.mScriptFilePath);

            string args = StringTable.GetString(18637) + (scriptBuilder.mCloseAtEnd ? StringTable.GetString(18883) : StringTable.GetString(18654)) + StringTable.GetString(18886) + scriptBuilder.mScriptFilePath;
            // Started asynchronously. The caller only blocks when the instance is set to close at
            // the end.
            var process = System.Diagnostics.Process.Start(exePath, args);
            if (scriptBuilder.mCloseAtEnd) // Wait for the transient spacegass instance to close.
                process.WaitForExit();
            bool success = true;
            if (scriptBuilder.WriteResultsFile)
            {
                // Checks every 2 seconds for the results file until the timeout passes. Success
                // means only that the file exists, not that the analysis finished cleanly.
                var pollInterval = TimeSpan.FromSeconds(2);
                DateTime end = DateTime.Now.AddMinutes(timeout);
                while (!File.Exists(scriptBuilder.ResultsFilePath))
                {
                    if (DateTime.Now > end) break;
                    Thread.Sleep(pollInterval);
                }
                success = File.Exists(scriptBuilder.ResultsFilePath);
            }
            if (scriptBuilder.CaptureLog && File.Exists(scriptBuilder.mLogFilePath))
                try
                {
                    using (StreamReader sr = new StreamReader(scriptBuilder.mLogFilePath))
                    {
                        // If the log cannot be read, the exception message is returned in its
                        // place.
                        log = sr.ReadToEnd();
                        sr.Close();
                    }

                }
                catch (System.Exception ex)
                {
                    log = ex.Message;
                }
            Rhino.Runtime.HostUtils.DisplayOleAlerts(true);
            return success;
        }
        /// <summary>
        /// Loads the store from the file, then builds one result list per extract. 1D force
        /// extracts can give several objects, and the others give exactly one.
        /// </summary>
        public bool queryResultFile(string resultpath, List<ResultsExtract> extractResults, List<List<object>> results, ref string log)
        {
            SGResultsStore store = new SGResultsStore(resultpath);
            store.LoadFile();
            for (int i = 0; i < extractResults.Count; i++)
            {
                ResultsExtract result = extractResults[i];
                if (result is ResultsExtract1dForce)
                {
                    List<object> stuff = result.BuildResultSets(store, log);
                    results.Add(stuff);
                }
                else
                {
                    object o = result.CreateResultObject(store, log);
                    results.Add(new List<object>() { o });
                }
            }
            for (int i = 0; i < results.Count; i++)
                foreach (object go in results[i])
                    (go as GeometryBase)?.Transform(SolviFen.SolviFen.mXformToCAD);
            return true;
        }
        /// <summary>
        /// Same as queryResultFile but uses a store that is already loaded, so repeated queries do
        /// not reload the file.
        /// </summary>
        public bool queryResultStoreDB(SGResultsStore resultStore, List<ResultsExtract> extractResults, List<List<object>> results, ref string log)
        {
            for (int i = 0; i < extractResults.Count; i++)
            {
                ResultsExtract result = extractResults[i];
                if (result is ResultsExtract1dForce)
                {
                    List<object> stuff = result.BuildResultSets(resultStore, log);
                    results.Add(stuff);
                }
                else
                {
                    object o = result.CreateResultObject(resultStore, log);
                    results.Add(new List<object>() { o });
                }
            }
            for (int i = 0; i < results.Count; i++)
                foreach (object go in results[i])
                    (go as GeometryBase)?.Transform(SolviFen.SolviFen.mXformToCAD);
            return true;
        }
        /// <summary>
        /// Returns null when the file did not load, so callers must check before querying.
        /// </summary>
        public SGResultsStore setResultStore(string filePath, SGResultsOptions options)
        {
            SGResultsStore store = new SGResultsStore(filePath, options);
            store.LoadFile();
            if (store.IsLoaded)
                return store;
            return null;
        }

        /// <summary>
        /// With no active document the tolerance falls back to 0.001. Otherwise it is the
        /// document's absolute tolerance scaled into model units.
        /// </summary>
        internal StructureAnalysisModel() : this(Rhino.RhinoDoc.ActiveDoc == null ? 0.001 : Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance * SolviFen.SolviFen.mScaleFromCAD)
        { }
        internal ModelInformation modelInformation = new ModelInformation();
        internal bool isActive = true;
        internal int sceneIndex = 1;
        internal StructureAnalysisModel(double dTol) : base(dTol)
        {
            // The point tolerance comes from the previous shared options, if any, before those
            // options are replaced.
            if (cStatic != null)
                mPointTol = cStatic.pointTol;
            // Cosine of 1 degree, about 0.99985, used as a threshold for treating a direction as
            // vertical.
            vertNodes = Math.Cos(Math.PI / 180);
            cStatic = new StructDocOptions();
        }
        internal StructureAnalysisModel(StructureAnalysisModel m) : this(m.cModelSG.nodeTol)
        {
            // The copy takes the source model's node tolerance and a new collection built from the
            // source's collections.
            cModelSG = new StructCollections(this, m.cModelSG);
        }
        /// <summary>
        /// Ensures the model layer exists before clearing. When clear is true the model contents
        /// are cleared, and in every case the layers are marked for refresh. It always returns 0.
        /// </summary>
        internal int ClearModelLayers(Rhino.RhinoDoc doc, bool clear)
        {
            if (doc != null)
            {
                Layer layer = _structureLayers.add(doc, LayerName, false);
            }
            if (cModelSG != null) cModelSG.clearModel(clear);
            _structureLayers.updated = false;
            return 0;
        }

        internal Rhino.Commands.Result DrawModel(RhinoDoc doc)
        {
            // Drawing formats numbers with a dot decimal separator whatever the culture. The
            // caller's format is restored at the end.
            System.Globalization.NumberFormatInfo initialNumberFormat = ggBasic.NumberFormatInfo;
            ggBasic.NumberFormatInfo = ggBasic.niDOT;
            bool pauseRedraw = false;
            // The hybrid mesh is cleared only when its redraw is paused, and it is redrawn at the
            // end only in that case.
            if (SolviFenUtil.Instance.mGrHybridMesh.mPauseRedraw)
            {
                pauseRedraw = true;
                SolviFenUtil.Instance.mGrHybridMesh.clearMesh();
            }
            _structureLayers.refreshSubLayers(doc, this, true, false);

            // The check sums the last indices of ordinary and master nodes, so nodes are drawn if
            // either table holds any.
            if (cStatic.optDrawNodes && cModelSG.arrNodeSG.Last + cModelSG.arrNodeMasterSG.Last > 0)
            {
                DrawNodes(doc);
                if (doc != null)
                    doc.Views.Redraw();
            }

            if (cModelSG.arrElementSG.Last > 0 || cModelSG.arrElement2DSG.Last > 0)
            {
                if (cStatic.optDrawCL == true)
                {
                    // List layers must exist before members are drawn onto section layers. Those
                    // layers are parented under the list layers afterwards.
                    if (cStatic.optDrawCLon3dLayer)
                        CreateListLayers(doc);
                    DrawMembers(doc, cStatic.optDraw2DCL, cStatic.optDrawCLon3dLayer);
                    if (cStatic.optDrawCLon3dLayer)
                        AssignListLayerParents(doc);
                    if (doc != null)
                        doc.Views.Redraw();
                }
                if (cStatic.optDraw3D)
                {
                    CreateListLayers(doc);
                    DrawExtrudedMembers(doc);
                    AssignListLayerParents(doc);
                    if (doc != null)
                        doc.Views.Redraw();
                }
            }

            if (cModelSG.arrLineSG.Last > 0 && cStatic.optDrawLines)
                DrawLines(doc);
            if (cModelSG.arrAreaSG.Last > 0 && cStatic.optDrawArea)
                DrawAreas(doc);
            if (cModelSG.arrPolyLineSG.Last > 0)
                DrawPolyLines(doc);
            if (cModelSG.arrGridLineSG.Last > 0)
                DrawGridLines(doc);
            if (pauseRedraw)
                SolviFenUtil.Instance.mGrHybridMesh.redrawMesh(true);
            ggBasic.NumberFormatInfo = initialNumberFormat;
            return Rhino.Commands.Result.Success;
        }
        internal bool DrawNodes(Rhino.RhinoDoc doc)
        {
            // Without a licence, nodes are drawn in index order until the count passes the limit
            // of 150. The first 151 non-null nodes are added before the message is shown.
            int last = cModelSG.arrNodeSG.Last;
            string warning = "";
            Licensing.LicenseStatus status = Licensing.LicenseManager.CheckStatus(ref warning);
            if (status != Licensing.LicenseStatus.Licensed)
            {
                int count = 0;
                int limit = 150;
                for (int i = 1; i <= last; i++)
                {
                    StructNode node = cModelSG.arrNodeSG[i];
                    if (node != null)
                    {
                        node.AddToDocument(doc);
                        count++;
                        if (count > limit)
                        {
                            ggBasic.printMessage(StringTable.GetString(22467) + limit.ToString() + StringTable.GetString(22312));
                            return true;
                        }
                    }
                }
                return true;
            }
            // When both dummy and unused nodes are wanted, every node is drawn and the usage scan
            // is skipped.
            if (cStatic.optDrawDummyNodes && cStatic.optDrawUnused)
            {
                for (int i = 1; i <= last; i++)
                {
                    StructNode node = cModelSG.arrNodeSG[i];
                    if (node != null)
                        node.AddToDocument(doc);
                }
                return true;
            }
            int n = cModelSG.arrElementSG.Last;
            // found marks nodes used by real members or rigid links. foundElem marks nodes used by
            // dummy members when dummy nodes are hidden. Both are indexed by node number up to
            // last.
            bool[] found = new bool[last + 1];
            bool[] foundElem = new bool[last + 1];
            for (int i = 1; i <= n; i++)
            {
                Member el = cModelSG.arrElementSG[i];
                if (el == null) continue;
                if (el.mIsDummy && !cStatic.optDrawDummyNodes)
                {
                    for (int j = 0, n2 = el.mIndexArray.GetUpperBound(0); j <= n2; j++)
                    {
                        int index = el.mIndexArray[j];
                        // Member node indices outside 0 to last are ignored instead of overflowing
                        // the arrays.
                        if (index <= last && index >= 0)
                            foundElem[index] = true;
                    }
                }
                else
                {
                    for (int j = 0, n2 = el.mIndexArray.GetUpperBound(0); j <= n2; j++)
                    {
                        int index = el.mIndexArray[j];
                        if (index <= last && index >= 0)
                            found[index] = true;
                    }
                }
            }
            int n3 = cModelSG.arrConstraintSG.Count;
            for (int i = 0; i < n3; i++)
            {
                RigidLink constraint = cModelSG.arrConstraintSG[i];
                if (constraint == null) continue;
                int index = constraint.mEndNodeIndex;
                if (index >= 0 && index <= last)
                    found[index] = true;
                index = constraint.mStartNodeIndex;
                if (index >= 0 && index <= last)
                    found[index] = true;
            }
            bool unused = cStatic.optDrawUnused;
            bool dummies = cStatic.optDrawDummyNodes;
            for (int i = 1; i <= last; i++)
            {
                StructNode node = cModelSG.arrNodeSG[i];
                // A node is drawn if a real member or link uses it, if a dummy member uses it and
                // dummies are shown, or if no dummy uses it and unused nodes are shown.
                if (node != null && (found[i] || (dummies && foundElem[i]) || (!foundElem[i] && unused)))
                    node.AddToDocument(doc);
            }
            return true;
        }
        internal bool DrawMembers(Rhino.RhinoDoc doc, bool draw2Dcl, bool clOn3dLayer)
        {
            int len = cModelSG.arrElementSG.Last;
            int limit = 150;
            // Without a licence, drawing stops after 150 members and returns false.
            bool licensed = Licensing.LicenseManager.GetStatus() == Licensing.LicenseStatus.Licensed;
            int i = 0;
            if (!clOn3dLayer)
            {
                if (licensed)
                {
                    for (int j = 1; j <= len; j++)
                    {
                        StructElem member = cModelSG.arrElementSG[j];
                        if (member != null)
                            member._drawCL(doc, _structureLayers.centrelineLayer.LayerIndex);
                    }
                    if (cStatic.optDraw2DCL)
                    {
                        len = cModelSG.arrElement2DSG.Last;
                        for (int j = 1; j <= len; j++)
                        {
                            AreaElement element = cModelSG.arrElement2DSG[j];
                            if (element != null)
                                element._drawCL(doc, _structureLayers.centrelineLayer.LayerIndex);
                        }
                    }
                }
                else
                {
                    for (int j = 1; j <= len; j++)
                    {
                        StructElem member = cModelSG.arrElementSG[j];
                        if (member != null)
                        {
                            member._drawCL(doc, _structureLayers.centrelineLayer.LayerIndex);
                            i++;
                            if (i > limit)
                                return false;
                        }
                    }
                    if (cStatic.optDraw2DCL)
                    {
                        len = cModelSG.arrElement2DSG.Last;
                        for (int j = 1; j <= len; j++)
                        {
                            AreaElement element = cModelSG.arrElement2DSG[j];
                            if (element != null)
                            {
                                element._drawCL(doc, _structureLayers.centrelineLayer.LayerIndex);
                                if (i > limit)
                                    return false;
                            }
                        }
                    }
                }
            }
            else
            {
                if (licensed)
                {
                    for (int j = 1; j <= len; j++)
                    {
                        StructElem member = cModelSG.arrElementSG[j];
                        if (member != null)
                        {
                            // On the 3D layer option, each member goes to its section's layer. If
                            // the member has no section, layer 0 is used.
                            StructPropSec section = cModelSG.arrSectPropSG[member.mPropertyIndex];
                            int layerIndex = 0;
                            if (section != null)
                                layerIndex = section.get3DLayer(doc);
                            member._drawCL(doc, layerIndex);
                        }
                    }
                    if (cStatic.optDraw2DCL)
                    {
                        len = cModelSG.arrElement2DSG.Last;
                        for (int j = 1; j <= len; j++)
                        {
                            AreaElement element = cModelSG.arrElement2DSG[j];
                            if (element != null)
                                element._drawCL(doc, _structureLayers.centrelineLayer.LayerIndex);
                        }
                    }
                }
                else
                {
                    for (int j = 1; j <= len; j++)
                    {
                        StructElem member = cModelSG.arrElementSG[j];
                        if (member != null)
                        {
                            StructPropSec section = cModelSG.arrSectPropSG[member.mPropertyIndex];
                            int layerIndex = 0;
                            if (section != null)
                                layerIndex = section.get3DLayer(doc);
                            member._drawCL(doc, layerIndex);
                            i++;
                            if (i > limit)
                                return false;
                        }
                    }
                    if (cStatic.optDraw2DCL)
                    {
                        len = cModelSG.arrElement2DSG.Last;
                        for (int j = 1; j <= len; j++)
                        {
                            AreaElement element = cModelSG.arrElement2DSG[j];
                            if (element != null)
                            {
                                element._drawCL(doc, _structureLayers.centrelineLayer.LayerIndex);
                                if (i > limit)
                                    return false;
                            }
                        }
                    }
                }
            }
            doc.Views.Redraw();
            return true;
        }
        internal bool DrawLines(Rhino.RhinoDoc doc)
        {
            int len = cModelSG.arrLineSG.Last;
            for (int j = 1; j <= len; j++)
            {
                StructLine line = cModelSG.arrLineSG[j];
                if (line != null)
                    line._drawCentrelines(doc);
            }
            doc.Views.Redraw();
            return true;
        }
        internal bool DrawPolyLines(Rhino.RhinoDoc doc)
        {
            int len = cModelSG.arrPolyLineSG.Last;
            for (int j = 1; j <= len; j++)
            {
                StructPolyLine polyLine = cModelSG.arrPolyLineSG[j];
                if (polyLine != null)
                    polyLine._drawCentrelines(doc, _structureLayers.polyLineLayer.LayerIndex);
            }
            doc.Views.Redraw();
            return true;
        }
        internal bool DrawGridLines(Rhino.RhinoDoc doc)
        {
            int len = cModelSG.arrGridLineSG.Last;
            for (int i = 1; i <= len; i++)
            {
                StructGridLine v = cModelSG.arrGridLineSG[i];
                if (v != null)
                {
                    v.draw(doc);
                    Curve c = v.getCurve(true);
                    if (c != null)
                    {
                        Point3d o = c.PointAtStart;
                        // The construction plane starts at the grid line's start point, with X
                        // along the line's start tangent and Y pointing world up.
                        Plane plane = new Plane(o, o + c.TangentAt(c.Domain.Min), o + new Vector3d(0, 0, 1));
                        string name = StringTable.GetString(22342) + v.mName;
                        // A named plane is added only if its name is not already present.
                        if (doc.NamedConstructionPlanes.Find(name) < 0)
                            doc.NamedConstructionPlanes.Add(StringTable.GetString(22342) + v.mName, plane);
                        else
                            doc.NamedConstructionPlanes[doc.NamedConstructionPlanes.Find(name)].Plane = plane;
                    }
                }
            }
            doc.Views.Redraw();
            return true;
        }
        internal bool DrawAreas(Rhino.RhinoDoc doc)
        {
            int len = cModelSG.arrAreaSG.Last;
            for (int j = 1; j <= len; j++)
            {
                StructArea area = cModelSG.arrAreaSG[j];
                if (area != null)
                {
                    area._drawCentrelines(doc);
                    if (cStatic.optDraw3D && cStatic.optExtrudeArea)
                    {
                        area._draw3D(doc);
                    }
                }
            }
            doc.Views.Redraw();
            return true;
        }
        internal bool DrawExtrudedMembers(Rhino.RhinoDoc doc)
        {
            if (Licensing.LicenseManager.GetStatus() == Licensing.LicenseStatus.Licensed)
            {
                int len = cModelSG.arrElementSG.Last;
                for (int j = 1; j <= len; j++)
                {
                    StructElem member = cModelSG.arrElementSG[j];
                    if (member != null)
                    {
                        // Members with plate short-span dimensions are extruded only when 2D
                        // extrusion is on.
                        if (member.hasPlateElementShortSpanDimensions())
                        {
                            if (cStatic.optExtrude2d)
                                member._draw3D(doc);
                        }
                        else
                        {
                            // _draw3D returns the loop index to continue from, so one call can
                            // cover a run of members.
                            j = member._draw3D(doc);
                        }
                    }
                }
                if (cStatic.optExtrude2d)
                {
                    len = cModelSG.arrElement2DSG.Last + 1;
                    for (int j = 1; j < len; j++)
                    {
                        AreaElement element = cModelSG.arrElement2DSG[j];
                        if (element != null)
                            element._draw3D(doc);
                    }
                }
            }
            // Contour sublayers are refreshed even when unlicensed, because this step is outside
            // the licence check.
            if (cStatic.optContourLayers)
            {
                SolviFen.SolviFen.contourSubLayers(doc, _structureLayers.modelLayer, true, 0, 1);
            }
            doc.Views.Redraw();
            return true;
        }
        internal bool CreateListLayers(Rhino.RhinoDoc doc)
        {
            int len = cModelSG.arrListSG.Last;
            for (int i = 1; i <= len; i++)
            {
                StructList list = cModelSG.arrListSG[i];
                if (list != null)
                {
                    string name = list.getLayerName();
                    name = fixName(name);
                    if (!string.IsNullOrEmpty(name))
                        SolviFen.SolviFen.findLayer(doc, name, _structureLayers.modelLayer, true);
                }
            }
            return true;
        }
        /// <summary>
        /// Removes the first case-insensitive match of the marker text and the five characters it
        /// covers. A name without the marker gives an empty string, and such lists get no layer.
        /// </summary>
        private string fixName(string s)
        {
            int i = s.IndexOf(StringTable.GetString(21681), StringComparison.InvariantCultureIgnoreCase);
            if (i >= 0)
                return s.Substring(0, i) + s.Substring(i + 5, s.Length - i - 5);
            return "";
        }
        internal bool AssignListLayerParents(Rhino.RhinoDoc doc)
        {
            int len = cModelSG.arrListSG.Last;
            for (int i = 1; i <= len; i++)
            {
                StructList list = cModelSG.arrListSG[i];
                if (list == null)
                    continue;
                string name = list.getLayerName();
                name = fixName(name);
                if (string.IsNullOrEmpty(name))
                    continue;
                // The list is expanded against all lists so nested references resolve before
                // entries are decoded.
                string[] entries = StructList.decodeList(list.getExpandedList(cModelSG.arrListSG));
                Layer parent = SolviFen.SolviFen.findLayer(doc, name, _structureLayers.modelLayer, true);
                for (int j = 0; j <= entries.GetUpperBound(0); j++)
                {
                    string entry = entries[j];
                    // Only entries starting with the section prefix are handled. Their numeric
                    // part is a section index, and that section's 3D layer is moved under the list
                    // layer.
                    if (entry.Length >= 1 && entry.Substring(0, 1) == StringTable.GetString(21555))
                    {
                        int sectionIndex = int.Parse(entry.Substring(1));
                        if (sectionIndex <= cModelSG.arrSectPropSG.Last)
                        {
                            StructPropSec section = cModelSG.arrSectPropSG[sectionIndex];
                            if (section != null)
                            {
                                int layerIndex = section.get3DLayer(doc);
                                if (layerIndex >= 0)
                                {
                                    Layer layer = doc.Layers[layerIndex];
                                    layer.ParentLayerId = parent.Id;
                                    doc.Layers.Modify(layer, layerIndex, true);
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }
        internal StructElem FindAlignedElement(Vector3d direction, Point3d point, int excludeIndex, int nodeIndex, bool allowReverse, double angleTolerance, ref bool reversed)
        {
            StructElem result = null;
            // Candidates must lie within 45 degrees of the direction. A closer match replaces the
            // current best.
            double minAngle = ggBasic.DEGREES_TO_RADIANS * 45;
            double tolerance = 1e-05;
            direction.Unitize();
            int len = cModelSG.arrElementSG.Last;
            for (int i = 1; i <= len; i++)
            {
                StructElem element = cModelSG.arrElementSG[i];
                if (element == null || !element.isStraight() || element.mIndex == excludeIndex)
                    continue;
                if (element.mIndexArray[0] == nodeIndex)
                {
                    Curve curve = element.RhinoAxis;
                    curve.Transform(SolviFen.SolviFen.mXformToCAD);
                    if (curve.PointAtEnd.DistanceTo(point) < cStatic.dNodeTol)
                    {
                        Vector3d tangent = curve.TangentAtEnd;
                        tangent.Unitize();
                        Vector3d difference = tangent - direction;
                        // A unit tangent within 1e-5 of the direction counts as an exact match,
                        // which sets the best angle to 0.
                        if (difference.IsTiny(tolerance))
                        {
                            minAngle = 0;
                            reversed = false;
                            result = element;
                            continue;
                        }
                        // Both vectors are unit length here, so their dot product is the cosine of
                        // the angle.
                        double angle = Math.Acos(direction * tangent);
                        if (angle < minAngle)
                        {
                            minAngle = angle;
                            reversed = false;
                            result = element;
                        }
                    }
                }
                if (element.mIndexArray[1] == nodeIndex)
                {
                    Curve curve = element.RhinoAxis;
                    curve.Transform(SolviFen.SolviFen.mXformToCAD);
                    if (curve.PointAtEnd.DistanceTo(point) < cStatic.dNodeTol)
                    {
                        Vector3d axis = curve.PointAtEnd - curve.PointAtStart;
                        axis.Unitize();
                        if ((axis - direction).IsTiny(tolerance))
                        {
                            minAngle = 0;
                            reversed = true;
                            result = element;
                        }
                        else
                        {
                            double angle = Math.Acos(Vector3d.Multiply(direction, axis) / direction.Length / axis.Length);
                            if (angle < minAngle)
                            {
                                minAngle = angle;
                                reversed = true;
                                result = element;
                            }
                        }
                    }
                }
            }
            // The chosen element is flipped when it was matched against its reversed direction, so
            // it points the same way as the given direction.
            if (result != null & reversed)
                result.flipElem();
            return result;
        }
        /// <summary>
        /// Shows every document object whose user string names a member or a node. For members, the
        /// centreline object is shown as well.
        /// </summary>
        internal bool ShowMatchingObjects(Rhino.RhinoDoc doc)
        {
            ObjectEnumeratorSettings oes = new ObjectEnumeratorSettings();
            oes.IncludeLights = false;
            oes.IncludeGrips = false;
            string name = "";
            foreach (RhinoObject o in doc.Objects.GetObjectList(oes))
            {
                name = o.Attributes.GetUserString(UserStringKey);
                if (name != null)
                {
                    // Only the text before the first separator identifies the object. The rest of
                    // the user string is ignored.
                    string s = name.Split(StringTable.GetString(21522).ToCharArray())[0];
                    Member member = Member.Parse(s, this);
                    if (member != null)
                    {
                        doc.Objects.Show(o, true);
                        Member m = cModelSG.arrElementSG[member.mIndex];
                        if (m != null)
                            doc.Objects.Show(m.mLineObjectGuid, true);
                    }
                    else if (StructNode.Parse(this, s) != null)
                        doc.Objects.Show(o, true);
                }
            }
            return true;
        }
        /// <summary>
        /// With select true, matching objects are selected. With select false, matching objects are
        /// shown and the others are hidden, and nodes and members are kept consistent. Node lists
        /// show members touching a listed node, and element lists show the nodes of listed members.
        /// </summary>
        internal bool ApplyListSelection(StructList l, Rhino.RhinoDoc doc, bool select, bool includeHidden, StructList.ListCollection lists)
        {
            int cd;
            double pointTolerance = cStatic.pointTol;
            int last = cModelSG.arrNodeSG.Last;
            int end = cModelSG.arrElementSG.Last;
            StructList.IndexGroup nodeList, memberList;
            // Only the group for the list's own type is built from the list. The other group
            // starts empty and is filled as the matches are found.
            if (l.Type == StructListType.NODE)
            {
                nodeList = new StructList.IndexGroup(l, last);
                memberList = new StructList.IndexGroup(null, end);
                cd = last;
            }
            else
            {
                nodeList = new StructList.IndexGroup(null, last);
                memberList = new StructList.IndexGroup(l, end);
                cd = end;
            }
            StructList.MatchResult found = StructList.MatchResult.FALSE;
            string str = l.getListString(lists);
            StructListType typ = l.Type;
            string rs = "";
            string quote = StringTable.GetString(21606);
            ObjectEnumeratorSettings oes = new ObjectEnumeratorSettings();
            oes.IncludeLights = false;
            oes.IncludeGrips = false;
            // Hidden objects are only considered when the caller includes them.
            if (!includeHidden) oes.HiddenObjects = false;
            // A list stored in the model is decoded straight into index values. A list outside the
            // model is matched by geometry or by names below.
            if (l.inModel(cModelSG.arrListSG))
            {
                string[] strs = StructList.decodeList(str);
                int valuecount = strs.GetUpperBound(0);
                if (typ == StructListType.NODE)
                {
                    for (int i = 0; i <= valuecount; i++)
                    {
                        // Every decoded entry must be an integer index. Any other text throws.
                        int m = int.Parse(strs[i]);
                        nodeList.addValue(m);
                    }
                    if (doc != null)
                        foreach (RhinoObject o in doc.Objects.GetObjectList(oes))
                        {
                            rs = o.Attributes.GetUserString(UserStringKey);
                            if (rs != null)
                            {
                                rs = rs.Split(StringTable.GetString(21600).ToCharArray())[0];
                                found = StructList.MatchResult.FALSE;
                                StructNode node = StructNode.Parse(this, rs);
                                if (node != null)
                                {
                                    found = nodeList.found(node.mIndex, new string[] { quote + node.mIndex.ToString() + quote });
                                    if (found == StructList.MatchResult.TRUE)
                                    {
                                        if (select)
                                            o.Select(true);
                                        else
                                            doc.Objects.Show(o, true);
                                    }
                                    else if (!select)
                                        doc.Objects.Show(o, true);
                                }
                            }
                        }
                    // When showing, a member stays visible if any of its nodes is in the list.
                    // Otherwise it is hidden together with its centreline.
                    if (!select && doc != null)
                        foreach (RhinoObject rObj in doc.Objects.GetObjectList(oes))
                        {
                            rs = rObj.Attributes.GetUserString(UserStringKey);
                            if (rs != null)
                            {
                                rs = rs.Split(StringTable.GetString(21600).ToCharArray())[0];
                                Member member = Member.Parse(rs, this);
                                found = StructList.MatchResult.FALSE;
                                if (member != null)
                                {
                                    // The stored member is used when one exists, because the
                                    // parsed copy may not carry the node indices or the centreline
                                    // id.
                                    Member m = cModelSG.arrElementSG[member.mIndex];
                                    if (m != null)
                                        member = m;
                                    if (member.mIndexArray != null)
                                    {
                                        int len = member.mIndexArray.GetUpperBound(0);
                                        for (int i = 0; i <= len; i++)
                                        {
                                            int k = member.mIndexArray[i];
                                            if (nodeList.found(k, null) == StructList.MatchResult.TRUE)
                                            {
                                                found = StructList.MatchResult.TRUE;
                                                doc.Objects.Show(rObj, true);
                                                if (member.mLineObjectGuid == System.Guid.Empty)
                                                    break;
                                                doc.Objects.Show(member.mLineObjectGuid, true);
                                                break;
                                            }
                                        }
                                        if (found != StructList.MatchResult.TRUE)
                                        {
                                            doc.Objects.Hide(rObj, true);
                                            doc.Objects.Hide(member.mLineObjectGuid, true);
                                        }
                                    }
                                }
                            }
                        }
                }
                else if (typ == StructListType.ELEMENT)
                {
                    for (int i = 0; i <= valuecount; i++)
                    {
                        int m = int.Parse(strs[i]);
                        memberList.addValue(m);
                    }
                    foreach (RhinoObject rObj in doc.Objects.GetObjectList(oes))
                    {
                        rs = rObj.Attributes.GetUserString(UserStringKey);
                        if (rs != null)
                        {
                            rs = rs.Split(StringTable.GetString(21600).ToCharArray())[0];
                            StructElem member = Member.Parse(rs, this);
                            if (member != null)
                            {
                                StructElem m = cModelSG.arrElementSG[member.mIndex];
                                if (m != null)
                                    member = m;
                                found = memberList.found(member.mIndex, new string[] { quote + member.mIndex.ToString() + quote });
                                if (found == StructList.MatchResult.TRUE)
                                {
                                    // The nodes of every matched member are added, so the node
                                    // pass below shows the ends of the shown members.
                                    for (int len2 = member.mIndexArray.GetUpperBound(0), i2 = 0; i2 <= len2; i2++)
                                    {
                                        int k = member.mIndexArray[i2];
                                        nodeList.addValue(k);
                                    }

                                    if (select)
                                        rObj.Select(true);
                                    else
                                    {
                                        doc.Objects.Show(rObj, true);
                                        doc.Objects.Show(member.mLineObjectGuid, true);
                                    }
                                }
                                else if (!select)
                                {
                                    doc.Objects.Hide(rObj, true);
                                    doc.Objects.Hide(member.mLineObjectGuid, true);
                                }
                            }
                        }
                    }
                    if (!select)
                        foreach (RhinoObject rObj in doc.Objects.GetObjectList(oes))
                        {
                            rs = rObj.Attributes.GetUserString(UserStringKey);
                            if (!String.IsNullOrEmpty(rs))
                            {
                                rs = rs.Split(StringTable.GetString(21600).ToCharArray())[0];
                                StructNode node = StructNode.Parse(this, rs);
                                if (node != null)
                                {
                                    if (nodeList.found(node.mIndex, null) == StructList.MatchResult.TRUE)
                                        if (select)
                                            doc.Objects.Select(rObj.Id);
                                        else
                                            doc.Objects.Show(rObj.Id, true);
                                    else if (!select)
                                        doc.Objects.Hide(rObj.Id, true);
                                }
                            }
                        }
                }
            }
            else
            {
                // The list is translated before testing for geometry, so geometric criteria are
                // recognised.
                l.translate();
                if (l.hasGeometry(cModelSG.arrListSG))
                {
                    if (typ == StructListType.NODE)
                    {
                        // Nodes are matched against the list's geometry using their positions
                        // within the point tolerance.
                        for (int i = 1; i <= cd; i++)
                        {
                            StructNode node = cModelSG.arrNodeSG[i];
                            if (node != null && l.matchesGeometry(new string[] { quote + i.ToString() + quote }, new List<Point3d> { node.RhinoPosition }, pointTolerance) == StructList.MatchResult.TRUE)
                                nodeList.addValue(i);
                        }
                        foreach (RhinoObject rObj in doc.Objects.GetObjectList(oes))
                        {
                            rs = rObj.Attributes.GetUserString(UserStringKey);
                            if (rs != null)
                            {
                                rs = rs.Split(StringTable.GetString(21600).ToCharArray())[0];
                                StructNode node = StructNode.Parse(this, rs);
                                if (node != null)
                                {
                                    PointObject pointObject = rObj as PointObject;
                                    // A node object also counts as matched when its index is in
                                    // the list and, for point objects, its drawn point lies within
                                    // the node tolerance of the model node.
                                    if (node.mIndex > 0 && node.mIndex <= cd)
                                    {
                                        if (pointObject == null)
                                            found = nodeList.found(node.mIndex, null);
                                        else
                                        {
                                            Point3d v = pointObject.PointGeometry.Location;
                                            if (v.DistanceTo(cModelSG.arrNodeSG[node.mIndex].RhinoPosition) < cStatic.dNodeTol)
                                                found = nodeList.found(node.mIndex, null);
                                        }
                                    }
                                    // If there is no index match, the node is tested against the
                                    // list geometry at its model position.
                                    if (found == StructList.MatchResult.FALSE)
                                    {
                                        Point3d position = node.RhinoPosition;
                                        found = l.matchesGeometry(new string[] { quote + node.mIndex.ToString() + quote }, new List<Point3d> { position }, cStatic.dNodeTol);
                                    }
                                    if (found == StructList.MatchResult.TRUE)
                                    {
                                        if (select)
                                            rObj.Select(true);
                                        else
                                            doc.Objects.Show(rObj, true);
                                    }
                                    else if (!select)
                                        doc.Objects.Hide(rObj, true);
                                }
                            }
                        }
                        if (!select)
                            foreach (RhinoObject rObj in doc.Objects.GetObjectList(oes))
                            {
                                rs = rObj.Attributes.GetUserString(UserStringKey);
                                if (!string.IsNullOrEmpty(rs))
                                {
                                    rs = rs.Split(StringTable.GetString(21600).ToCharArray())[0];
                                    Member member = Member.Parse(rs, this);
                                    found = StructList.MatchResult.FALSE;
                                    if (member != null)
                                    {
                                        Member m = cModelSG.arrElementSG[member.mIndex];
                                        if (m != null)
                                            member = m;
                                        int len = member.mIndexArray.GetUpperBound(0);
                                        for (int i = 0; i <= len; i++)
                                        {
                                            int k = member.mIndexArray[i];
                                            if (nodeList.found(k, null) == StructList.MatchResult.TRUE)
                                            {
                                                found = StructList.MatchResult.TRUE;
                                                doc.Objects.Show(rObj.Id, true);
                                                RhinoObject rob = doc.Objects.Find(member.mLineObjectGuid);
                                                if (rob == null) break;
                                                doc.Objects.Show(rob.Id, true);
                                                break;
                                            }
                                        }
                                        if (found != StructList.MatchResult.TRUE)
                                        {
                                            doc.Objects.Hide(rObj.Id, true);
                                            RhinoObject rob = doc.Objects.Find(member.mLineObjectGuid);
                                            if (rob != null)
                                                doc.Objects.Hide(rob.Id, true);
                                        }
                                    }
                                }
                            }
                    }
                    else if (typ == StructListType.ELEMENT)
                    {
                        // Members are matched by their list identity and their node points within
                        // the point tolerance.
                        for (int i = 1; i <= cd; i++)
                        {
                            Member m = cModelSG.arrElementSG[i];
                            if (m != null && l.matchesGeometry(m.qList(), m.getNodePoints(), pointTolerance) == StructList.MatchResult.TRUE)
                                memberList.addValue(m.mIndex);
                        }
                        foreach (RhinoObject rObj in doc.Objects.GetObjectList(oes))
                        {
                            rs = rObj.Attributes.GetUserString(UserStringKey);
                            if (rs != null)
                            {
                                rs = rs.Split(StringTable.GetString(21600).ToCharArray())[0];
                                found = StructList.MatchResult.FALSE;
                                Member member = Member.Parse(rs, this);
                                if (member != null)
                                {
                                    Member m = cModelSG.arrElementSG[member.mIndex];
                                    if (m != null)
                                        member = m;
                                    found = memberList.found(member.mIndex, null);
                                    if (found == StructList.MatchResult.TRUE)
                                    {
                                        for (int len = member.mIndexArray.GetUpperBound(0), i = 0; i <= len; i++)
                                        {
                                            int k = member.mIndexArray[i];
                                            nodeList.addValue(k);
                                        }
                                        if (select)
                                            rObj.Select(true);
                                        else
                                        {
                                            doc.Objects.Show(rObj, true);
                                            doc.Objects.Show(member.mLineObjectGuid, true);
                                        }
                                    }
                                    else if (!select)
                                    {
                                        doc.Objects.Hide(rObj, true);
                                        doc.Objects.Hide(member.mLineObjectGuid, true);
                                    }
                                }
                            }
                        }
                        if (!select)
                            foreach (RhinoObject rObj in doc.Objects.GetObjectList(oes))
                            {
                                rs = rObj.Attributes.GetUserString(UserStringKey);
                                if (!string.IsNullOrEmpty(rs))
                                {
                                    rs = rs.Split(StringTable.GetString(21600).ToCharArray())[0];
                                    StructNode node = StructNode.Parse(this, rs);
                                    if (node != null)
                                    {
                                        if (nodeList.found(node.mIndex, null) == StructList.MatchResult.TRUE)
                                            doc.Objects.Show(rObj.Id, true);
                                        else
                                            doc.Objects.Hide(rObj.Id, true);
                                    }
                                }
                            }
                    }
                }
                else if (typ == StructListType.NODE)
                {
                    // Lists without geometry match nodes by their quoted index against the list
                    // names.
                    for (int i = 1; i <= cd; i++)
                    {
                        if (cModelSG.arrNodeSG[i] != null && l.matchesNames(new string[] { quote + i.ToString() + quote }) == StructList.MatchResult.TRUE)
                            nodeList.addValue(i);
                    }
                    foreach (RhinoObject rObj in doc.Objects.GetObjectList(oes))
                    {
                        rs = rObj.Attributes.GetUserString(UserStringKey);
                        if (!string.IsNullOrEmpty(rs))
                        {
                            rs = rs.Split(StringTable.GetString(21600).ToCharArray())[0];
                            found = StructList.MatchResult.FALSE;
                            StructNode node = StructNode.Parse(this, rs);
                            if (node != null)
                            {
                                found = nodeList.found(node.mIndex, new string[] { quote + node.mIndex.ToString() + quote });
                                if (found == StructList.MatchResult.TRUE)
                                {
                                    if (select)
                                        rObj.Select(true);
                                    else
                                        doc.Objects.Show(rObj, true);
                                }
                                else if (!select)
                                    doc.Objects.Hide(rObj, true);
                            }
                        }
                    }
                    if (!select)
                        foreach (RhinoObject rObj in doc.Objects.GetObjectList(oes))
                        {
                            rs = rObj.Attributes.GetUserString(UserStringKey);
                            if (!string.IsNullOrEmpty(rs))
                            {
                                rs = rs.Split(StringTable.GetString(21600).ToCharArray())[0];
                                Member member = Member.Parse(rs, this);
                                found = StructList.MatchResult.FALSE;
                                if (member != null)
                                {
                                    Member m = cModelSG.arrElementSG[member.mIndex];
                                    if (m != null)
                                        member = m;
                                    for (int len = member.mIndexArray.GetUpperBound(0), i = 0; i <= len; i++)
                                    {
                                        int k = member.mIndexArray[i];
                                        if (nodeList.found(k, null) == StructList.MatchResult.TRUE)
                                        {
                                            found = StructList.MatchResult.TRUE;
                                            doc.Objects.Show(rObj.Id, true);
                                            RhinoObject rob = doc.Objects.Find(member.mLineObjectGuid);
                                            if (rob == null) break;
                                            doc.Objects.Show(rob.Id, true);
                                            break;
                                        }
                                    }
                                    if (found != StructList.MatchResult.TRUE)
                                    {
                                        doc.Objects.Hide(rObj.Id, true);
                                        RhinoObject rob = doc.Objects.Find(member.mLineObjectGuid);
                                        if (rob != null)
                                            doc.Objects.Hide(rob.Id, true);
                                    }
                                }
                            }
                        }
                }
                else if (typ == StructListType.ELEMENT)
                {
                    foreach (RhinoObject rObj in doc.Objects.GetObjectList(oes))
                    {
                        rs = rObj.Attributes.GetUserString(UserStringKey);
                        if (rs != null)
                        {
                            rs = rs.Split(StringTable.GetString(21600).ToCharArray())[0];
                            found = StructList.MatchResult.FALSE;
                            Member member = Member.Parse(rs, this);
                            if (member != null)
                            {
                                Member m = cModelSG.arrElementSG[member.mIndex];
                                if (m != null)
                                    member = m;
                                found = StructList.MatchResult.FALSE;
                                // Name matching uses the member's qualifier list instead of its
                                // bare index.
                                found = l.matchesNames(member.qList());
                                if (found == StructList.MatchResult.TRUE)
                                {
                                    for (int len = member.mIndexArray.GetUpperBound(0), i = 0; i <= len; i++)
                                    {
                                        int k = member.mIndexArray[i];
                                        nodeList.addValue(k);
                                    }
                                    if (select)
                                        rObj.Select(true);
                                    else
                                    {
                                        doc.Objects.Show(rObj, true);
                                        doc.Objects.Show(member.mLineObjectGuid, true);
                                    }
                                }
                                else if (!select)
                                {
                                    doc.Objects.Hide(rObj, true);
                                    doc.Objects.Hide(member.mLineObjectGuid, true);
                                }
                            }
                        }
                    }
                    if (!select)
                        foreach (RhinoObject rObj in doc.Objects.GetObjectList(oes))
                        {
                            rs = rObj.Attributes.GetUserString(UserStringKey);
                            if (rs != null)
                            {
                                rs = rs.Split(StringTable.GetString(21600).ToCharArray())[0];
                                StructNode node = StructNode.Parse(this, rs);
                                if (node != null)
                                {
                                    if (nodeList.found(node.mIndex, null) == StructList.MatchResult.TRUE)
                                    {
                                        doc.Objects.Show(rObj.Id, true);
                                    }
                                    else
                                    {
                                        doc.Objects.Hide(rObj.Id, true);
                                    }
                                }
                            }
                        }
                }
            }
            // Always ends with a message and a redraw. The return value is always true once this
            // point is reached.
            ggBasic.printMessage(StringTable.GetString(21630));
            doc.Views.Redraw();
            return true;
        }
        internal DialogResult ShowListDialog(Rhino.RhinoDoc doc, StructListType typ, bool select, bool includeHidden, string list)
        {
            string name = list;
            string[] nomList = cModelSG.arrListSG.getListNames(typ);
            // An empty name opens the picker. Anything other than OK is returned to the caller
            // unchanged.
            if (name == "")
            {
                ListDlg dlg = new ListDlg(nomList, select ? StringTable.GetString(20496) : StringTable.GetString(20517), StringTable.GetString(20505), select ? StringTable.GetString(20584) : StringTable.GetString(20579), true);
                DialogResult result = dlg.ShowDialog();
                if (result != DialogResult.OK)
                    return result;
                name = dlg.nomList;
            }
            int len = nomList.GetUpperBound(0);
            int i = 0;
            for (; i <= len; i++)
            {
                if (string.Compare(nomList[i], name, true) == 0)
                    break;
            }
            StructList sl;
            // A name not among the model's lists becomes a temporary list of that name, which is
            // not added to the model.
            if (i > len)
                sl = new StructList(0, StringTable.GetString(20556), typ, name, (StructureAnalysisModel)null);
            else
                sl = cModelSG.arrListSG.getByName(name);
            sl.translate();
            if (ApplyListSelection(sl, doc, select, includeHidden, cModelSG.arrListSG))
                return DialogResult.OK;
            return DialogResult.Abort;
        }
        /// <summary>
        /// Requires a licence. It reads the file, or asks for one when no path is given, then
        /// imports without drawing.
        /// </summary>
        internal bool ImportFromFile(string filePath)
        {
            if (Licensing.LicenseManager.GetStatus() != Licensing.LicenseStatus.Licensed)
                return false;
            ggBasic.printMessage(StringTable.GetString(20893));
            List<string> lines = new List<string>();
            List<string> outputList = new List<string>();
            string path = filePath;
            if (string.IsNullOrEmpty(filePath))
                lines = TextFields.readLinesFromDialog(FileDialogFilter, out path);
            else
            {
                lines = TextFields.readLines(filePath);
                path = filePath;
            }
            // The model path and name are set before the null check, so a cancelled dialog still
            // overwrites them.
            cModelSG.mFilePath = path;
            cModelSG.mName = Path.GetFileNameWithoutExtension(path);
            if (lines == null)
                return false;
            ImportLines(lines, StructObj.STATUS.ACTIVE, true, ref outputList);
            return true;
        }
        internal bool ImportFromSource(Rhino.RhinoDoc doc, bool fromFile, bool useDialog, string filePath)
        {
            string path = "";
            if (Licensing.LicenseManager.GetStatus() != Licensing.LicenseStatus.Licensed)
                return false;
            ggBasic.printMessage(StringTable.GetString(20942));
            List<string> lines = new List<string>();
            if (fromFile)
            {
                if (useDialog)
                {
                    if (filePath == "")
                        lines = TextFields.readLinesFromDialog(FileDialogFilter, out path);
                    else
                    {
                        lines = TextFields.readLines(filePath);
                        path = filePath;
                    }
                    cModelSG.mFilePath = path;
                    cModelSG.mName = Path.GetFileNameWithoutExtension(path);
                    if (lines == null)
                        return false;
                }
                else
                    lines = TextFields.readLines(filePath);
            }
            else
            {
                // Clipboard text is parsed with the current culture's number format instead of the
                // file format.
                ggBasic.NumberFormatInfo = System.Globalization.NumberFormatInfo.CurrentInfo;
                if (!Clipboard.ContainsText())
                {
                    MessageBox.Show(StringTable.GetString(20782), StringTable.GetString(20848), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                lines = TextFields.readClipboardLines();
            }
            // The document is prepared and the draw options are confirmed before any lines are
            // imported. Cancelling leaves the model unchanged.
            PrepareDocument(doc);
            if (!ShowDrawOptions(useDialog, fromFile))
                return false;
            List<string> outputList = new List<string>();
            if (!ImportLines(lines, StructObj.STATUS.ACTIVE, true, ref outputList))
                return false;
            return DrawModel(doc) == Rhino.Commands.Result.Success;
        }
        internal bool ShowDrawOptions(bool useDialog, bool fromFile)
        {
            // Without the dialog, options are toggled at the command line until the user presses
            // Enter, which returns true, or cancels, which returns false.
            if (useDialog)
                return new InterpretOptions(fromFile).ShowModal((Eto.Forms.Control)Rhino.UI.RhinoEtoApp.MainWindow);
            Rhino.Input.Custom.GetOption go = new Rhino.Input.Custom.GetOption();
            go.SetCommandPrompt(StringTable.GetString(20862));
            go.AcceptNothing(true);
            Rhino.Input.Custom.OptionToggle drawNodes = new Rhino.Input.Custom.OptionToggle(cStatic.optDrawNodes, StringTable.GetString(20814), StringTable.GetString(20819));
            Rhino.Input.Custom.OptionToggle drawCL = new Rhino.Input.Custom.OptionToggle(cStatic.optDrawCL, StringTable.GetString(20814), StringTable.GetString(20819));
            Rhino.Input.Custom.OptionToggle drawCLon3dLayer = new Rhino.Input.Custom.OptionToggle(cStatic.optDrawCLon3dLayer, StringTable.GetString(20814), StringTable.GetString(20819));
            Rhino.Input.Custom.OptionToggle draw3D = new Rhino.Input.Custom.OptionToggle(cStatic.optDraw3D, StringTable.GetString(20814), StringTable.GetString(20819));
            Rhino.Input.Custom.OptionToggle draw3DbyLayer = new Rhino.Input.Custom.OptionToggle(cStatic.optDraw3DbyLayer, StringTable.GetString(20814), StringTable.GetString(20819));
            while (true)
            {
                // Options are re-added each pass so the toggles show their current values.
                go.ClearCommandOptions();
                int nodesIndex = go.AddOptionToggle(StringTable.GetString(20820), ref drawNodes);
                int clIndex = go.AddOptionToggle(StringTable.GetString(24226), ref drawCL);
                int clOn3dLayerIndex = go.AddOptionToggle(StringTable.GetString(24235), ref drawCLon3dLayer);
                int draw3DIndex = go.AddOptionToggle(StringTable.GetString(24253), ref draw3D);
                int draw3DbyLayerIndex = go.AddOptionToggle(StringTable.GetString(24206), ref draw3DbyLayer);
                Rhino.Input.GetResult result = go.Get();
                if (result == Rhino.Input.GetResult.Nothing)
                    return true;
                if (result == Rhino.Input.GetResult.Cancel)
                    return false;
                if (result != Rhino.Input.GetResult.Option)
                    return false;
                int index = go.Option().Index;
                if (index == nodesIndex)
                    cStatic.optDrawNodes = drawNodes.CurrentValue;
                if (index == clIndex)
                    cStatic.optDrawCL = drawCL.CurrentValue;
                if (index == clOn3dLayerIndex)
                    cStatic.optDrawCLon3dLayer = drawCLon3dLayer.CurrentValue;
                if (index == draw3DIndex)
                    cStatic.optDraw3D = draw3D.CurrentValue;
                if (index == draw3DbyLayerIndex)
                    cStatic.optDraw3DbyLayer = draw3DbyLayer.CurrentValue;
            }
        }
        /// <summary>
        /// Fills the given lists and returns one string list per group in a fixed order. Nodes and
        /// sections come first, then materials merged into 2D properties, then members with their
        /// area elements, then lists, load cases and combinations. Callers index the result by that
        /// order.
        /// </summary>
        internal List<List<string>> CollectModelLines(List<StructNode> nodes, List<IStructBeam> beams, List<IStructFiniteElement> finiteElements, List<StructMaterial> materials, List<StructPropSec> sections, List<Struct2DProp> props2D, List<StructList> lists, List<StructLoadCase> loadCases, List<StructLoadCaseCombination> combinations)
        {
            int len = cModelSG.arrNodeSG.Last;
            List<List<string>> result = new List<List<string>>();
            List<string> strings = new List<string>(len + 1);
            for (int i = 1; i <= len; i++)
            {
                StructNode node = cModelSG.arrNodeSG[i];
                if (node != null)
                {
                    nodes.Add(node);
                    strings.Add(node.ToString());
                }
            }
            result.Add(strings);
            len = cModelSG.arrSectPropSG.Last;
            strings = new List<string>(len + 1);
            for (int i = 1; i <= len; i++)
            {
                SGSect section = cModelSG.arrSectPropSG[i];
                // Dummy sections are left out of the exported sections.
                if (section != null && !section.mIsDummy)
                {
                    sections.Add(section);
                    strings.Add(section.ToString());
                }
            }
            result.Add(strings);
            strings = new List<string>();
            len = cModelSG.arrMatPropSG.Last;
            for (int i = 1; i <= len; i++)
            {
                StructMaterial material = cModelSG.arrMatPropSG[i];
                if (material != null)
                {
                    materials.Add(material);
                    strings.Add(material.ToString());
                }
            }
            len = cModelSG.arr2DPropSG.Last;
            strings = new List<string>(len + 1);
            for (int i = 1; i <= len; i++)
            {
                Struct2DProp prop = cModelSG.arr2DPropSG[i];
                if (prop != null)
                {
                    props2D.Add(prop);
                    strings.Add(prop.ToString());
                }
            }
            result.Add(strings);
            len = cModelSG.arrElementSG.Last;
            strings = new List<string>(len + 1);
            for (int i = 1; i <= len; i++)
            {
                Member member = cModelSG.arrElementSG[i];
                if (member != null)
                {
                    beams.Add((IStructBeam)member);
                    strings.Add(member.ToString());
                }
            }
            result.Add(strings);
            len = cModelSG.arrElement2DSG.Last + 1;
            for (int i = 1; i < len; i++)
            {
                AreaElement element = cModelSG.arrElement2DSG[i];
                if (element != null)
                {
                    finiteElements.Add((IStructFiniteElement)element);
                    strings.Add(element.ToString());
                }
            }
            result.Add(strings);
            len = cModelSG.arrListSG.Last;
            strings = new List<string>(len + 1);
            for (int i = 1; i <= len; i++)
            {
                StructList list = cModelSG.arrListSG[i];
                if (list != null)
                {
                    lists.Add(list);
                    strings.Add(list.ToString());
                }
            }
            result.Add(strings);
            len = cModelSG.arrLoadCaseSG.Last;
            strings = new List<string>(len + 1);
            for (int i = 1; i <= len; i++)
            {
                StructLoadCase loadCase = cModelSG.arrLoadCaseSG[i];
                if (loadCase != null)
                {
                    loadCases.Add(loadCase);
                    strings.Add(loadCase.ToString());
                }
            }
            result.Add(strings);
            len = cModelSG.hmLoadCombination.Last;
            strings = new List<string>(len + 1);
            for (int i = 1; i <= len; i++)
            {
                StructLoadCaseCombination combination = cModelSG.hmLoadCombination[i];
                if (combination != null)
                {
                    combinations.Add(combination);
                    strings.Add(combination.ToString());
                }
            }
            result.Add(strings);
            return result;
        }
        internal bool PrepareDocument(Rhino.RhinoDoc doc)
        {
            // With multiple models, only this model's layers are cleared, and the existing objects
            // are deleted if requested. Otherwise the whole model is cleared, or the existing
            // model objects are selected so the user can see them.
            if (cStatic.optMultipleModel)
            {
                ClearModelLayers(doc, false);
                if (cStatic.optDeleteExisting && _structureLayers.existingLayer != null)
                    LayerTools.deleteModelObjects(this, _structureLayers.existingLayer, doc);
            }
            else if (cStatic.optDeleteExisting)
                ClearModelLayers(doc, true);
            else if (doc != null)
            {
                foreach (RhinoObject o in doc.Objects.GetObjectList(new ObjectEnumeratorSettings()))
                {
                    if (!string.IsNullOrEmpty(o.Attributes.GetUserString(UserStringKey)))
                        doc.Objects.Select(o.Id);
                }
            }
            return true;
        }
        internal bool RefreshModel(Rhino.RhinoDoc doc)
        {
            // The mesh is always cleared but only redrawn if its redraw was paused.
            bool pauseRedraw = SolviFenUtil.Instance.mGrHybridMesh.mPauseRedraw;
            SolviFenUtil.Instance.mGrHybridMesh.clearMesh();
            doc.Objects.UnselectAll();
            DrawModel(doc);
            if (pauseRedraw)
                SolviFenUtil.Instance.mGrHybridMesh.redrawMesh(true);
            cModelSG.refresh();
            if (!cStatic.optDeleteExisting)
                ggBasic.printMessage(StringTable.GetString(24302));
            ggBasic.printMessage(StringTable.GetString(24498));
            return true;
        }
        internal DatabaseIfc ConvertToIfc(ModelView modelView, ConvertToIfcOptions options)
        {
            mFirstGroup = findGroup(options.firstGroupName, true);
            mSecondGroup = findGroup(options.secondGroupName, true);
            StructureModel.IfcConversionCache cache = new StructureModel.IfcConversionCache();
            ModelView view = modelView;
            // The analysis model needs a view that allows it. Coordination views are switched to
            // the matching unassigned view, and any view below 5 becomes IFC4 unassigned.
            if (options.GenerateStructureAnalysis)
            {
                if (view == ModelView.Ifc2x3Coordination)
                    view = ModelView.Ifc2x3NotAssigned;
                else if ((int)view < 5)
                    view = ModelView.Ifc4NotAssigned;
            }
            DatabaseIfc db = new DatabaseIfc(view);
            // Owner history is omitted from the exported file.
            db.Factory.Options.GenerateOwnerHistory = false;
            string projectName = StringTable.GetString(24471);
            string buildingName = StringTable.GetString(24363);
            string description = StringTable.GetString(24324);
            if (modelInformation != null && !string.IsNullOrEmpty(modelInformation.Title))
            {
                projectName = modelInformation.Title;
                buildingName = modelInformation.Title;
            }
            IfcBuilding building = new IfcBuilding(db, buildingName) { Description = description };
            IfcProject project = new IfcProject(building, projectName, IfcUnitAssignment.Length.Metre);
            project.UnitsInContext.ensureDefaults();
            int len = cModelSG.arrGridLineSG.Last + 1;
            List<IfcGridAxis> numberedAxes = new List<IfcGridAxis>();
            List<IfcGridAxis> letteredAxes = new List<IfcGridAxis>();
            for (int i = 1; i < len; i++)
            {
                StructGridLine gridLine = cModelSG.arrGridLineSG[i];
                if (gridLine != null)
                {
                    IfcGridAxis axis = gridLine.ToIfcGridAxis(db);
                    if (axis != null)
                    {
                        // Grid axes whose names contain any digit form one direction and the
                        // others form the second.
                        if (gridLine.Name.Any(char.IsDigit))
                            numberedAxes.Add(axis);
                        else
                            letteredAxes.Add(axis);
                    }
                }
            }
            if (numberedAxes.Count > 0 || letteredAxes.Count > 0)
                new IfcGrid((IfcSpatialElement)building, numberedAxes, letteredAxes, (List<IfcGridAxis>)null, new List<int>());
            len = cModelSG.arrGridPlaneSG.Last + 1;
            List<IfcBuildingStorey> storeys = new List<IfcBuildingStorey>();
            Dictionary<string, IfcBuildingStorey> storeysByName = new Dictionary<string, IfcBuildingStorey>();
            for (int i = 1; i < len; i++)
            {
                StructGridPlane plane = cModelSG.arrGridPlaneSG[i];
                if (plane != null && plane.IsStorey)
                {
                    int insert = 0;
                    // Storeys are kept sorted by elevation. Each new one goes before the first
                    // storey that is higher, and storeys at equal elevation keep their order of
                    // arrival.
                    for (; insert < storeys.Count; insert++)
                    {
                        if (storeys[insert].Elevation > plane.mElevation)
                            break;
                    }
                    IfcLocalPlacement placement = new IfcLocalPlacement(building.ObjectPlacement, (IfcAxis2Placement)new IfcAxis2Placement3D(new IfcCartesianPoint(db, 0, 0, plane.mElevation)));
                    IfcBuildingStorey storey = new IfcBuildingStorey((IfcFacility)building, plane.Name, (IfcObjectPlacement)placement, (IfcProductDefinitionShape)null) { Elevation = plane.mElevation };
                    storeys.Insert(insert, storey);
                    // A later storey with the same name replaces the earlier one in the name map,
                    // but both stay in the list.
                    storeysByName[storey.Name] = storey;
                }
            }
            len = cModelSG.arrBuildingStoreySG.Last + 1;
            for (int i = 1; i < len; i++)
            {
                BuildingStory story = cModelSG.arrBuildingStoreySG[i];
                if (story != null)
                {
                    int insert = 0;
                    for (; insert < storeys.Count; insert++)
                    {
                        if (storeys[insert].Elevation > story.mElevation)
                            break;
                    }
                    IfcLocalPlacement placement = new IfcLocalPlacement(building.ObjectPlacement, (IfcAxis2Placement)new IfcAxis2Placement3D(new IfcCartesianPoint(db, 0, 0, story.mElevation)));
                    IfcBuildingStorey storey = new IfcBuildingStorey((IfcFacility)building, story.Name, (IfcObjectPlacement)placement, (IfcProductDefinitionShape)null) { Elevation = story.mElevation };
                    storeys.Insert(insert, storey);
                    storeysByName[storey.Name] = storey;
                }
            }
            len = cModelSG.arrMatPropSG.Last + 1;
            for (int i = 1; i < len; i++)
            {
                StructMaterial material = cModelSG.arrMatPropSG[i];
                if (material != null)
                    material.ToIfcMaterial(db, cache);
            }
            IfcStructuralAnalysisModel analysisModel = null;
            if (options.GenerateStructureAnalysis)
            {
                analysisModel = new IfcStructuralAnalysisModel((IfcSpatialElement)building, "", IfcAnalysisModelTypeEnum.LOADING_3D);
                len = cModelSG.arrNodeSG.Last + 1;
                for (int i = 1; i < len; i++)
                {
                    StructNode node = cModelSG.arrNodeSG[i];
                    if (node != null)
                        node.ToIfcPointConnection(analysisModel, options, new List<int>());
                }
            }
            List<IfcStructuralSurfaceMember.StoreyFaces> storeyFaces = storeys.ConvertAll(x => new IfcStructuralSurfaceMember.StoreyFaces(x));
            // With no storeys, slabs go to a default storey at elevation 0.
            if (storeys.Count == 0)
                storeyFaces.Add(new IfcStructuralSurfaceMember.StoreyFaces(new IfcBuildingStorey((IfcFacility)building, StringTable.GetString(24348), 0)));
            len = cModelSG.arrElementSG.Last + 1;
            List<StructElem> elements = new List<StructElem>();
            for (int i = 1; i < len; i++)
            {
                StructElem element = cModelSG.arrElementSG[i];
                if (element != null)
                {
                    // IFC links from earlier exports are cleared so this export builds fresh
                    // entities.
                    element.mIfcAnalysisMember = null;
                    element.mIfcElement = null;
                    if (options.GenerateStructureAnalysis)
                        element.ToIfcStructuralMember(analysisModel, options, cache);
                    // Virtual elements get analysis members only, not physical elements.
                    if (!element.IsVirtual)
                        elements.Add(element);
                }
            }
            for (int i = 0; i < elements.Count; i++)
                elements[i].ToIfcElement(building, options, cache, storeyFaces);
            len = cModelSG.arrElement2DSG.Last + 1;
            for (int i = 1; i < len; i++)
            {
                AreaElement element = cModelSG.arrElement2DSG[i];
                if (element != null)
                {
                    element.mIfcAnalysisMember = null;
                    element.mIfcElement = null;
                    if (options.GenerateStructureAnalysis)
                        element.ToIfcStructuralMember(analysisModel, options, cache);
                    element.ToIfcElement(building, options, cache, storeyFaces);
                }
            }
            foreach (IfcStructuralSurfaceMember.StoreyFaces faces in storeyFaces)
            {
                IfcSpatialElement container = faces.Storey;
                // With a single storey, slabs are placed in the building instead of that storey.
                if (storeys.Count == 1)
                    container = building;
                foreach (KeyValuePair<int, IfcConnectedFaceSet> pair in faces.Slabs)
                {
                    Struct2DProp prop = cModelSG.arr2DPropSG[pair.Key];
                    StructMaterial material = prop == null ? null : cModelSG.arrMatPropSG[prop.mMatIndex];
                    if (material == null)
                        continue;
                    IfcMaterial ifcMaterial = material.ToIfcMaterial(db, cache);
                    IfcSlabType slabType = null;
                    // One slab type is made per 2D property id and reused across storeys.
                    if (!cache.SlabTypes.TryGetValue(prop.ID, out slabType) && slabType == null)
                    {
                        slabType = new IfcSlabType(prop.Name, new IfcMaterialLayerSet(new IfcMaterialLayer(ifcMaterial, prop.mThickness, ""), prop.Name), IfcSlabTypeEnum.FLOOR);
                        cache.SlabTypes[prop.ID] = slabType;
                    }
                    IfcMaterialLayerSet layerSet = slabType.getMaterialLayerSet();
                    // Faces are merged within the node tolerance before being turned into slabs.
                    ZenviNia.Geometry.NodeOctree octree = new ZenviNia.Geometry.NodeOctree(cModelSG.nodeTol, pair.Value.GetBoundingBox(false));
                    pair.Value.optimize(new IfcRepresentationItem.GeometryOptimizeOptions(cModelSG.nodeTol, db.Tolerance, db.ToleranceAngleRadians), octree);
                    foreach (IfcFace face in pair.Value.CfsFaces)
                    {
                        Brep brep = face.GetBrep(new IfcRepresentationItem.GeometryGenerateOptions(cModelSG.nodeTol, db.Tolerance, db.ToleranceAngleRadians) { Precise = true });
                        if (brep != null)
                        {
                            try
                            {
                                IfcRepresentationItem.ConvertCurveOptions curveOptions = new IfcRepresentationItem.ConvertCurveOptions(db);
                                // The negative layer thickness offsets the slab below its face. A
                                // face that fails to convert is reported and skipped.
                                new IfcSlab((IfcObjectDefinition)container, slabType, brep, -layerSet.Thickness, true, (List<Plane>)null, curveOptions, new List<int>());
                            }
                            catch (Exception ex)
                            {
                                ggBasic.printMessage(ex.Message);
                            }
                        }
                    }
                }
            }
            if (options.GenerateStructureAnalysis)
            {
                len = cModelSG.arrLoadCaseSG.Last + 1;
                for (int i = 1; i < len; i++)
                {
                    StructLoadCase loadCase = cModelSG.arrLoadCaseSG[i];
                    if (loadCase != null)
                        loadCase.ToIfcLoadCase(analysisModel);
                }
                len = cModelSG.arrLoadSG.Last + 1;
                for (int i = 1; i < len; i++)
                {
                    StructLoad load = cModelSG.arrLoadSG[i];
                    if (load != null)
                    {
                        // Loads whose case is missing or was not exported are skipped, and any
                        // exception during a load is ignored.
                        try
                        {
                            StructLoadCase loadCase = cModelSG.arrLoadCaseSG[load.LoadCaseId];
                            if (loadCase != null && loadCase.IfcLoadCase != null)
                                load.ApplyToModel(analysisModel, loadCase.IfcLoadCase);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                len = cModelSG.hmLoadCombination.Last + 1;
                for (int i = 1; i < len; i++)
                {
                    StructLoadCaseCombination combination = cModelSG.hmLoadCombination[i];
                    if (combination != null)
                        combination.BuildLoadGroup(analysisModel, new List<int>());
                }
                len = cModelSG.arrListSG.Last + 1;
                for (int i = 1; i < len; i++)
                {
                    StructList list = cModelSG.arrListSG[i];
                    if (list != null)
                        list.convertToIfc(analysisModel);
                }
                len = cModelSG.arrMassLoadSG.Last + 1;
                for (int i = 1; i < len; i++)
                {
                    LumpedMassLoad mass = cModelSG.arrMassLoadSG[i];
                    if (mass == null)
                        continue;
                    StructLoadCase loadCase = cModelSG.arrLoadCaseSG[mass.LoadCaseId];
                    StructNode node = cModelSG.arrNodeSG[mass.mAppliedTo];
                    if (node == null || loadCase == null || loadCase.IfcLoadCase == null)
                        continue;
                    List<IfcProperty> properties = new List<IfcProperty>();
                    properties.Add(new IfcPropertySingleValue(db, StringTable.GetString(24401), new IfcIdentifier(loadCase.IfcLoadCase.Name)));
                    // Only positive mass components are written, so zero components add no
                    // property.
                    if (mass.Force.IsValid)
                    {
                        if (mass.Force.X > 0)
                            properties.Add(new IfcPropertySingleValue(db, StringTable.GetString(24412), new IfcMassMeasure(mass.Force.X)));
                        if (mass.Force.Y > 0)
                            properties.Add(new IfcPropertySingleValue(db, StringTable.GetString(23736), new IfcMassMeasure(mass.Force.Y)));
                        if (mass.Force.Z > 0)
                            properties.Add(new IfcPropertySingleValue(db, StringTable.GetString(23695), new IfcMassMeasure(mass.Force.Z)));
                    }
                    if (mass.Moment.IsValid)
                    {
                        if (mass.Moment.X > 0)
                            properties.Add(new IfcPropertySingleValue(db, StringTable.GetString(23787), new IfcRotationalMassMeasure(mass.Moment.X)));
                        if (mass.Moment.Y > 0)
                            properties.Add(new IfcPropertySingleValue(db, StringTable.GetString(23790), new IfcRotationalMassMeasure(mass.Moment.Y)));
                        if (mass.Moment.Z > 0)
                            properties.Add(new IfcPropertySingleValue(db, StringTable.GetString(23795), new IfcRotationalMassMeasure(mass.Moment.Z)));
                    }
                    IfcComplexProperty complexProperty = new IfcComplexProperty(db, StringTable.GetString(23792), StringTable.GetString(23792), properties);
                    // Masses on the same node share one property set. Later masses are added to it
                    // rather than making a new set.
                    IfcPropertySet propertySet = node.IfcConnection.FindPropertySet(StringTable.GetString(23792)) as IfcPropertySet;
                    if (propertySet == null)
                        new IfcPropertySet((IfcObjectDefinition)node.IfcConnection, StringTable.GetString(23792), (IfcProperty)complexProperty);
                    else
                        propertySet.addProperty(complexProperty);
                }
            }
            return db;
        }
        /// <summary>
        /// Builds a DSTV database in one three-dimensional substructure with the global axes. Nodes
        /// keep their model numbers.
        /// </summary>
        internal ZenviNia.DSTV.DatabaseDSTV ConvertToDstv()
        {
            ZenviNia.DSTV.DatabaseDSTV db = new ZenviNia.DSTV.DatabaseDSTV();
            int len = cModelSG.arrMatPropSG.Last + 1;
            for (int i = 1; i < len; i++)
            {
                StructMaterial material = cModelSG.arrMatPropSG[i];
                if (material == null)
                    continue;
                ZenviNia.DSTV.Material dstvMaterial = new ZenviNia.DSTV.Material(db, material.Name);
                dstvMaterial.E = material.E;
                dstvMaterial.G = material.G;
                dstvMaterial.RHO = material.Density;
                dstvMaterial.ALPHA_T = material.ThermalExpansion;
            }
            ZenviNia.DSTV.Vertex origin = new ZenviNia.DSTV.Vertex(db, 0, 0, 0);
            ZenviNia.DSTV.Vertex xAxis = new ZenviNia.DSTV.Vertex(db, 1, 0, 0);
            ZenviNia.DSTV.Vertex zAxis = new ZenviNia.DSTV.Vertex(db, 0, 0, 1);
            ZenviNia.DSTV.SubStructure subStructure = new ZenviNia.DSTV.SubStructure(db, 1, ZenviNia.DSTV.SubStructureTypeEnum.THREE_DIM, StringTable.GetString(22685), origin, xAxis, zAxis);
            len = cModelSG.arrNodeSG.Last + 1;
            for (int i = 1; i < len; i++)
            {
                StructNode node = cModelSG.arrNodeSG[i];
                if (node == null)
                    continue;
                Point3d position = node.RhinoPosition;
                ZenviNia.DSTV.Vertex vertex = new ZenviNia.DSTV.Vertex(db, node.mIndex, position.X, position.Y, position.Z);
                ZenviNia.DSTV.Node dstvNode = new ZenviNia.DSTV.Node(db, node.mIndex, subStructure, vertex);
                ZenviNia.DSTV.Boundary_Condition.FromStructNode(db, node, dstvNode);
            }
            Dictionary<int, ZenviNia.DSTV.Cross_Section> crossSections = new Dictionary<int, ZenviNia.DSTV.Cross_Section>();
            len = cModelSG.arrSectPropSG.Last + 1;
            for (int i = 1; i < len; i++)
            {
                StructPropSec section = cModelSG.arrSectPropSG[i];
                if (section == null)
                    continue;
                ZenviNia.DSTV.Cross_Section crossSection = ZenviNia.DSTV.Cross_Section.FromSection(db, section);
                if (crossSection != null)
                    crossSections[section.ID] = crossSection;
            }
            len = cModelSG.arrElementSG.Last + 1;
            for (int i = 1; i < len; i++)
            {
                Member member = cModelSG.arrElementSG[i];
                if (member == null)
                    continue;
                int[] nodeNumbers = member.mIndexArray;
                List<ZenviNia.DSTV.Node> nodes = new List<ZenviNia.DSTV.Node>()
                {
                    db.OfType<ZenviNia.DSTV.Node>().FirstOrDefault(x => x.NR == nodeNumbers[0]),
                    db.OfType<ZenviNia.DSTV.Node>().FirstOrDefault(x => x.NR == nodeNumbers[1])
                };
                // Materials are matched by name, using the material slot one after the member's
                // material index.
                ZenviNia.DSTV.Material material = db.OfType<ZenviNia.DSTV.Material>().FirstOrDefault(x => x.BEZ == cModelSG.arrMatPropSG[member.mMaterialIndex + 1].Name);
                ZenviNia.DSTV.Cross_Section crossSection = null;
                // Members whose section produced no cross-section are not exported.
                if (crossSections.TryGetValue(member.mPropertyIndex, out crossSection))
                    new ZenviNia.DSTV.Element(db, member.mIndex, member.getDstvType(), nodes, crossSection, crossSection, material);
            }
            return db;
        }
        internal bool CreateMembersFromCurves(List<Curve> curves, bool skipExisting, double minLength)
        {
            double tolerance = minLength;
            // A negative minimum length falls back to a merge tolerance of 0.001. The minimum
            // length itself still filters curves.
            if (tolerance < 0)
                tolerance = 0.001;
            int len = curves.Count;
            int nodeIndex = 1;
            int memberIndex = 1;
            bool added;
            for (int i = 0; i < len; i++)
            {
                Curve curve = curves[i];
                if (curve.GetLength() < minLength)
                    continue;
                // End points within tolerance of existing nodes reuse them, so connected curves
                // share nodes.
                StructNode start = cModelSG.findOrAddNode(curve.PointAtStart, ref nodeIndex, tolerance, out added);
                StructNode end = cModelSG.findOrAddNode(curve.PointAtEnd, ref nodeIndex, tolerance, out added);
                // With skipExisting, a curve whose two end nodes already have a member between
                // them is skipped.
                if (skipExisting && start.FindMember(end.mIndex) != null)
                    continue;
                Member member = Member.Create(memberIndex++);
                member.mIndexArray = new int[] { start.mIndex, end.mIndex };
                member.mAxisCurve = curve;
                cModelSG.addMember(member);
            }
            return true;
        }
        internal void ShowLicenseWarning()
        {
            if (Licensing.LicenseManager.GetStatus() != Licensing.LicenseStatus.Licensed)
                MessageBox.Show(StringTable.GetString(22598) + ProductInfo.ProductName + StringTable.GetString(10229), StringTable.GetString(10197), MessageBoxButtons.OK);
        }
        /// <summary>
        /// Returns only members. Text that parses as a node gives null, and so does text that
        /// parses as neither.
        /// </summary>
        internal StructObj FindObject(string text)
        {
            if (text == "")
                return null;
            List<string> fields = TextFields.commaDelimitedSplit(text);
            if (fields.Count < 1)
                return null;
            if (StructNode.ParseDefault(this, fields) != null)
                return null;
            Member member = Member.FromFields(fields, this);
            if (member != null)
                return member;
            return null;
        }
        internal bool ParseModelLines(List<string> lines)
        {
            try
            {
                // Each line is tried as a node, member, area element, section and 2D property, in
                // that order, and the first match wins. Any exception stops parsing, but what was
                // added so far is kept.
                List<List<string>> unparsed = new List<List<string>>();
                for (int i = 0; i < lines.Count; i++)
                {
                    string line = lines[i];
                    if (line == "" || TextFields.LineEmpty(line))
                        continue;
                    List<string> fields = TextFields.commaDelimitedSplit(line);
                    if (fields.Count < 1)
                        continue;
                    StructNode node = StructNode.ParseDefault(this, fields);
                    if (node != null)
                    {
                        cModelSG.addNode(node);
                        continue;
                    }
                    Member member = Member.FromFields(fields, this);
                    if (member != null)
                    {
                        cModelSG.addMember(member);
                        continue;
                    }
                    AreaElement element = AreaElement.ParseLines(fields, this, 1);
                    if (element != null)
                    {
                        cModelSG.arrElement2DSG.Add(element);
                        continue;
                    }
                    SGSect section = SGSect.Parse(line);
                    if (section != null)
                    {
                        cModelSG.arrSectPropSG.Add(section);
                        continue;
                    }
                    Struct2DProp prop = Struct2DProp.Parse(this, line);
                    if (prop != null)
                        cModelSG.arr2DPropSG.Add(prop);
                    else
                        unparsed.Add(fields);
                }
            }
            catch (Exception ex)
            {
                ggBasic.printMessage(ex.Message);
            }
            return true;
        }

        internal bool BakeToFile(BakeOptions options, ref string log)
        {
            string path = options.DocumentPath;
            ggBasic.warningsOLE(false);
            if (string.IsNullOrEmpty(path))
            {
                SaveFileDialog diag = new SaveFileDialog();
                diag.Filter = FileDialogFilter;
                if (diag.ShowDialog() != DialogResult.OK)
                    return false;
                path = diag.FileName;
            }
            if (options.output == null)
                options.output = new StringBuilder();
            // A separate options object collects the output so the caller's summary is not reused.
            BakeOptions optComBake = new BakeOptions(options.ComBake, options.NewFile, options.output != null || options.PlaceInClipboard || !options.ComBake && !string.IsNullOrEmpty(path), options.BakeAll) { Version = options.Version };
            string warning = "";
            if (Licensing.LicenseManager.CheckStatus(ref warning) != Licensing.LicenseStatus.Licensed)
            {
                ggBasic.printMessage(warning);
                return false;
            }
            try
            {
                BakeFactory factory = new BakeFactory();
                if (optComBake.output != null)
                    optComBake.output.Append(BuildSummary() + StringTable.GetString(10022));
                // The order of these calls is the section order of the written file.
                bakeFilters(optComBake);
                bakeNodes(optComBake);
                bakeMaterials(optComBake, factory);
                bakeSections(optComBake, factory);
                bakeMembers(optComBake, factory);
                bakeLinesAndAreas(optComBake);
                optComBake.output.Append(AreaElement.LabelPrimary);
                bake2dElements(optComBake, factory);
                bakeConstraints(optComBake, factory);
                bakeLoadCases(optComBake, factory);
                if (optComBake.output != null)
                    optComBake.output.Append(GetDocumentFooter());
                ggBasic.warningsOLE(true);
                // The whole output is copied to the clipboard as well as written to the file.
                if (optComBake.output != null)
                    Clipboard.SetText(optComBake.output.ToString());
                if (!string.IsNullOrEmpty(path))
                {
                    // An existing file is replaced, and the file is written with the encoding
                    // named in the string table.
                    if (File.Exists(path))
                        File.Delete(path);

                    StreamWriter dataFileOutput = new StreamWriter(path, false, Encoding.GetEncoding(StringTable.GetString(10027)));
                    dataFileOutput.Write(optComBake.output.ToString());
                    dataFileOutput.Close();
                    if (!File.Exists(path))
                        throw new Exception(StringTable.GetString(10050) + LayerName + StringTable.GetString(10071));
                }
                // The summary entries each start with a two-character separator. Dropping the
                // first two characters removes the leading one.
                ggBasic.printMessage(optComBake.summary.ToString().Substring(2));
            }
            catch (Exception ex)
            {
                string xtraThings = optComBake.summary.ToString();
                if (!string.IsNullOrEmpty(xtraThings) && xtraThings.Length > 2)
                    ggBasic.printMessage(xtraThings.Substring(2));
                ggBasic.printMessage(StringTable.GetString(9379) + ex.Message + StringTable.GetString(9389) + ex.StackTrace + StringTable.GetString(9389));
                return false;
            }
            ggBasic.warningsOLE(true);
            return true;
        }

        private void bakeMaterials(BakeOptions options, BakeFactory factory)
        {
            try
            {
                options.output.Append(StructMaterialElasticIso.MaterialHeader);
                int count = 0;
                int len = cModelSG.arrMatPropSG.Last + 1;
                for (int i = 1; i < len; i++)
                {
                    StructMaterial prop = cModelSG.arrMatPropSG[i];
                    // Catalogue materials are not written.
                    if (prop == null || prop == null || prop.IsCatalouge) continue;
                    string s = prop.ToString();
                    if (s != "")
                    {
                        count++;
                        if (options.output != null)
                            options.output.Append(s + StringTable.GetString(9408));
                    }
                }
                options.summary.Append(StringTable.GetString(9419) + count.ToString());
            }
            catch (Exception ex)
            {
                ggBasic.printMessage(StringTable.GetString(9432) + ex.Message);
            }
        }
        private void bakeSections(BakeOptions options, BakeFactory factory)
        {
            try
            {
                int count = 0;
                int len = cModelSG.arrSectPropSG.Last + 1;
                options.output.Append(SGSect.ShapeMarker);
                for (int i = 1; i < len; i++)
                {
                    SGSect prop = cModelSG.arrSectPropSG[i];
                    if (prop == null) continue;
                    // Unless BakeAll is set, only active sections are written. Dummy and external
                    // sections are never written.
                    if ((!options.BakeAll && prop.Status != StructObj.STATUS.ACTIVE) || prop.mIsDummy || prop.Status == StructObj.STATUS.EXTERNAL)
                        continue;
                    // The section is initialised before being formatted.
                    prop.initSection(false);
                    string s = prop.ToString();
                    if (s != "")
                    {
                        count++;
                        if (options.output != null)
                            options.output.Append(s + StringTable.GetString(9277));
                    }
                }
                if (count > 0)
                    options.summary.Append(StringTable.GetString(9218) + count.ToString());
            }
            catch (Exception ex)
            {
                ggBasic.printMessage(StringTable.GetString(9240) + ex.Message);
            }
        }
        private void bakeNodes(BakeOptions options)
        {
            options.output.Append(StructNode.TypeLabel);
            string data = "";
            int len = cModelSG.arrNodeSG.Last + 1;
            int count = 0;
            for (int i = 1; i < len; i++)
            {
                StructNode nodetoexport = cModelSG.arrNodeSG[i];
                if (nodetoexport != null && (nodetoexport.Status == StructObj.STATUS.ACTIVE || options.BakeAll))
                {
                    count++;
                    string s = nodetoexport.ToString();
                    if (options.output != null)
                        options.output.Append(s + StringTable.GetString(9306));
                    // The version-specific node text is collected separately and appended under
                    // its own label after all nodes.
                    string t = nodetoexport.FormatSpaceGass(options.Version);
                    if (t != "")
                        data += t + StringTable.GetString(9306);
                }
            }
            if (data != "")
                options.output.Append(StructNode.LabelPrefix + data);
            options.summary.Append(StringTable.GetString(9639) + count.ToString());
        }
        private void bakeConstraints(BakeOptions options, BakeFactory factory)
        {
            int len = cModelSG.MasterNodes.Last + 1;
            // Constraints start at index 1, so a length of 1 or less means there are none to
            // write.
            if (len <= 1)
                return;
            options.output.Append(StringTable.GetString(9601));
            for (int i = 1; i < len; i++)
            {
                string val = cModelSG.MasterNodes[i].ToString();
                if (options.output != null)
                    options.output.Append(val + StringTable.GetString(9489));
            }
        }
        private void bakeMembers(BakeOptions options, BakeFactory factory)
        {
            options.output.Append(Member.DefaultTextOne);
            string data = "";
            int len = cModelSG.arrElementSG.Last + 1;
            int count = 0;
            for (int i = 1; i < len; i++)
            {
                StructElem member = cModelSG.arrElementSG[i];
                if (member != null && (member.Status == StructObj.STATUS.ACTIVE || options.BakeAll))
                {
                    count++;
                    string s = member.ToString();
                    if (options.output != null)
                    {
                        options.output.Append(s + StringTable.GetString(9494));
                        // Member offsets are collected after all members and written under their
                        // own label.
                        string u = (member as Member).getOffsets();
                        if (!string.IsNullOrEmpty(u))
                            data += u + StringTable.GetString(9494);
                    }
                }
            }
            if (data != "")
                options.output.Append(Member.DefaultTextTwo + data);
            options.summary.Append(StringTable.GetString(9499) + count.ToString());
            len = cModelSG.arrColDesignSG.Last + 1;
            options.output.Append(SGSteelMemberGroup.TypeLabel);
            for (int i = 1; i < len; i++)
            {
                SteelBeamDesign design = cModelSG.arrColDesignSG[i];
                if (design == null) continue;
                string s = design.ToString();
                if (s == "") continue;
                if (options.output != null)
                    options.output.Append(s + StringTable.GetString(9494));
            }
        }
        private void bake2dElements(BakeOptions options, BakeFactory factory)
        {
            int len = cModelSG.arrElement2DSG.Last + 1;
            int count = 0;
            if (len <= 1)
                return;
            for (int i = 1; i < len; i++)
            {
                AreaElement t = cModelSG.arrElement2DSG[i];
                if (t == null || (t.Status != StructObj.STATUS.ACTIVE && !options.BakeAll)) continue;
                count++;
                if (options.output != null)
                    options.output.Append(t.ToString() + StringTable.GetString(9590));
            }
            options.summary.Append(StringTable.GetString(9595) + count.ToString());
        }
        private void bakeLinesAndAreas(BakeOptions options)
        {
            int len = cModelSG.arrLineSG.Last + 1;
            int count = 0;
            for (int i = 1; i < len; i++)
            {
                StructLine line = cModelSG.arrLineSG[i];
                if (line != null && (line.Status == StructObj.STATUS.ACTIVE || options.BakeAll))
                {
                    count++;
                    string s = line.ToString();
                    if (options.output != null)
                        options.output.Append(s + StringTable.GetString(9554));
                }
            }
            if (count > 0)
                options.summary.Append(StringTable.GetString(9563) + count.ToString());
            count = 0;
            len = cModelSG.arrAreaSG.Last + 1;
            for (int i = 1; i < len; i++)
            {
                StructArea area = cModelSG.arrAreaSG[i];
                if (area != null && (area.Status == StructObj.STATUS.ACTIVE || options.BakeAll))
                {
                    count++;
                    string s = area.ToString();
                    if (options.output != null)
                        options.output.Append(s + StringTable.GetString(9554));
                }
            }
            if (count > 0)
                options.summary.Append(StringTable.GetString(8868) + count.ToString());
        }
        private void bakeFilters(BakeOptions options)
        {
            int len = cModelSG.arrFilterSG.Last + 1;
            if (len <= 1)
                return;
            options.output.Append(SGFilter.DefaultLabel);
            for (int i = 1; i < len; i++)
            {
                SGFilter filter = cModelSG.arrFilterSG[i];
                if (filter == null) continue;
                foreach (SGSubFilter subfilter in filter.Subfilters)
                {
                    string s = subfilter.ToString();
                    options.output.Append(s + StringTable.GetString(8893));
                }
            }
        }
        private void bakeLoadCases(BakeOptions options, BakeFactory factory)
        {
            int count = 0;
            options.output.Append(StructLoadCase.TypeLabel);
            string combinations = "";
            int comboCount = 0;
            foreach (StructLoadCase lc in cModelSG.arrLoadCaseSG)
            {
                if (lc == null || lc.mIsDummy) continue;
                string val = lc.TitleString();
                if (string.IsNullOrEmpty(val)) continue;
                count++;
                if (options.output != null)
                    options.output.Append(val + StringTable.GetString(8851));
                // Combinations are listed with the load case titles, and their factor rows are
                // written again in a separate block.
                if (lc is StructLoadCaseCombination)
                {
                    comboCount++;
                    combinations += lc.ToString();
                }
            }
            if (count > 0)
                options.summary.Append(StringTable.GetString(8854) + count.ToString());
            if (comboCount > 0)
            {
                options.output.Append(StructLoadCaseCombination.CombinationLabel);
                options.output.Append(combinations + StringTable.GetString(8851));
                options.summary.Append(StringTable.GetString(8916) + comboCount.ToString());
            }
            int groupCount = 0;
            options.output.Append(LoadCaseGroup.SeparatorText);
            foreach (LoadCaseGroup group in cModelSG.arrLoadCaseGroupSG)
            {
                if (group == null || group.mIsDummy) continue;
                string val = group.ToString();
                if (string.IsNullOrEmpty(val)) continue;
                groupCount++;
                if (options.output != null)
                    options.output.Append(val + StringTable.GetString(8851));
            }
            options.summary.Append(StringTable.GetString(8759) + groupCount.ToString());
            count = 0;
            int len = cModelSG.arrLoadSG.Last + 1;
            string nodeLoads = "", displacementLoads = "", massLoads = "", udlLoads = "", udlSubLoads = "", pointLoads = "", prestressLoads = "", temperatureLoads = "", faceLoads = "", spectralLoads = "", gravityLoads = "";
            for (int i = 1; i < len; i++)
            {
                StructLoad load = cModelSG.arrLoadSG[i];
                if (load == null) continue;
                count++;
                string s = load.ToString();
                // Each load is put into its type's block, and the blocks are written in a fixed
                // order. Subclasses are tested before their base classes, for example the UDL
                // sub-load before the UDL.
                if (load is StructLoadNode)
                    nodeLoads += s + StringTable.GetString(8851);
                else if (load is NodeDisplacementLoad)
                    displacementLoads += s + StringTable.GetString(8851);
                else if (load is LumpedMassLoad)
                    massLoads += s + StringTable.GetString(8851);
                else if (load is BeamUdlSubLoad)
                    udlSubLoads += s + StringTable.GetString(8851);
                else if (load is BeamUdlLoad)
                    udlLoads += s + StringTable.GetString(8851);
                else if (load is BeamPointLoad)
                    pointLoads += s + StringTable.GetString(8851);
                else if (load is BeamPrestressLoad)
                    prestressLoads += s + StringTable.GetString(8851);
                else if (load is TemperatureLoad)
                    temperatureLoads += s + StringTable.GetString(8851);
                else if (load is PlanarFaceLoad)
                    faceLoads += s + StringTable.GetString(8851);
                else if (load is SpectralLoad)
                    spectralLoads += s + StringTable.GetString(8851);
                else if (load is GravityLoad)
                    gravityLoads += s + StringTable.GetString(8851);
            }
            if (nodeLoads != "")
                options.output.Append(StructLoadNode.DefaultName + nodeLoads);
            if (displacementLoads != "")
                options.output.Append(NodeDisplacementLoad.TypeKeyword + displacementLoads);
            if (udlLoads != "")
                options.output.Append(BeamUdlLoad.BeamUdlKeyword + udlLoads);
            if (udlSubLoads != "")
                options.output.Append(BeamUdlSubLoad.BeamUdlSubLoadKeyword + udlSubLoads);
            if (prestressLoads != "")
                options.output.Append(BeamPrestressLoad.PrestressKeyword + prestressLoads);
            if (pointLoads != StringTable.GetString(8722))
                options.output.Append(BeamPointLoad.BeamPointKeyword + pointLoads);
            if (temperatureLoads != "")
                options.output.Append(TemperatureLoad.TemperatureKeyword + temperatureLoads);
            if (faceLoads != "")
                options.output.Append(PlanarFaceLoad.PlanarFaceKeyword + faceLoads);
            if (gravityLoads != "")
                options.output.Append(GravityLoad.TypeKeyword + gravityLoads);
            if (massLoads != "")
                options.output.Append(LumpedMassLoad.TypeKeyword + massLoads);
            if (spectralLoads != "")
                options.output.Append(SpectralLoad.TypeKeyword + spectralLoads);
            if (count > 0)
                options.summary.Append(StringTable.GetString(8720) + count.ToString());
        }

        /// <summary>
        /// String table values are loaded once, when the type is first used.
        /// </summary>
        static StructureAnalysisModel()
        {
            ScriptFileName = StringTable.GetString(9109);
            FileDialogFilter = StringTable.GetString(9197);
            UserStringKey = StringTable.GetString(9172);
            LayerName = StringTable.GetString(8994);
            BakeLayerName = StringTable.GetString(8994);
            TitleSuffix = StringTable.GetString(8999);
        }

        /// <summary>Settings required for solving a model in SPACE GASS</summary>
        public class SolveOptions
        {
            internal List<SGAnalysisTask> AnalysisTasks;
            internal List<SGSteelDesignTask> DesignTasks;
            internal SGScriptBuilder ScriptBuilder;
            /// <summary>
            /// SolveOptions object for controlling SPACE GASS model solving.
            /// </summary>
            /// <param name="sgScriptBuilder">SPACE GASS specific settings for solving model.</param>
            public SolveOptions(SGScriptBuilder sgScriptBuilder)
            {
                ScriptBuilder = sgScriptBuilder;
            }
            /// <summary>
            /// SolveOptions object for controlling SPACE GASS model solving.
            /// </summary>
            /// <param name="sgScriptBuilder">SPACE GASS specific settings for solving model.</param>
            /// <param name="tasks">List of Analysis tasks to perform in SPACE GASS.</param>
            public SolveOptions(SGScriptBuilder sgScriptBuilder, List<SGAnalysisTask> tasks)
            {
                AnalysisTasks = tasks;
                ScriptBuilder = sgScriptBuilder;
            }
            /// <summary>
            /// SolveOptions object for controlling SPACE GASS model solving.
            /// </summary>
            /// <param name="sgScriptBuilder">SPACE GASS specific settings for solving model.</param>
            /// <param name="analysisTasks">List of Analysis tasks to perform in SPACE GASS.</param>
            /// <param name="designTasks">List of Steel Design tasks to perform in SPACE GASS</param>
            public SolveOptions(SGScriptBuilder sgScriptBuilder, List<SGAnalysisTask> analysisTasks, List<SGSteelDesignTask> designTasks)
                : this(sgScriptBuilder, analysisTasks)
            {
                DesignTasks = designTasks;
            }
        }
        public class SGModelSettings
        {
            /// <summary>Settings for generating moving loads</summary>
            public SGMovingLoadGenerationSettings mMovingLoadGenerationSettings = new SGMovingLoadGenerationSettings();
            public SGModelSettings()
            {
            }
        }
        public class ModelInformation
        {
            public string Title { get { return mTitle; } set { mTitle = value; } }
            public string SubTitle { get { return mSubTitle; } set { mSubTitle = value; } }
            public string JobNumber { get { return mJobNumber; } set { mJobNumber = value; } }
            private string mTitle = "", mSubTitle = "", mJobNumber = "";
        }
        public class ConvertToIfcOptions
        {
            public bool YAxisVertical;
            internal bool isInternal;
            public bool IgnoreDummyElements = true;
            public bool VerticalElementsAsColumns = true;
            public bool GenerateStructureAnalysis = true;
            public bool MergeAdjacentCurveElements = true;
            internal string firstGroupName = "";
            internal string secondGroupName = "";
            public ConvertToIfcOptions()
            {
            }
        }
        /// <summary>
        /// Keys are lower-cased, trimmed and converted to ASCII, so lookups ignore case and
        /// surrounding spaces. An unknown name is returned unchanged.
        /// </summary>
        internal class NormalizedNameMap
        {
            internal void Add(string name, string value)
            {
                mMap[ggBasic.ASCII(name.ToLower().Trim())] = value.Trim();
            }
            internal string Lookup(string name)
            {
                string key = ggBasic.ASCII(name.ToLower().Trim());
                string result = "";
                if (mMap.TryGetValue(key, out result))
                    return result;
                return name;
            }
            private Dictionary<string, string> mMap = new Dictionary<string, string>();
        }
        public class BakeOptions
        {
            public bool PlaceInClipboard;
            private bool mComBake;
            internal StringBuilder output;
            public bool ComBake { get { return mComBake; } set { mComBake = value; } }
            public SPACEGASSVersion Version { get { return mVersion; } set { mVersion = value; } }
            public bool BakeAll = true;
            public bool NewFile = true;
            public string DocumentPath = "";
            public string TemplatePath = "";
            public string ApplicationPath = "";
            internal StringBuilder summary = new StringBuilder();
            /// <summary>
            /// Files are written in the v14.20 format unless a different version is set.
            /// </summary>
            private SPACEGASSVersion mVersion = SPACEGASSVersion.v14_20;
            public SGMovingLoadGenerationSettings mMovingLoadSettings = new SGMovingLoadGenerationSettings();
            public BakeOptions(string documentPath, string templatePath)
            {
                DocumentPath = documentPath;
                TemplatePath = templatePath;
            }
            public BakeOptions()
            {
            }
            /// <summary>
            /// Always creates a fresh output buffer and summary, whatever writeOutput says.
            /// </summary>
            internal BakeOptions(bool comBake, bool newFile, bool writeOutput, bool bakeAll) : this()
            {
                ComBake = comBake;
                output = new StringBuilder();
                NewFile = newFile;
                BakeAll = bakeAll;
                summary = new StringBuilder();
            }
            public BakeOptions(BakeOptions options)
            {
                ComBake = options.ComBake;
                PlaceInClipboard = options.PlaceInClipboard;
                NewFile = options.NewFile;
                BakeAll = options.BakeAll;
                // The copy gets an empty buffer of its own instead of sharing the source's text.
                if (options.output != null)
                    output = new StringBuilder();
                summary = new StringBuilder();
                DocumentPath = options.DocumentPath;
                TemplatePath = options.TemplatePath;
                mMovingLoadSettings = options.mMovingLoadSettings;
                ApplicationPath = options.ApplicationPath;
                Version = options.Version;
            }
        }
        public class BakeFactory
        {
            public BakeFactory()
            {
            }
        }
        internal enum OptionLevel : int
        {
            First = 0,
            Second = 1,
            Third = 2,
        }
    }
}
