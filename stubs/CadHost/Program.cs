// Stand-in for the CAD host program: it does the host's part for the add-in and no more. It loads
// ZaldaRel.AddIn, shows its ribbon XML, opens the model and runs the command the ribbon names.
// Message boxes have nobody to answer them here: each is printed and closed.
//   CadHost <model>                     transfer the model to FEMPro
//   CadHost --import <model> true|false run the command as FEMPro launches it
//   CadHost                             run the command on a new, unsaved document
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using SpaceClaim.Api.V2;

namespace CadHost
{
    public static class Host
    {
        /// <summary>Loads the add-in as the host does; returns it and the command its ribbon names.</summary>
        public static ZaldaRel.AddIn Load(out string sCommand, out XmlDocument ribbon)
        {
            var addIn = new ZaldaRel.AddIn();
            if (!addIn.Connect())
                throw new InvalidOperationException("The add-in refused to connect.");
            ribbon = addIn.GetCustomUI();
            sCommand = ribbon.SelectSingleNode("//button/@command").Value;
            addIn.Initialize();
            return addIn;
        }

        /// <summary>Closes each message box as it opens and hands its text to answered.</summary>
        public static void AnswerMessageBoxes(Action<string> answered)
        {
            FieldInfo text = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic)
                .GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            System.Windows.Forms.Application.Idle += (s, e) =>
            {
                foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList())
                    if (text.DeclaringType.IsInstanceOfType(form))
                    {
                        answered((string)text.GetValue(form));
                        form.Close();
                    }
            };
        }

        static int Main(string[] args)
        {
            AnswerMessageBoxes(s => Console.WriteLine("[message] " + s));
            string sCommand;
            XmlDocument ribbon;
            ZaldaRel.AddIn addIn = Load(out sCommand, out ribbon);
            Console.WriteLine(ribbon.OuterXml);

            Command cmd = Command.GetCommand(sCommand);
            if (args.Length > 0 && args[0] == "--import")
            {
                // as FEMPro launches it: the command runs with its arguments and no window open
                cmd.Tag = args;
                Command.Execute(sCommand);
                cmd.Tag = null;
            }
            else
            {
                if (args.Length > 0)
                    Document.Open(args[0]);
                else
                    Window.Create(Document.Create());
                // as the ribbon's button: updated, then run when enabled
                cmd.Update();
                if (cmd.IsEnabled)
                    Command.Execute(sCommand);
            }

            foreach (AlgFrameLib.ModelBody body in AlgFrameLib.Application.Launch().Bodies)
            {
                Console.WriteLine("FEMPro body {0}: {1} faces, transform {2}", body.Id, body.Faces.Count,
                    string.Join(" ", body.Transform));
                foreach (AlgFrameLib.ModelFace face in body.Faces)
                    Console.WriteLine("  face {0}: {1} loops, {2} coedges", face.Id, face.Loops.Count,
                        face.Loops.Sum(l => l.CoEdges.Count));
            }
            Console.WriteLine("open windows: {0}", Window.ActiveWindow == null ? "none" : Window.ActiveWindow.Document.Path);
            addIn.Dispose();
            addIn.Disconnect();
            return 0;
        }
    }
}
