using System.Collections.Generic;

namespace Shared
{
    public interface Graph<T>
    {
        /// <summary>
        /// Provides a list containing the inbound neighbors of a given node
        /// </summary>
        /// <returns>The neighbors.</returns>
        /// <param name="a">Node</param>
        List<CellContainer> GetNeighbors(T a);
        /// <summary>
        /// Calculates the MovementCost from 1 node to another given node
        /// </summary>
        /// <returns>The cost of movement from a to b.</returns>
        /// <param name="a">The origin node</param>
        /// <param name="b">The destination node</param>
        int GetMovementCost(T a, T b);
    }
}
