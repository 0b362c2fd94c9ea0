namespace Shared
{
	public class AStarNode
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Shared.AStarNode"/> class.
		/// </summary>
		/// <param name="cellContainer">Cell container.</param>
		/// <param name="parentNode">Parent node.</param>
		public AStarNode (CellContainer cellContainer, AStarNode parentNode)
		{
			CellContainer = cellContainer;
			ParentNode = parentNode;
		}

		public AStarNode (CellContainer cellContainer)
		{
			CellContainer = cellContainer;
		}

		/// <summary>
		/// Gets the cell container.
		/// </summary>
		/// <value>The cell container.</value>
		public CellContainer CellContainer { get; private set; }

		/// <summary>
		/// Gets or sets the parent node.
		/// </summary>
		/// <value>The parent node.</value>
		public AStarNode ParentNode { get; set; }

		/// <summary>
		/// Gets or sets the g score.
		/// </summary>
		/// <value>The g score.</value>
		public int GScore { get; set; }

		/// <summary>
		/// Gets or sets the h score.
		/// </summary>
		/// <value>The h score.</value>
		public int HScore { get; set; }

		/// <summary>
		/// Gets the f score.
		/// </summary>
		/// <value>The f score.</value>
		public int FScore { get { return GScore + HScore; } }

		/*********************************************************************/
		// Equals
		// Used for comparing a node against others in lists to look for a
		// specific tile or node.
		/*********************************************************************/

		public override bool Equals (object obj)
		{
			var node = obj as AStarNode;
			if (node == null) {
				return false;
			}

			return node.CellContainer.RowIndex == CellContainer.RowIndex && node.CellContainer.ColumnIndex == CellContainer.ColumnIndex;
		}

		// Override the Object.GetHashCode() method:
		public override int GetHashCode ()
		{
			return base.GetHashCode();    
		}
	}	
}
