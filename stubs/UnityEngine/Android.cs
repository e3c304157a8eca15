// Stand-in for Unity's bridge to Android Java. There is no phone here: each class, object and
// call is a plain record, and starting an activity prints the intent it was given.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private readonly string _className;
        private readonly object[] _args;
        private readonly Dictionary<string, object> _extras = new Dictionary<string, object>();
        private readonly List<string> _calls = new List<string>();

        public AndroidJavaObject(string className, params object[] args)
        {
            _className = className;
            _args = args;
        }

        /// <summary>A static field reads as a named constant object, or its name for a string.</summary>
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            // Unity's GetStatic reads the Java static field; here a string gives back the field's
            // name and any other type a new object named class.field.
            object value = typeof(FieldType) == typeof(string) ? (object)fieldName : new AndroidJavaObject(_className + "." + fieldName);
            return (FieldType)value;
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return (ReturnType)(object)new AndroidJavaObject(_className + "." + methodName, args);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            Record(methodName, args);
            // No Java method runs, unlike Unity: getPackageName gives a fixed name, other string
            // calls give an empty string, and the rest return this same object.
            if (methodName == "getPackageName") return (ReturnType)(object)"com.example.app";
            if (typeof(ReturnType) == typeof(string)) return (ReturnType)(object)"";
            return (ReturnType)(object)this;
        }

        public void Call(string methodName, params object[] args)
        {
            Record(methodName, args);
            if (methodName == "startActivity") Console.WriteLine("(android) startActivity " + args[0]);
        }

        private void Record(string methodName, object[] args)
        {
            if ((methodName == "putExtra" || methodName == "setType" || methodName == "setAction" || methodName == "setData") && args.Length > 0)
                _extras[methodName == "putExtra" ? Describe(args[0]) : methodName.Substring(3).ToLowerInvariant()] = args[args.Length - 1];
            _calls.Add(methodName);
        }

        private static string Describe(object o) { return o == null ? "null" : o.ToString(); }

        public override string ToString()
        {
            List<string> parts = new List<string>();
            foreach (object a in _args) parts.Add(Describe(a));
            foreach (KeyValuePair<string, object> e in _extras) parts.Add(e.Key + "=" + Describe(e.Value));
            return parts.Count == 0 ? _className : _className + "(" + string.Join(", ", parts) + ")";
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
