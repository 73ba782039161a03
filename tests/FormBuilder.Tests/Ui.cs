using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The windows share one message loop and one temporary form file: run the tests one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FormBuilder.Tests
{
    /// <summary>
    /// Reaches the designer-made fields and the event handlers of a window, so a test can press
    /// what a user presses without a message loop.
    /// </summary>
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Any).GetValue(owner);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            foreach (MethodInfo method in owner.GetType().GetMethods(Any))
            {
                if (method.Name == name && method.GetParameters().Length == args.Length)
                {
                    return method.Invoke(owner, args);
                }
            }
            throw new MissingMethodException(owner.GetType().Name, name);
        }

        /// <summary>
        /// Answers each message box that opens with the given button, as a user does, until disposed.
        /// </summary>
        public static IDisposable AnswerMessageBoxes(DialogResult answer)
        {
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.OfType<Form>().ToList())
                {
                    if (form.GetType().Name == "MessageBoxForm")
                        form.DialogResult = answer;
                }
            };
            timer.Start();
            return timer;
        }

        public static MouseEventArgs Mouse(int x, int y)
        {
            return new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
        }
    }
}
