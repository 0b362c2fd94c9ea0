using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared
{
	public class AStarSearch
	{
		private List<CellContainer> pathTaken = new List<CellContainer>();

		public AStarSearch (Graph<AStarNode> graph, CellContainer start, CellContainer goal)
		{
			List<AStarNode> openSet = new List<AStarNode> ();
			List<AStarNode> closedSet = new List<AStarNode> ();

			// Here, we create the start and goal nodes with associated G- and H-scores.
			// F-Score will be calculated.
			AStarNode goalNode = new AStarNode (goal);
			AStarNode startNode = new AStarNode (start);
			startNode.GScore = 0;
			startNode.HScore = CalculateHeuristicCost (startNode, goalNode);

			openSet.Add (startNode);
			AStarNode currentNode = startNode;

			// Loop while there are still nodes to process in the openSet
			while (openSet.Count > 0) {				
				// Sort the open set by F-Score, and pick the first one
				currentNode = openSet.OrderBy (node => node.FScore).FirstOrDefault ();

				// Remove this node from the open set, and add it to the closed set
				openSet.Remove (currentNode);
				closedSet.Add (currentNode);

				// If this is the destination node, then keep it and stop searching
				if (currentNode.Equals (goalNode)) {
					goalNode = currentNode;
					break;
				}

				// Loop through all the node's neighbors
				foreach (CellContainer neighbor in graph.GetNeighbors(currentNode)) {
					// Try to find each neighbor inside the open and closed lists
					AStarNode openNeighborNode = this.FindNode (openSet, neighbor);
					AStarNode closedNeighborNode = this.FindNode (closedSet, neighbor);
					AStarNode neighborNode = openNeighborNode != null ? openNeighborNode : new AStarNode(neighbor, currentNode);

					// Calculate the tentative g score (i.e. current g score + movement cost)
					int tempGScore = currentNode.GScore + graph.GetMovementCost (currentNode, neighborNode);

					// If we found the current neighbor already on the open list,
					// and the new tempGScore is better than the old score...
					if (openNeighborNode != null && tempGScore < neighborNode.GScore) {
						openNeighborNode.ParentNode = currentNode;
						openNeighborNode.GScore = tempGScore;
					}

					// If we found the current neighbor in the closed list,
					// and the cost of the new path is less than the old cost, reopen it
					if (closedNeighborNode != null && tempGScore < closedNeighborNode.GScore) {
						closedNeighborNode.ParentNode = currentNode;
						closedNeighborNode.GScore = tempGScore;

						closedSet.Remove (closedNeighborNode);
						openSet.Add (closedNeighborNode);
					}

					// If it's not found in either list...
					if (openNeighborNode == null && closedNeighborNode == null) {
						// Calculate the heuristic
						neighborNode.GScore = tempGScore;
						neighborNode.HScore = CalculateHeuristicCost (neighborNode, goalNode);

						// Since we didn't find this node in either the
						// open or the closed lists, that means this is
						// the first time reaching this node and we haven't
						// yet explored its neighbors. Add to openSet.
						openSet.Add (neighborNode);
					}
				}
			}

			if (goalNode.ParentNode == null) {
				// No path could be found, don't do any further.
				return;
			} else {
				// Backtrack and build the final path
				var constructedPath = ConstructPath (goalNode).ToList ();
				constructedPath.Reverse ();

				for(int i = 0; i < constructedPath.Count; i++) {
					pathTaken.Add (constructedPath [i]);
				
					for (int j = 1; j < constructedPath.Count; j++) {
						if (constructedPath [i] == constructedPath [j]) {
							i = j;
						}
					}
				}		
			}
		}

		/// <summary>
		/// Gets the path taken.
		/// </summary>
		/// <value>The path taken.</value>
		public List<CellContainer> PathTaken {
			get { return pathTaken; }
		}

		public bool IsPathBlocked {
			get { return pathTaken.Count <= 0; }
		}

		/*********************************************************************/
		// CalculateHeuristicCost
		// Simply finds the distance to the target, ignoring obstacles. The
		// primary heuristic of many algorithms. Uses the Manhattan Method.
		/*********************************************************************/

		private int CalculateHeuristicCost(AStarNode currentNode, AStarNode goalNode)
		{
			int dx = Math.Abs (goalNode.CellContainer.ColumnIndex - currentNode.CellContainer.ColumnIndex);
			int dy = Math.Abs (goalNode.CellContainer.RowIndex - currentNode.CellContainer.RowIndex);
			return dx + dy;
		}

		/*********************************************************************/
		// FindNode
		// Returns an AStarNode from an open or closed list if found in the list,
		// otherwise returns null.
		/*********************************************************************/

		private AStarNode FindNode(List<AStarNode> nodeList, CellContainer cellContainer)
		{			
			return nodeList.Where (node => node.CellContainer.RowIndex == cellContainer.RowIndex && node.CellContainer.ColumnIndex == cellContainer.ColumnIndex).FirstOrDefault();
		}

		/*********************************************************************/
		// ConstructPath
		// Works backward from goal node to the start node by following each
		// node's parent node.
		/*********************************************************************/

		private IEnumerable<CellContainer> ConstructPath(AStarNode goalNode)
		{
			AStarNode currentNode = goalNode;

			while (currentNode != null) {
				yield return currentNode.CellContainer;
				currentNode = currentNode.ParentNode;
			}
		}
	}
}
