// Stand-in for the native NURBS library's interop (NurbsLib). The native objects are opaque
// pointers here; each points at a small block that keys the managed object holding its state.
// The builder records what it is given and writes it to a plain text geometry file:
//   body <id> tolerance <t> | <16 matrix entries, row by row>
//   face <id> <degU> <degV> <nU> <nV> | <knots U> | <knots V> | <x y z w ...>
//   loop
//   coedge <fin no> <0|1 reversed> <degree> <n> | <knots> | <x y z w ...>
//   endloop <type> / endface / endbody
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace NurbsLib
{
    public struct IMatrix { }
    public struct INurbLibrary4 { }
    public struct ITSLibBuilder { }
    public struct ITSLibBuilder3 { }

    public static unsafe class NurbsInterop
    {
        class Builder
        {
            public double Tolerance;
            public double[] Transform = Identity();
            public StringBuilder Text = new StringBuilder();
            public StringBuilder Body;
        }

        static readonly Dictionary<IntPtr, object> sObjects = new Dictionary<IntPtr, object>();

        static void* New(object state)
        {
            IntPtr p = Marshal.AllocHGlobal(IntPtr.Size);
            sObjects[p] = state;
            return (void*)p;
        }

        static T Get<T>(void* p)
        {
            object state;
            if (!sObjects.TryGetValue((IntPtr)p, out state))
                throw new ArgumentException("Not a live NurbsLib object.");
            return (T)state;
        }

        static void Release(void* p)
        {
            if (sObjects.Remove((IntPtr)p))
                Marshal.FreeHGlobal((IntPtr)p);
        }

        static double[] Identity()
        {
            return new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };
        }

        static string Join(IEnumerable<double> values)
        {
            return string.Join(" ", values.Select(v => v.ToString("R", CultureInfo.InvariantCulture)));
        }

        /// <summary>True when the knots ascend and number count + degree + 1.</summary>
        static bool ValidKnots(int degree, int count, double[] knots)
        {
            if (degree < 1 || count <= degree || knots == null || knots.Length != count + degree + 1)
                return false;
            for (int i = 1; i < knots.Length; i++)
                if (knots[i] < knots[i - 1])
                    return false;
            return true;
        }

        public static INurbLibrary4* CreateLibrary() { return (INurbLibrary4*)New(new object()); }
        public static void ReleaseLibrary(INurbLibrary4* lib) { Release(lib); }

        public static ITSLibBuilder3* CreateBuilder(INurbLibrary4* lib)
        {
            Get<object>(lib);
            return (ITSLibBuilder3*)New(new Builder());
        }

        public static void ReleaseBuilder(ITSLibBuilder* builder) { Release(builder); }

        public static IMatrix* CreateMatrix(INurbLibrary4* lib)
        {
            Get<object>(lib);
            return (IMatrix*)New(Identity());
        }

        public static void ReleaseMatrix(IMatrix* matrix) { Release(matrix); }

        public static void SetMatrixEntry(IMatrix* matrix, int row, int column, double value)
        {
            Get<double[]>(matrix)[row * 4 + column] = value;
        }

        public static void SetTolerance(ITSLibBuilder* builder, double tolerance)
        {
            Get<Builder>(builder).Tolerance = tolerance;
        }

        /// <summary>The transform given to the bodies begun after this call.</summary>
        public static void SetTransform(ITSLibBuilder* builder, IMatrix* matrix)
        {
            Get<Builder>(builder).Transform = (double[])Get<double[]>(matrix).Clone();
        }

        public static void BeginBody(ITSLibBuilder* builder)
        {
            Get<Builder>(builder).Body = new StringBuilder();
        }

        public static void SetBodyId(ITSLibBuilder* builder, int id)
        {
            Builder b = Get<Builder>(builder);
            b.Text.AppendFormat(CultureInfo.InvariantCulture, "body {0} tolerance {1} | {2}\n",
                id, b.Tolerance, Join(b.Transform));
        }

        public static void EndBody(ITSLibBuilder* builder)
        {
            Builder b = Get<Builder>(builder);
            b.Text.Append(b.Body).Append("endbody\n");
            b.Body = null;
        }

        /// <summary>Begins a face on its surface; false, and no face, when the NURBS data is not consistent.</summary>
        public static bool BeginFace(ITSLibBuilder3* builder, string id, int degreeU, int degreeV,
            int countU, int countV, double[] knotsU, double[] knotsV, double[] controlPoints)
        {
            Builder b = Get<Builder>(builder);
            if (b.Body == null || !ValidKnots(degreeU, countU, knotsU) || !ValidKnots(degreeV, countV, knotsV)
                || controlPoints == null || controlPoints.Length != countU * countV * 4)
                return false;
            b.Body.AppendFormat("face {0} {1} {2} {3} {4} | {5} | {6} | {7}\n", id, degreeU, degreeV,
                countU, countV, Join(knotsU), Join(knotsV), Join(controlPoints));
            return true;
        }

        public static void EndFace(ITSLibBuilder3* builder)
        {
            Get<Builder>(builder).Body.Append("endface\n");
        }

        public static void BeginLoop(ITSLibBuilder* builder)
        {
            Get<Builder>(builder).Body.Append("loop\n");
        }

        public static void EndLoop(ITSLibBuilder* builder, int type)
        {
            Get<Builder>(builder).Body.AppendFormat("endloop {0}\n", type);
        }

        public static void AddCoEdge(ITSLibBuilder3* builder, int finNo, bool bReversed, int degree,
            int count, double[] knots, double[] controlPoints)
        {
            Get<Builder>(builder).Body.AppendFormat("coedge {0} {1} {2} {3} | {4} | {5}\n", finNo,
                bReversed ? 1 : 0, degree, count, Join(knots), Join(controlPoints));
        }

        /// <summary>Writes every ended body to the file; false when it can't be written.</summary>
        public static bool WriteFile(ITSLibBuilder* builder, string path)
        {
            try
            {
                File.WriteAllText(path, Get<Builder>(builder).Text.ToString());
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }
    }
}
