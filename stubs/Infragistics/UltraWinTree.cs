// Stand-in for the tree control of a third-party WinForms control suite as the label app uses it:
// a plain TreeView whose nodes carry a key; activating a node raises AfterActivate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
    /// <summary>
    /// Wraps a TreeView. Each UltraTreeNode owns a TreeNode whose Tag points back to it, which lets
    /// the collections, ActiveNode and AfterActivate map between the two. Selecting a node raises
    /// AfterActivate.
    /// </summary>
    public delegate void AfterNodeChangedEventHandler(object sender, NodeEventArgs e);

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(UltraTreeNode node) { TreeNode = node; }
        public UltraTreeNode TreeNode { get; }
    }

    public class NodeOverride
    {
        public Appearance NodeAppearance { get; set; } = new Appearance();
    }

    /// <summary>Image keys (or images) shown left of a node's text; the first one is used.</summary>
    public class ImagesCollection
    {
        private readonly UltraTreeNode _node;
        private readonly List<object> _list = new List<object>();
        internal ImagesCollection(UltraTreeNode node) { _node = node; }
        public void Add(object image) { _list.Add(image); Apply(); }
        public void Clear() { _list.Clear(); Apply(); }
        private void Apply()
        {
            var first = _list.FirstOrDefault();
            var key = first as string;
            // Only a string key reaches the TreeView, so an Image object added here shows no
            // picture, unlike the real node, which draws images as well as keys.
            _node.Inner.ImageKey = key;
            _node.Inner.SelectedImageKey = key;
        }
    }

    public class TreeNodesCollection : IEnumerable<UltraTreeNode>
    {
        private readonly TreeNodeCollection _inner;
        internal TreeNodesCollection(TreeNodeCollection inner) { _inner = inner; }
        public int Count { get { return _inner.Count; } }
        public UltraTreeNode Add(string key) { var n = new UltraTreeNode(key); Add(n); return n; }
        public void Add(UltraTreeNode node) { node.ApplyOverride(); _inner.Add(node.Inner); }
        public UltraTreeNode Insert(int index, string key) { var n = new UltraTreeNode(key); Insert(index, n); return n; }
        public void Insert(int index, UltraTreeNode node) { node.ApplyOverride(); _inner.Insert(index, node.Inner); }
        public void Remove(UltraTreeNode node) { _inner.Remove(node.Inner); }
        public int IndexOf(UltraTreeNode node) { return _inner.IndexOf(node.Inner); }
        public IEnumerator<UltraTreeNode> GetEnumerator() { return _inner.Cast<TreeNode>().Select(t => (UltraTreeNode)t.Tag).ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class UltraTreeNode
    {
        internal readonly TreeNode Inner = new TreeNode();
        private string _text;
        public UltraTreeNode() { Inner.Tag = this; Nodes = new TreeNodesCollection(Inner.Nodes); LeftImages = new ImagesCollection(this); }
        public UltraTreeNode(string key) : this() { Key = key; Inner.Text = key; }
        public string Key { get; set; }
        /// <summary>The node's caption; the key is shown while no text is set.</summary>
        public string Text { get { return _text ?? Key; } set { _text = value; Inner.Text = value; } }
        public object Tag { get; set; }
        public TreeNodesCollection Nodes { get; }
        public ImagesCollection LeftImages { get; }
        public NodeOverride Override { get; } = new NodeOverride();
        public UltraTreeNode Parent { get { return Inner.Parent?.Tag as UltraTreeNode; } }
        public bool IsRootLevelNode { get { return Inner.Parent == null; } }
        public bool Selected
        {
            get { return Inner.TreeView != null && Inner.TreeView.SelectedNode == Inner; }
            set { if (value && Inner.TreeView != null) Inner.TreeView.SelectedNode = Inner; }
        }
        public void BringIntoView() { Inner.EnsureVisible(); }

        internal void ApplyOverride()
        {
            // The bold override is read only when the node is added or inserted, so setting it
            // later changes nothing, unlike the real node appearance.
            if (Override.NodeAppearance.FontData.Bold == DefaultableBoolean.True)
                Inner.NodeFont = new Font(SystemFonts.DefaultFont, FontStyle.Bold);
        }
    }

    /// <summary>Tree of keyed nodes on a TreeView.</summary>
    public class UltraTree : UserControl, System.ComponentModel.ISupportInitialize
    {
        private readonly TreeView _tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        public UltraTree()
        {
            Controls.Add(_tree);
            Nodes = new TreeNodesCollection(_tree.Nodes);
            _tree.AfterSelect += (s, e) => AfterActivate?.Invoke(this, new NodeEventArgs(e.Node?.Tag as UltraTreeNode));
        }
        public TreeNodesCollection Nodes { get; }
        public event AfterNodeChangedEventHandler AfterActivate;
        public new UIElementBorderStyle BorderStyle { get; set; }
        public bool HideSelection { get { return _tree.HideSelection; } set { _tree.HideSelection = value; } }
        public ImageList ImageList { get { return _tree.ImageList; } set { _tree.ImageList = value; } }
        public bool ShowRootLines { get { return _tree.ShowRootLines; } set { _tree.ShowRootLines = value; } }
        public UltraTreeNode ActiveNode
        {
            get { return _tree.SelectedNode?.Tag as UltraTreeNode; }
            set { _tree.SelectedNode = value?.Inner; }
        }
        public void ExpandAll() { _tree.ExpandAll(); }
        public void BeginInit() { }
        public void EndInit() { }
        public UltraTreeNode GetNodeByKey(string key) { return Find(Nodes, key); }
        private static UltraTreeNode Find(TreeNodesCollection nodes, string key)
        {
            foreach (var n in nodes)
            {
                if (n.Key == key) return n;
                var c = Find(n.Nodes, key);
                if (c != null) return c;
            }
            return null;
        }
    }
}
