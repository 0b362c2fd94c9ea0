/*
 * Tests whether two entities' collision rectangles overlap; rectangles that only share an edge do
 * not count.
 */
using WeldeLor.Entity;

namespace WeldeLor.Utilities.Collision
{
    public static class CollisionChecker
    {
        public static bool CheckCollision(IEntity entityA, IEntity entityB)
        {
            return (entityA.CollisionRectangle.Intersects(entityB.CollisionRectangle));
        }
    }
}
