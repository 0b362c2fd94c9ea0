// Stand-in for Android's Android.Content: Context (the app's package name is read from its AndroidManifest.xml),
// Intent (StartActivity writes the intent to the console, as nothing on the desktop handles it) and the
// dialog click arguments.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace Android.Content
{
	public class Context
	{
		private static readonly Context application = new Context();
		private static string packageName;

		public Context ApplicationContext
		{
			get { return application; }
		}

		public string PackageName
		{
			get
			{
				if (packageName == null)
				{
					string manifest = Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml");
					// Reads the manifest beside the program on first use; a missing file or
					// attribute throws here, where Android always knows the package name.
					packageName = XDocument.Load(manifest).Root.Attribute("package").Value;
				}
				return packageName;
			}
		}

		public void StartActivity(Intent intent)
		{
			string line = "StartActivity: action=" + intent.Action;
			if (intent.Data != null)
				line += " data=" + intent.Data;
			if (intent.Type != null)
				line += " type=" + intent.Type;
			foreach (var extra in intent.Extras)
				line += " extra=" + extra.Value;
			Console.WriteLine(line);
		}
	}

	public class Intent
	{
		public const string ActionView = "android.intent.action.VIEW";
		public const string ActionSend = "android.intent.action.SEND";
		public const string ExtraText = "android.intent.extra.TEXT";

		private readonly Dictionary<string, string> extras = new Dictionary<string, string>();

		public Intent(string action)
		{
			Action = action;
		}

		public Intent(string action, Android.Net.Uri data)
		{
			Action = action;
			Data = data;
		}

		public string Action { get; private set; }

		public Android.Net.Uri Data { get; private set; }

		public string Type { get; private set; }

		internal IEnumerable<KeyValuePair<string, string>> Extras
		{
			get { return extras; }
		}

		public Intent SetType(string type)
		{
			Type = type;
			return this;
		}

		public Intent PutExtra(string name, string value)
		{
			extras[name] = value;
			return this;
		}
	}

	public class DialogClickEventArgs : EventArgs
	{
	}
}
