/*
 * Tests CyroVia's internal state file, ribbon and menu searchers and two controls' value
 * conversions, and checks that the built resource streams hold the paths the code loads. New
 * builds CyroVia types by name and Call invokes their members by name, so every internal type and
 * method is reached as a string and a misspelling fails only at run time. The constructor pins the
 * culture before each test, since xUnit makes one instance per test. BuiltResources loads sibling
 * assemblies from the folder CyroVia.dll was loaded from.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Xml;
using Autodesk.Windows;
using Xunit;

namespace CyroVia.Tests
{
    /// <summary>
    /// What of CyroVia runs without WPF: the state file, the searchers and the custom controls'
    /// conversions (JanusTextBox's needs JanusUtil, which holds WPF images). The internal classes are reached by reflection, as CyroVia's theme attribute
    /// can't be read under Mono to grant a friend assembly.
    /// </summary>
    public class CyroViaTests
    {
        /// <summary>
        /// The public JanusTextBox type serves only as a handle on CyroVia's assembly, from which
        /// internal types are looked up by name.
        /// </summary>
        static readonly Assembly sCyroVia = typeof(JanusTextBox).Assembly;

        /// <summary>
        /// The type name gets the "CyroVia." prefix, and non-public constructors are allowed;
        /// Activator picks the constructor whose parameters fit the runtime types of args, and an
        /// unknown name gives a null type, which makes CreateInstance throw ArgumentNullException.
        /// </summary>
        static object New(string type, params object[] args)
        {
            return Activator.CreateInstance(sCyroVia.GetType("CyroVia." + type), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, args, null);
        }

        /// <summary>
        /// Methods are matched by name and argument count only, among instance methods, so two
        /// overloads with the same count make Single throw InvalidOperationException, and static
        /// methods are never found.
        /// </summary>
        static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
                .Single(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(target, args);
        }

        public CyroViaTests()
        {
            // Invariant culture makes DateTimeSpinner format dates as MM/dd/yyyy, which gives
            // "01/02/2020" below, and makes number parsing independent of the machine.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void State_KeepsOneNodePerRibbonFileAndRoundTrips()
        {
            object state = New("JanusState");
            // The cast to string makes args a one-element array holding null; a bare null would
            // bind as args itself and args.Length in Call would throw. Loading from no path is
            // expected to leave an empty state, as the two null results show.
            Call(state, "Load", (string)null);
            Assert.Null(Call(state, "GetRibbonState", "a.xaml", false));
            Assert.Null(Call(state, "GetHideableDialogState", false));

            // With true as the last argument the node is created when missing; with false, as
            // above, a missing node gives null.
            var ribbon = (XmlNode)Call(state, "GetRibbonState", "a.xaml", true);
            ribbon.InnerXml = "<Tabs />";
            // The lookup is expected to ignore the file name's case: "A.XAML" returns the node
            // made for "a.xaml", and a different name gets its own node.
            Assert.Same(ribbon, Call(state, "GetRibbonState", "A.XAML", true));
            Assert.NotSame(ribbon, Call(state, "GetRibbonState", "b.xaml", true));
            ((XmlNode)Call(state, "GetQuickAccessToolbarState", "a.xaml", true)).InnerXml = "<Q />";

            // GetTempFileName creates an empty file, which Save overwrites.
            string file = Path.GetTempFileName();
            Call(state, "Save", file);
            object loaded = New("JanusState");
            Call(loaded, "Load", file);
            // The file is deleted straight after Load, so a failing assertion below leaves no temp
            // file behind.
            File.Delete(file);
            Assert.Equal("<Tabs />", ((XmlNode)Call(loaded, "GetRibbonState", "a.xaml", false)).InnerXml);
            Assert.Equal("<Q />", ((XmlNode)Call(loaded, "GetQuickAccessToolbarState", "a.xaml", false)).InnerXml);
            // Two siblings under the ribbon node's parent after the round trip show that one node
            // is kept per file name and that the "A.XAML" lookup added none.
            Assert.Equal(2, ((XmlNode)Call(loaded, "GetRibbonState", "a.xaml", false)).ParentNode.ChildNodes.Count);
        }

        static RibbonTabCollection Tabs()
        {
            // Home > Draw holds Line, a separator, Arc with its 3-Point item, and a button whose
            // Name "Circle" differs from its Text "C".
            var draw = new RibbonPanelSource { Title = "Draw" };
            draw.Items.Add(new RibbonButton { Id = "ID_Line", Text = "Line" });
            draw.Items.Add(new RibbonSeparator { Text = "Line separator" });
            var arc = new RibbonMenuItem { Id = "ID_Arc", Text = "Arc" };
            arc.Items.Add(new RibbonMenuItem { Id = "ID_Arc3P", Text = "3-Point", Description = "Arc through three points" });
            draw.Items.Add(arc);
            draw.Items.Add(new RibbonButton { Id = "ID_Circle", Name = "Circle", Text = "C", CommandParameter = "_circle 3p" });
            var home = new RibbonTab { Id = "ID_Home", Title = "Home" };
            home.Panels.Add(new RibbonPanel { Source = draw });
            return new RibbonTabCollection { home };
        }

        [Fact]
        public void RibbonSearch_FindsItemsWithTheirPaths()
        {
            var results = new SearchResults();
            // "3" occurs in 3-Point's Text and only in Circle's CommandParameter "_circle 3p", so
            // both are found. Circle's path shows its Name, not its Text "C".
            Call(New("RibbonSearcher", Tabs()), "Search", "3", results);
            Assert.Equal(new[] { "ID_Arc3P:Home > Draw > Arc > 3-Point", "ID_Circle:Home > Draw > Circle" },
                results.Select(r => r.Id + ":" + r.Path));
            // The group expected for every result is the title of the tab the item sits on.
            Assert.All(results, r => Assert.Equal("Home", r.GroupName));

            var some = new SearchResults { Limit = 1 };
            // "i" occurs in several items, among them Line and Circle, so one result proves that
            // Limit stops the search.
            Call(New("RibbonSearcher", Tabs()), "Search", "i", some);
            Assert.Single(some);
        }

        [Fact]
        public void MenuSearch_GroupsByTopItem()
        {
            var menu = new MenuContent();
            var open = new RibbonMenuItem { Id = "ID_Open", Text = "Open" };
            open.Items.Add(new RibbonMenuItem { Id = "ID_OpenSheet", Text = "Sheet Set" });
            menu.Items.Add(open);
            var results = new SearchResults();
            // "sheet" matches "Sheet Set" only when case is ignored. The path starts at the top
            // menu item, which is also the group.
            Call(New("MenuSearcher", menu), "Search", "sheet", results);
            SearchResult result = results.Single();
            Assert.Equal("Open > Sheet Set", result.Path);
            Assert.Equal("Open", result.GroupName);
        }

        [Fact]
        public void DateTimeSpinner_StepsByDayOrHourAndClamps()
        {
            var spinner = new DateTimeSpinner { Maximum = new DateTime(2020, 1, 3) };
            spinner.Value = new DateTime(2020, 1, 1);
            spinner.SpinUp();
            Assert.Equal(new DateTime(2020, 1, 2), spinner.Value);
            Assert.Equal("01/02/2020", spinner.TextValue);
            // One hour up gives 2020-01-03 00:30, past Maximum, so the value is held at 2020-01-03
            // 00:00; the next SpinUp stays there.
            spinner.Value = new DateTime(2020, 1, 2, 23, 30, 0);
            spinner.SpinUp();
            Assert.Equal(new DateTime(2020, 1, 3), spinner.Value);
            spinner.SpinUp();
            Assert.Equal(new DateTime(2020, 1, 3), spinner.Value);
            // Text that doesn't parse as a date is expected to clear Value to null.
            spinner.TextValue = "not a date";
            Assert.Null(spinner.Value);
        }

        [Fact]
        public void JanusEditableCombo_ClampsItsText()
        {
            var combo = new JanusEditableCombo { Minimum = 2, Maximum = 10 };
            combo.EditableText = "20";
            Assert.Equal("10", combo.EditableText);
            combo.EditableText = "1";
            Assert.Equal("2", combo.EditableText);
            // A non-number gives "2", which is both the last value and the Minimum, so this case
            // doesn't tell the two apart.
            combo.EditableText = "x";
            Assert.Equal("2", combo.EditableText);
        }

        static string[] BuiltResources(string assembly)
        {
            // The assembly file is taken from the folder CyroVia.dll was loaded from. The stream
            // named "<assembly>.g.resources" holds WPF's compiled resources, keyed by lowercased
            // relative paths; if it is missing, GetManifestResourceStream gives null and
            // ResourceReader throws ArgumentNullException.
            Assembly built = Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(new Uri(sCyroVia.CodeBase).LocalPath), assembly + ".dll"));
            using (var reader = new ResourceReader(built.GetManifestResourceStream(assembly + ".g.resources")))
                return reader.Cast<System.Collections.DictionaryEntry>().Select(e => (string)e.Key).ToArray();
        }

        [Fact]
        public void BuiltResources_AreUnderThePathsTheCodeLoads()
        {
            string[] cyroVia = BuiltResources("CyroVia");
            // Compiled XAML is stored as .baml, so the theme and dialog dictionaries are looked up
            // under that extension.
            Assert.Contains("themes/generic.baml", cyroVia);
            Assert.Contains("resources/taskdialogs.baml", cyroVia);
            Assert.Contains("resources/resource.baml", BuiltResources("Janusribbon"));
            string[] images = BuiltResources("JanusResources");
            Assert.Contains("resources/images/ribbon/start.ico", images);
            Assert.Contains("resources/images/ribbon/showrenderwindow.ico", images);
        }
    }
}
