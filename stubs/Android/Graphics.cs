// Stand-in for Android's Android.Graphics.PointF: a point of two floats.
namespace Android.Graphics
{
	public class PointF
	{
		public float X;
		public float Y;

		public PointF(float x, float y)
		{
			X = x;
			Y = y;
		}
	}
}
