/*
 * Loads the ZaldaRel add-in into a fresh host and checks its command's enabling, the transfer of a
 * nested model to FEMPro, the import path, detaching from FEMPro and two refusals. Message boxes
 * are routed into a static list, and each test builds models as text files in its own temp folder.
 * Because that list and the host's windows, documents and FEMPro application are global to the
 * process, the assembly attribute runs the tests one at a time. Each test resets the host and
 * FEMPro, clears the messages and only then loads the add-in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using AlgFrameLib;
using SpaceClaim.Api.V2;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZaldaRel.Tests
{
    /// <summary>Runs the add-in as CadHost loads it, with a fresh FEMPro and no open window.</summary>
    public class AddInTests : IDisposable
    {
        /// <summary>
        /// Holds the text of every message box the add-in shows, in order; each test clears it
        /// before loading the add-in.
        /// </summary>
        static readonly List<string> sMessages = new List<string>();
        /// <summary>
        /// The static constructor runs once per process, so the handler is registered once even
        /// though xUnit makes an instance per test.
        /// </summary>
        static AddInTests()
        {
            CadHost.Host.AnswerMessageBoxes(sMessages.Add);
        }

        /// <summary>
        /// A degree 1 by 1 face with 2x2 control points; with degree + count = 4, each knot vector
        /// has four knots, and the points are the unit square's corners at z = 0, weight 1, v
        /// varying fastest: (0,0), (0,1), (1,0), (1,1).
        /// </summary>
        const string Face = "face 1 1 2 2 | 0 0 1 1 | 0 0 1 1 | 0 0 0 1  0 1 0 1  1 0 0 1  1 1 0 1\n";
        /// <summary>
        /// A reversed degree 1 fin with two points, from (0,0,0) to (1,0,0), and four knots.
        /// </summary>
        const string Fin = "fin reversed 1 2 | 0 0 1 1 | 0 0 0 1  1 0 0 1\n";
        readonly string mDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        readonly AddIn mAddIn;
        readonly string mCommand;
        readonly XmlDocument mRibbon;

        public AddInTests()
        {
            // The host and FEMPro are reset before the messages are cleared, so any message the
            // resets raise is not counted, and before Load, so the add-in is loaded into the reset
            // host.
            Command.Execute("Exit");
            Application.Launch().Exit();
            sMessages.Clear();
            Directory.CreateDirectory(mDir);
            mAddIn = CadHost.Host.Load(out mCommand, out mRibbon);
        }

        public void Dispose()
        {
            // In the "dispose" case of Detaches_WhenFemproChangesItsModelOrOnDispose the add-in is
            // disposed once already, so it must tolerate this second call.
            mAddIn.Dispose();
            Directory.Delete(mDir, true);
        }

        string Model(string text)
        {
            // Every call writes the same model.txt, so a test holds one model at a time, and the
            // .tsl the transfer writes lands beside it.
            string path = Path.Combine(mDir, "model.txt");
            File.WriteAllText(path, text);
            return path;
        }

        // a plate, and a component moved by (5,0,0) holding one turned 90 degrees about Z and moved by (0,2,0)
        string NestedModel()
        {
            // Plate's body has one face with one loop of two fins; Arm1 places Arm at (5,0,0) and
            // holds Pin1, which places Pin at (0,2,0) turned 90 degrees and has a body with one
            // loop-less face. The four last ends close the face, the body, Pin1 and Arm1, which
            // leaves Plate open; the reader accepts that at the end of the file.
            return Model("part Plate\nbody\n" + Face + "loop\n" + Fin + Fin + "end\nend\nend\n" +
                         "component Arm1 Arm 5 0 0\ncomponent Pin1 Pin 0 2 0 90\nbody\n" + Face + "end\nend\nend\nend\n");
        }

        [Fact]
        public void Loading_NamesTheCommandThatIsEnabledOnlyWithAWindow()
        {
            Assert.Equal("ZaldaRel.DalnobexMesh", mCommand);
            Command cmd = Command.GetCommand(mCommand);
            // Update recomputes IsEnabled, which is false with no window and true once a window on
            // a new document exists.
            cmd.Update();
            Assert.False(cmd.IsEnabled);

            Window.Create(Document.Create());
            cmd.Update();
            Assert.True(cmd.IsEnabled);
        }

        [Fact]
        public void Transfer_SendsEveryBodyWithItsComponentAndTransform()
        {
            string path = NestedModel();
            Document.Open(path);
            Command.Execute(mCommand);

            Application fempro = Application.Launch();
            // Each expected id joins the body's number, the component monikers from the top down
            // ending with the part's moniker, and the face's number.
            Assert.Equal(new[] { "1:/Plate:1", "2:/Arm1/Pin1/Pin:1" },
                fempro.Bodies.Select(b => b.Faces.Single().Id));
            // Fins are numbered 1 and 2 in loop order, and the first keeps the "reversed" flag
            // from the model.
            Assert.Equal(new[] { 1, 2 }, fempro.Bodies[0].Faces[0].Loops.Single().CoEdges.Select(c => c.FinNo));
            Assert.True(fempro.Bodies[0].Faces[0].Loops[0].CoEdges[0].Reversed);
            // row by row: column 0 is the image of X (0,1,0), column 1 that of Y (-1,0,0), column 3 the shift
            double[] expected = { 0, -1, 0, 5, 1, 0, 0, 2, 0, 0, 1, 0, 0, 0, 0, 1 };
            // The expected matrix is Pin's placement in the document: translate (5,0,0) times
            // translate (0,2,0) times 90 degrees about Z gives shift (5,2,0). Rounding to 9 places
            // absorbs cos 90 degrees, which is computed as about 6e-17 rather than 0.
            Assert.Equal(expected, fempro.Bodies[1].Transform.Select(v => Math.Round(v, 9)));
            // After the transfer the add-in is expected to have registered exactly one sink on
            // FEMPro.
            Assert.Equal(1, fempro.SinkCount);
            Assert.True(File.Exists(Path.ChangeExtension(path, ".tsl")));
            Assert.Equal(new[] { "2 bodies transferred to FEMPro through " + Path.ChangeExtension(path, ".tsl") + "." }, sMessages);
        }

        [Theory]
        [InlineData("true", 0)]
        [InlineData("false", 1)]
        public void Import_TransfersThenClosesTheWindow(string sSilent, int nMessages)
        {
            Command cmd = Command.GetCommand(mCommand);
            // Tag carries the import arguments: the flag, the model path and whether to stay
            // silent. "true" suppresses the transfer report; "false" leaves it as the one message.
            cmd.Tag = new[] { "--import", NestedModel(), sSilent };
            Command.Execute(mCommand);

            Assert.Equal(2, Application.Launch().Bodies.Count);
            Assert.Null(Window.ActiveWindow);
            Assert.Equal(nMessages, sMessages.Count);
        }

        [Theory]
        [InlineData("new")]
        [InlineData("open")]
        [InlineData("merge")]
        [InlineData("close")]
        [InlineData("exit")]
        [InlineData("dispose")]
        public void Detaches_WhenFemproChangesItsModelOrOnDispose(string sEvent)
        {
            Document.Open(NestedModel());
            Command.Execute(mCommand);
            Application fempro = Application.Launch();
            // The model is saved first, so the open and merge cases have a file to load. Each
            // change of FEMPro's model, and disposing the add-in, should drop the sink count from
            // 1 to 0.
            Assert.True(fempro.SaveModel(Path.Combine(mDir, "saved.tsl")));
            Assert.Equal(1, fempro.SinkCount);

            string saved = Path.Combine(mDir, "saved.tsl");
            switch (sEvent)
            {
                case "new": Assert.True(fempro.NewModel()); break;
                case "open": Assert.True(fempro.OpenModel(saved)); break;
                case "merge": Assert.True(fempro.MergeModel(saved)); break;
                case "close": Assert.True(fempro.CloseModel()); break;
                case "exit": Assert.True(fempro.Exit()); break;
                default: mAddIn.Dispose(); break;
            }
            Assert.Equal(0, fempro.SinkCount);
        }

        [Fact]
        public void UnsavedDocument_IsRefused()
        {
            // A new document has never been saved, so the command is expected to refuse with a
            // message and send nothing.
            Window.Create(Document.Create());
            Command.Execute(mCommand);

            Assert.Equal(new[] { "Please save the model first!" }, sMessages);
            Assert.Empty(Application.Launch().Bodies);
        }

        [Fact]
        public void RefusedFace_StopsTheTransfer()
        {
            // the second body's face has one knot too many
            string path = Model("part Plate\nbody\n" + Face + "end\nend\nbody\n" +
                                Face.Replace("| 0 0 1 1 |", "| 0 0 0 1 1 |") + "end\nend\nend\n");
            // The second body's U knots are 0 0 0 1 1, five where degree 1 with two points needs
            // four. The first body is valid, yet nothing reaches FEMPro and no .tsl is written, so
            // one bad body stops the whole transfer.
            Document.Open(path);
            Command.Execute(mCommand);

            Assert.Empty(Application.Launch().Bodies);
            Assert.False(File.Exists(Path.ChangeExtension(path, ".tsl")));
            Assert.Equal(new[] { "Transfer failed: a body of /Plate could not be built." }, sMessages);
        }
    }
}
