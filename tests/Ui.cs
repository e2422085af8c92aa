using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    static class Ui
    {
        /// <summary>
        /// Runs a call that may open modal message boxes, closes each one as it appears, and gives
        /// their texts in order.
        /// </summary>
        public static List<string> Boxes(Action call)
        {
            List<string> texts = new List<string>();
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        if (text != null && f.Visible)
                        {
                            texts.Add((string)text.GetValue(f));
                            f.Close();
                        }
                    }
                };
                timer.Start();
                call();
            }
            return texts;
        }

        public static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Calls a private or protected method, as a window event or the start would.
        /// </summary>
        public static object Call(Type type, object target, string name, params object[] args)
        {
            MethodInfo m = type.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }
    }
}
