/*
 * Keeps postings as threads under a hidden root TreeNode: top-level nodes are threads and replies
 * nest below the posting they answer. Lookups match postings by ID through a depth-first search,
 * and adding a reply relabels the top-level node with the reply's age, the count of nodes below it
 * and its attached clip count.
 */
using System;
using System.Windows.Forms;

namespace XMAS
{
	/// <summary>
	/// TreeNodeCollectionExt holds postings as a tree of nodes
	/// below a hidden root node.
	/// </summary>
	public class TreeNodeCollectionExt
	{
		#region Properties
		public int BranchCount{
			get{ 
				// Return the number of branches.
				return root.Nodes.Count;
			}
		}

		public TreeNode[] Nodes{
			get{
				// Return the top-level nodes
				TreeNode[] nodes = new TreeNode[root.Nodes.Count];
				int i = 0;
				foreach(TreeNode node in root.Nodes){
					nodes[i] = node;
					i++;
				}
				return nodes;
			}
		}
		#endregion

		public TreeNode[] GetBranches(int startBranch, int endBranch){
			// Return specific branches
			TreeNode[] nodes;
			// When endBranch runs past the last branch, the array is cut to end there; with 5
			// branches, GetBranches(2, 10) returns the 3 nodes at indexes 2 to 4.
			if (endBranch > BranchCount - 1)
				nodes = new TreeNode[BranchCount - startBranch];
			else
				nodes = new TreeNode[endBranch - startBranch + 1];
			int i = 0;
			foreach(TreeNode node in root.Nodes){
				if (i >= startBranch && i <= endBranch){
					nodes[i - startBranch] = node;
				}
				i++;
			}
			return nodes;
		}

		private TreeNode root = new TreeNode();

		public TreeNodeCollectionExt()
		{
		}

		public void Add(object objNew, string date)
		{
			TreeNodeCollection trcNodes = root.Nodes;
			TreeNode trnNew = new TreeNode();
			if (objNew.GetType() == typeof(Posting)) {
				trnNew.Text = ((Posting)objNew).Date.ToShortDateString() + " " + ((Posting)objNew).Title + " - " + new User(((Posting)objNew).UserID).Username;
			}

			trnNew.Tag = objNew;

			trcNodes.Add(trnNew);		
		}

		public void Add(object objNew, string date, object objOld)
		{
			TreeNodeCollection trcNodes = root.Nodes;
			TreeNode trnNew = new TreeNode();
			if (objNew.GetType() == typeof(Posting)) {
				Posting posting = (Posting) objNew;
				string title = (posting.Title.Length < 20) ? posting.Title : posting.Title.Substring(0, 20)+"...";
				int clips = posting.GetNumAttachedClips(false);
				if (clips > 0) title = title + " (Clips: " + clips + ")";
				trnNew.Text = posting.Date.ToShortDateString() + " " + title + " - " + new User(posting.UserID).Username;
			}
			trnNew.Tag = objNew;

			// objOld must already be in the tree; the new node goes under the node found for it by
			// posting ID.
			TreeNode trnOld = GetNode(objOld);
			trnOld.Nodes.Add(trnNew);
			bool isroot = false;
			int count = 1;
			TreeNode p = trnOld;
			// Climbs parents up to the node whose parent is the hidden root, which is the
			// top-level thread; for a reply to a top-level posting, p stays at trnOld.
			while (!isroot) {
				if (p.Parent != root) p = p.Parent;
				else isroot = true;
			}
			count = p.GetNodeCount(true);
			TimeSpan ts =  DateTime.Now - ((Posting)objNew).Date;
			// Rounds to the nearest day: 2 days 13 hours shows as 3 days ago, while zero days and
			// under 12 hours shows Today.
			int days = (ts.Hours >= 12) ? ts.Days + 1 : ts.Days;
			string date_str = (days == 0) ? "Today" : days + " days ago";
			string title_str = (((Posting)p.Tag).Title.Length < 20) ? ((Posting)p.Tag).Title : ((Posting)p.Tag).Title.Substring(0, 20)+"...";
			int attached = ((Posting)p.Tag).GetNumAttachedClips(false);
			if (attached > 0) title_str +=  " (Clips: " + attached + ")";
			p.Text = "(Last reply: " + date_str + ") " + ((Posting)p.Tag).Date.ToShortDateString() + " " + title_str + " - " + new User(((Posting)p.Tag).UserID).Username + " (" + count + " replies)";
		}
		
		public TreeNode GetNode(object objData) 
		{
			// Return the node corresponding objData
			TreeNodeCollection trcNodes = root.Nodes;
			// Each top-level thread is searched in turn, and the first match in tree order is
			// returned, or null when no posting has that ID.
			foreach (TreeNode n in trcNodes) {
				int nID = ((Posting)n.Tag).ID;
				int dataID = ((Posting)objData).ID;
				TreeNode founded = GetNode(objData, n);
                    if (founded != null) return founded;
			}
			return null;
		}

		private TreeNode GetNode(object objData, TreeNode trnStartNode)
		{
			// Return the node corresponding objData
			// Search from the trnStartNode
			Posting p = (Posting)trnStartNode.Tag;
			Posting o = (Posting)objData;
			if (p.ID == o.ID) return trnStartNode;
			else {
				foreach(TreeNode trnNode in trnStartNode.Nodes){
					TreeNode trnFound = GetNode(objData, trnNode);
					if (trnFound != null) return trnFound;
				}
				return null;
			}
		}
	}
}
