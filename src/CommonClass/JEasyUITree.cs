/*
 * Turns a flat DataTable with id, text and pid columns into a nested list of EasyUI tree nodes.
 * LoadSubNode selects the rows whose pid matches, builds each one with CreateNode, and recurses on
 * the new node's id to fill its children.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace MESWebSite.CommonClass
{
    public class JEasyUITree
    {
        public class TreeNode
        {
            public string id { get; set; }
            public string text { get; set; }
            public string state { get; set; }
            public bool @checked { get; set; }
            public Dictionary<string, object> attributes { get; set; } 
            public List<TreeNode> children { get; set; }            
        }
        
        public TreeNode CreateNode(DataRow r)
        {
            TreeNode node = new TreeNode();
            node.id = r["id"].ToString();
            node.text = r["text"].ToString();
            node.children = new List<TreeNode>();
            return node;
        }

        /// <summary>
        /// 创建节点树
        /// </summary>
        public void LoadSubNode(DataTable dt, List<TreeNode> listNodes, string pid = "0")
        {
            // The filter is concatenated without quotes, so pid must be a value the column
            // comparison accepts. Because each node recurses on its own id, the rows must form no
            // cycle.
            DataRow[] rows = dt.Select("pid=" + pid.ToString());
            foreach (DataRow r in rows)
            {
                TreeNode node = CreateNode(r);
                listNodes.Add(node);
                LoadSubNode(dt, node.children, node.id);
            }
        }
    }
}
