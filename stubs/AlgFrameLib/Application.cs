// Stand-in for the meshing application (FEMPro in the add-in's comments) as its automation API
// shows it: one running application holding one model of bodies read from NurbsLib's geometry
// files. Its own model operations raise the matching events to the advised sinks; a sink that
// sets Cancel stops the operation.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;

namespace AlgFrameLib
{
    public class ModelCoEdge
    {
        public int FinNo;
        public bool Reversed;
        internal string Line;
    }

    public class ModelLoop
    {
        public int Type;
        public List<ModelCoEdge> CoEdges = new List<ModelCoEdge>();
    }

    public class ModelFace
    {
        public string Id;
        public List<ModelLoop> Loops = new List<ModelLoop>();
        internal string Line;
    }

    public class ModelBody
    {
        public int Id;
        public double Tolerance;
        /// <summary>The body's transform, 16 entries row by row.</summary>
        public double[] Transform;
        public List<ModelFace> Faces = new List<ModelFace>();
        internal string Line;
    }

    public class Application : IConnectionPointContainer
    {
        const string Self = "FEMPro";
        static Application sRunning;
        readonly ConnectionPoint mEvents;

        Application()
        {
            mEvents = new ConnectionPoint(this);
        }

        /// <summary>The running application, started when none runs.</summary>
        public static Application Launch()
        {
            if (sRunning == null)
                sRunning = new Application();
            return sRunning;
        }

        public List<ModelBody> Bodies { get; } = new List<ModelBody>();

        /// <summary>How many sinks are advised on the application events.</summary>
        public int SinkCount { get { return mEvents.Sinks.Count; } }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            ppCP = riid == typeof(_IApplicationEvents).GUID ? mEvents : null;
            // An interface other than the application events throws ArgumentException in this
            // stub, where the COM contract of FindConnectionPoint answers such a request with
            // CONNECT_E_NOCONNECTION and a null pointer.
            if (ppCP == null)
                throw new ArgumentException("No connection point for " + riid);
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotSupportedException("Connection points are not enumerated.");
        }

        delegate void Query(_IApplicationEvents sink, ref bool bCancel);

        /// <summary>Asks every sink; false when one cancels.</summary>
        bool Ask(Query query)
        {
            foreach (_IApplicationEvents sink in mEvents.Sinks)
            {
                bool bCancel = false;
                query(sink, ref bCancel);
                if (bCancel)
                    return false;
            }
            return true;
        }

        void Tell(Action<_IApplicationEvents> told)
        {
            foreach (_IApplicationEvents sink in mEvents.Sinks)
                told(sink);
        }

        /// <summary>Reads a geometry file written by NurbsLib's builder into the model; raises no event.</summary>
        public void ImportGeometry(string fileName)
        {
            ModelBody body = null;
            ModelFace face = null;
            ModelLoop loop = null;
            foreach (string line in File.ReadAllLines(fileName))
            {
                string[] words = line.Split('|')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                    continue;
                switch (words[0])
                {
                    case "body":
                        body = new ModelBody
                        {
                            Id = int.Parse(words[1], CultureInfo.InvariantCulture),
                            Tolerance = double.Parse(words[3], CultureInfo.InvariantCulture),
                            Transform = line.Split('|')[1].Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
                                .Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray(),
                            Line = line
                        };
                        Bodies.Add(body);
                        break;
                    case "face":
                        face = new ModelFace { Id = words[1], Line = line };
                        body.Faces.Add(face);
                        break;
                    case "loop":
                        loop = new ModelLoop();
                        face.Loops.Add(loop);
                        break;
                    case "coedge":
                        loop.CoEdges.Add(new ModelCoEdge
                        {
                            FinNo = int.Parse(words[1], CultureInfo.InvariantCulture),
                            Reversed = words[2] == "1",
                            Line = line
                        });
                        break;
                    case "endloop":
                        loop.Type = int.Parse(words[1], CultureInfo.InvariantCulture);
                        break;
                    case "endface":
                    case "endbody":
                        break;
                    default:
                        throw new FormatException(fileName + ": unknown record " + words[0]);
                }
            }
        }

        void Write(string fileName)
        {
            using (var w = new StreamWriter(fileName))
                foreach (ModelBody body in Bodies)
                {
                    w.WriteLine(body.Line);
                    foreach (ModelFace face in body.Faces)
                    {
                        w.WriteLine(face.Line);
                        foreach (ModelLoop loop in face.Loops)
                        {
                            w.WriteLine("loop");
                            foreach (ModelCoEdge coedge in loop.CoEdges)
                                w.WriteLine(coedge.Line);
                            w.WriteLine("endloop " + loop.Type);
                        }
                        w.WriteLine("endface");
                    }
                    w.WriteLine("endbody");
                }
        }

        public bool NewModel()
        {
            if (!Ask((_IApplicationEvents s, ref bool c) => s.CreatingNewModel(ref c)))
                return false;
            Bodies.Clear();
            Tell(s => s.CreatedNewModel());
            return true;
        }

        public bool OpenModel(string fileName)
        {
            if (!Ask((_IApplicationEvents s, ref bool c) => s.OpeningModel(fileName, Self, ref c)))
                return false;
            Bodies.Clear();
            ImportGeometry(fileName);
            Tell(s => s.OpenedModel(fileName, Self));
            return true;
        }

        public bool MergeModel(string fileName)
        {
            if (!Ask((_IApplicationEvents s, ref bool c) => s.MergingModel(fileName, Self, ref c)))
                return false;
            ImportGeometry(fileName);
            Tell(s => s.MergedModel(fileName, Self));
            return true;
        }

        public bool SaveModel(string fileName)
        {
            if (!Ask((_IApplicationEvents s, ref bool c) => s.SavingModel(fileName, Self, ref c)))
                return false;
            Write(fileName);
            Tell(s => s.SavedModel(fileName, Self));
            return true;
        }

        public bool ExportModel(string fileName)
        {
            if (!Ask((_IApplicationEvents s, ref bool c) => s.ExportingModel(fileName, Self, ref c)))
                return false;
            Write(fileName);
            Tell(s => s.ExportedModel(fileName, Self));
            return true;
        }

        public bool CloseModel()
        {
            if (!Ask((_IApplicationEvents s, ref bool c) => s.ClosingModel(ref c)))
                return false;
            Bodies.Clear();
            Tell(s => s.ClosedModel());
            return true;
        }

        /// <summary>Ends the running application unless a sink cancels; Launch then starts a new one.</summary>
        public bool Exit()
        {
            if (!Ask((_IApplicationEvents s, ref bool c) => s.QueryExit(ref c)))
                return false;
            Tell(s => s.Shutdown());
            if (sRunning == this)
                sRunning = null;
            return true;
        }
    }
}
