/*
 * Shows a yes/no dialog asking the player to rate the game, and returns a task that completes with
 * the player's answer.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Graphics;
using System.Threading.Tasks;
using Android.Net;
using Microsoft.Xna.Framework;

namespace Shared
{
	public class RateDialog
	{
		private string url;

		public RateDialog(string id)
		{
			// Builds a market: link from the given package id.
			url = "market://details?id=" + id;
		}

		public static bool IsNoPressed { get; set; }

		/// <summary>
		/// The returned task stays pending until a button is pressed: Yes completes it with true,
		/// and No sets IsNoPressed and completes it with false.
		/// </summary>
		public Task<bool> ShowAlert(string title, string message)
		{
			var tcs = new TaskCompletionSource<bool>();

			var alert = new AlertDialog.Builder(Game.Activity);
			alert.SetTitle(title);
			alert.SetMessage(message);

			alert.SetPositiveButton("Yes", (senderAlert, args) => { ClickYes(); tcs.SetResult(true); });

			alert.SetNegativeButton("No", (senderAlert, args) => { IsNoPressed = true; tcs.SetResult(false); });

			alert.Create();
			alert.Show();

			return tcs.Task;
		}

		private static EventHandler<DialogClickEventArgs> dl;

		/// <summary>
		/// Opens the store page for the stored URL through the game's activity, then saves the
		/// rated flag through DataManager.
		/// </summary>
		public void ClickYes()
		{
			var uri = Android.Net.Uri.Parse(url);
			var intent = new Intent(Intent.ActionView, uri);
			Game.Activity.StartActivity(intent);

			DataManager.SaveIsGameRated(true);
		}
	}
}
