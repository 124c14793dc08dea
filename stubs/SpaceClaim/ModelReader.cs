// Stand-in for the CAD host's file reader: reads the plain text model format below.
//   part <name>                              the document's main part (first line)
//   component <name> <part> <x> <y> <z> [<degrees about Z>]  ... end   a placed sub-part
//   body ... end
//   face <degU> <degV> <nU> <nV> | <knots U> | <knots V> | <x y z w ...>  ... end
//   loop ... end
//   fin forward|reversed <degree> <n> | <knots> | <x y z w ...>
// '#' starts a comment. Counts are taken as written; the NURBS library checks them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using SpaceClaim.Api.V2.Geometry;
using SpaceClaim.Api.V2.Modeler;

namespace SpaceClaim.Api.V2
{
    static class ModelReader
    {
        public static Part Read(string path)
        {
            Part root = null;
            var parts = new Stack<Part>();       // innermost part
            var placements = new Stack<Matrix>(); // its placement in the document
            var blocks = new Stack<object>();    // open blocks: Part, DesignBody, DesignFace, Loop
            int lineNo = 0;
            foreach (string raw in File.ReadAllLines(path))
            {
                lineNo++;
                string line = raw.Split('#')[0].Trim();
                if (line.Length == 0)
                    continue;
                string[] sections = line.Split('|');
                string[] words = sections[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    switch (words[0])
                    {
                        case "part":
                            if (root != null)
                                throw new FormatException("only the first line names the main part");
                            root = new Part(words[1], Matrix.Identity);
                            parts.Push(root); placements.Push(Matrix.Identity); blocks.Push(root);
                            break;
                        case "component":
                            Matrix local = Matrix.CreateTranslation(Num(words[3]), Num(words[4]), Num(words[5]));
                            if (words.Length > 6)
                                local = local * Matrix.CreateRotationZ(Num(words[6]));
                            Matrix placement = placements.Peek() * local;
                            var content = new Part(words[2], placement);
                            parts.Peek().Components.Add(new Component(words[1], content));
                            parts.Push(content); placements.Push(placement); blocks.Push(content);
                            break;
                        case "body":
                            var body = new DesignBody();
                            parts.Peek().DesignBodies.Add(body);
                            blocks.Push(body);
                            break;
                        case "face":
                            var face = new DesignFace(new NurbsSurface
                            {
                                DegreeU = Int(words[1]), DegreeV = Int(words[2]),
                                CountU = Int(words[3]), CountV = Int(words[4]),
                                KnotsU = Nums(sections[1]), KnotsV = Nums(sections[2]),
                                ControlPoints = Nums(sections[3])
                            });
                            ((DesignBody)blocks.Peek()).Faces.Add(face);
                            blocks.Push(face);
                            break;
                        case "loop":
                            var loop = new Loop();
                            ((DesignFace)blocks.Peek()).Loops.Add(loop);
                            blocks.Push(loop);
                            break;
                        case "fin":
                            var curve = new NurbsCurve
                            {
                                Degree = Int(words[2]), Count = Int(words[3]),
                                Knots = Nums(sections[1]), ControlPoints = Nums(sections[2])
                            };
                            ((Loop)blocks.Peek()).Fins.Add(new Fin(curve, words[1] == "reversed"));
                            break;
                        case "end":
                            object closed = blocks.Pop();
                            if (closed is Part)
                            {
                                parts.Pop(); placements.Pop();
                            }
                            break;
                        default:
                            throw new FormatException("unknown keyword " + words[0]);
                    }
                }
                catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException
                                          || e is InvalidCastException || e is InvalidOperationException)
                {
                    throw new FormatException(string.Format("{0}({1}): {2}", path, lineNo, e.Message), e);
                }
            }
            if (root == null)
                throw new FormatException(path + ": no part");
            return root;
        }

        static double Num(string s)
        {
            return double.Parse(s, CultureInfo.InvariantCulture);
        }

        static int Int(string s)
        {
            return int.Parse(s, CultureInfo.InvariantCulture);
        }

        static double[] Nums(string s)
        {
            return s.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(Num).ToArray();
        }
    }
}
