using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DesignSkinEditor.Models;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DesignSkinEditor.Tests
{
    /// <summary>
    /// A temporary Scripts folder with its SKINS folder, set as ScriptsPath for one test.
    /// </summary>
    public class TestFolder : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "skins" + Guid.NewGuid().ToString("N")) + "\\";

        public TestFolder()
        {
            Directory.CreateDirectory(Skins);
            Settings oSettings = Settings.GetInstance();
            oSettings[Settings.SCRIPTS_PATH] = Root;
            oSettings[Settings.SAME_CSS_CLASSES] = bool.FalseString;
            oSettings[Settings.BACKUP_SKIN_BEFORE_DELETION] = bool.TrueString;
        }

        public string Skins
        {
            get { return Root + "SKINS\\"; }
        }

        /// <summary>
        /// Writes a small file with a .png name, standing for a picked image.
        /// </summary>
        public string Image(string Name)
        {
            string FilePath = Root + Name;
            File.WriteAllBytes(FilePath, new byte[] { 137, 80, 78, 71, 1, 2, 3 });
            return FilePath;
        }

        public void Dispose()
        {
            Directory.Delete(Root, true);
        }

        public static T Get<T>(object Owner, string Name)
        {
            return (T)Owner.GetType().GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Owner);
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
    }
}
