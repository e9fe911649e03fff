/*
 * Reduces image colors to a palette of at most paletteCount entries plus one transparent slot by
 * building a color octree. The BitmapConverter base drives the passes. VisitPixel feeds pixels
 * into the tree, AdjustPalette merges nodes until the leaf count fits and writes the averaged leaf
 * colors, and ComputeIndex maps each pixel to its leaf's palette index. Pixels with zero alpha are
 * never looked up and get index paletteCount, the slot AdjustPalette fills with transparent white.
 * Leaf palette indices are assigned only in AdjustPalette, so it has to run before ComputeIndex.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;

internal sealed class OctreeQuantizer : BitmapConverter
{
    private OctreeReducer m_Quantizer;
    private int m_PaletteCount;

    /// <summary>
    /// paletteCount above 255 is rejected because one index past it is cast to a byte as the
    /// transparent entry. bitsPerPixel must be 1 to 8 and is passed on as the depth at which tree
    /// nodes become leaves.
    /// </summary>
    public OctreeQuantizer(int paletteCount, int bitsPerPixel): base(false)
    {
        if (paletteCount > 255)
            throw new ArgumentOutOfRangeException(EmbeddedResourceStrings.GetString(821083644),paletteCount,EmbeddedResourceStrings.GetString(821083395));

        if ((bitsPerPixel < 1)  | (bitsPerPixel > 8))
            throw new ArgumentOutOfRangeException(EmbeddedResourceStrings.GetString(821083454),bitsPerPixel,EmbeddedResourceStrings.GetString(821083461));

        this.m_Quantizer = new OctreeReducer(bitsPerPixel);
        this.m_PaletteCount = paletteCount;
    }

    unsafe protected override void VisitPixel(BitmapConverter.Pixel2* colorData)
    {
        this.m_Quantizer.AddColor(colorData);
    }

    unsafe protected override byte ComputeIndex(BitmapConverter.Pixel2* colorData)
    {
        // Defaults to the transparent slot; only pixels with nonzero alpha are looked up in the
        // tree.
        byte paletteIndex = (byte)this.m_PaletteCount;
        if ( colorData->Alpha > 0 )
            paletteIndex = (byte) this.m_Quantizer.GetColorIndex(colorData);

        return paletteIndex;
    }



    protected override ColorPalette AdjustPalette(ColorPalette colorPalette)
    {
        // Merges down to at most paletteCount - 1 leaves. Entries between the leaf count and
        // paletteCount keep whatever they held, and index paletteCount is overwritten with
        // transparent white.
        ArrayList paletteColors = this.m_Quantizer.GetPalette((this.m_PaletteCount -1));
        for (int index = 0; index < paletteColors.Count; index++)
        {
            colorPalette.Entries[index] = (Color)paletteColors[index];
        }

        colorPalette.Entries[this.m_PaletteCount] = Color.FromArgb(0, 255, 255, 255);

        return colorPalette;

    }

    /// <summary>
    /// Owns the tree and, per level, a linked list of non-leaf nodes that Reduce merges from.
    /// m_maxColors is used as the leaf depth, not as a color count.
    /// </summary>
    private sealed class OctreeReducer
    {
        /// <summary>
        /// Bit mask per tree level, most significant bit first, so level 0 splits on bit 7 of each
        /// channel.
        /// </summary>
        private static int[] Mask = new int[8] { 0x80, 0x40, 0x20, 0x10, 0x08, 0x04, 0x02, 0x01 };
        private OctreeReducer.OctreeNode m_rootNode;
        private int m_leavesCount;
        /// <summary>
        /// Slot n heads a list, chained through each node's next pointer, of the non-leaf nodes
        /// created at level n. New nodes are pushed at the head.
        /// </summary>
        private OctreeReducer.OctreeNode[] m_reducibleNodes;
        private int m_maxColors;
        /// <summary>
        /// Leaf that took the previous pixel, with that pixel's Argb as key, so runs of identical
        /// pixels skip the tree walk.
        /// </summary>
        private OctreeReducer.OctreeNode m_previousNode;
        private int m_previousNodeKey;

        public OctreeReducer(int maxColors)
        {
            this.m_maxColors = maxColors;
            this.m_leavesCount = 0;
            this.m_reducibleNodes = new OctreeReducer.OctreeNode[9];
            this.m_rootNode = new OctreeReducer.OctreeNode(0, this.m_maxColors, this);
            this.m_previousNodeKey = 0;
            this.m_previousNode = null;
        }

        /// <summary>
        /// A pixel equal to the previous one is added straight to the cached leaf. Otherwise, or
        /// when Reduce has cleared the cache, it walks from the root and InsertPixel caches the
        /// reached leaf through SetLastNode. The key starts at 0 with no cached node, so a first
        /// pixel with Argb 0 also takes the full walk.
        /// </summary>
        unsafe public void AddColor(BitmapConverter.Pixel2* colorData)
        {
            if (this.m_previousNodeKey == colorData->Argb)
            {
                if (this.m_previousNode == null)
                {
                    this.m_previousNodeKey = colorData->Argb;
                    this.m_rootNode.InsertPixel(colorData, this.m_maxColors, 0, this);
                    return;
                }

                this.m_previousNode.AccumulatePixel(colorData);
                return;
            }

            this.m_previousNodeKey = colorData->Argb;
            this.m_rootNode.InsertPixel(colorData, this.m_maxColors, 0, this);
        }

        /// <summary>
        /// Starts at level m_maxColors - 1, the deepest level that can hold non-leaf nodes, and
        /// moves up to the first level with a reducible node, so the finest splits merge first. The
        /// chosen node is popped from its level's list and its children are merged into it. The
        /// cached last node is cleared because it may have been one of the merged children.
        /// </summary>
        public void Reduce()
        {
            int level = this.m_maxColors - 1;
            while (level > 0 && this.m_reducibleNodes[level] == null)
                level--;

            OctreeReducer.OctreeNode node = this.m_reducibleNodes[level];
            this.m_reducibleNodes[level] = node.GetNextReducible();
            // MergeChildren returns children - 1, so merging three leaves into one lowers the
            // count by two.
            this.m_leavesCount -= node.MergeChildren();
            this.m_previousNode = null;
        }

        public int GetLeafCount()
        {
            return this.m_leavesCount;
        }

        public void SetLeafCount(int value)
        {
            this.m_leavesCount = value;
        }

        protected OctreeReducer.OctreeNode[] GetReducibleNodes()
        {
            return this.m_reducibleNodes;
        }

        protected void SetLastNode(OctreeReducer.OctreeNode node)
        {
            this.m_previousNode = node;
        }

        /// <summary>
        /// Merges until the leaf count is at most maximumColors, then numbers the leaves in
        /// depth-first child order, which is also the order of the returned colors.
        /// </summary>
        public ArrayList GetPalette(int maximumColors)
        {
            while (GetLeafCount() > (maximumColors))
                Reduce();
            ArrayList paletteColors = new ArrayList(GetLeafCount());
            int paletteIndex = 0;
            this.m_rootNode.CollectPalette(paletteColors, ref paletteIndex);
            return paletteColors;
        }

        public unsafe int GetColorIndex(BitmapConverter.Pixel2* colorData)
        {
            return this.m_rootNode.FindPaletteIndex(colorData, 0);
        }

        internal sealed class OctreeNode
        {
            private bool m_leaf;
            private ulong m_pixelCount;
            private ulong m_redSum;
            private ulong m_greenSum;
            private ulong m_blueSum;
            private OctreeReducer.OctreeNode[] m_childNodes;
            private OctreeReducer.OctreeNode m_nextNode;
            private int m_paletteIndex;

            /// <summary>
            /// A node whose level equals colorCount is a leaf and raises the reducer's leaf count.
            /// Any other node gets eight child slots and is pushed onto the reducible list for its
            /// level.
            /// </summary>
            public OctreeNode(int level, int colorCount, OctreeReducer quantizer)
            {
                m_leaf = (level == colorCount);
                m_redSum = 0UL;
                m_greenSum = 0UL;
                m_blueSum = 0UL;
                m_pixelCount = 0UL;
                if (m_leaf)
                {
                    quantizer.SetLeafCount(quantizer.GetLeafCount() + 1);
                    m_nextNode = null;
                    m_childNodes = null;
                    return;
                }

                m_nextNode = quantizer.GetReducibleNodes()[level];
                quantizer.GetReducibleNodes()[level] = this;
                m_childNodes = new OctreeReducer.OctreeNode[8];
            }

            unsafe public void InsertPixel(BitmapConverter.Pixel2* colorData, int colorCount, int level, OctreeReducer quantizer)
            {
                if (m_leaf)
                {
                    AccumulatePixel(colorData);
                    quantizer.SetLastNode(this);
                    return;
                }

                // Takes this level's bit from each channel and packs it as red, green, blue into
                // 0..7. At level 0 (shift 7), red 200 (bit 7 set), green 100 (bit 7 clear) and
                // blue 255 (bit 7 set) give 4 | 0 | 1 = 5.
                int shift = 7 - level;
                int index = ((colorData->Red & OctreeReducer.Mask[level]) >> (shift - 2)) | ((colorData->Green & OctreeReducer.Mask[level]) >> (shift - 1)) | ((colorData->Blue & OctreeReducer.Mask[level]) >> shift);
                OctreeReducer.OctreeNode node = this.m_childNodes[index];
                if (node == null)
                {
                    node = new OctreeReducer.OctreeNode(level + 1, colorCount, quantizer);
                    this.m_childNodes[index] = node;
                }
                node.InsertPixel(colorData, colorCount, level + 1, quantizer);
            }

            public OctreeReducer.OctreeNode GetNextReducible()
            {
                return this.m_nextNode;
            }

            public void SetNextReducible(OctreeReducer.OctreeNode node)
            {
                this.m_nextNode = node;
            }

            public OctreeReducer.OctreeNode[] GetChildren()
            {
                return this.m_childNodes;
            }

            /// <summary>
            /// Adds every child's sums and pixel count into this node, drops the children and turns
            /// the node into a leaf. The pixel count is added to rather than reset.
            /// </summary>
            public int MergeChildren()
            {
                this.m_blueSum = 0UL;
                this.m_greenSum = 0UL;
                this.m_redSum = 0UL;
                int children = 0;

                for (int index = 0; index < 8; index++)
                {
                    if (this.m_childNodes[index] != null)
                    {
                        this.m_redSum += this.m_childNodes[index].m_redSum;
                        this.m_greenSum += this.m_childNodes[index].m_greenSum;
                        this.m_blueSum += this.m_childNodes[index].m_blueSum;
                        this.m_pixelCount += this.m_childNodes[index].m_pixelCount;
                        children++;
                        this.m_childNodes[index] = null;
                    }
                }

                this.m_leaf = true;
                return children - 1;
            }

            /// <summary>
            /// A leaf's color is the per-channel average of the pixels it absorbed, using
            /// truncating integer division; for example, a red sum of 301 over 2 pixels gives 150.
            /// </summary>
            public void CollectPalette(ArrayList paletteColors, ref int paletteIndex)
            {
                if (this.m_leaf)
                {
                    this.m_paletteIndex = paletteIndex++;
                    Color color = Color.FromArgb((int)(this.m_redSum / this.m_pixelCount), (int)(this.m_greenSum / this.m_pixelCount), (int)(this.m_blueSum / this.m_pixelCount));
                    paletteColors.Add(color);
                    return;
                }

                for (int index = 0; index < 8; ++index)
                {
                    if (this.m_childNodes[index] != null)
                        this.m_childNodes[index].CollectPalette(paletteColors, ref paletteIndex);
                }
            }

            /// <summary>
            /// Follows the same child-index path InsertPixel used down to a leaf and returns that
            /// leaf's stored palette index. A missing child means no pixel with these bits was
            /// added to the tree, and an exception is raised.
            /// </summary>
            unsafe public int FindPaletteIndex(BitmapConverter.Pixel2* colorData, int level)
            {
                int returnIndex = this.m_paletteIndex;
                if (!this.m_leaf)
                {
                    int shift = 7 - level;
                    int nodeIndex = ((colorData->Red & OctreeReducer.Mask[level]) >> (shift - 2)) | ((colorData->Green & OctreeReducer.Mask[level]) >> (shift - 1)) | ((colorData->Blue & OctreeReducer.Mask[level]) >> shift);
                    if (this.m_childNodes[nodeIndex] != null)
                        returnIndex = this.m_childNodes[nodeIndex].FindPaletteIndex(colorData, (level + 1));
                    else
                        throw new Exception(EmbeddedResourceStrings.GetString(821083622));
                }

                return returnIndex;
            }

            /// <summary>
            /// Only leaves accumulate. Sums are kept per channel and divided by the count only when
            /// the palette is collected.
            /// </summary>
            unsafe public void AccumulatePixel(BitmapConverter.Pixel2* colorData)
            {
                this.m_pixelCount++;
                this.m_redSum += colorData->Red;
                this.m_greenSum += colorData->Green;
                this.m_blueSum += colorData->Blue;
            }
        }
    }
}
