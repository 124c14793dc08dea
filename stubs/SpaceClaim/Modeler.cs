// Stand-in for the CAD host's model objects (SpaceClaim.Api.V2 and .Modeler): parts, components,
// design bodies, faces, loops and fins, each face's surface and each fin's curve as NURBS data.
using System.Collections.Generic;
using SpaceClaim.Api.V2.Geometry;
using SpaceClaim.Api.V2.Modeler;

namespace SpaceClaim.Api.V2
{
    public interface IDocObject
    {
        /// <summary>Maps this occurrence's coordinates to those of its master.</summary>
        Matrix TransformToMaster { get; }
    }

    public class Moniker<T>
    {
        readonly string msName;

        public Moniker(string name)
        {
            msName = name;
        }

        public override string ToString()
        {
            return "/" + msName;
        }
    }

    public interface IPart
    {
        ICollection<DesignBody> DesignBodies { get; }
        ICollection<IComponent> Components { get; }
        Moniker<IPart> Moniker { get; }
    }

    public interface IComponent
    {
        IPart Content { get; }
        Moniker<IComponent> Moniker { get; }
    }

    /// <summary>A part as it occurs in the document, placed by the components above it.</summary>
    public class Part : IPart, IDocObject
    {
        readonly Matrix mPlacement;

        public Part(string name, Matrix placement)
        {
            Moniker = new Moniker<IPart>(name);
            mPlacement = placement;
        }

        public ICollection<DesignBody> DesignBodies { get; } = new List<DesignBody>();
        public ICollection<IComponent> Components { get; } = new List<IComponent>();
        public Moniker<IPart> Moniker { get; private set; }
        public Matrix TransformToMaster { get { return mPlacement.Inverse; } }
    }

    public class Component : IComponent
    {
        public Component(string name, IPart content)
        {
            Moniker = new Moniker<IComponent>(name);
            Content = content;
        }

        public IPart Content { get; private set; }
        public Moniker<IComponent> Moniker { get; private set; }
    }

    public class DesignBody
    {
        public ICollection<DesignFace> Faces { get; } = new List<DesignFace>();
    }

    public class DesignFace
    {
        public DesignFace(NurbsSurface surface)
        {
            Surface = surface;
        }

        public NurbsSurface Surface { get; private set; }
        public ICollection<Loop> Loops { get; } = new List<Loop>();
    }
}

namespace SpaceClaim.Api.V2.Modeler
{
    public class Loop
    {
        public ICollection<Fin> Fins { get; } = new List<Fin>();
    }

    /// <summary>A loop's use of an edge; IsReversed when it runs against the edge's curve.</summary>
    public class Fin
    {
        public Fin(NurbsCurve curve, bool bReversed)
        {
            Curve = curve;
            IsReversed = bReversed;
        }

        public NurbsCurve Curve { get; private set; }
        public bool IsReversed { get; private set; }
    }

    public class NurbsCurve
    {
        public int Degree;
        public int Count;
        public double[] Knots;
        /// <summary>x, y, z, weight for each control point.</summary>
        public double[] ControlPoints;
    }

    public class NurbsSurface
    {
        public int DegreeU, DegreeV;
        public int CountU, CountV;
        public double[] KnotsU, KnotsV;
        /// <summary>x, y, z, weight for each control point, v varying fastest.</summary>
        public double[] ControlPoints;
    }
}
