// Stand-in for the Unity engine's bridge to the device's Java side (AndroidJavaClass, AndroidJavaObject,
// AndroidJavaRunnable): each Java call is printed, and what runOnUiThread is handed runs.
using System;
using System.Linq;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject
	{
		internal readonly string name;

		internal AndroidJavaObject(string name)
		{
			this.name = name;
		}

		public void Call(string methodName, params object[] args)
		{
			Print(methodName, args);
			if (methodName == "runOnUiThread")
				((AndroidJavaRunnable)args[0])();
		}

		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
		{
			return (T)new AndroidJavaObject(name + "." + fieldName);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Print(methodName, args);
		}

		void Print(string methodName, object[] args)
		{
			Console.WriteLine("Java call: " + name + "." + methodName + "(" + string.Join(", ", args.Select(a => a is AndroidJavaObject ? ((AndroidJavaObject)a).name : a is Delegate ? "Runnable" : a is string ? "\"" + a + "\"" : a)) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
