using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DaldeLix.Tests
{
    /// <summary>
    /// Reaches the forms' private controls and handlers the way a click would.
    /// </summary>
    static class Ui
    {
        public static T Field<T>(object owner, string name)
        {
            Type type = owner.GetType();
            FieldInfo field = null;
            while (field == null && type != null)
            {
                field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                type = type.BaseType;
            }
            return (T)field.GetValue(owner);
        }

        public static void SetField(object owner, string name, object value)
        {
            owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(owner, value);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
        }

        /// <summary>
        /// Runs the message loop until the condition holds, for at most the given time.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                {
                    return false;
                }
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>
        /// Answers the next dialog that shows a button with this text, such as a message box, by
        /// clicking it; the text the dialog showed goes to the callback.
        /// </summary>
        public static System.Windows.Forms.Timer Answer(string button, Action<Form> seen = null)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    Button target = form.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == button);
                    if (target != null)
                    {
                        timer.Stop();
                        if (seen != null)
                        {
                            seen(form);
                        }
                        target.PerformClick();
                        return;
                    }
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Clicks the item as a mouse click does: its owner's ItemClicked, then its own Click.
        /// </summary>
        public static void Click(ToolStripItem item)
        {
            if (item.Owner != null)
            {
                Call(item.Owner, "OnItemClicked", new ToolStripItemClickedEventArgs(item));
            }
            item.PerformClick();
            Application.DoEvents();
        }
    }
}
