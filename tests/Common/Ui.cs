using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace Tests.Common
{
    /// <summary>
    /// Runs test code on one UI thread, as the program's windows expect, and answers the message
    /// boxes they show: each one is closed and its text handed back to the test.
    /// </summary>
    public static class Ui
    {
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        static readonly List<string> shown = new List<string>();

        /// <summary>The button a message box is answered with; None closes it (Cancel, or OK where it is the only one).</summary>
        public static DialogResult Answer = DialogResult.None;

        static Ui()
        {
            Thread thread = new Thread(Loop);
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        static void Loop()
        {
            // Ticks inside the modal loop of a message box, which is where the answer is needed.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate { AnswerMessageBoxes(); };
            timer.Start();
            foreach (Action action in work.GetConsumingEnumerable())
            {
                action();
            }
        }

        static void AnswerMessageBoxes()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                if (text != null && form.Visible)
                {
                    shown.Add((string)text.GetValue(form));
                    if (Answer == DialogResult.None)
                    {
                        form.Close();
                    }
                    else
                    {
                        form.DialogResult = Answer;
                    }
                }
            }
        }

        /// <summary>Runs the action on the UI thread; returns the texts of the message boxes it showed.</summary>
        public static List<string> Run(Action action)
        {
            ExceptionDispatchInfo error = null;
            List<string> texts = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(delegate
                {
                    shown.Clear();
                    try
                    {
                        action();
                        Application.DoEvents();
                    }
                    catch (Exception e)
                    {
                        error = ExceptionDispatchInfo.Capture(e);
                    }
                    texts = new List<string>(shown);
                    done.Set();
                });
                if (!done.Wait(TimeSpan.FromSeconds(120)))
                {
                    throw new TimeoutException("The UI thread did not finish.");
                }
            }
            if (error != null)
            {
                error.Throw();
            }
            return texts;
        }

        public static T Run<T>(Func<T> function)
        {
            T result = default(T);
            Run(delegate { result = function(); });
            return result;
        }

        /// <summary>The last open window of that type, or null (call on the UI thread).</summary>
        public static T Open<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().LastOrDefault();
        }

        /// <summary>Closes every open window but the given ones (call on the UI thread).</summary>
        public static void CloseAll(params Form[] keep)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (!keep.Contains(form))
                {
                    form.Close();
                }
            }
            Application.DoEvents();
        }
    }
}
