/*
 * Factors a matrix into an orthogonal Q and an upper-triangular R with Householder reflections,
 * and uses them to solve A*X = B in the least-squares sense. The constructor does all of the
 * factoring once. It leaves the reflection vectors on and below the diagonal of qr, R's
 * off-diagonal entries above it, and R's diagonal in rDiagonal. Solve applies the same reflections
 * to B, back-substitutes through R and keeps the first n rows. IsFullRank gates Solve, so a zero
 * on R's diagonal makes it throw.
 */
using System;

namespace Neodynamic.WebControls.ImageDraw
{
    /// <summary>
    /// QR decomposition by Householder reflections, used by Matrix.Solve for matrices that are not
    /// square: Solve returns the least-squares solution of A*X = B. A needs at least as many rows
    /// as columns and full column rank.
    /// </summary>
    sealed class QRDecomposition
    {
        private double[][] qr;
        private double[] rDiagonal;
        private int m;
        private int n;

        public QRDecomposition(Matrix matrix)
        {
            if (matrix == null)
                throw new ArgumentNullException("matrix");

            qr = matrix.Clone().GetData();
            m = matrix.GetRowCount();
            n = matrix.GetColumnCount();
            rDiagonal = new double[n];

            // Column k is reflected so that its entries below the diagonal become zero. The
            // reflection is then applied to the columns to its right.
            for (int k = 0; k < n; k++)
            {
                // The norm of the k-th column below the diagonal.
                double norm = 0;
                // Accumulates the Euclidean norm one entry at a time: for the column (3, 4) this
                // gives Hypot(Hypot(0, 3), 4) = 5.
                for (int i = k; i < m; i++)
                    norm = Hypot(norm, qr[i][k]);

                if (norm != 0)
                {
                    // The norm takes the sign of the diagonal entry, so adding 1 below never
                    // cancels.
                    if (qr[k][k] < 0)
                        norm = -norm;
                    for (int i = k; i < m; i++)
                        qr[i][k] /= norm;
                    // After this step qr[k][k] is at least 1, so the divisions by qr[k][k] here
                    // and in Solve never divide by zero. For the column (3, 4) it becomes (0.6,
                    // 0.8) and then (1.6, 0.8).
                    qr[k][k] += 1;

                    // The reflection is applied to the remaining columns.
                    for (int j = k + 1; j < n; j++)
                    {
                        double s = 0;
                        for (int i = k; i < m; i++)
                            s += qr[i][k] * qr[i][j];
                        s = -s / qr[k][k];
                        for (int i = k; i < m; i++)
                            qr[i][j] += s * qr[i][k];
                    }
                }
                // This is R's diagonal entry, -5 for the column (3, 4). A column of zeros leaves 0
                // here, which IsFullRank reports.
                rDiagonal[k] = -norm;
            }
        }

        static double Hypot(double a, double b)
        {
            return Math.Sqrt(a * a + b * b);
        }

        public bool IsFullRank()
        {
            for (int j = 0; j < n; j++)
            {
                // The test is an exact comparison with zero, so a nearly dependent column still
                // counts as full rank.
                if (rDiagonal[j] == 0)
                    return false;
            }
            return true;
        }

        public Matrix Solve(Matrix B)
        {
            if (B == null)
                throw new ArgumentNullException("B");
            if (B.GetRowCount() != m)
                throw new ArgumentException("Matrix row dimensions must agree.", "B");
            // All checks run before any work, so a failing call leaves no partial result.
            if (!IsFullRank())
                throw new InvalidOperationException("Matrix is rank deficient.");

            int count = B.GetColumnCount();
            double[][] x = B.Clone().GetData();

            // Q' * B
            for (int k = 0; k < n; k++)
            {
                // Applies each stored reflection, in the order the constructor built them, to
                // every column of B; this forms Q' * B.
                for (int j = 0; j < count; j++)
                {
                    double s = 0;
                    for (int i = k; i < m; i++)
                        s += qr[i][k] * x[i][j];
                    s = -s / qr[k][k];
                    for (int i = k; i < m; i++)
                        x[i][j] += s * qr[i][k];
                }
            }

            // R * X = Q' * B
            for (int k = n - 1; k >= 0; k--)
            {
                // Back substitution runs from the last row upward, dividing by R's diagonal. It
                // then removes row k's part from the rows above, using R's entries stored above
                // qr's diagonal.
                for (int j = 0; j < count; j++)
                    x[k][j] /= rDiagonal[k];
                for (int i = 0; i < k; i++)
                {
                    for (int j = 0; j < count; j++)
                        x[i][j] -= x[k][j] * qr[i][k];
                }
            }

            // Only the first n rows form the solution. Rows n to m - 1 of x hold the part of Q' *
            // B that no X can fit, which is the residual.
            Matrix result = new Matrix(n, count);
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < count; j++)
                    result.SetValue(i, j, x[i][j]);
            }
            return result;
        }
    }
}
