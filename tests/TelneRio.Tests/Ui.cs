using System;
using System.Linq;
using System.Windows.Forms;

namespace TelneRio.Tests
{
    /// <summary>
    /// Drives a form's controls by name, as a user would, and closes the modal boxes it opens.
    /// </summary>
    internal static class Ui
    {
        public static T Get<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        public static void Click(Form form, string name)
        {
            Get<Button>(form, name).PerformClick();
        }

        /// <summary>
        /// Runs action and closes each modal box it opens; returns how many there were.
        /// </summary>
        public static int ClosingBoxes(Action action)
        {
            return Answering(null, action);
        }

        /// <summary>
        /// Runs action and answers each file dialog it opens with file, hands each other box to
        /// other, and closes what neither takes; returns how many there were.
        /// </summary>
        public static int Answering(string file, Action action, Action<Form> other = null)
        {
            int closed = 0;
            Form[] before = Application.OpenForms.Cast<Form>().ToArray();
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !before.Contains(f)).ToArray())
                    {
                        ComboBox name = box.Controls.Cast<Control>().OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                        if (file != null && name != null)
                        {
                            name.Text = file;
                            box.AcceptButton.PerformClick();
                        }
                        else if (other != null)
                        {
                            other(box);
                        }
                        else
                        {
                            box.Close();
                        }
                        closed++;
                    }
                };
                timer.Start();
                action();
            }
            return closed;
        }
    }
}
