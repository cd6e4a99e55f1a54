// Stand-in for UnityEngine's Android bridge (AndroidJavaClass, AndroidJavaObject): the few Java members the game reads, from settings.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected readonly string className;
		readonly Dictionary<string, object> fields = new Dictionary<string, object>();

		/// <summary>
		/// The args are ignored here, while Unity passes them to the Java constructor.
		/// </summary>
		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		public T Get<T>(string fieldName)
		{
			object value;
			if (!fields.TryGetValue(fieldName, out value)) throw Missing("field " + fieldName);
			return (T)value;
		}

		public T Call<T>(string methodName, params object[] args)
		{
			if (className == "android.app.Activity" && methodName == "getWindowManager")
				return (T)(object)new AndroidJavaObject("android.view.WindowManager");
			if (className == "android.view.WindowManager" && methodName == "getDefaultDisplay")
				return (T)(object)new AndroidJavaObject("android.view.Display");
			// Any call other than the two above throws InvalidOperationException here, where Unity
			// would reach the real Java method.
			throw Missing("method " + methodName);
		}

		public void Call(string methodName, params object[] args)
		{
			if (className == "android.view.Display" && methodName == "getMetrics" && args.Length == 1 && args[0] is AndroidJavaObject)
			{
				((AndroidJavaObject)args[0]).fields["density"] = AndroidJavaClass.Density;
				return;
			}
			throw Missing("method " + methodName);
		}

		public T GetStatic<T>(string fieldName)
		{
			if (className == "android.os.Build$VERSION" && fieldName == "SDK_INT")
				return (T)(object)AndroidJavaClass.SdkInt;
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
				return (T)(object)new AndroidJavaObject("android.app.Activity");
			throw Missing("static field " + fieldName);
		}

		protected Exception Missing(string member)
		{
			return new InvalidOperationException("No Java " + member + " of " + className + " on this machine");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		/// <summary>What android.os.Build.VERSION.SDK_INT answers (default 16, below Android 8's 26).</summary>
		public static int SdkInt = 16;

		/// <summary>What DisplayMetrics.density answers (default 1, the baseline density).</summary>
		public static float Density = 1f;

		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
