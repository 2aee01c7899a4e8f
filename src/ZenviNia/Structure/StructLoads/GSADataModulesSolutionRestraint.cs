/*
 * Lists analysis solution kinds, nonlinear relaxation solutions and form-finding methods; the
 * first two default to UNDEF.
 */
using Rhino.Geometry;
using Rhino.UI.Controls;
using Newtonsoft.Json.Linq;
using ZenviNia.Structure.SpaceGass;

using ZenviNia.Structure.StructLoads;
namespace ZenviNia.Structure.StructLoads
{
    public enum SOLUTION { UNDEF, STATIC, MODAL, RITZ, BUCKLING, STATIC_PD, MODAL_PD, RITZ_PD, MASS, STATIC_NL_PD, INFLUENCE};
    public enum SOLUTIONRELAX { UNDEF, STATIC_NL, BUCKLING_NL, FORM_FINDING, BUCKLING_MEMB };
    /// <summary>
    /// FORMFINDING has no UNDEF, so its default is FORM_FIND.
    /// </summary>
    public enum FORMFINDING { FORM_FIND, SOAP_FORM, FORCE_FORM };
}
