/*
 * Holds four two-dimensional byte tables behind get and set pairs. Also provides a helper that
 * appends the tail of a string to a StringBuilder.
 */
using System.Text;
using System.Runtime.InteropServices;

internal sealed class CodewordTables {
    private byte[,] clusterTable0;
    private byte[,] clusterTable1;
    private byte[,] clusterTable2;
    private byte[,] clusterTable3;

    public byte[,] GetClusterTable0() {
        return clusterTable0;
    }
    public void SetClusterTable0(byte[,] value) {
        clusterTable0 = value;
    }
    public byte[,] GetClusterTable1() {
        return clusterTable1;
    }
    public void SetClusterTable1(byte[,] value) {
        clusterTable1 = value;
    }
    public byte[,] GetClusterTable2() {
        return clusterTable2;
    }
    public void SetClusterTable2(byte[,] value) {
        clusterTable2 = value;
    }
    public byte[,] GetClusterTable3() {
        return clusterTable3;
    }
    public void SetClusterTable3(byte[,] value) {
        clusterTable3 = value;
    }
}

[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
internal static class TextHelper {
    /// <summary>
    /// Appends text from start to its end and returns the same builder for chaining. For "ABCDE"
    /// with start 2 it appends "CDE"; a start equal to text.Length appends nothing.
    /// </summary>
    internal static StringBuilder AppendSegment(StringBuilder builder, string text, int start) {
        return builder.Append(text, start, text.Length - start);
    }
}
