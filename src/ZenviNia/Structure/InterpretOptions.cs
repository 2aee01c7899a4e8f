/*
 * Shows six check boxes seeded from the shared StructureModel.Settings object. Only OK writes all
 * six values back into that same object, then closes with true. Cancel closes with false and
 * leaves the settings as they were.
 */
using Eto.Forms;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Dialog of the drawing options used when a model is read into the document.
    /// </summary>
    internal class InterpretOptions : Dialog<bool>
    {
        internal InterpretOptions(bool fromFile)
        {
            StructDocOptions o = StructureModel.Settings;
            Title = ProductInfo.ProductName;
            CheckBox nodes = new CheckBox() { Text = "Nodes", Checked = o.optDrawNodes }, cl = new CheckBox() { Text = "Centrelines", Checked = o.optDrawCL };
            CheckBox cl3d = new CheckBox() { Text = "Centrelines on 3D layers", Checked = o.optDrawCLon3dLayer }, d3 = new CheckBox() { Text = "3D members", Checked = o.optDraw3D };
            // Delete existing can be changed only when fromFile is true; otherwise its stored
            // value is shown and written back unchanged on OK.
            CheckBox d3layer = new CheckBox() { Text = "3D by layer", Checked = o.optDraw3DbyLayer }, del = new CheckBox() { Text = "Delete existing", Checked = o.optDeleteExisting, Enabled = fromFile };
            Button ok = new Button() { Text = "OK" }, cancel = new Button() { Text = "Cancel" };
            ok.Click += (s, e) =>
            {
                // Checked is a nullable bool, so comparing with true turns an indeterminate (null)
                // box into false.
                o.optDrawNodes = nodes.Checked == true; o.optDrawCL = cl.Checked == true; o.optDrawCLon3dLayer = cl3d.Checked == true;
                o.optDraw3D = d3.Checked == true; o.optDraw3DbyLayer = d3layer.Checked == true; o.optDeleteExisting = del.Checked == true;
                Close(true);
            };
            cancel.Click += (s, e) => Close(false);
            // Ties the OK and Cancel handlers to the dialog's default and abort keys, so Enter and
            // Escape take the same paths as the buttons.
            DefaultButton = ok; AbortButton = cancel;
            Content = new StackLayout(nodes, cl, cl3d, d3, d3layer, del, new StackLayout(ok, cancel) { Orientation = Orientation.Horizontal, Spacing = 6 }) { Padding = 10, Spacing = 6 };
        }
    }
}
