// Stand-in for the CAD host's geometry types (SpaceClaim.Api.V2.Geometry): an affine 4x4 matrix,
// directions and points, as the add-in calls them.
using System;

namespace SpaceClaim.Api.V2.Geometry
{
    public struct Direction
    {
        readonly double mX, mY, mZ;

        public Direction(double x, double y, double z)
        {
            mX = x; mY = y; mZ = z;
        }

        public static Direction DirX { get { return new Direction(1, 0, 0); } }
        public static Direction DirY { get { return new Direction(0, 1, 0); } }
        public static Direction DirZ { get { return new Direction(0, 0, 1); } }

        public double this[int i] { get { return i == 0 ? mX : i == 1 ? mY : mZ; } }
    }

    public struct Point
    {
        readonly double mX, mY, mZ;

        public Point(double x, double y, double z)
        {
            mX = x; mY = y; mZ = z;
        }

        public static Point Origin { get { return new Point(0, 0, 0); } }

        public double this[int i] { get { return i == 0 ? mX : i == 1 ? mY : mZ; } }
    }

    /// <summary>An affine transform: a 3x3 linear part (row, column) and a translation.</summary>
    public class Matrix
    {
        readonly double[,] mM = new double[3, 4];

        Matrix() { }

        public static Matrix Identity
        {
            get { return CreateTranslation(0, 0, 0); }
        }

        public static Matrix CreateTranslation(double x, double y, double z)
        {
            var m = new Matrix();
            m.mM[0, 0] = m.mM[1, 1] = m.mM[2, 2] = 1;
            m.mM[0, 3] = x; m.mM[1, 3] = y; m.mM[2, 3] = z;
            return m;
        }

        public static Matrix CreateRotationZ(double degrees)
        {
            double a = degrees * Math.PI / 180, c = Math.Cos(a), s = Math.Sin(a);
            var m = Identity;
            m.mM[0, 0] = c; m.mM[0, 1] = -s; m.mM[1, 0] = s; m.mM[1, 1] = c;
            return m;
        }

        public static Matrix operator *(Matrix a, Matrix b)
        {
            var m = new Matrix();
            for (int r = 0; r < 3; r++)
                for (int c = 0; c < 4; c++)
                {
                    double v = c == 3 ? a.mM[r, 3] : 0;
                    for (int k = 0; k < 3; k++)
                        v += a.mM[r, k] * b.mM[k, c];
                    m.mM[r, c] = v;
                }
            return m;
        }

        public static Direction operator *(Matrix m, Direction d)
        {
            double[] v = new double[3];
            for (int r = 0; r < 3; r++)
                v[r] = m.mM[r, 0] * d[0] + m.mM[r, 1] * d[1] + m.mM[r, 2] * d[2];
            return new Direction(v[0], v[1], v[2]);
        }

        public static Point operator *(Matrix m, Point p)
        {
            double[] v = new double[3];
            for (int r = 0; r < 3; r++)
                v[r] = m.mM[r, 0] * p[0] + m.mM[r, 1] * p[1] + m.mM[r, 2] * p[2] + m.mM[r, 3];
            return new Point(v[0], v[1], v[2]);
        }

        public Matrix Inverse
        {
            get
            {
                double[,] a = mM;
                double det = a[0, 0] * (a[1, 1] * a[2, 2] - a[1, 2] * a[2, 1])
                           - a[0, 1] * (a[1, 0] * a[2, 2] - a[1, 2] * a[2, 0])
                           + a[0, 2] * (a[1, 0] * a[2, 1] - a[1, 1] * a[2, 0]);
                if (det == 0)
                    throw new InvalidOperationException("Matrix is singular.");
                var m = new Matrix();
                for (int r = 0; r < 3; r++)
                    for (int c = 0; c < 3; c++)
                    {
                        // cofactor of (c, r) over the determinant
                        int r1 = (c + 1) % 3, r2 = (c + 2) % 3, c1 = (r + 1) % 3, c2 = (r + 2) % 3;
                        m.mM[r, c] = (a[r1, c1] * a[r2, c2] - a[r1, c2] * a[r2, c1]) / det;
                    }
                for (int r = 0; r < 3; r++)
                    m.mM[r, 3] = -(m.mM[r, 0] * a[0, 3] + m.mM[r, 1] * a[1, 3] + m.mM[r, 2] * a[2, 3]);
                return m;
            }
        }
    }
}
