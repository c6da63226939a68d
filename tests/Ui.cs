using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ForexCopyTrading.Tests
{
    static class Ui
    {
        /// <summary>
        /// Runs the action while a timer closes each window that it opens, as a user would, and
        /// returns what they showed: a message box's text, or another window's type name.
        /// </summary>
        public static List<string> Shown(Action action)
        {
            List<Form> before = Application.OpenForms.Cast<Form>().ToList();
            List<string> shown = new List<string>();
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Except(before).ToList())
                {
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    shown.Add(text != null ? (string)text.GetValue(f) : f.GetType().Name);
                    f.Close();
                }
            };
            timer.Start();
            action();
            timer.Dispose();
            return shown;
        }

        /// <summary>
        /// Pumps the message loop until the condition holds, ten seconds at most.
        /// </summary>
        public static bool Wait(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.Elapsed.TotalSeconds < 10)
                Application.DoEvents();
            return condition();
        }

        public static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }
    }
}
