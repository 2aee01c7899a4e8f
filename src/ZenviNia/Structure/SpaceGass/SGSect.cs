/*
 * Represents a structural section in the SPACE GASS text format and converts it from that text,
 * from parameter sets and from XML library sections. The constructors fill the group, comment,
 * flag, strengths and four analysis factors, either from StructPropSec.Parameters, from raw
 * shape-code dimensions, or from a library Section whose first shape the Section Parse overload
 * turns into properties. initSection creates mProperties on demand, from a shape code or otherwise
 * from the name. Parse(string, double) reads a multi-line record with scaled properties. ToString
 * writes a record in millimetres and may call initSection before it writes the perimeter points.
 */
using System;
using System.Collections.Generic;
using Rhino.Geometry;
using Rhino.DocObjects;
using System.Linq;
using ZenviNia.Structure.Props;

namespace ZenviNia.Structure.SpaceGass
{
    /// <summary> Structural Section for SPACE GASS </summary>
    public class SGSect : StructPropSec
    {
        /// <summary>
        /// Group holds the library name and Comment the label. ToString writes both into every
        /// record, between the name and the properties.
        /// </summary>
        internal string Group = "", Comment = "";
        /// <summary>
        /// The Parameters constructors set Flag to 'Y' or 'N' from p.Flipped. A ShapeCode of ' '
        /// means there is no shape code, which makes initSection parse the name instead.
        /// </summary>
        internal char Variant = ' ', Flag = 'N', ShapeCode = ' ';
        /// <summary>
        /// The four analysis factors default to 1 and map in order to the area, torsion, Iy and Iz
        /// modifiers. Depth through Radius are the raw dimensions that initSection passes to the
        /// shape classes.
        /// </summary>
        internal double SectionAlpha, Depth, Thickness, Width, FlangeThickness, Radius, YieldStrength, WebYieldStrength, UltimateStrength, SecondYieldStrength, SecondWebYieldStrength, SecondUltimateStrength, AnalysisFactor1 = 1, AnalysisFactor2 = 1, AnalysisFactor3 = 1, AnalysisFactor4 = 1;
        internal FabricationCode Fabrication;
        /// <summary> Constructor for SPACE GASS Section </summary>
        public SGSect() : base() { }
        internal SGSect(SGSect d) : base(d) { }
        internal SGSect(int i) : base(i) { }
        internal SGSect(int index, string _name) : base(index, _name) { }
        /// <summary>
        /// Builds a section from a material and parameter set; a non-catalogue section gets a
        /// generated name and an empty group, whatever p.Library held.
        /// </summary>
        internal SGSect(int index, string _name, StructMaterial _material, StructPropSec.Parameters p) : base(index, _name, "")
        {
            mGivenName = _name;
            mMatIndex = _material.mID;
            if (!string.IsNullOrEmpty(p.Library))
                Group = p.Library;
            if (!IsCatalogue)
            {
                if (string.IsNullOrEmpty(mName))
                    mName = StringTable.GetString(14271) + index.ToString();
                Group = "";
            }
            // An empty p.Label falls back to a generated comment built from the index, so Comment is
            // never empty from this constructor.
            Comment = string.IsNullOrEmpty(p.Label) ? StringTable.GetString(14183) + index.ToString() : p.Label;
            Flag = p.Flipped ? 'Y' : 'N';
            if (p != null)
            {
                // The default factors of 1 are replaced only when a Modifiers object is present.
                if (p.Modifiers != null)
                {
                    AnalysisFactor1 = p.Modifiers.AreaFactor;
                    AnalysisFactor2 = p.Modifiers.TorsionFactor;
                    AnalysisFactor3 = p.Modifiers.IyFactor;
                    AnalysisFactor4 = p.Modifiers.IzFactor;
                }
                // Strengths are copied exactly as given, zeros included; only the library-section
                // constructor treats 0 as "take the catalogue value".
                YieldStrength = p.Fy;
                WebYieldStrength = p.Fyw;
                UltimateStrength = p.Fu;
                SecondYieldStrength = p.Fy2;
                SecondWebYieldStrength = p.Fyw2;
                SecondUltimateStrength = p.Fu2;
                Fabrication = p.Fabrication;
            }
        }
        /// <summary>
        /// Builds a section around given shape properties; unlike the material constructor, an
        /// empty p.Label leaves Comment empty.
        /// </summary>
        internal SGSect(int index, string _name, StructBaseProperties _prop, StructPropSec.Parameters p) : base(index, _name)
        {
            mProperties = _prop;
            if (!string.IsNullOrEmpty(p.Library))
                Group = p.Library;
            Comment = string.IsNullOrEmpty(p.Label) ? "" : p.Label;
            Flag = p.Flipped ? 'Y' : 'N';
            if (p != null)
            {
                if (p.Modifiers != null)
                {
                    AnalysisFactor1 = p.Modifiers.AreaFactor;
                    AnalysisFactor2 = p.Modifiers.TorsionFactor;
                    AnalysisFactor3 = p.Modifiers.IyFactor;
                    AnalysisFactor4 = p.Modifiers.IzFactor;
                }
                YieldStrength = p.Fy;
                WebYieldStrength = p.Fyw;
                UltimateStrength = p.Fu;
                SecondYieldStrength = p.Fy2;
                SecondWebYieldStrength = p.Fyw2;
                SecondUltimateStrength = p.Fu2;
                Fabrication = p.Fabrication;
            }
        }
        internal SGSect(int index, string _name, string cat, char cType, string analysis, char aContour, StructBaseProperties _prop,
             double dAlpha, char _divide, double _div1, double _div2, double _div3, double _div4, double _div5)
            : base(index, _name)
        {
            // Arguments map by position: cat to Group, cType to Variant, analysis to Comment and
            // aContour to Flag. _divide and _div1 to _div5 map to ShapeCode, Depth, Thickness,
            // Width, FlangeThickness and Radius.
            Group = cat;
            Variant = cType;
            Comment = analysis;
            Flag = aContour;
            mProperties = _prop;
            SectionAlpha = dAlpha;
            ShapeCode = _divide;
            Depth = _div1;
            Thickness = _div2;
            Width = _div3;
            FlangeThickness = _div4;
            Radius = _div5;
            // This call comes last so that, when _prop is null, the shape code and dimensions
            // stored above can build mProperties. No geometry is generated yet.
            initSection(false);
        }
        internal SGSect(int index, ZenviNia.Structure.SpaceGass.Library.Section section, StructMaterial _material, StructPropSec.Parameters p) : base(index)
        {
            Group = p.Library;
            // The factor 0.001 scales library lengths down by a thousand, so a depth of 300
            // becomes 0.3. Alpha, read on the next line, is taken unscaled.
            mProperties = Parse(section, 0.001);
            mMatIndex = _material.mID;
            SectionAlpha = section.SectionProperties.Alpha;
            // The section's own name replaces whatever the base constructor set, since that
            // constructor received only the index.
            mName = section.Name;
            Comment = string.IsNullOrEmpty(p.Label) ? StringTable.GetString(14159) + index.ToString() : p.Label;
            if (p != null)
            {
                if (p.Modifiers != null)
                {
                    AnalysisFactor1 = p.Modifiers.AreaFactor;
                    AnalysisFactor2 = p.Modifiers.TorsionFactor;
                    AnalysisFactor3 = p.Modifiers.IyFactor;
                    AnalysisFactor4 = p.Modifiers.IzFactor;
                }
                // Shapes[0] and its Strengths[0] must exist, and the first strength set is used
                // only when its Type equals one table string. A zero in p means "not given". For
                // example, with p.Fy = 0 and a catalogue Fy of 350, YieldStrength becomes 350,
                // while p.Fy = 300 keeps 300.
                if (section.Shapes[0].Strengths[0].Type == StringTable.GetString(14163))
                {
                    YieldStrength = p.Fy == 0 ? section.Shapes[0].Strengths[0].Fy : p.Fy;
                    WebYieldStrength = p.Fyw == 0 ? section.Shapes[0].Strengths[0].Fyw : p.Fyw;
                    UltimateStrength = p.Fu == 0 ? section.Shapes[0].Strengths[0].Fu : p.Fu;
                }
                // The second strength set only exists when the first shape lists more than one;
                // its override tests look at the second-set parameters p.Fy2, p.Fyw2 and p.Fu2.
                if (section.Shapes[0].Strengths.Count > 1)
                {
                    SecondYieldStrength = p.Fy2 == 0 ? section.Shapes[0].Strengths[1].Fy : p.Fy2;
                    SecondWebYieldStrength = p.Fyw2 == 0 ? section.Shapes[0].Strengths[1].Fyw : p.Fyw2;
                    SecondUltimateStrength = p.Fu2 == 0 ? section.Shapes[0].Strengths[1].Fu : p.Fu2;
                }
                // When the text is not a FabricationCode name, TryParse sets Fabrication to the
                // enum's default value.
                System.Enum.TryParse<FabricationCode>(section.Shapes[0].Fabrication, out Fabrication);
            }
        }
        /// <summary>
        /// Builds the shape properties once: existing properties are kept, and geometry is
        /// generated only when asked for and mGeometryMade is not set.
        /// </summary>
        public override void initSection(bool genGeom)
        {
            // Properties that already exist are never rebuilt, so changing ShapeCode or the
            // dimensions after mProperties is set has no effect.
            if (mProperties != null)
            {
                if (genGeom && !mGeometryMade)
                    base.initSection(true);
                return;
            }
            // Example: code 'B' with Depth 0.2, Width 0.1 and Thickness 0.005 gives
            // StructRHSProperties(mName, 0.2, 0.1, 0.005, 0.005). ToUpper lets lower-case codes
            // match as well.
            if (ShapeCode != ' ')
            {
                // mNeedsInit is cleared before the switch runs, so an unknown code still marks the
                // section as initialised even though it has no properties.
                mNeedsInit = false;
                switch (char.ToUpper(ShapeCode))
                {
                    case 'A':
                        // Hollow sections pass Thickness for both walls; an unknown code leaves
                        // mProperties null.
                        mProperties = new StructCHSProperties(mName, Depth, Thickness);
                        break;
                    case 'B':
                        mProperties = new StructRHSProperties(mName, Depth, Width, Thickness, Thickness);
                        break;
                    case 'C':
                        mProperties = new StructCircProperties(mName, Depth);
                        break;
                    case 'D':
                        mProperties = new StructTapIProperties(mName, Depth, Width, Radius, Thickness, Thickness, FlangeThickness, FlangeThickness);
                        break;
                    case 'L':
                        mProperties = new StructAngleProperties(mName, Depth, Width, Thickness, FlangeThickness);
                        break;
                    case 'R':
                        mProperties = new StructRectProperties(mName, Depth, Thickness);
                        break;
                    case 'T':
                        mProperties = new StructTapTeeProperties(mName, Depth, Width, Thickness, FlangeThickness, FlangeThickness);
                        break;
                }
            }
            else
                mProperties = StructBaseProperties.Parse(mName.Replace(StringTable.GetString(13491), ""));
            if (mProperties != null)
                mNeedsInit = false;
            // The base call runs on every path that reaches this line, and it receives the
            // caller's genGeom flag.
            base.initSection(genGeom);
        }
        internal static SGSect Parse(string strDef, double scale)
        {
            if (string.IsNullOrEmpty(strDef))
                return null;
            List<string> lines = TextFields.SplitLines(strDef);
            if (lines.Count <= 0)
                return null;
            List<string> defaultProps = TextFields.commaDelimitedSplit(lines[0]);
            if (defaultProps.Count < 1)
                return null;
            // The keyword match ignores case.
            if (string.Compare(defaultProps[0], SectionKeyword,true) != 0)
                return null;
            int index = int.Parse(defaultProps[1]);
            string name = "", analysis = "", opPar = "";
            int l1 = defaultProps.Count;
            if (l1 > 2)
                name = TextFields.dequoted(defaultProps[2]);
            if (l1 > 3)
                analysis = TextFields.dequoted(defaultProps[3]);
            StructPropSec.Parameters p = new StructPropSec.Parameters() { Library = analysis, Label = opPar };

            int val = 0;
            // A missing or non-integer field 16 leaves val at 0.
            try { val = int.Parse(defaultProps[16]); }
            catch (Exception) { }
            StructBaseProperties prop = new StructBaseProperties();
            // When val is 0 the properties are marked explicit, yet unlike a val above 1 the
            // record still falls through to the shape branch below if a second line exists. When
            // val is 1 and there are more than four lines, the method only prints a message and
            // keeps the bare properties.
            if (val == 0)
                prop.mIsExplicit = true;
            if (val > 1)
            {
                ggBasic.printMessage(StringTable.GetString(13427));
                prop.mIsExplicit = true;
            }
            else if (val == 1 && lines.Count > 4)
                ggBasic.printMessage(StringTable.GetString(13226));
            else if (lines.Count > 1)
            {
                List<string> vals = TextFields.commaDelimitedSplit(lines[1]);
                // The shape path reads lines[3] when present; shorter records give an empty list.
                List<string> charParams = lines.Count > 3 ? TextFields.commaDelimitedSplit(lines[3]) : new List<string>();
                int spCode = 0;
                if (int.TryParse(vals[0], out spCode) && spCode > 0)
                {
                    double D = 0, Bt = 0, Tf = 0, Tw = 0, Rr = 0, Tt = 0, Bb = 0, Bw = 0, Lmax = 0, Lmin = 0;
                    // Lengths are multiplied by scale; with scale 0.001, a depth field of 300
                    // gives D = 0.3.
                    try { D = double.Parse(vals[2], ggBasic.ni) * scale; } catch (Exception e) { }
                    try { Bt = double.Parse(vals[3], ggBasic.ni) * scale; } catch (Exception e) { }
                    try { Tf = double.Parse(vals[4], ggBasic.ni) * scale; } catch (Exception e) { }
                    try { Bb = double.Parse(vals[5], ggBasic.ni); } catch (Exception e) { }
                    try { Bw = double.Parse(vals[6], ggBasic.ni); } catch (Exception e) { }
                    try { Lmax = double.Parse(vals[7], ggBasic.ni); } catch (Exception e) { }
                    try { Tt = double.Parse(vals[8], ggBasic.ni) * scale; } catch (Exception e) { }
                    try { Tw = double.Parse(vals[9], ggBasic.ni) * scale; } catch (Exception e) { }
                    try { Lmin = double.Parse(vals[10], ggBasic.ni); } catch (Exception e) { }
                    try { Rr = double.Parse(vals[11], ggBasic.ni) * scale; } catch (Exception e) { }
                    // Codes 2, 5 and 12 use D for both sides. An unlisted code prints a message
                    // and leaves prop as it was.
                    if (spCode == 1)
                        prop = new StructCircProperties(name, D);
                    else if (spCode == 2)
                        prop = new StructRectProperties(name, D, D);
                    else if (spCode == 3)
                        prop = new StructRectProperties(name, D, Bt);
                    else if (spCode == 4)
                        prop = new StructCHSProperties(name, D, Tw);
                    else if (spCode == 5)
                        prop = new StructRHSProperties(name, D, D, Tw, Tw);
                    else if (spCode == 6)
                        prop = new StructRHSProperties(name, D, Bt, Tw, Tw);
                    else if (spCode == 7)
                        prop = new StructIProperties(name, D, Bt, Tw, Tt, Rr);
                    else if (spCode == 9)
                        prop = new StructChannelProperties(name, D, Bt, Tw, Tt);
                    else if (spCode == 12)
                        prop = new StructAngleProperties(name, D, D, Tw, Tt);
                    else if (spCode == 13)
                        prop = new StructAngleProperties(name, D, Tf, Tw, Tt);
                    else if (spCode == 25)
                        prop = new StructZProperties(name, D, Bt, Tw, Tt, Rr, 0);
                    else
                        ggBasic.printMessage(StringTable.GetString(13080) + spCode.ToString() + StringTable.GetString(13177));
                }
            }
            // The comment field is read only at this point, after p was built with an empty Label.
            // It reaches the section through the object initializer on the return line.
            if (l1 > 4)
                opPar = TextFields.dequoted(defaultProps[4]);
            // Fields 5 to 10 overwrite whatever the shape constructor computed, with areas scaled
            // by scale² and inertias by scale⁴. With scale 0.001, an area of 5000 becomes 0.005
            // and an inertia of 1e8 becomes 1e-4.
            if (l1 > 5)
                prop.A = double.Parse(defaultProps[5], ggBasic.ni) * scale * scale;
            if (l1 > 6)
                prop.It = double.Parse(defaultProps[6], ggBasic.ni) * scale * scale * scale * scale;
            if (l1 > 7)
                prop.Izz = double.Parse(defaultProps[7], ggBasic.ni) * scale * scale * scale * scale;
            if (l1 > 8)
                prop.Iyy = double.Parse(defaultProps[8], ggBasic.ni) * scale * scale * scale * scale;
            if (l1 > 9)
                prop.Asy = double.Parse(defaultProps[9], ggBasic.ni) * scale * scale;
            if (l1 > 10)
                prop.Asz = double.Parse(defaultProps[10], ggBasic.ni) * scale * scale;
            // Field 11 holds the section alpha; a malformed value there throws.
            double alpha = 0;
            if (l1 > 11)
                alpha = double.Parse(defaultProps[11], ggBasic.ni);
            // Analysis factors are taken unscaled. Fields missing from the record keep whatever
            // value Section_Analysis starts with.
            StructPropSec.Section_Analysis an = new StructPropSec.Section_Analysis();
            if (l1 > 12)
                an.AreaFactor = double.Parse(defaultProps[12], ggBasic.ni);
            if (l1 > 13)
                an.TorsionFactor = double.Parse(defaultProps[13], ggBasic.ni);
            if (l1 > 14)
                an.IyFactor = double.Parse(defaultProps[14], ggBasic.ni);
            if (l1 > 15)
                an.IzFactor = double.Parse(defaultProps[15], ggBasic.ni);
            p.Modifiers = an;


            // The object initializer runs after the constructor, so Comment ends up as the
            // record's comment field (empty when absent) and SectionAlpha takes the alpha as read.
            return new SGSect(index, name, prop, p) { Comment = opPar, SectionAlpha = alpha };
        }
        internal static SGSect Parse(string strDef)
        {
            // Scale 1 keeps every number exactly as it is written in the text.
            return Parse(strDef, 1);
        }
        /// <summary>
        /// Turns the first shape of a library Section into shape properties with an empty name,
        /// multiplying its lengths by scale. A null section or missing SectionProperties returns
        /// null. An unknown ShapeType prints a message and returns a plain StructBaseProperties
        /// rather than null.
        /// </summary>
        internal static StructBaseProperties Parse(ZenviNia.Structure.SpaceGass.Library.Section section, double scale)
        {
            if (section == null)
                return null;
            string str = "";
            ZenviNia.Structure.SpaceGass.Library.SectionProperties props = section.SectionProperties;
            if (props == null)
                return null;
            StructBaseProperties prop = new StructBaseProperties();
            // Only the first shape is used; any extra shapes just trigger a message.
            if (section.Shapes.Count > 1)
                ggBasic.printMessage(StringTable.GetString(12733));
            ZenviNia.Structure.SpaceGass.Library.Shape shape = section.Shapes[0];
            int cnt = shape.Points.Count;
            double D = 0, Bt = 0, Bb = 0, Btw = 0, Bbw = 0, Tt = 0, Tb = 0, Tw = 0, Hf = 0, Rr = 0;
            D = shape.D * scale;
            Bt = shape.Bt * scale;
            Bb = shape.Bb * scale;
            Btw = shape.Btw;
            Bbw = shape.Btw;
            Tt = shape.Tt * scale;
            Tb = shape.Tb * scale;
            Tw = shape.Tw * scale;
            Hf = shape.Hf;
            Rr = shape.Rr * scale;
            // Shape types are compared as exact, case-sensitive strings.
            if (shape.ShapeType == StringTable.GetString(12578))
                prop = new StructCircProperties(str, D);
            else if (shape.ShapeType == StringTable.GetString(14741))
                prop = new StructCHSProperties(str, D, Tw);
            else if (shape.ShapeType == StringTable.GetString(14624))
                prop = new StructRectProperties(str, D, D);
            else if (shape.ShapeType == StringTable.GetString(14638))
                prop = new StructRectProperties(str, D, Bt);
            else if (shape.ShapeType == StringTable.GetString(14655))
                prop = new StructRHSProperties(str, D, D, Tw, Tw);
            else if (shape.ShapeType == StringTable.GetString(640))
                prop = new StructRHSProperties(str, D, Bt, Tw, Tw);
            else if (shape.ShapeType == StringTable.GetString(741))
                prop = new StructIProperties(str, D, Bt, Tw, Tb, Rr);
            else if (shape.ShapeType == StringTable.GetString(766))
                prop = new StructChannelProperties(str, D, Bt, Tw, Tb);
            else if (shape.ShapeType == StringTable.GetString(733))
                prop = new StructAngleProperties(str, D, D, Tw, Tb);
            else if (shape.ShapeType == StringTable.GetString(554))
                prop = new StructAngleProperties(str, D, Bb, Tw, Tb);
            else if (shape.ShapeType == StringTable.GetString(630))
                prop = new StructCProperties(str, D, Bb, Tt, Tw, Rr);
            else
                ggBasic.printMessage(StringTable.GetString(634) + shape.ShapeType + StringTable.GetString(975));
            return prop;
        }
        internal static StructBaseProperties Parse(ZenviNia.Structure.SpaceGass.Library.Section section)
        {
            return Parse(section, 1);
        }
        /// <returns>Section SPACE GASS string representation</returns>
        public override string ToString()
        {
            // The record starts with the id, name, group and comment, matching the order in which
            // Parse reads fields 1 to 4.
            string r = mID.ToString() + StringTable.GetString(161) + mName + StringTable.GetString(175) + Group + StringTable.GetString(175) + Comment + StringTable.GetString(179);
            // Values are stored in metres and written in millimetres, so area goes up by 1e6 and
            // inertia by 1e12; for example 0.005 m² is written as 5000. Izz is written before Iyy,
            // in the order Parse reads them.
            string ret = r + (mProperties == null ? StringTable.GetString(181) : (mProperties.A * 1e6).ToString(ggBasic.niDOT) + StringTable.GetString(510) + (mProperties.It * 1e12).ToString(ggBasic.niDOT) + StringTable.GetString(510) + (mProperties.Izz * 1e12).ToString(ggBasic.niDOT) + StringTable.GetString(510) + (mProperties.Iyy * 1e12).ToString(ggBasic.niDOT) + StringTable.GetString(510) + (mProperties.Asy * 1e6).ToString(ggBasic.niDOT) + StringTable.GetString(510) + (mProperties.Asz * 1e6).ToString(ggBasic.niDOT) + StringTable.GetString(510) + (SectionAlpha).ToString(ggBasic.niDOT));
            // The four factors follow alpha, matching fields 12 to 15 that Parse reads.
            ret += StringTable.GetString(510) + AnalysisFactor1.ToString(ggBasic.niDOT) + StringTable.GetString(510) + AnalysisFactor2.ToString(ggBasic.niDOT) + StringTable.GetString(510) + AnalysisFactor3.ToString(ggBasic.niDOT) + StringTable.GetString(510) + AnalysisFactor4.ToString(ggBasic.niDOT);
            // Explicit properties close the record with one fixed string. Otherwise a shape part
            // follows, built from the perimeter when the properties have one.
            if (mProperties == null || !mProperties.mIsExplicit)
            {
                ret += StringTable.GetString(453);
                // initSection runs lazily here, so ToString can change mProperties on an object that has
                // not yet been initialised.
                if (!mGeometryMade)
                    initSection(false);
                StructGeoPerim geo = mProperties as StructGeoPerim;
                if (geo != null)
                {
                    // The count is the perimeter length minus one. A 5-point perimeter writes a
                    // count of 4 and then only its first four points.
                    int cnt = geo.Perimeter.Count - 1;
                    ret += StringTable.GetString(462) + cnt.ToString() + StringTable.GetString(466);
                    ret += StringTable.GetString(313) + ((int)Fabrication).ToString();
                    ret += StringTable.GetString(264) + YieldStrength.ToString(ggBasic.niDOT) + StringTable.GetString(510) + WebYieldStrength.ToString(ggBasic.niDOT) + StringTable.GetString(510) + UltimateStrength.ToString(ggBasic.niDOT) + StringTable.GetString(510) + SecondYieldStrength.ToString(ggBasic.niDOT) + StringTable.GetString(510) + SecondWebYieldStrength.ToString(ggBasic.niDOT) + StringTable.GetString(510) + SecondUltimateStrength.ToString(ggBasic.niDOT) + StringTable.GetString(510);
                    // Each point is written Z first and then Y, in millimetres rounded to whole
                    // numbers, so a Z of 0.1234 becomes 123.
                    foreach (Point3d pt in geo.Perimeter.Take(cnt))
                        ret += StringTable.GetString(264) + Math.Round(pt.Z * 1000, 0).ToString() + StringTable.GetString(510) + Math.Round(pt.Y * 1000, 0).ToString();
                }
                else
                {
                    // Shapes without a perimeter write their own ToString text, or a fixed string
                    // when there are still no properties after initSection.
                    ret += mProperties == null ? StringTable.GetString(286) : mProperties.ToString();
                    ret += StringTable.GetString(313) + ((int)Fabrication).ToString();
                    ret += StringTable.GetString(264) + YieldStrength.ToString(ggBasic.niDOT) + StringTable.GetString(510) + WebYieldStrength.ToString(ggBasic.niDOT) + StringTable.GetString(510) + UltimateStrength.ToString(ggBasic.niDOT) + StringTable.GetString(510) + SecondYieldStrength.ToString(ggBasic.niDOT) + StringTable.GetString(510) + SecondWebYieldStrength.ToString(ggBasic.niDOT) + StringTable.GetString(510) + SecondUltimateStrength.ToString(ggBasic.niDOT) + StringTable.GetString(510);
                }
            }
            else
                ret += StringTable.GetString(508);


            return ret;
        }
        /// <summary>
        /// Read once from the string table; Parse compares a record's first field against it.
        /// </summary>
        internal static string SectionKeyword = StringTable.GetString(4090);
        internal static string ShapeMarker = StringTable.GetString(5656);
    }
}
