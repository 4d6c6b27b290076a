using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace BelreNia.Tests
{
    /// <summary>
    /// A MainForm whose constructor never ran (here it always stops at a message box), with the
    /// private members that the tests call and set.
    /// </summary>
    internal sealed class FormUnderTest
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly MainForm form;

        public FormUnderTest()
        {
            form = (MainForm)FormatterServices.GetUninitializedObject(typeof(MainForm));
            GC.SuppressFinalize(form);
        }

        public object Call(string name, params object[] args)
        {
            return typeof(MainForm).GetMethod(name, Members).Invoke(form, args);
        }

        public void Set(string name, object value)
        {
            typeof(MainForm).GetField(name, Members).SetValue(form, value);
        }

        public T Get<T>(string name)
        {
            return (T)typeof(MainForm).GetField(name, Members).GetValue(form);
        }
    }
}
