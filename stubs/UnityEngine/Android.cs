// Stand-in for the engine's Android bridge (UnityEngine.AndroidJavaClass/AndroidJavaObject) and
// the device behind it. Only the calls the scripts make: external storage is "mounted" and is a
// folder on this machine (Application.persistentDataPath); an Intent and a Uri keep what is set
// on them; the activity's startActivity is recorded for the host. Anything else throws.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public readonly string className;

		/// <summary>What was set on the object (an intent's action, type and extras; a file's or uri's path).</summary>
		public readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return (T)Invoke(methodName, args);
		}

		public void Call(string methodName, params object[] args)
		{
			Invoke(methodName, args);
		}

		object Invoke(string methodName, object[] args)
		{
			switch (className + "." + methodName)
			{
				case "java.io.File.getPath":
					return values["path"];
				case "android.content.Intent.setAction":
					values["action"] = args[0];
					return this;
				case "android.content.Intent.setType":
					values["type"] = args[0];
					return this;
				case "android.content.Intent.putExtra":
					values[(string)args[0]] = args[1];
					return this;
				case "android.app.Activity.startActivity":
					Host.lastActivity = (AndroidJavaObject)args[0];
					return null;
			}
			throw new NotSupportedException(className + "." + methodName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T CallStatic<T>(string methodName, params object[] args)
		{
			switch (className + "." + methodName)
			{
				case "android.os.Environment.getExternalStorageState":
					return (T)(object)"mounted";
				case "android.os.Environment.getExternalStorageDirectory":
					var file = new AndroidJavaObject("java.io.File");
					file.values["path"] = Application.persistentDataPath;
					return (T)(object)file;
				case "android.net.Uri.parse":
					var uri = new AndroidJavaObject("android.net.Uri");
					uri.values["uri"] = args[0];
					return (T)(object)uri;
			}
			throw new NotSupportedException(className + "." + methodName);
		}

		public T GetStatic<T>(string fieldName)
		{
			switch (className + "." + fieldName)
			{
				case "android.content.Intent.ACTION_SEND":
					return (T)(object)"android.intent.action.SEND";
				case "android.content.Intent.EXTRA_STREAM":
					return (T)(object)"android.intent.extra.STREAM";
				case "com.unity3d.player.UnityPlayer.currentActivity":
					return (T)(object)new AndroidJavaObject("android.app.Activity");
			}
			throw new NotSupportedException(className + "." + fieldName);
		}
	}
}
