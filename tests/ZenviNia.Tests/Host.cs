using System;
using System.IO;
using Rhino;

namespace ZenviNia.Tests
{
    /// <summary>
    /// What the hosts set up before the product runs: an active document, and the licence message box
    /// hidden so that nothing waits for a click (the licence check itself stays and refuses).
    /// </summary>
    static class Host
    {
        internal static RhinoDoc Init()
        {
            valroLixUtil.LicenseSuppression = true;
            RhinoDoc.ActiveDoc = RhinoDoc.Create(null);
            return RhinoDoc.ActiveDoc;
        }
        internal static string Printed(Action a)
        {
            TextWriter old = Console.Out;
            var sw = new StringWriter();
            Console.SetOut(sw);
            try { a(); } finally { Console.SetOut(old); }
            return sw.ToString();
        }
    }
}
