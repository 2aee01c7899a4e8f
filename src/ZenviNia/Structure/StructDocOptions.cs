namespace ZenviNia.Structure
{
    /// <summary>
    /// Drawing and import options shared by every model of the document.
    /// </summary>
    public class StructDocOptions
    {
        internal bool optDrawNodes = true, optDrawCL = true, optDrawLines = true, optDrawArea = true, optDraw2DCL, optDrawCLon3dLayer, optDraw3D, optDraw3DbyLayer, optExtrude2d, optExtrudeArea, optDrawDummyNodes, optDrawUnused = true, optDeleteExisting, optMultipleModel, optContourLayers;
        internal double dNodeTol = 0.001, pointTol = 0.001;
    }
}
