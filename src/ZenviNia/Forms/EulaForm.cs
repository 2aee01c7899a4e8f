/*
 * Modal dialog that returns true only when the user accepts the licence text. The Accept button
 * starts disabled and is enabled by the checkbox handler. The text is read from a file beside the
 * running assembly, and a fallback message is shown if that read fails.
 */
using System;
using Eto.Forms;
using Eto.Drawing;
using System.IO;
using System.Reflection;

namespace ZenviNia.Forms
{
    class EulaForm : Eto.Forms.Dialog<bool>
    {
        public EulaForm()
        {
            this.Padding = new Padding(5);
            // Starting at false means that closing the window without pressing a button reports
            // the terms as not accepted.
            this.Result = false;
            this.Title = "ZenviNia EULA" ;
            this.Height = 600 ;
            this.Width = 1000 ;
            this.WindowStyle = WindowStyle.Default ;

            Padding trueP = new Padding(5, 10, 5, 5);
            Size trueSize = new Size(5, 5);

            DefaultButton = new Button { Text = "Accept" };
            DefaultButton.Click += (sender, e) => Close(true);
            // Only Cb_CheckedChanged turns this on, so the user cannot accept without first
            // ticking the checkbox.
            DefaultButton.Enabled = false ;
            
            AbortButton = new Button { Text = "Cancel" };
            AbortButton.Click += (sender, e) => Close(false);

            TextArea textArea = new TextArea();
            textArea.ReadOnly = true;
            // This fallback stays in place whenever the read below throws, because the catch block
            // is empty.
            textArea.Text = "EULA not found, please review from https://eula.example/license" ;

            try
            {
                // The licence file is looked for in the directory of the running assembly, not the
                // current working directory.
                var currentAssemblyDirectoryName = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string path = System.IO.Path.Combine(currentAssemblyDirectoryName, "ZenviNia Pty Ltd EULA.txt");
                textArea.Text = File.ReadAllText(path) ;
            }
            catch(Exception) { }

            var t = new TableLayout
            {
                Padding = trueP,
                Spacing = trueSize,
                Rows = {  new TableRow (  textArea ) }
            };

            CheckBox cb = new CheckBox();
            cb.Text = "I accept the terms in the License Agreement";
            cb.Checked = false;
            cb.CheckedChanged += Cb_CheckedChanged;

            TableLayout aboutLayout = new TableLayout
            {
                Padding = trueP,
                Spacing = trueSize,
                Rows = {new TableRow(DefaultButton, AbortButton, cb)}
            };

            // The button and checkbox row is placed above the licence text.
            this.Content = new TableLayout
            {
                Padding = new Padding(5),
                Spacing = new Size(5, 5),
                Rows = { 
                    new TableRow(aboutLayout), 
                    new TableRow(t),
                }
            };
        }

        /// <summary>
        /// CheckBox.Checked is a nullable bool, so comparing it with true treats the indeterminate
        /// state as false.
        /// </summary>
        private void Cb_CheckedChanged(object sender, EventArgs e)
        {
            var cb = sender as CheckBox;
            if (cb != null)
                DefaultButton.Enabled = cb.Checked == true;
        }
    }
}
