// Stand-in for Android's Android.App: the [Activity] attribute, Activity (a screen of the app, driven through its
// life cycle by the host) and AlertDialog (shown as a real dialog through MonoGame's MessageBox).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Microsoft.Xna.Framework.Input;

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public bool MainLauncher { get; set; }
		public string Icon { get; set; }
		public string Theme { get; set; }
		public bool AlwaysRetainTaskState { get; set; }
		public LaunchMode LaunchMode { get; set; }
		public ScreenOrientation ScreenOrientation { get; set; }
		public ConfigChanges ConfigurationChanges { get; set; }
	}

	public class Activity : Context
	{
		private Window window;
		private View contentView;
		private bool isResumed;

		public Window Window
		{
			get { return window ?? (window = new Window(this)); }
		}

		public virtual void SetContentView(View view)
		{
			// Only stores the view here; Android puts the view on screen.
			contentView = view;
		}

		#region LIFE CYCLE (called by the host, as Android's system calls an activity)

		public void PerformCreate(Bundle savedInstanceState)
		{
			OnCreate(savedInstanceState);
		}

		public void PerformResume()
		{
			if (isResumed)
				return;
			isResumed = true;
			OnResume();
		}

		public void PerformPause()
		{
			if (!isResumed)
				return;
			isResumed = false;
			OnPause();
		}

		public void PerformDestroy()
		{
			PerformPause();
			OnDestroy();
		}

		/// <summary>
		/// These bases do nothing here, whereas Android's do real work and throw if an override
		/// does not call them.
		/// </summary>
		protected virtual void OnCreate(Bundle savedInstanceState)
		{
		}

		protected virtual void OnResume()
		{
		}

		protected virtual void OnPause()
		{
		}

		protected virtual void OnDestroy()
		{
		}

		#endregion
	}

	public class AlertDialog
	{
		private readonly string title;
		private readonly string message;
		private readonly List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>> buttons;

		private AlertDialog(string title, string message, List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>> buttons)
		{
			this.title = title;
			this.message = message;
			this.buttons = buttons;
		}

		public async void Show()
		{
			var labels = buttons.ConvertAll(button => button.Key);
			int? clicked = await MessageBox.Show(title, message, labels);
			if (clicked.HasValue)
				buttons[clicked.Value].Value?.Invoke(this, new DialogClickEventArgs());
		}

		public class Builder
		{
			private string title;
			private string message;
			private KeyValuePair<string, EventHandler<DialogClickEventArgs>>? positive;
			private KeyValuePair<string, EventHandler<DialogClickEventArgs>>? negative;

			/// <summary>
			/// The context is ignored here; Android's builder uses it to theme and show the dialog.
			/// </summary>
			public Builder(Context context)
			{
			}

			public Builder SetTitle(string title)
			{
				this.title = title;
				return this;
			}

			public Builder SetMessage(string message)
			{
				this.message = message;
				return this;
			}

			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
			{
				positive = new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler);
				return this;
			}

			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
			{
				negative = new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler);
				return this;
			}

			public AlertDialog Create()
			{
				// Android lays the buttons out negative first, positive last
				var buttons = new List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>>();
				if (negative.HasValue)
					buttons.Add(negative.Value);
				if (positive.HasValue)
					buttons.Add(positive.Value);
				return new AlertDialog(title, message, buttons);
			}

			public AlertDialog Show()
			{
				AlertDialog dialog = Create();
				dialog.Show();
				return dialog;
			}
		}
	}
}
