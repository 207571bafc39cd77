/*
 * Pairs a browse category with a TreeNode that points back to it through its Tag, and the
 * conversion operators move between the two. Get searches the whole tree from its root, depth
 * first, for a node with a given search index and browse node ID. Update asks SearchManager for
 * the node's children. The callback then rebuilds Nodes from the response, moving in any movable
 * node with a matching ID from elsewhere in the tree. It finally marks the node concrete, so later
 * Update calls do nothing.
 */
using System;
using System.Windows.Forms;
namespace HondanaSan
{
	public class BrowseTreeNode
	{
		private SearchIndexType _searchIndex;
		private string _browseNode;
		private bool _isConcrete;
		private bool _isMovable = true;
		/// <summary>
		/// This object owns the node; the constructor stores this object in the node's Tag, and the
		/// explicit conversion below depends on that.
		/// </summary>
		private TreeNode _treeNode = new TreeNode();

		public SearchIndexType SearchIndexType
		{
			get
			{
				return _searchIndex;
			}
			protected set
			{
				_searchIndex = value;
			}
		}
		public string SearchIndex
		{
			get
			{
				return _searchIndex.ToString();
			}
		}
		public string BrowseNode
		{
			get
			{
				return _browseNode;
			}
			protected set
			{
				_browseNode = value;
			}
		}
		
		public bool IsConcrete
		{
			get
			{
				return _isConcrete;
			}
			protected set
			{
				_isConcrete = value;
			}
		}

		public bool IsMovable
		{
			get
			{
				return _isMovable;
			}
			protected set
			{
				_isMovable = value;
			}
		}

		public TreeNode TreeNode
		{
			get
			{
				return _treeNode;
			}
		}
		public string Title
		{
			get
			{
				return TreeNode.Text;
			}
			protected set
			{
				TreeNode.Text = value;
			}
		}
		public TreeNodeCollection Nodes
		{
			get
			{
				return TreeNode.Nodes;
			}
		}
		public BrowseTreeNode RootNode
		{
			get
			{
				// This uses the implicit conversion; the final cast yields null if the top
				// TreeNode has no BrowseTreeNode in its Tag.
				TreeNode node = this;
				while (node.Parent != null)
				{
					node = node.Parent;
				}
				return (BrowseTreeNode)node;
			}
		}

		public BrowseTreeNode(string text, string browseNodeID, SearchIndexType searchIndex, bool concrete, bool movable)
		{
			_treeNode.Tag = this;

			Title = text;
			BrowseNode = browseNodeID;
			this.SearchIndexType = searchIndex;
			IsConcrete = concrete;
			IsMovable = movable;
		}

		public BrowseTreeNode Get(string browseNodeID, SearchIndexType searchIndex, BrowseTreeNode node)
		{
			if (node == null)
			{
				return null;
			}
			foreach (TreeNode child in node.Nodes)
			{
				BrowseTreeNode n = (BrowseTreeNode)child;
				// Children whose Tag is not a BrowseTreeNode convert to null and are skipped along
				// with their subtrees.
				if (n != null)
				{
					// A null ID and an empty ID count as equal, so searching with null matches a
					// node whose ID is empty.
					if ((n.SearchIndexType == searchIndex)
						 && ((string.IsNullOrEmpty(n.BrowseNode) && string.IsNullOrEmpty(browseNodeID)) || n.BrowseNode == browseNodeID))
					{
						return n;
					}
					BrowseTreeNode r = Get(browseNodeID, searchIndex, n);
					if (r != null)
					{
						return r;
					}
				}
			}
			return null;
		}
		public BrowseTreeNode Get(string browseNodeID, SearchIndexType searchIndex)
		{
			BrowseTreeNode node = RootNode;
			if ((node.SearchIndexType == searchIndex)
					&& ((string.IsNullOrEmpty(node.BrowseNode) && string.IsNullOrEmpty(browseNodeID)) || node.BrowseNode == browseNodeID))
			{
				return node;
			}
			return Get(browseNodeID, searchIndex, node);
		}
		

		private string UpdateBrowseTreeDelegate(Amazon.BrowseNodeLookupResponse response, Amazon.BrowseNodeLookup browseNodeLookup, object args)
		{
			if (IsConcrete)
			{
				throw new Exception(string.Format("ジャンル｢{0}｣の下に子ジャンルはありません｡", TreeNode.Text));
			}
			if (response == null)
			{
				throw new Exception(string.Format("ジャンル｢{0}｣について結果取得できませんでした｡", TreeNode.Text));
			}
			foreach (Amazon.BrowseNodes browseNodes in response.BrowseNodes)
			{
				if (browseNodes.Request.Errors != null)
				{
					throw new Exception(browseNodes.Request.Errors[0].Message);
				}
				if (browseNodes == null)
				{
					throw new Exception(string.Format("ジャンル｢{0}｣について結果取得できませんでした｡", TreeNode.Text));
				}
				foreach (Amazon.BrowseNode node in browseNodes.BrowseNode)
				{
					if (!string.IsNullOrEmpty(node.Name))
					{
						Title = node.Name;
					}
					if (node.Children == null)
					{
						IsConcrete = true;
						throw new Exception(string.Format("ジャンル｢{0}｣の下に子ジャンルはありません｡", TreeNode.Text));
					}
					BrowseTreeNode childNode;
					// The old children are cleared before the lookups below, so Get can only find
					// matches elsewhere in the tree.
					Nodes.Clear();
					foreach (Amazon.BrowseNode c in node.Children)
					{
						childNode = Get(c.BrowseNodeId, this.SearchIndexType);
						if (childNode != null)
						{
							// A match already marked not movable is left where it is and is not
							// added under this node.
							if (childNode.IsMovable)
							{
								childNode.Title = c.Name;
								childNode.IsMovable = false;
								((TreeNode)childNode).Remove();
								Nodes.Add(childNode);
							}
						}
						else
						{
							childNode = new BrowseTreeNode(c.Name, c.BrowseNodeId, this.SearchIndexType, false, false);
							Nodes.Add(childNode);
						}
					}
					TreeNode.Expand();
					// Once this is set, Update returns at once, and a later callback throws before
					// touching the tree.
					IsConcrete = true;
				}
			}
			return string.Format("ジャンル｢{0}｣の子ジャンルを取得しました｡", TreeNode.Text);
		}

		public void Update()
		{
			if (IsConcrete)
			{
				return;
			}
			SearchManager mgr = SearchManager.Instance;
			mgr.BrowseNodeLookupRequest(BrowseNode, new string[] { "BrowseNodeInfo" }, new SearchManager.BrowseNodeLookupCompleteHandler(UpdateBrowseTreeDelegate), null, this);
		}

		public static implicit operator TreeNode(BrowseTreeNode inNode)
		{
			return inNode.TreeNode;
		}
		public static explicit operator BrowseTreeNode(TreeNode inTreeNode)
		{
			return inTreeNode.Tag == null ? null : (inTreeNode.Tag as BrowseTreeNode);
		}

	}
}
