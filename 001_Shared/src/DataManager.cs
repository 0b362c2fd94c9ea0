/*
 * Stores settings and counters as one-line text files in isolated storage, and the whole game
 * state as XML in a "GameState" storage container. Each Load method checks that its file exists
 * and, if so, parses the first line that LoadData returns. If there is no file, it returns a fixed
 * default. Game state reads and writes block the calling thread until the storage device and
 * container are available.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;

namespace Shared
{
	public static class DataManager
	{
		/// <summary>
		/// Each setting or counter has its own file, holding its value as a single line of text.
		/// </summary>
		private const string IsSoundOnFilename = "isSoundToggled.txt";
		private const string IsMusicOnFilename = "isMusicToggled.txt";
		private const string IsGameRatedFilename = "isGameRated.txt";

		private const string OpenTimesFilename = "openTimes.txt";
		private const string PlayTimesFilename = "playTimes.txt";

		private const string BestScoreFilename = "bestScore.txt";

		private const string HasSavedGameFilename = "hasSavedGame.txt";

		private const string GameStateFolderName = "GameState";
		private const string GameStateFilename = "gameState.xml";

		/// <summary>
		/// Shared by every setting and counter method; the game state uses StorageDevice containers
		/// instead.
		/// </summary>
		private static readonly IsolatedStorageFile storage =
			IsolatedStorageFile.GetUserStoreForApplication ();

		public static void SaveIsSoundOn (bool isSoundOn)
		{
			SaveData (isSoundOn, IsSoundOnFilename);
		}

		/// <summary>
		/// Sound defaults to on until a value has been saved. A saved "True" line parses back to
		/// true through Convert.ToBoolean.
		/// </summary>
		public static bool LoadIsSoundOn ()
		{
			string filename = IsSoundOnFilename;
			if (storage.FileExists (filename)) {
				return Convert.ToBoolean (LoadData (filename));
			}
				
			return true;
		}

		public static void SaveIsMusicOn (bool isMusicOn)
		{
			SaveData (isMusicOn, IsMusicOnFilename);
		}

		/// <summary>
		/// Music also defaults to on when no file exists.
		/// </summary>
		public static bool LoadIsMusicOn ()
		{
			string filename = IsMusicOnFilename;
			if (storage.FileExists (filename)) {
				return Convert.ToBoolean (LoadData (filename));
			}

			return true;
		}

		public static void SaveIsGameRated (bool isGameRated)
		{
			SaveData (isGameRated, IsGameRatedFilename);
		}

		/// <summary>
		/// Defaults to false until a value has been saved.
		/// </summary>
		public static bool LoadIsGameRated ()
		{
			string filename = IsGameRatedFilename;
			if (storage.FileExists (filename)) {
				return Convert.ToBoolean (LoadData (filename));
			}

			return false;
		}

		public static void SaveOpenTimes (int openTimes)
		{
			SaveData (openTimes, OpenTimesFilename);
		}

		/// <summary>
		/// Defaults to 0. A file holding "3" returns 3, and MainGame writes back that value plus
		/// one at each start.
		/// </summary>
		public static int LoadOpenTimes ()
		{
			string filename = OpenTimesFilename;
			if (storage.FileExists (filename)) {
				return Convert.ToInt32 (LoadData (filename));
			}

			return 0;
		}

		public static void SavePlayTimes (int playTimes)
		{
			SaveData (playTimes, PlayTimesFilename);
		}

		public static int LoadPlayTimes ()
		{
			string filename = PlayTimesFilename;
			if (storage.FileExists (filename)) {
				return Convert.ToInt32 (LoadData (filename));
			}

			return 0;
		}

		public static void SaveBestScore (int bestScore)
		{
			SaveData (bestScore, BestScoreFilename);
		}

		public static int LoadBestScore ()
		{
			string filename = BestScoreFilename;
			if (storage.FileExists (filename)) {
				return Convert.ToInt32 (LoadData (filename));
			}

			return 0;
		}

		public static void SaveHasSavedGame (bool hasSavedGame)
		{
			SaveData (hasSavedGame, HasSavedGameFilename);
		}

		/// <summary>
		/// Defaults to false when no flag file exists.
		/// </summary>
		public static bool LoadHasSavedGame ()
		{
			string filename = HasSavedGameFilename;
			if (storage.FileExists (filename)) {
				return Convert.ToBoolean (LoadData (filename));
			}

			return false;
		}

		/// <summary>
		/// Waits for device selection, then for the container to open. Any existing file is deleted
		/// first, so CreateFile starts empty and the new XML replaces the old file completely.
		/// </summary>
		public static void SaveGameState (GameState gameState)
		{
			StorageDevice device = GetStorageDevice ();

			string filename = GameStateFilename;
			IAsyncResult asyn = device.BeginOpenContainer (
				                   GameStateFolderName, null, null);
			asyn.AsyncWaitHandle.WaitOne ();

			using (StorageContainer container = device.EndOpenContainer (asyn)) {
				// The wait handle is closed once its result has been collected; the container is
				// disposed by the using block.
				asyn.AsyncWaitHandle.Close ();
				if (container.FileExists (filename)) {
					container.DeleteFile (filename);
				}

				using (Stream stream = container.CreateFile (filename)) {
					XmlSerializer serializer = new XmlSerializer (typeof(GameState));
					serializer.Serialize (stream, gameState);
				}
			}
		}

		/// <summary>
		/// Returns null when the container has no game state file; otherwise returns the object
		/// deserialized from its XML.
		/// </summary>
		public static GameState LoadGameState ()
		{
			StorageDevice device = GetStorageDevice ();

			GameState gameState = null;

			string filename = GameStateFilename;
			IAsyncResult asyn = device.BeginOpenContainer (GameStateFolderName, null, null);
			asyn.AsyncWaitHandle.WaitOne ();

			using (StorageContainer container = device.EndOpenContainer (asyn)) {
				asyn.AsyncWaitHandle.Close ();

				if (!container.FileExists (filename)) {
					return null;
				}

				using (Stream stream = container.OpenFile (filename, FileMode.Open)) {
					XmlSerializer serializer = new XmlSerializer (typeof(GameState));
					gameState = (GameState)serializer.Deserialize (stream);
				}
			}

			return gameState;
		}

		/// <summary>
		/// Always asks for player one's device and waits for the selector to finish before
		/// returning it.
		/// </summary>
		private static StorageDevice GetStorageDevice ()
		{
			PlayerIndex player = PlayerIndex.One;
			IAsyncResult asyn = StorageDevice.BeginShowSelector (player, null, null);
			asyn.AsyncWaitHandle.WaitOne ();
			StorageDevice device = StorageDevice.EndShowSelector (asyn);
			asyn.AsyncWaitHandle.Close ();
			return device;
		}

		/// <summary>
		/// Writes the text form of data followed by a newline. The two branches differ only in
		/// whether the file is created or opened.
		/// </summary>
		private static void SaveData (object data, string filename)
		{
			if (!storage.FileExists (filename)) {
				IsolatedStorageFileStream stream = storage.CreateFile (filename);
				using (StreamWriter writer = new StreamWriter (stream)) {
					writer.WriteLine (data);
				}
				stream.Close ();
			} else {
				IsolatedStorageFileStream stream = storage.OpenFile (filename, FileMode.Open);
				using (StreamWriter writer = new StreamWriter (stream)) {
					writer.WriteLine (data);
				}
				stream.Close ();
			}
		}

		/// <summary>
		/// Returns the first line of the file, or null if the file is missing.
		/// </summary>
		private static string LoadData (string filename)
		{
			string data = null;

			if (storage.FileExists (filename)) {
				IsolatedStorageFileStream stream = storage.OpenFile (filename, FileMode.Open);
				using (StreamReader reader = new StreamReader (stream)) {
					data = reader.ReadLine ();
				}
				stream.Close ();
			}

			return data;
		}

		/// <summary>
		/// Console dump that runs only when willShow is true. If a game state exists, it is loaded
		/// and deserialized twice: once for the null check and once for printing.
		/// </summary>
		public static void ShowAllData (bool willShow)
		{
			if (willShow) {
				Console.WriteLine ("Is Sound On: {0}", LoadIsSoundOn ());
				Console.WriteLine ("Is Music On: {0}", LoadIsMusicOn ());
				Console.WriteLine ("Is Game Rated: {0}", LoadIsGameRated ());
				Console.WriteLine ("Open Times: {0}", LoadOpenTimes ());
				Console.WriteLine ("Play Times: {0}", LoadPlayTimes ());
				Console.WriteLine ("Best Score: {0}", LoadBestScore ());
				Console.WriteLine ("Has Saved Game: {0}", LoadHasSavedGame ());
				Console.WriteLine ("Game State: {0}", 
					LoadGameState () != null ? LoadGameState ().ToString () : "null");
			}
		}
	}
}
