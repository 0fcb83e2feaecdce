// A plain stand-in of the Unity engine's Java bridge: it stands for the Android device, prints each call and
// answers with stand-in values. It never calls a proxy back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        static int lastObject;
        static readonly Dictionary<string, int> numbers = new Dictionary<string, int>();
        readonly string label;
        bool playing;

        public AndroidJavaObject(string className, params object[] args)
        {
            label = $"{className}#{++lastObject}";
            Console.WriteLine($"Java: new {className}({string.Join(", ", args)}) -> {label}");
        }

        private protected AndroidJavaObject(int unused, string name) => label = $"{name}#{++lastObject}";

        public void Call(string methodName, params object[] args) => Call<object>(methodName, args);

        /// <summary>
        /// An object gives a new stand-in, an int a number unique to this object, method and arguments,
        /// "isPlaying" whether "start" came after the last "pause", "stop" or "release"; anything else its default.
        /// </summary>
        public T Call<T>(string methodName, params object[] args)
        {
            playing = methodName == "start" || playing && !(methodName is "pause" or "stop" or "release");
            return Answer<T>(methodName, $"{label}.{methodName}({string.Join(", ", args)})", methodName == "isPlaying" ? playing : null);
        }

        public T GetStatic<T>(string fieldName) => Answer<T>(fieldName, $"{label}.{fieldName}", null);

        static T Answer<T>(string name, string call, object answer)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
                answer = new AndroidJavaObject(0, name);
            else if (typeof(T) == typeof(int))
                answer = numbers.TryGetValue(call, out int n) ? n : numbers[call] = numbers.Count + 1;
            answer ??= default(T);
            Console.WriteLine(typeof(T) == typeof(object) ? $"Java: {call}" : $"Java: {call} -> {answer}");
            return (T)answer;
        }

        public override string ToString() => label;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(0, className) => Console.WriteLine($"Java: class {className} -> {this}");
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterfaceName;

        public AndroidJavaProxy(string javaInterface) => javaInterfaceName = javaInterface;

        public override string ToString() => javaInterfaceName;
    }
}
