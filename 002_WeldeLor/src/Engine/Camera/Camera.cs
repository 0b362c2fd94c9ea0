/*
 * Declares a Camera class whose only member is an empty constructor.
 */
namespace WeldeLor.Engine.Camera
{
    public class Camera
    {
        public Camera()
        {
            
        }
    }
}
