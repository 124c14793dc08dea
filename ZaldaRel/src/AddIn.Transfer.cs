/*
 * Registers the DalnobexMesh command and, on import, turns every design body of a document into
 * NURBS faces through the NurbsInterop builder. The parts are gathered first with their
 * transforms, and each part's transform is set on the builder before its bodies are built. Faces
 * are begun, filled with loops and ended by T_ProcessFace, and each fin's curve is added by
 * T_ProcessCoEdge. The result goes to a .tsl file that FEMPro imports. The native library, builder
 * and matrix are created together and released together in a finally block, whatever happens.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using SpaceClaim.Api.V2;
using SpaceClaim.Api.V2.Modeler;
using SpaceClaim.Api.V2.Geometry;

using NurbsLib;

namespace ZaldaRel
{
    public partial class AddIn
    {
        //the command that Ribbon.xml's button runs
        private const string m_sDalnobexMeshCommand = "ZaldaRel.DalnobexMesh";

        /// <summary>
        /// The command is created once and wired to its update and execute handlers; Updating
        /// decides its state, Executing runs it.
        /// </summary>
        private void InitializeDalnobexMesh()
        {
            Command cmd = Command.Create(m_sDalnobexMeshCommand);
            cmd.Updating += DalnobexMesh_Updating;
            cmd.Executing += DalnobexMesh_Executing;
        }

        /// <summary>
        /// Builds every design body of the window's document, writes the result beside path and has
        /// FEMPro read it. A body that fails stops the transfer before anything is written.
        /// </summary>
        private unsafe void DalnobexMesh_Importing(Window window, string path, bool bSuppressUI)
        {
            List<PartAndCompID> allParts = new List<PartAndCompID>();
            // The walk starts at the main part with the identity transform and an empty component
            // ID prefix.
            GatherParts(window.Document.MainPart, allParts, Matrix.Identity, "");

            INurbLibrary4* iNurbLib = NurbsInterop.CreateLibrary();
            ITSLibBuilder3* iBuilder = NurbsInterop.CreateBuilder(iNurbLib);
            IMatrix* iMatrix = NurbsInterop.CreateMatrix(iNurbLib);
            string sMessage = null;
            int body_cnt = 0;
            try
            {
                //part numbers start at 1, like face and fin numbers
                for (int part_no = 1; part_no <= allParts.Count && sMessage == null; part_no++)
                {
                    // part_no is one-based, so it is shifted to index the list; the loop also
                    // checks sMessage, so a body that fails ends the parts loop as well as the
                    // bodies loop.
                    PartAndCompID pac = allParts[part_no - 1];
                    ConvertMatrix(pac.m_Transform, iMatrix);
                    // The matrix object is reused for every part, so it must be set on the builder
                    // before that part's bodies are built.
                    NurbsInterop.SetTransform((ITSLibBuilder*)iBuilder, iMatrix);

                    foreach (DesignBody slBody in pac.m_Part.DesignBodies)
                    {
                        if (!T_ProcessBody(part_no, pac.m_sComponentID, iNurbLib, iBuilder, slBody))
                        {
                            sMessage = string.Format("Transfer failed: a body of {0} could not be built.", pac.m_sComponentID);
                            break;
                        }
                        body_cnt++;
                    }
                }

                if (sMessage == null)
                {
                    // The builder's output sits beside path, for example "model.scdoc" gives
                    // "model.tsl"; a path without an extension gets ".tsl" appended.
                    string sFileName = Path.ChangeExtension(path, ".tsl");
                    if (!NurbsInterop.WriteFile((ITSLibBuilder*)iBuilder, sFileName))
                        sMessage = "Transfer failed: " + sFileName + " could not be written.";
                    else
                    {
                        m_sLastFileNameTransferred = sFileName;
                        // FEMPro is launched and connected only on the first transfer; later
                        // transfers reuse m_oFempro.
                        if (m_oFempro == null)
                            ConnectFempro(AlgFrameLib.Application.Launch());
                        m_oFempro.ImportGeometry(m_sLastFileNameTransferred);
                        // body_cnt counts only bodies that were built, which on this path is every
                        // body of every part.
                        sMessage = string.Format("{0} bodies transferred to FEMPro through {1}.", body_cnt, sFileName);
                    }
                }
            }
            finally
            {
                // Reached on success, on failure and on exceptions from FEMPro, so the native
                // objects are always released.
                NurbsInterop.ReleaseMatrix(iMatrix);
                NurbsInterop.ReleaseBuilder((ITSLibBuilder*)iBuilder);
                NurbsInterop.ReleaseLibrary(iNurbLib);
            }

            // With bSuppressUI the result text is dropped and the caller gets no report.
            if (!bSuppressUI)
                MessageBox.Show(sMessage);
        }

        private unsafe bool T_ProcessFace(INurbLibrary4* iNurbLib, int part_no, string sCompIDPrefix,
            int face_no, ITSLibBuilder3* iBuilder, DesignFace slFace)
        {
            NurbsSurface surface = slFace.Surface;
            // The face ID joins part, component prefix and face number, for example part 2, prefix
            // "A/B" and face 7 give "2:A/B:7".
            string sFaceID = string.Format("{0}:{1}:{2}", part_no, sCompIDPrefix, face_no);

            // When BeginFace fails, the method returns at once and EndFace is not called for that
            // face.
            if (!NurbsInterop.BeginFace(iBuilder, sFaceID, surface.DegreeU, surface.DegreeV,
                    surface.CountU, surface.CountV, surface.KnotsU, surface.KnotsV, surface.ControlPoints))
                return false;

            // Loops are added between BeginFace and EndFace, so they belong to the open face.
            foreach (Loop slLoop in slFace.Loops)
                T_ProcessLoop(iNurbLib, iBuilder, slLoop);

            // This closes the face opened by BeginFace; each successful BeginFace needs exactly
            // one EndFace.
            NurbsInterop.EndFace(iBuilder);
            return true;
        }

        private unsafe void T_ProcessCoEdge(int fin_no, INurbLibrary4* iNurbLib, ITSLibBuilder3* iBuilder, Fin slFin)
        {
            NurbsCurve curve = slFin.Curve;
            // The fin's number and orientation go with its curve's degree, knots and control
            // points, so the builder can place the co-edge in its loop.
            NurbsInterop.AddCoEdge(iBuilder, fin_no, slFin.IsReversed, curve.Degree, curve.Count,
                curve.Knots, curve.ControlPoints);
        }
    }
}
