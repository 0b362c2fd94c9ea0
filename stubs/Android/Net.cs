// Stand-in for Android's Android.Net.Uri: a parsed address that gives its text back.
namespace Android.Net
{
	public sealed class Uri
	{
		private readonly string text;

		private Uri(string text)
		{
			this.text = text;
		}

		public static Uri Parse(string uriString)
		{
			return new Uri(uriString);
		}

		public override string ToString()
		{
			return text;
		}
	}
}
