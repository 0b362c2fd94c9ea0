// Stand-in for XNA 4's Microsoft.Xna.Framework.Storage, which MonoGame dropped: a storage device whose containers
// are folders under the user's local application data (CellCrush/<container name>). Its asynchronous calls
// complete at once.
using System;
using System.IO;
using System.Threading;

namespace Microsoft.Xna.Framework.Storage
{
	public sealed class StorageDevice
	{
		private const string GameFolder = "CellCrush";

		private StorageDevice()
		{
		}

		/// <summary>
		/// Ignores the player and shows no selector, where XNA let the player pick a device.
		/// </summary>
		public static IAsyncResult BeginShowSelector(PlayerIndex player, AsyncCallback callback, object state)
		{
			return CompletedResult.Complete(new StorageDevice(), callback, state);
		}

		public static StorageDevice EndShowSelector(IAsyncResult result)
		{
			return (StorageDevice)((CompletedResult)result).Value;
		}

		public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
		{
			string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), GameFolder, displayName);
			Directory.CreateDirectory(path);
			return CompletedResult.Complete(new StorageContainer(path), callback, state);
		}

		public StorageContainer EndOpenContainer(IAsyncResult result)
		{
			return (StorageContainer)((CompletedResult)result).Value;
		}

		private sealed class CompletedResult : IAsyncResult
		{
			private readonly ManualResetEvent waitHandle = new ManualResetEvent(true);

			public object Value { get; private set; }
			public object AsyncState { get; private set; }
			public WaitHandle AsyncWaitHandle => waitHandle;
			public bool CompletedSynchronously => true;
			public bool IsCompleted => true;

			public static IAsyncResult Complete(object value, AsyncCallback callback, object state)
			{
				var result = new CompletedResult { Value = value, AsyncState = state };
				callback?.Invoke(result);
				return result;
			}
		}
	}

	public sealed class StorageContainer : IDisposable
	{
		private readonly string path;

		internal StorageContainer(string path)
		{
			this.path = path;
		}

		public bool FileExists(string file)
		{
			return File.Exists(Path.Combine(path, file));
		}

		public void DeleteFile(string file)
		{
			File.Delete(Path.Combine(path, file));
		}

		public Stream CreateFile(string file)
		{
			return File.Create(Path.Combine(path, file));
		}

		public Stream OpenFile(string file, FileMode fileMode)
		{
			return File.Open(Path.Combine(path, file), fileMode);
		}

		public void Dispose()
		{
		}
	}
}
