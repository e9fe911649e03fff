/*
 * Holds a fixed grid of float weights copied from the caller's array, so later changes to that
 * array do not reach the kernel, and reports its size, centre radius and copies of the weights.
 */
using System;

internal sealed class ConvolutionKernel {
    private int width;
    private int height;
    private float[] data;
    public ConvolutionKernel(int kernelWidth, int kernelHeight, float[] values) {
        Initialize(kernelWidth, kernelHeight, values);
    }
    private void Initialize(int kernelWidth, int kernelHeight, float[] values) {
        width = kernelWidth;
        height = kernelHeight;
        // The array must hold at least width*height values; any extra trailing values are ignored
        // by the copy below.
        if (values.Length < kernelWidth * kernelHeight || kernelWidth < 0 || kernelHeight < 0) {
            throw new ArgumentOutOfRangeException();
        }
        data = new float[kernelWidth * kernelHeight];
        Array.Copy(values, 0, data, 0, kernelWidth * kernelHeight);
    }
    public int GetRadiusX() {
        // Gives the offset of the centre cell, rounding down: width 5 gives 2, and width 4 gives
        // 1.
        return (width - 1) / 2;
    }
    public int GetRadiusY() {
        return (height - 1) / 2;
    }
    public int GetWidth() {
        return width;
    }
    public int GetHeight() {
        return height;
    }
    /// <summary>
    /// A null buffer gets a fresh clone. Any other buffer must be at least as long as the weights,
    /// which fill its start.
    /// </summary>
    public float[] CopyData(float[] buffer) {
        if (buffer == null) {
            return (float[])data.Clone();
        }
        if (buffer.Length < data.Length) {
            throw new ArgumentException();
        }
        Array.Copy(data, 0, buffer, 0, data.Length);
        return buffer;
    }
}
