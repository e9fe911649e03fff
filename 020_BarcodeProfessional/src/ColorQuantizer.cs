using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;

/// <summary>
/// Octree colour quantizer: opaque pixels map to at most colorCount - 1 averaged colours, and every
/// pixel with zero alpha maps to the extra entry at index colorCount, which is fully transparent.
/// </summary>
unsafe sealed class ColorQuantizer : IndexedImageConverter
{
    private Octree _OcTree;
    private int _Colors;

    public ColorQuantizer(int colorCount, int level) : base(false)
    {
        // Index colorCount itself is the transparent entry, so it must still fit in a byte; 255
        // gives indices 0 to 255.
        if (colorCount > 255)
            throw new ArgumentOutOfRangeException(ResourceStrings.GetString(2108192350), colorCount, ResourceStrings.GetString(2108192425));
        
        // level is the tree depth, one bit per channel per level; the mask table only has eight
        // entries.
        if (level < 1 || level > 8)
            throw new ArgumentOutOfRangeException(ResourceStrings.GetString(2108192412), level, ResourceStrings.GetString(2108192487));

        this._OcTree = new Octree(level);
        this._Colors = colorCount;
    }

    /// <summary>
    /// Every pixel passed here is added to the tree, whatever its alpha, so it takes part in
    /// building the palette.
    /// </summary>
    protected override void ProcessPixel(IndexedImageConverter.Pixel2* buffer)
    {
        // Add the values in the image to the Octree
        this._OcTree.AddColor(buffer);
    }

    protected override byte SelectPaletteIndex(IndexedImageConverter.Pixel2* info)
    {
        // Pixels with zero alpha skip the tree and get the transparent index written by
        // ConfigurePalette.
        byte result = (byte)this._Colors;
        // Retrieve the results from the Octree if the alpha value is set to nonzero
        if (info->Alpha > 0)
            result = (byte)_OcTree.GetColorIndex(info);
        return result;
    }

    protected override ColorPalette ConfigurePalette(ColorPalette palette)
    {
        // Get the palette entries from the Octree
        ArrayList clrList = this._OcTree.MakePalette(this._Colors - 1);
        // MakePalette was given colorCount - 1 as its limit, so the leaf colours fill indices 0 up
        // to at most colorCount - 2 and never reach the transparent slot. The palette must hold at
        // least colorCount + 1 entries.
        for (int index = 0; index < clrList.Count; index++)
            palette.Entries[index] = (Color)clrList[index];

        // Add a pure transparency color to the palette
        palette.Entries[this._Colors] = Color.FromArgb(0, 255, 255, 255);
        return palette;
    }

    /// <summary>
    /// Class which stores the Color information
    /// </summary>
    private sealed class Octree
    {
        #region Members
        /// <summary>
        /// Mask used when getting the appropriate pixels for a given node
        /// </summary>
        private static int[] mask = new int[8] { 0x80, 0x40, 0x20, 0x10, 0x08, 0x04, 0x02, 0x01 };
        /// <summary>
        /// The root of the octree 
        /// </summary>
        private Octree.OctreeNode _Root;
        /// <summary>
        /// Number of leaves in the tree
        /// </summary>
        private int _Leaves;
        /// <summary>
        /// Array of arrays of references to reducible nodes
        /// </summary>
        private Octree.OctreeNode[] _ReducibleNodes;
        /// <summary>
        /// Maximum number of significant bits in the image
        /// </summary>
        private int _MaxColors;

        /// <summary>
        /// Leaf that received the last inserted colour, so runs of equal pixels skip the tree walk.
        /// Reduce clears it because that leaf may have been merged away.
        /// </summary>
        private Octree.OctreeNode _PreviousNode;

        private int _PreviousColor;
        #endregion //Members

        #region Constructor
        /// <summary>
        /// Construct the octree
        /// </summary>
        /// <param name="maxColorBits">The maximum number of significant bits in the image</param>
        public Octree(int maxColorBits)
        {
            // Initialize the previous color
            this._PreviousColor = 0;

            // Initialize the array of reducible nodes
            this._ReducibleNodes = new Octree.OctreeNode[9];

            // Store the number of significant bits
            this._MaxColors = maxColorBits;

            // Initialize the Octree
            this._Root = new Octree.OctreeNode(0, this._MaxColors, this);
        }
        #endregion //Constructor

        #region Methods

        /// <summary>
        /// Add a color into the tree
        /// </summary>
        /// <param name="cInfo">The color</param>
        public void AddColor(IndexedImageConverter.Pixel2* cInfo)
        {
            // Check if this request is for the same color as the last
            if (this._PreviousColor == (int)(*cInfo).Argb)
            {
                // If so, check if I have a previous node setup. This will only occur if the first color in the image
                // happens to be black, with an alpha component of zero.
                if (null == this._PreviousNode)
                {
                    this._PreviousColor = (int)(*cInfo).Argb;
                    // Add the first node passing the current level
                    this._Root.InsertColor(cInfo, this._MaxColors, 0, this);
                }
                else
                    // Add the color directly to the previous node
                    this._PreviousNode.AccumulateColor(cInfo);
            }
            else
            {
                this._PreviousColor = (int)(*cInfo).Argb;
                // Add the first node passing the current level
                this._Root.InsertColor(cInfo, this._MaxColors, 0, this);
            }
        }

        /// <summary>
        /// Reduce the deepest reducible node of the tree
        /// </summary>
        public void Reduce()
        {
            // Find the deepest level containing at least one reducible node
            int level = this._MaxColors - 1;
            // Picks the deepest non-empty list. Every node below that level is already a leaf, so
            // the merged node's children are all leaves and no deeper data is lost.
            while (level > 0 && null == this._ReducibleNodes[level])
                level--;

            // The head of the list is the node most recently created at that level; it is unlinked
            // before being merged.
            Octree.OctreeNode node = this._ReducibleNodes[level];
            this._ReducibleNodes[level] = node.GetNextReducible();
            // RemoveLeaves returns the child count minus one, because the merged node becomes a
            // leaf itself; merging three leaves lowers the count by two.
            this._Leaves -= node.RemoveLeaves();
            this._PreviousNode = null;
        }

        /// <summary>
        /// Retrieve the palettized color based upon the supplied Color value
        /// </summary>
        /// <param name="cInfo">The color whose entry needs to be retrieved</param>
        /// <returns>Color index</returns>
        public int GetColorIndex(IndexedImageConverter.Pixel2* cInfo)
        {
            return this._Root.FindPaletteIndex(cInfo, 0);
        }

        /// <summary>
        /// Palletize the Octree
        /// </summary>
        /// <param name="maxColors">Max colors</param>
        /// <returns>An ArrayList containing colors</returns>
        public ArrayList MakePalette(int maxColors)
        {
            // Reduce colors down to the number of entries in a Palette
            while (this.GetLeafCount() > maxColors)
                this.Reduce();

            // Create the ArrayList to store the results
            ArrayList palette = new ArrayList(this.GetLeafCount());

            // Call the CollectColors method on the nodes
            int index = 0;
            // The depth-first walk in child order 0 to 7 gives each leaf the index of its entry in
            // the list, so FindPaletteIndex matches this palette. Until this runs, every leaf
            // index is still 0.
            this._Root.CollectColors(palette, ref index);
            return palette;
        }

        /// <summary>
        /// Gets the number of leaves in the tree
        /// </summary>
        public int GetLeafCount()
        {
            return _Leaves;
        }

        /// <summary>
        /// Sets the number of leaves in the tree
        /// </summary>
        public void SetLeafCount(int value)
        {
            _Leaves = value;
        }

        /// <summary>
        /// Gets the reducible nodes.
        /// </summary>
        protected Octree.OctreeNode[] GetReducibleNodes()
        {
            return this._ReducibleNodes;
        }

        /// <summary>
        /// Sets the node that received the last color
        /// </summary>
        protected void SetLastNode(Octree.OctreeNode value)
        {
            this._PreviousNode = value;
        }
        #endregion //Methods

        #region Private Classes

        /// <summary>
        /// Class which encapsulates each node in the tree
        /// </summary>
        internal sealed class OctreeNode
        {
            #region Members
            /// <summary>
            /// Flag indicating that this is a leaf node
            /// </summary>
            private bool _IsALeaf;
            /// <summary>
            /// Number of pixels in this node
            /// </summary>
            private ulong _PixelCount;
            /// <summary>
            /// Red component
            /// </summary>
            private ulong _Red;
            /// <summary>
            /// Green Component
            /// </summary>
            private ulong _Green;
            /// <summary>
            /// Blue component
            /// </summary>
            private ulong _Blue;
            /// <summary>
            /// Pointers to any child nodes
            /// </summary>
            private Octree.OctreeNode[] _Children;
            /// <summary>
            /// Pointer to next reducible node
            /// </summary>
            private Octree.OctreeNode _NextReducibleNode;
            /// <summary>
            /// The index of this node in the palette
            /// </summary>
            private int _PaletteIndex;
            #endregion //Members

            #region Constructor
            /// <summary>
            /// Construct the node
            /// </summary>
            /// <param name="level">The level in the tree = 0 - 7</param>
            /// <param name="colorBits">The number of significant color bits in the image</param>
            /// <param name="octree">The tree to which this node belongs</param>
            public OctreeNode(int level, int colorBits, Octree octree)
            {
                // Construct the new node
                this._IsALeaf = (level == colorBits);

                // Initialize member vars
                this._Red = this._Blue = this._Green = 0;
                this._PixelCount = 0;

                // If a leaf, increment the leaf count
                if (this._IsALeaf)
                {
                    // Leaves are counted when created; the count only drops in Reduce.
                    octree.SetLeafCount(octree.GetLeafCount() + 1);
                    this._NextReducibleNode = null;
                    this._Children = null;
                }
                else
                {
                    // Otherwise add this to the reducible nodes
                    this._NextReducibleNode = octree.GetReducibleNodes()[level];
                    // Pushes this node onto the front of its level's reducible list, so the newest
                    // node at a level is reduced first.
                    octree.GetReducibleNodes()[level] = this;
                    this._Children = new OctreeNode[8];
                }
            }
            #endregion //Constructor

            #region Methods

            /// <summary>
            /// Add a color into the tree
            /// </summary>
            /// <param name="cInfo">The color</param>
            /// <param name="colorBits">The number of significant color bits</param>
            /// <param name="level">The level in the tree</param>
            /// <param name="octree">The tree to which this node belongs</param>
            public void InsertColor(IndexedImageConverter.Pixel2* cInfo, int colorBits, int level, Octree octree)
            {
                // Check if this node is a leaf
                if (this._IsALeaf)
                {
                    // If so, add the new values to the global data
                    AccumulateColor(cInfo);
                    // Set the last color at a leaf
                    octree.SetLastNode(this);
                }
                else
                {
                    // Otherwise calculate the shift value and index using the mask
                    int shift = 7 - level;
                    // Takes bit (7 - level) of each channel into a three-bit child index, red
                    // highest; the subtraction binds before the shift. At level 0, red, green and
                    // blue all at least 128 give 4 | 2 | 1 = 7.
                    int index = ((*cInfo).Red & mask[level]) >> shift - 2 |
                                    ((*cInfo).Green & mask[level]) >> shift - 1 |
                                    ((*cInfo).Blue & mask[level]) >> shift;

                    // Get the node
                    OctreeNode child = this._Children[index];

                    // If the node doesn't exist, create it
                    if (null == child)
                    {
                        // The new child is a leaf when level + 1 equals colorBits; otherwise it
                        // registers itself as reducible.
                        child = new Octree.OctreeNode(level + 1, colorBits, octree);
                        this._Children[index] = child;
                    }

                    // Add the color to the child node
                    child.InsertColor(cInfo, colorBits, level + 1, octree);
                }
            }

            public OctreeNode GetNextReducible()
            {
                return this._NextReducibleNode;
            }

            public void SetNextReducible(OctreeNode value)
            {
                this._NextReducibleNode = value;
            }

            public OctreeNode[] GetChildren()
            {
                return this._Children;
            }

            /// <summary>
            /// &quot;Reduce&quot; this node by aggregating all child node data into this node and excising the children
            /// </summary>
            /// <returns>Number of leaf nodes that were removed</returns>
            public int RemoveLeaves()
            {
                int result = 0;
                this._Red = this._Green = this._Blue = 0;

                for (int index = 0; index < 8; index++)
                {
                    // For each child node
                    if (null != this._Children[index])
                    {
                        // Add the child node data to this node
                        this._Red += this._Children[index]._Red;
                        this._Green += this._Children[index]._Green;
                        this._Blue += this._Children[index]._Blue;
                        // Pixel counts are summed too, so the merged colour is the pixel-weighted
                        // average of the children.
                        this._PixelCount += this._Children[index]._PixelCount;

                        // Add to the result
                        result++;

                        // Remove the node
                        this._Children[index] = null;
                    }
                }
                // Set the flag indicating that this node is now a leaf
                this._IsALeaf = true;
                return result - 1;
            }

            /// <summary>
            /// Recursively generate a list of Colors in the node
            /// </summary>
            /// <param name="palette">An ArrayList to contain the colors</param>
            /// <param name="index">The current palette index</param>
            public void CollectColors(ArrayList palette, ref int index)
            {
                // Check if this node is a leaf
                if (this._IsALeaf)
                {
                    // Add the color to the passed ArrayList
                    palette.Add(Color.FromArgb((int)(this._Red / this._PixelCount), (int)(this._Green / this._PixelCount), (int)(this._Blue / this._PixelCount)));
                    // Set the palette index
                    this._PaletteIndex = index++;
                }
                else
                {
                    // Go through the children
                    for (int i = 0; i < 8; i++)
                        // If the child node exists
                        if (null != this._Children[i])
                            // Recursively collect the colors
                            this._Children[i].CollectColors(palette, ref index);
                }
            }

            /// <summary>
            /// Retrieve the index of the given color
            /// </summary>
            /// <param name="cInfo">The color desired</param>
            /// <param name="level">Current level</param>
            /// <returns>An index</returns>
            public int FindPaletteIndex(IndexedImageConverter.Pixel2* cInfo, int level)
            {
                // A leaf returns its stored index, which is only meaningful after CollectColors
                // has run.
                int result = this._PaletteIndex;

                // Are they at a leaf?
                if (!this._IsALeaf)
                {
                    // Nope, calculate the index value
                    int shift = 7 - level;
                    // Same bit selection as InsertColor, so a colour follows the path it was
                    // inserted along; a colour never added to the tree reaches a missing child and
                    // throws.
                    int index = ((*cInfo).Red & mask[level]) >> shift - 2 |
                                    ((*cInfo).Green & mask[level]) >> shift - 1 |
                                    ((*cInfo).Blue & mask[level]) >> shift;

                    // If the child node exists
                    if (null != this._Children[index])
                        // Recursively retrieve the index
                        result = this._Children[index].FindPaletteIndex(cInfo, level + 1);
                    else
                        // Throw an exception if the child doesn't exist. This case may occur 
                        // if no colors match.
                        throw new Exception(ResourceStrings.GetString(2108192324));
                }
                return result;
            }

            /// <summary>
            /// Accumulate color information
            /// </summary>
            /// <param name="cInfo">The color being added</param>
            public void AccumulateColor(IndexedImageConverter.Pixel2* cInfo)
            {
                // Increment the pixel count
                this._PixelCount++;

                // Add the color to the container
                this._Red += (*cInfo).Red;
                // Sums are ulong, so even 2^40 pixels of value 255 stay far from overflow.
                this._Green += (*cInfo).Green;
                this._Blue += (*cInfo).Blue;
            }
            #endregion //Methods
        }
        #endregion //Private Classes
    }

}
