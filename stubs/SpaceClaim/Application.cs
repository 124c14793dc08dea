// Stand-in for the CAD host's application objects (SpaceClaim.Api.V2): commands, windows and
// documents. A document is read from the plain text model file that ModelReader describes.
using System;
using System.Collections.Generic;
using SpaceClaim.Api.V2.Modeler;

namespace SpaceClaim.Api.V2
{
    public class Command
    {
        static readonly Dictionary<string, Command> sCommands = new Dictionary<string, Command>();

        static Command()
        {
            // built-in: closes every open window
            Create("Exit").Executing += (s, e) => Window.CloseAll();
        }

        Command(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
        public bool IsEnabled { get; set; } = true;
        public object Tag { get; set; }

        public event EventHandler Updating;
        public event EventHandler Executing;

        public static Command Create(string name)
        {
            var cmd = new Command(name);
            sCommands[name] = cmd;
            return cmd;
        }

        public static Command GetCommand(string name)
        {
            Command cmd;
            return sCommands.TryGetValue(name, out cmd) ? cmd : null;
        }

        /// <summary>Runs the command as a program does, whatever its UI state.</summary>
        public static void Execute(string name)
        {
            Command cmd = GetCommand(name);
            if (cmd == null)
                throw new ArgumentException("No command named " + name);
            if (cmd.Executing != null)
                cmd.Executing(cmd, EventArgs.Empty);
        }

        /// <summary>What the UI does before it shows the command: the command sets IsEnabled.</summary>
        public void Update()
        {
            if (Updating != null)
                Updating(this, EventArgs.Empty);
        }
    }

    public class Window
    {
        static readonly List<Window> sWindows = new List<Window>();

        Window(Document doc)
        {
            Document = doc;
        }

        public static Window ActiveWindow { get; private set; }

        public Document Document { get; private set; }

        /// <summary>Opens a window on the document and makes it active.</summary>
        public static Window Create(Document doc)
        {
            var window = new Window(doc);
            sWindows.Add(window);
            ActiveWindow = window;
            return window;
        }

        public void Close()
        {
            sWindows.Remove(this);
            if (ActiveWindow == this)
                ActiveWindow = sWindows.Count > 0 ? sWindows[sWindows.Count - 1] : null;
        }

        internal static void CloseAll()
        {
            foreach (Window window in sWindows.ToArray())
                window.Close();
        }
    }

    public class Document
    {
        Document(string path, Part mainPart)
        {
            Path = path;
            MainPart = mainPart;
        }

        /// <summary>The file the document was read from; empty for a new, unsaved document.</summary>
        public string Path { get; private set; }

        public Part MainPart { get; private set; }

        public static Document Create()
        {
            return new Document("", new Part("Design1", Geometry.Matrix.Identity));
        }

        /// <summary>Reads a model file and opens a window on it, which becomes active.</summary>
        public static ICollection<Window> Open(string path)
        {
            var doc = new Document(System.IO.Path.GetFullPath(path), ModelReader.Read(path));
            return new List<Window> { Window.Create(doc) };
        }
    }
}
