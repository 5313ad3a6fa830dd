using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>
    /// Drives the programs' windows as a user would: their controls, their handlers and the
    /// modal windows that they open.
    /// </summary>
    public static class Forms
    {
        public static T Get<T>(object Owner, string Name)
        {
            return (T)Owner.GetType().GetField(Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Owner);
        }

        public static void Call(object Owner, string Name, params object[] Args)
        {
            Owner.GetType().GetMethod(Name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Owner, Args);
        }

        /// <summary>
        /// Hands the next modal window that opens to Act, then closes it if Act left it open.
        /// </summary>
        public static void OnNextModal(Action<Form> Act)
        {
            Timer t = new Timer();
            t.Interval = 50;
            t.Tick += delegate
            {
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible);
                if (f == null) return;
                t.Stop();
                Act(f);
                if (!f.IsDisposed && f.Visible) f.Close();
            };
            t.Start();
        }

        /// <summary>
        /// The text of a message box.
        /// </summary>
        public static string MessageOf(Form Box)
        {
            return Get<string>(Box, "msgbox_text");
        }

        /// <summary>
        /// Answers a file dialog with the given file name.
        /// </summary>
        public static void AnswerFileDialog(Form DialogForm, string FileName)
        {
            object Dialog = Get<object>(DialogForm, "owner");
            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Dialog)).Text = FileName;
            typeof(FileDialog).GetMethod("OnClickOpenSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Dialog, new object[] { null, EventArgs.Empty });
        }
    }
}
