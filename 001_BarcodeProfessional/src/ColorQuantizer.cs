using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;

/// <summary>
/// Reduces 32-bit pixels to an indexed palette by building an octree over every visited pixel, then
/// merging the deepest nodes until the leaf count fits the palette.
/// </summary>
internal sealed unsafe class ColorQuantizer : BitmapConverter
{
    private Octree octree;
    private int transparentIndex;

    /// <summary>
    /// The alpha argument is the palette slot reserved for transparent pixels, and numColors is the
    /// tree depth in color bits, so at most 8 levels of one bit each.
    /// </summary>
    public ColorQuantizer(int alpha, int numColors)
        : base(false)
    {
        if (alpha > 255)
        {
            throw new ArgumentOutOfRangeException("alpha", alpha, "The alpha entry must be less than or equal to 255.");
        }
        // The non-short-circuit | evaluates both comparisons, which changes nothing here because
        // neither side has side effects.
        if (numColors < 1 | numColors > 8)
        {
            throw new ArgumentOutOfRangeException("numColors", numColors, "The numColors entry must be between 1 and 8.");
        }
        this.octree = new Octree(numColors);
        this.transparentIndex = alpha;
    }

    protected override void VisitPixel(BitmapConverter.PixelUnion* row)
    {
        this.octree.AddColor(row);
    }

    /// <summary>
    /// A pixel with alpha 0 never enters the tree lookup and always maps to the reserved
    /// transparent slot.
    /// </summary>
    protected override byte GetPaletteIndex(BitmapConverter.PixelUnion* row)
    {
        // make note of transparent pixels
        byte result = (byte)this.transparentIndex;
        if (row->Alpha > 0)
        {
            result = (byte)this.octree.GetPaletteIndexOf(row);
        }
        return result;
    }

    protected override ColorPalette BuildPalette(ColorPalette palette)
    {
        // build palette
        ArrayList colorList = this.octree.GetPaletteColors(this.transparentIndex - 1);
        for (int i = 0; i < colorList.Count; i++)
        {
            palette.Entries[i] = (Color)colorList[i];
        }
        // This is written after the loop, so the transparent entry wins even if the list reached
        // this slot.
        palette.Entries[this.transparentIndex] = Color.FromArgb(0, 255, 255, 255); // transparent
        return palette;
    }

    /// <summary>
    /// summary description for octreequantizer
    /// </summary>
    private sealed unsafe class Octree
    {
        /// <summary>
        /// Mask[level] selects one bit of each channel per tree level, most significant bit first,
        /// so level 0 splits on bit 7 and level 7 on bit 0.
        /// </summary>
        private static int[] Mask = {
	                                  128,
	                                  64,
	                                  32,
	                                  16,
	                                  8,
	                                  4,
	                                  2,
	                                  1
                                  };

        private OctreeNode root;
        private int leafCount;
        private OctreeNode[] reducibleNodes;
        private int maxColorBits;
        private OctreeNode previousNode;
        private int previousColor;

        public Octree(int maxColors)
        {
            this.maxColorBits = maxColors;
            this.leafCount = 0;
            // One reducible list per level; nine entries leave room for every level up to the
            // maximum depth of 8.
            this.reducibleNodes = new OctreeNode[9];
            this.root = new OctreeNode(0, this.maxColorBits, this);
            this.previousColor = 0;
            this.previousNode = null;
        }

        /// <summary>
        /// A run of identical pixels reuses the last leaf instead of walking the tree again.
        /// previousNode is cleared whenever the tree is reduced, because the cached leaf may have
        /// been merged away.
        /// </summary>
        public void AddColor(BitmapConverter.PixelUnion* value)
        {
            // The octree quantizer turned out to be extremely expensive when processing  
            // images with a large number of unique colors, found it to be n^2.  
            // As a first attempt at optimizing the quantizer I cache the last color processed.  
            // Generally color images will have areas of color, so it's very likely that we'll see the same color multiple  
            // times in a row. In my tests to cache hitrate was always higher than 20% and in some cases exceeded 50%.  
            if (previousColor == value->ArgbValue)
            {
                // The colors match but no leaf is cached, as on the first call or right after a
                // reduction, so the full insert runs and caches a new leaf.
                if (previousNode == null)
                {
                    // No color node found, so search the tree  
                    this.previousColor = value->ArgbValue;
                    this.root.InsertPixel(value, this.maxColorBits, 0, this);
                }
                else
                {
                    // Coolness, just reuse the existing color node  
                    // This improves the time to quantize a 32 bit RGBA PNG from 12 seconds to 3.5 seconds in my tests.  
                    this.previousNode.AddPixelToLeaf(value);
                }
            }
            else
            {
                // No color node found, so search the tree  
                this.previousColor = value->ArgbValue;
                this.root.InsertPixel(value, this.maxColorBits, 0, this);
            }
        }

        /// <summary>
        /// Picks the deepest level that still has a reducible node and merges that node's children.
        /// Merging deep nodes first keeps the coarser splits intact.
        /// </summary>
        public void ReduceTree()
        {
            // Traverse the tree looking for the deepest node.  
            int i = this.maxColorBits - 1;
            // The scan stops at level 0 even if it is empty, so the root is the last node that can
            // be reduced.
            for (; i > 0 && this.reducibleNodes[i] == null; i--) ;

            // Get the last node  
            OctreeNode node = this.reducibleNodes[i];

            // Add it's colors to the parent  
            this.reducibleNodes[i] = node.GetNextReducible();
            // MergeChildren returns the child count minus one, because the node itself becomes a
            // single leaf. Merging 3 children therefore lowers leafCount by 2.
            this.leafCount -= node.MergeChildren();
            this.previousNode = null;
        }

        public int GetLeafCount()
        {
            return this.leafCount;
        }

        public void SetLeafCount(int value)
        {
            this.leafCount = value;
        }

        protected OctreeNode[] GetLevelNodes()
        {
            return this.reducibleNodes;
        }

        protected void SetLastLeaf(OctreeNode value)
        {
            this.previousNode = value;
        }

        public ArrayList GetPaletteColors(int maxColors)
        {
            // Keep merging nodes until we've got a manageable number of colors  
            while (this.GetLeafCount() > maxColors)
            {
                this.ReduceTree();
            }

            // Construct palette  
            ArrayList paletteArray = new ArrayList(this.GetLeafCount());

            int paletteIndex = 0;
            // Depth-first order in child index order decides each leaf's palette index.
            // FindPaletteIndex later follows the same paths.
            this.root.CollectColors(paletteArray, ref paletteIndex);

            return paletteArray;
        }

        /// <summary>
        /// Valid only after GetPaletteColors has assigned the indices, and only for colors that
        /// were added to the tree.
        /// </summary>
        public int GetPaletteIndexOf(BitmapConverter.PixelUnion* row)
        {
            return this.root.FindPaletteIndex(row, 0);
        }

        internal sealed unsafe class OctreeNode
        {
            // Bottom of branch   
            private bool leaf;

            // Number of pixels in this node  
            private ulong pixelCount;

            // red sum  
            private ulong red;

            // green sum  
            private ulong green;

            // blue sum  
            private ulong blue;
            private OctreeNode[] children;
            private OctreeNode nextReducible;
            private int paletteIndex;

            /// <summary>
            /// A node at the maximum depth is a leaf and counts toward leafCount. An inner node is
            /// pushed onto the front of its level's reducible list.
            /// </summary>
            public OctreeNode(int level, int colorBits, Octree octree)
            {
                // Only the depth decides which kind a node is; MergeChildren can later turn an
                // inner node into a leaf.
                this.leaf = level == colorBits;

                // Initialize the summations to zero  
                this.blue = this.green = this.red = this.pixelCount = 0;
                if (this.leaf)
                {
                    octree.SetLeafCount(octree.GetLeafCount() + 1);
                    this.nextReducible = null;
                    this.children = null;
                }
                else
                {
                    this.nextReducible = octree.GetLevelNodes()[level];
                    octree.GetLevelNodes()[level] = this;
                    this.children = new OctreeNode[8];
                }
            }

            public void InsertPixel(BitmapConverter.PixelUnion* value, int colorBits, int level, Octree octree)
            {
                // If this is at the correct level and not a leaf, so we'll make one    
                // and add red green and blue values    
                if (this.leaf)
                {
                    this.AddPixelToLeaf(value);
                    octree.SetLastLeaf(this);
                }
                else
                {
                    int shift = 7 - level;
                    // Builds a 3-bit child index from red, green and blue. At level 0 (shift 7),
                    // for example, red 128, green 0 and blue 128 give 4 | 0 | 1 = 5.
                    int index = ((value->Red & Mask[level]) >> shift - 2) |
                                       ((value->Green & Mask[level]) >> shift - 1) |
                                       ((value->Blue & Mask[level]) >> shift);
                    OctreeNode child = children[index];

                    // it's null so we'll create one    
                    if (child == null)
                    {
                        child = new OctreeNode(level + 1, colorBits, octree);
                        children[index] = child;
                    }
                    child.InsertPixel(value, colorBits, level + 1, octree);
                }
            }

            public OctreeNode GetNextReducible()
            {
                return this.nextReducible;
            }

            public void SetNextReducible(OctreeNode value)
            {
                this.nextReducible = value;
            }

            public OctreeNode[] GetChildren()
            {
                return this.children;
            }

            public int MergeChildren()
            {
                // The sums are cleared first. An inner node has no pixels of its own, so only the
                // children's totals remain.
                this.blue = this.green = this.red = 0;
                int leafnodes = 0;
                for (int index = 0; index < 8; index++)
                {
                    if (children[index] != null)
                    {
                        this.red += children[index].red;
                        this.green += children[index].green;
                        this.blue += children[index].blue;
                        this.pixelCount += children[index].pixelCount;
                        leafnodes++;
                        children[index] = null;
                    }
                }
                this.leaf = true;
                // A merged node still sits on no reducible list, because ReduceTree has already
                // unlinked it.
                return leafnodes - 1;
            }

            public void CollectColors(ArrayList l, ref int index)
            {
                int currentIndex;
                if (this.leaf)
                {
                    currentIndex = index++;
                    this.paletteIndex = currentIndex;

                    // The leaf color is the per-channel average of its pixels. This assumes
                    // pixelCount is above zero, which holds for every leaf that received a pixel.
                    l.Add(Color.FromArgb((int)(this.red / this.pixelCount),
                        (int)(this.green / this.pixelCount), (int)(this.blue / this.pixelCount)));
                }
                else
                {
                    for (int i = 0; i < 8; i++)
                    {
                        if (children[i] != null)
                        {
                            children[i].CollectColors(l, ref index);
                        }
                    }
                }
            }

            public int FindPaletteIndex(BitmapConverter.PixelUnion* value, int level)
            {
                int foundIndex = this.paletteIndex;
                if (!leaf)
                {
                    int shift = 7 - level;
                    int index = ((value->Red & Mask[level]) >> shift - 2) |
                                        ((value->Green & Mask[level]) >> shift - 1) |
                                        ((value->Blue & Mask[level]) >> shift);
                    if (children[index] != null)
                    {
                        foundIndex = children[index].FindPaletteIndex(value, level + 1);
                    }
                    else
                    {
                        // A child is missing only for a color that was never added, so lookup of
                        // unseen colors fails.
                        throw new Exception(ResourceStrings.GetString(-1988607545));
                    }
                }
                return foundIndex;
            }

            public void AddPixelToLeaf(BitmapConverter.PixelUnion* value)
            {
                this.pixelCount++;
                red += value->Red;
                green += value->Green;
                blue += value->Blue;
            }
        }
    }
}
