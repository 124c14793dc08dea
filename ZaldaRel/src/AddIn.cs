/*
 * Connects this SpaceClaim add-in to an AlgFrameLib application through COM connection points,
 * supplies the ribbon XML, and sends design geometry to a NURBS builder. ConnectFempro registers
 * the add-in as an event sink and keeps the application and cookie, and DisconnectFempro undoes
 * that. Most model-level events from the host application call DisconnectFempro. The DalnobexMesh
 * command either uses the saved active document or opens a file named in the command's Tag, then
 * hands the window and path to DalnobexMesh_Importing. GatherParts, ConvertMatrix and the
 * T_Process methods walk parts, bodies, faces and loops, and bracket each level with Begin/End
 * calls on the builder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using Microsoft.VisualC;

using SpaceClaim.Api.V2;
using SpaceClaim.Api.V2.Modeler;
using SpaceClaim.Api.V2.Geometry;
using SpaceClaim.Api.V2.Extensibility;
using AlgFrameLib;

using NurbsLib;

namespace ZaldaRel
{
    public partial class AddIn :
        IExtensibility, //extension loading and unloading
        IRibbonExtensibility, //custom UI XML
        ICommandExtensibility, //commands through the API
        _IApplicationEvents, //FEMPro events
        IDisposable
    {

        #region Variables Definition

        //communicate with other plugins
        AlgFrameLib.Application m_oFempro;
        /// <summary>
        /// Cookie returned by Advise in ConnectFempro; DisconnectFempro must pass this same value
        /// to Unadvise to stop the event callbacks.
        /// </summary>
        int m_nFemproCookie;

        //the name of last transferred file
        private string m_sLastFileNameTransferred;

        /// <summary>
        /// One entry per part that owns design bodies, as collected by GatherParts: the part, an ID
        /// built from the concatenated monikers on its path, and the inverse of the part's
        /// TransformToMaster.
        /// </summary>
        private class PartAndCompID
        {
            public IPart m_Part;
            public string m_sComponentID;
            public Matrix m_Transform;
        };

        #endregion Variables Definition

        #region IDisposable Implementation

        /// <summary>
        /// Only the event connection is released here; DisconnectFempro does nothing when no
        /// application is attached, so a repeated Dispose is harmless.
        /// </summary>
        private void ReleaseResources()
        {
            DisconnectFempro();
        }
        /// <summary>
        /// Mark it as virtual in case it needs to be overridden
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                ReleaseResources();
        }
        /// <summary>
        /// Dispose resources explicitly from this class
        /// </summary>
        public void Dispose()
        {
            // Passing true releases the event connection; SuppressFinalize then tells the garbage
            // collector that no finalization is needed for this instance.
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        #endregion 

        #region IExtensibility Members

        public bool Connect()
        {
            // Returning true lets the host finish loading the add-in.
            return true;
        }

        public void Disconnect()
        {
        }
        #endregion

        #region IRibbonExtensibility Members
        public XmlDocument GetCustomUI()
        {
            StreamReader sr = null;
            XmlDocument xmlDoc = null;
            Assembly aThis = null ;

            //load ribbon xml
            xmlDoc = new XmlDocument();
            aThis = Assembly.GetExecutingAssembly();
            // The resource name must match the embedded manifest name exactly;
            // GetManifestResourceStream returns null otherwise, and the StreamReader constructor
            // then throws ArgumentNullException.
            sr = new StreamReader(aThis.GetManifestResourceStream("Ribbon.xml"));
            xmlDoc.LoadXml(sr.ReadToEnd());
            sr.Close();
            return xmlDoc;
        }
        #endregion

        #region ICommandExtensibility Members

        public void Initialize()
        {
            InitializeDalnobexMesh();
        }
        #endregion

        #region IApplicationEvents Members

        ///////////////////////////////////////////////////////////////////////////////////
        //FEMPro communication
        ///////////////////////////////////////////////////////////////////////////////////

        private void ConnectFempro(AlgFrameLib.Application oFempro)
        {
            // Connect to the FEMAP connection point container
            System.Runtime.InteropServices.ComTypes.IConnectionPointContainer oCPContainer = oFempro as System.Runtime.InteropServices.ComTypes.IConnectionPointContainer;

            // Find the IAppEvents Connection point.
            System.Runtime.InteropServices.ComTypes.IConnectionPoint oConnectionPoint = null;
            // The event interface's GUID selects the connection point; this works because AddIn
            // itself implements _IApplicationEvents, so it can be passed to Advise as the sink.
            Guid oGUID = typeof(AlgFrameLib._IApplicationEvents).GUID;
            oCPContainer.FindConnectionPoint(ref oGUID, out oConnectionPoint);

            // Advise the Femap app that we want to receive the event notifications.
            oConnectionPoint.Advise(this, out m_nFemproCookie);

            //remember the application instance
            m_oFempro = oFempro;
        }
        private void DisconnectFempro()
        {
            // Connect to the FEMAP connection point container
            System.Runtime.InteropServices.ComTypes.IConnectionPointContainer oCPContainer;
            System.Runtime.InteropServices.ComTypes.IConnectionPoint oConnectionPoint;
            // The null check keeps disconnection idempotent, so each model event handler can call
            // it whether or not a connection exists.
            if (m_oFempro != null)
            {
                try
                {
                    oCPContainer = m_oFempro as System.Runtime.InteropServices.ComTypes.IConnectionPointContainer;
                    // Find the IAppEvents Connection point.
                    oConnectionPoint = null;
                    Guid oGUID = typeof(AlgFrameLib._IApplicationEvents).GUID;
                    oCPContainer.FindConnectionPoint(ref oGUID, out oConnectionPoint);

                    // Stop receiving event notifications
                    oConnectionPoint.Unadvise(m_nFemproCookie);

                }
                catch (Exception)
                {
                }
                // Cleared outside the try block, so the reference is dropped even when the lookup
                // or Unadvise throws and the exception is swallowed.
                m_oFempro = null;
            }
        }

        //just ignore these events
        public void DataAvailable(object Info, bool Available)
        { }
        public void CreatingNewModel(ref bool Cancel)
        {
            //if someone else started a new model, detach
            DisconnectFempro();

            // The event is never vetoed; the add-in only detaches and lets the other program
            // continue.
            Cancel = false;
        }
        public void CreatedNewModel()
        { }
        public void OpeningModel(string FileName, string Opener, ref bool Cancel)
        {
            //if someone else openned a model, detach
            DisconnectFempro();

            Cancel = false;
        }
        public void OpenedModel(string FileName, string Opener)
        { }
        public void MergingModel(string FileName, string Merger, ref bool Cancel)
        {
            //if someone else merged a model, detach
            DisconnectFempro();

            Cancel = false;
        }
        public void MergedModel(
                string FileName,
                string Merger)
        { }
        public void QueryExit(ref bool Cancel)
        {
            //detach before exiting
            DisconnectFempro();
            Cancel = false;
        }
        /// <summary>
        /// Unlike the open, merge and close handlers, saving does not detach, so the connection
        /// survives the application's own saves.
        /// </summary>
        public void SavingModel(string FileName, string Saver, ref bool Cancel)
        {
            //if SpaceClaim is the one saving, don't do anything
            Cancel = false;

            //other programs may modify geometry, but won't hook onto this event
        }
        public void SavedModel(string FileName, string Saver)
        { }
        public void ClosingModel(ref bool Cancel)
        {
            //if someone else closed a model, detach
            DisconnectFempro();

            Cancel = false;
        }
        public void ClosedModel()
        { }
        public void Startup()
        { }
        public void Shutdown()
        { }
        public void ExportingModel(string FileName, string Exporter, ref bool Cancel)
        {
            //if SpaceClaim is exporting model, it doesn't mean to pass any
            Cancel = false;
        }
        public void ExportedModel(string FileName, string Exporter)
        { }

        #endregion

        #region Geometry Transfer

        public void DalnobexMesh_Updating(object sender, EventArgs e)
        {
            Command cmd = sender as Command;
            // The command stays greyed out until a window is active, because Executing reads
            // Window.ActiveWindow.
            cmd.IsEnabled = (Window.ActiveWindow != null);
        }

        //main functionality to transfer geometry to FEMPro
        public void DalnobexMesh_Executing(object sender, EventArgs e)
        {
            //see if it's transferred from FEMPro
            Command cmd = sender as Command;
            // A non-null Tag holds launch arguments, which switches the command into import mode;
            // index 1 is the file to open and index 2 the silent flag.
            string[] args = (string[])cmd.Tag;

            //check to see if it is launched to import
            bool bImport = false;
            if (args != null)
            {
                bImport = true;
            }

            //if normally transferring geometry
            if (!bImport)
            {
                //test save path
                string path = Window.ActiveWindow.Document.Path;
                // An empty Path means the document has never been saved, so the user is prompted
                // to save instead of importing.
                if (path.Length > 0)
                {
                    bool bSuppressUI = false;

                    DalnobexMesh_Importing(Window.ActiveWindow, path, bSuppressUI);
                }
                else
                {
                    MessageBox.Show("Please save the model first!");
                    return;
                }
            }
            else //transfer geometry from FEMPro
            {
                string sFempro = args[1];
                string sSilent = args[2];
                bool bSuppressUI = false;
                // The UI is suppressed only when the argument is exactly "true" in lowercase.
                if (sSilent.Equals("true"))
                    bSuppressUI = true;

                // Only the first window returned by Document.Open is used; if none is returned,
                // window stays null and is passed on as null.
                ICollection<Window> openDocs = Document.Open(sFempro);

                Window window = null;
                if (openDocs.Count > 0)
                {
                    IEnumerator<Window> e1 = openDocs.GetEnumerator();
                    e1.MoveNext();
                    window = e1.Current;
                }

                DalnobexMesh_Importing(
                    window,
                    sFempro,
                    bSuppressUI);

                //close the window
                Command.Execute("Exit");
            }
        }

        /// <summary>
        /// Builds a 4x4 affine matrix column by column. Transforming the unit axes gives the
        /// rotation columns with no translation, and transforming the origin gives the translation
        /// column. Example: a pure translation by (1,2,3) yields an identity upper-left block,
        /// column 3 equal to (1,2,3), and a bottom row of 0 0 0 1.
        /// </summary>
        private static unsafe void ConvertMatrix(Matrix matrix, IMatrix* iMatrix)
        {
            
            Direction column0 = matrix * Direction.DirX;
            Direction column1 = matrix * Direction.DirY;
            Direction column2 = matrix * Direction.DirZ;
            Point column3 = matrix * Point.Origin;
            NurbsInterop.SetMatrixEntry(iMatrix, 0, 0, column0[0]);
            NurbsInterop.SetMatrixEntry(iMatrix, 1, 0, column0[1]);
            NurbsInterop.SetMatrixEntry(iMatrix, 2, 0, column0[2]);
            NurbsInterop.SetMatrixEntry(iMatrix, 0, 1, column1[0]);
            NurbsInterop.SetMatrixEntry(iMatrix, 1, 1, column1[1]);
            NurbsInterop.SetMatrixEntry(iMatrix, 2, 1, column1[2]);
            NurbsInterop.SetMatrixEntry(iMatrix, 0, 2, column2[0]);
            NurbsInterop.SetMatrixEntry(iMatrix, 1, 2, column2[1]);
            NurbsInterop.SetMatrixEntry(iMatrix, 2, 2, column2[2]);
            NurbsInterop.SetMatrixEntry(iMatrix, 0, 3, column3[0]);
            NurbsInterop.SetMatrixEntry(iMatrix, 1, 3, column3[1]);
            NurbsInterop.SetMatrixEntry(iMatrix, 2, 3, column3[2]);
            // The bottom row is fixed to 0 0 0 1 so the result stays an affine transform, not a
            // projective one.
            NurbsInterop.SetMatrixEntry(iMatrix, 3, 0, 0.0);
            NurbsInterop.SetMatrixEntry(iMatrix, 3, 1, 0.0);
            NurbsInterop.SetMatrixEntry(iMatrix, 3, 2, 0.0);
            NurbsInterop.SetMatrixEntry(iMatrix, 3, 3, 1.0);
        }

        //utility functions

        private static void GatherParts(IPart part, ICollection<PartAndCompID> allParts,
            Matrix matrix, string sCompIDPrefix)
        {
            //compute this body's transformation matrix

            //only save those with geometry
            if (part.DesignBodies.Count > 0)
            {
                // Only parts with at least one design body get an entry, so parts holding nothing
                // but subcomponents add nothing themselves but are still recursed into.
                PartAndCompID pac = new PartAndCompID();
                pac.m_Part = part;
                Moniker<IPart> monikerPart = part.Moniker;
                // The prefix holds the monikers of every component above this part with no
                // separator, so nested parts get IDs made from the whole path.
                pac.m_sComponentID = sCompIDPrefix + monikerPart.ToString();
                //get transform matrix
                Matrix instanceMatrix = ((IDocObject)part).TransformToMaster;
                Matrix bodyToTrans = instanceMatrix.Inverse;
                pac.m_Transform = bodyToTrans;
                allParts.Add(pac);
            }

        
            //process child components of this component
            foreach (IComponent component in part.Components)
            {
                Moniker<IComponent> monikerComponent = component.Moniker;
                // Recursion is depth-first, so each part's entry precedes those of its
                // subcomponents. The component moniker is added to the prefix by string
                // concatenation, which calls its ToString.
                GatherParts(component.Content, allParts, matrix, sCompIDPrefix + monikerComponent);
            }
        }

        /// <summary>
        /// Marshals the bool result as a single byte for native callers.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private unsafe bool T_ProcessBody(
            int part_no,
            string sCompIDPrefix,
            INurbLibrary4* iNurbLib, ITSLibBuilder3* iBuilder, DesignBody slBody)
        {
            int face_cnt = 0;



            // The tolerance is set before BeginBody so that it applies to every face of this body.
            double tolerance = 1e-8;// GEOMTOLERANCE
            NurbsInterop.SetTolerance((ITSLibBuilder*)iBuilder, tolerance);



            //process the body
            NurbsInterop.BeginBody((ITSLibBuilder*)iBuilder);

            ICollection<DesignFace> faces = slBody.Faces;
            IEnumerator<DesignFace> e = null;
            DesignFace face = null;

            try
            {
                e = faces.GetEnumerator();

                while (e.MoveNext())
                {
                    face = e.Current;

                    // Face numbers are 1-based and follow enumeration order, so the first face
                    // gets 1.
                    face_cnt++;

                    //process a face
                    bool bRet = T_ProcessFace(iNurbLib, part_no, sCompIDPrefix, face_cnt, iBuilder, face);

                    // The first failing face makes the method return false at once; SetBodyId and
                    // EndBody are then skipped, while the finally block still disposes the
                    // enumerator.
                    if (!bRet)
                        return false;
                }
            }
            finally
            {
                if (e != null)
                    e.Dispose();
            }



            //define the parameter list
            int body_id = 0;
            // Every body is given ID 0 here; part_no and the prefix are passed only to the face
            // calls.
            NurbsInterop.SetBodyId((ITSLibBuilder*)iBuilder, body_id);

            //end the body
            NurbsInterop.EndBody((ITSLibBuilder*)iBuilder);



            return true;
        }

        private unsafe void T_ProcessLoop(INurbLibrary4* iNurbLib, ITSLibBuilder3* iBuilder, Loop slLoop)
        {
            ICollection<Fin> fins =  slLoop.Fins;

            // A loop with no fins returns before BeginLoop, so the builder never receives an empty
            // Begin/End pair.
            if (fins.Count == 0)
                return;

            NurbsInterop.BeginLoop((ITSLibBuilder*)iBuilder);

            //define fin count
            int fin_cnt = 0;

            IEnumerator<Fin> e = null;
            Fin fin = null;

            try
            {
                e = fins.GetEnumerator();

                while (e.MoveNext())
                {
                    fin = e.Current;

                    // Fin numbers are 1-based in enumeration order and are passed to
                    // T_ProcessCoEdge with each fin.
                    fin_cnt++;

                    T_ProcessCoEdge(fin_cnt, iNurbLib, iBuilder, fin);
                }
            }
            finally
            {
                if (e != null)
                    e.Dispose();
            }



            NurbsInterop.EndLoop((ITSLibBuilder*)iBuilder, 0);
        }

        #endregion
    }
}
