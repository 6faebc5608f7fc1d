using System.Collections.Generic;

namespace RENDALOR.Math.Matrices
{
    /// <summary>
    /// Operations on matrices of nullable values (a null element makes the results that use it null).
    /// The ref and out forms alike put a new matrix in the result.
    /// </summary>
    public static class Matrix
    {
        /// <summary>Relative size below which a pivot counts as zero.</summary>
        private const double Tolerance = 1e-10;

        /// <summary>Transposes <paramref name="a" /> into <paramref name="result" />.</summary>
        public static void TransposeMatrix(double?[,] a, ref double?[,] result)
        {
            int rows = a.GetLength(0), cols = a.GetLength(1);
            result = new double?[cols, rows];
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    result[j, i] = a[i, j];
                }
            }
        }

        /// <summary>Transposes <paramref name="a" /> into a new matrix.</summary>
        /// <param name="a">The matrix.</param>
        /// <param name="result">The transposed matrix.</param>
        /// <param name="newMatrix">Unused; tells this form from the ref form (C# forbids overloads that differ only by ref/out).</param>
        public static void TransposeMatrix(double?[,] a, out double?[,] result, bool newMatrix = true)
        {
            result = null;
            TransposeMatrix(a, ref result);
        }

        /// <summary>Multiplies <paramref name="a" /> [n x m] by <paramref name="b" /> [m x p] into <paramref name="result" /> [n x p].</summary>
        /// <exception cref="MathMatrixException">The sizes do not match.</exception>
        public static void MultiplyMatrices(double?[,] a, double?[,] b, ref double?[,] result)
        {
            int n = a.GetLength(0), m = a.GetLength(1), p = b.GetLength(1);
            if (b.GetLength(0) != m)
            {
                throw new MathMatrixException(string.Format("Cannot multiply a {0}x{1} matrix by a {2}x{3} matrix.", n, m, b.GetLength(0), p));
            }
            double?[,] product = new double?[n, p];
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < p; j++)
                {
                    double? sum = 0.0;
                    for (int k = 0; k < m; k++)
                    {
                        sum += a[i, k] * b[k, j];
                    }
                    product[i, j] = sum;
                }
            }
            result = product;
        }

        /// <summary>Multiplies <paramref name="a" /> [n x m] by <paramref name="b" /> [m x p] into a new matrix [n x p].</summary>
        /// <param name="a">The left matrix.</param>
        /// <param name="b">The right matrix.</param>
        /// <param name="result">The product.</param>
        /// <param name="newMatrix">Unused; tells this form from the ref form (C# forbids overloads that differ only by ref/out).</param>
        /// <exception cref="MathMatrixException">The sizes do not match.</exception>
        public static void MultiplyMatrices(double?[,] a, double?[,] b, out double?[,] result, bool newMatrix = true)
        {
            result = null;
            MultiplyMatrices(a, b, ref result);
        }

        /// <summary>
        /// Finds the linearly dependent parameters of a symmetric Gram (Fisher) matrix: going in order, a parameter
        /// is dependent when its column is (within tolerance) a combination of the preceding independent ones.
        /// </summary>
        /// <param name="fisherMatrix">The Gram matrix [p x p] of the parameter columns.</param>
        /// <returns>The indices of the dependent parameters, in ascending order.</returns>
        public static List<int> CheckForLinearDependency(double?[,] fisherMatrix)
        {
            int p = fisherMatrix.GetLength(0);
            var dependent = new List<int>();
            var independent = new List<int>();
            double[,] l = new double[p, p]; // Cholesky factor over the independent parameters
            for (int j = 0; j < p; j++)
            {
                double diagonal = fisherMatrix[j, j] ?? 0.0;
                double residual = diagonal;
                foreach (int k in independent)
                {
                    residual -= l[j, k] * l[j, k];
                }
                if (residual <= Tolerance * diagonal || residual <= 0.0)
                {
                    dependent.Add(j);
                    continue;
                }
                l[j, j] = System.Math.Sqrt(residual);
                for (int i = j + 1; i < p; i++)
                {
                    double value = fisherMatrix[i, j] ?? 0.0;
                    foreach (int k in independent)
                    {
                        value -= l[i, k] * l[j, k];
                    }
                    l[i, j] = value / l[j, j];
                }
                independent.Add(j);
            }
            return dependent;
        }

        /// <summary>Copies <paramref name="a" /> without the given rows and columns into <paramref name="result" />.</summary>
        public static void DeleteRowsAndCols(double?[,] a, List<int> rows, List<int> cols, ref double?[,] result)
        {
            var keptRows = new List<int>();
            var keptCols = new List<int>();
            for (int i = 0; i < a.GetLength(0); i++)
            {
                if (!rows.Contains(i))
                {
                    keptRows.Add(i);
                }
            }
            for (int j = 0; j < a.GetLength(1); j++)
            {
                if (!cols.Contains(j))
                {
                    keptCols.Add(j);
                }
            }
            result = new double?[keptRows.Count, keptCols.Count];
            for (int i = 0; i < keptRows.Count; i++)
            {
                for (int j = 0; j < keptCols.Count; j++)
                {
                    result[i, j] = a[keptRows[i], keptCols[j]];
                }
            }
        }

        /// <summary>Returns a copy of <paramref name="a" />.</summary>
        public static double?[,] CopyMatrix(double?[,] a)
        {
            return a == null ? null : (double?[,])a.Clone();
        }

        /// <summary>Inverts the square matrix <paramref name="a" /> into <paramref name="result" /> (Gauss-Jordan with partial pivoting).</summary>
        /// <exception cref="MathMatrixException">The matrix is not square, holds nulls or is singular.</exception>
        public static void InvertMatrix(double?[,] a, ref double?[,] result)
        {
            int n = a.GetLength(0);
            if (a.GetLength(1) != n)
            {
                throw new MathMatrixException(string.Format("Cannot invert a non-square {0}x{1} matrix.", n, a.GetLength(1)));
            }
            double[,] work = new double[n, 2 * n];
            double scale = 0.0;
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    if (!a[i, j].HasValue)
                    {
                        throw new MathMatrixException("Cannot invert a matrix with null elements.");
                    }
                    work[i, j] = a[i, j].Value;
                    scale = System.Math.Max(scale, System.Math.Abs(work[i, j]));
                }
                work[i, n + i] = 1.0;
            }
            for (int c = 0; c < n; c++)
            {
                int pivot = c;
                for (int i = c + 1; i < n; i++)
                {
                    if (System.Math.Abs(work[i, c]) > System.Math.Abs(work[pivot, c]))
                    {
                        pivot = i;
                    }
                }
                if (System.Math.Abs(work[pivot, c]) <= Tolerance * scale)
                {
                    throw new MathMatrixException("Cannot invert a singular matrix.");
                }
                for (int j = 0; j < 2 * n; j++)
                {
                    (work[c, j], work[pivot, j]) = (work[pivot, j], work[c, j]);
                }
                double d = work[c, c];
                for (int j = 0; j < 2 * n; j++)
                {
                    work[c, j] /= d;
                }
                for (int i = 0; i < n; i++)
                {
                    if (i == c || work[i, c] == 0.0)
                    {
                        continue;
                    }

                    double f = work[i, c];
                    for (int j = 0; j < 2 * n; j++)
                    {
                        work[i, j] -= f * work[c, j];
                    }
                }
            }
            result = new double?[n, n];
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    result[i, j] = work[i, n + j];
                }
            }
        }

        /// <summary>Makes a column matrix [n x 1] from a vector.</summary>
        public static void MakeMatrixFromVectorColumn(double?[] vector, out double?[,] result)
        {
            result = new double?[vector.Length, 1];
            for (int i = 0; i < vector.Length; i++)
            {
                result[i, 0] = vector[i];
            }
        }

        /// <summary>Makes a row matrix [1 x n] from a vector.</summary>
        public static void MakeMatrixFromVectorRow(double?[] vector, out double?[,] result)
        {
            result = new double?[1, vector.Length];
            for (int j = 0; j < vector.Length; j++)
            {
                result[0, j] = vector[j];
            }
        }

        /// <summary>Makes a vector from the first column of a matrix.</summary>
        public static void MakeVectorColumnFromMatrix(double?[,] a, out double?[] vector)
        {
            vector = new double?[a.GetLength(0)];
            for (int i = 0; i < vector.Length; i++)
            {
                vector[i] = a[i, 0];
            }
        }
    }
}
