// A plain stand-in for the Unity engine's bridge to Android's Java classes; there is no Android here.
// Java objects record the calls made on them, and the current activity prints the intent that it
// is asked to start.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public readonly string className;
        public readonly List<(string method, object[] args)> calls = new List<(string, object[])>();

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Call<object>(methodName, args);
        }

        // Builder calls such as setAction, setType and putExtra return the object itself, as Java's do.
        public virtual ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            calls.Add((methodName, args));
            return (ReturnType)(object)this;
        }

        /// <summary>The arguments of the last call of methodName, whose first argument is first if given.</summary>
        public object[] Args(string methodName, object first = null)
        {
            return calls.LastOrDefault(c => c.method == methodName && (first == null || Equals(c.args[0], first))).args;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        private static readonly Dictionary<string, object> statics = new Dictionary<string, object>
        {
            ["android.content.Intent.ACTION_SEND"] = "android.intent.action.SEND",
            ["android.content.Intent.EXTRA_TEXT"] = "android.intent.extra.TEXT",
            ["com.unity3d.player.UnityPlayer.currentActivity"] = new AndroidActivity(),
        };

        public AndroidJavaClass(string className) : base(className) { }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return (FieldType)statics[className + "." + fieldName];
        }
    }

    public class AndroidActivity : AndroidJavaObject
    {
        public AndroidJavaObject startedIntent;

        public AndroidActivity() : base("android.app.Activity") { }

        public override ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            if (methodName == "startActivity")
            {
                startedIntent = (AndroidJavaObject)args[0];
                Console.WriteLine($"startActivity: action {startedIntent.Args("setAction")[0]}, type {startedIntent.Args("setType")[0]}, text \"{startedIntent.Args("putExtra", "android.intent.extra.TEXT")[1]}\"");
            }
            return base.Call<ReturnType>(methodName, args);
        }
    }
}
