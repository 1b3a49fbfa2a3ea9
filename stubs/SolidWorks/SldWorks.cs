// Stand-in for SolidWorks itself (SolidWorks.Interop.sldworks): the application, its task panes
// and one open assembly read from a small text file. Only the members the DorlevelBOM add-in
// uses, plus what the example host needs to show the task pane.
//
// The assembly file: the first line names the document (for example POMPA.SLDASM); each further
// line is one component, "name quantity [mass in kg]", indented two spaces per level below the
// document. A component with children is a sub-assembly and its mass is the sum of theirs.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SolidWorks.Interop.sldworks
{
    public class SldWorks
    {
        private readonly string modelFile;
        private ModelDoc2 activeDoc;
        private object addinCallbacks;

        /// <summary>The task panes the add-ins have created, in order.</summary>
        public readonly List<TaskpaneView> TaskpaneViews = new List<TaskpaneView>();

        public SldWorks(string modelFile)
        {
            this.modelFile = modelFile;
        }

        /// <summary>The assembly read from the file given at start; null when there is none.</summary>
        public object ActiveDoc
        {
            get
            {
                if (activeDoc == null && modelFile != null && File.Exists(modelFile))
                {
                    activeDoc = ModelDoc2.Load(modelFile);
                }
                return activeDoc;
            }
        }

        public CommandManager GetCommandManager(int Cookie)
        {
            return new CommandManager();
        }

        public void SetAddinCallbackInfo(int ModuleHandle, object AddinCallbacks, int Cookie)
        {
            addinCallbacks = AddinCallbacks;
        }

        public TaskpaneView CreateTaskpaneView2(string Bitmap, string ToolTip)
        {
            TaskpaneView view = new TaskpaneView(this, new Bitmap(Bitmap), ToolTip);
            TaskpaneViews.Add(view);
            return view;
        }
    }

    public class CommandManager
    {
    }

    public class TaskpaneView
    {
        private readonly SldWorks app;
        public readonly Image Icon;
        public readonly string Title;
        public Control Control { get; private set; }

        internal TaskpaneView(SldWorks app, Image icon, string title)
        {
            this.app = app;
            Icon = icon;
            Title = title;
        }

        /// <summary>
        /// Creates the control registered under the ProgID, as COM would, from the loaded assemblies.
        /// </summary>
        public object AddControl(string ProgId, string LicenseKey)
        {
            Type type = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => a.GetTypes())
                .First(t => t.GetCustomAttributes(typeof(ProgIdAttribute), false)
                    .Cast<ProgIdAttribute>().Any(p => p.Value == ProgId));
            Control = (Control)Activator.CreateInstance(type);
            return Control;
        }

        /// <summary>Takes the pane and its control off the screen; the control is not disposed.</summary>
        public bool DeleteView()
        {
            app.TaskpaneViews.Remove(this);
            Control.Parent = null;
            return true;
        }
    }

    public class ModelDoc2
    {
        private readonly string title;
        private readonly string pathName;
        private readonly double mass;
        internal readonly List<Component2> Components = new List<Component2>();
        private readonly ModelDocExtension extension;
        internal readonly List<Feature> Features = new List<Feature>();
        internal Feature Selection;

        private ModelDoc2(string title, string pathName, double mass)
        {
            this.title = title;
            this.pathName = pathName;
            this.mass = mass;
            extension = new ModelDocExtension(this);
        }

        internal static ModelDoc2 Load(string file)
        {
            string[] lines = File.ReadAllLines(file)
                .Where(l => l.Trim().Length > 0 && !l.TrimStart().StartsWith("#")).ToArray();
            string folder = Path.GetDirectoryName(Path.GetFullPath(file));
            int row = 0;
            return Read(lines, ref row, 0, lines[0].Trim(), folder, 0);
        }

        /// <summary>
        /// Reads the components below lines[row] (the document itself) that are one level deeper.
        /// </summary>
        private static ModelDoc2 Read(string[] lines, ref int row, int level, string title, string folder, double partMass)
        {
            List<Component2> children = new List<Component2>();
            row++;
            while (row < lines.Length && Level(lines[row]) == level + 1)
            {
                string[] f = lines[row].Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                int quantity = int.Parse(f[1], CultureInfo.InvariantCulture);
                double mass = f.Length > 2 ? double.Parse(f[2], CultureInfo.InvariantCulture) : 0;
                bool assembly = row + 1 < lines.Length && Level(lines[row + 1]) > level + 1;
                ModelDoc2 doc = Read(lines, ref row, level + 1, f[0] + (assembly ? ".SLDASM" : ".SLDPRT"), folder, mass);
                children.Add(new Component2(f[0], quantity, doc));
            }
            double total = children.Count > 0 ? children.Sum(c => c.Quantity * c.Doc.mass) : partMass;
            ModelDoc2 result = new ModelDoc2(title, Path.Combine(folder, title), total);
            result.Components.AddRange(children);
            return result;
        }

        private static int Level(string line)
        {
            return (line.Length - line.TrimStart(' ').Length) / 2;
        }

        public string GetTitle()
        {
            return title;
        }

        public string GetPathName()
        {
            return pathName;
        }

        public ModelDocExtension Extension
        {
            get { return extension; }
        }

        /// <summary>Index 5 is the mass in kilograms.</summary>
        public object GetMassProperties()
        {
            double[] props = new double[12];
            props[5] = mass;
            return props;
        }

        public object GetActiveConfiguration()
        {
            return new Configuration("Default", 0);
        }

        public object FirstFeature()
        {
            return Features.FirstOrDefault();
        }

        public void EditDelete()
        {
            if (Selection != null)
            {
                Selection.Owner.Remove(Selection);
                Selection = null;
            }
        }
    }

    public class ModelDocExtension
    {
        private readonly ModelDoc2 doc;

        internal ModelDocExtension(ModelDoc2 doc)
        {
            this.doc = doc;
        }

        /// <summary>
        /// Inserts an indented bill of materials of the active configuration into the document's
        /// table folder. The add-in passes an anchor value where the BOM type goes; this stand-in
        /// builds the indented table whatever BomType says.
        /// </summary>
        public BomTableAnnotation InsertBomTable2(string TemplateName, double X, double Y, int BomType, string Configuration, bool Hidden)
        {
            Feature folder = doc.Features.FirstOrDefault(f => f.GetTypeName() == "TableFolder");
            if (folder == null)
            {
                folder = new Feature(doc.Features, "Tables", "TableFolder");
                doc.Features.Add(folder);
            }
            BomTableAnnotation table = new BomTableAnnotation(doc);
            Feature bom = new Feature(folder.SubFeatures, "Bill of Materials" + (folder.SubFeatures.Count + 1), "BomFeat");
            folder.SubFeatures.Add(bom);
            return table;
        }

        public bool SelectByID2(string Name, string Type, double X, double Y, double Z, bool Append, int Mark, object Callout, int SelectOption)
        {
            doc.Selection = doc.Features.SelectMany(f => f.SubFeatures)
                .FirstOrDefault(f => f.Name == Name && Type == "BOMFEATURE" && f.GetTypeName() == "BomFeat");
            return doc.Selection != null;
        }
    }

    public class Feature
    {
        internal readonly List<Feature> Owner;
        internal readonly List<Feature> SubFeatures = new List<Feature>();
        private readonly string typeName;

        internal Feature(List<Feature> owner, string name, string typeName)
        {
            Owner = owner;
            Name = name;
            this.typeName = typeName;
        }

        public string Name { get; private set; }

        public string GetTypeName()
        {
            return typeName;
        }

        public object GetFirstSubFeature()
        {
            return SubFeatures.FirstOrDefault();
        }

        public object GetNextSubFeature()
        {
            return GetNextFeature();
        }

        public object GetNextFeature()
        {
            int i = Owner.IndexOf(this);
            return i + 1 < Owner.Count ? Owner[i + 1] : null;
        }
    }

    public class Configuration
    {
        private readonly int id;

        internal Configuration(string name, int id)
        {
            Name = name;
            this.id = id;
        }

        public string Name { get; private set; }

        public int GetID()
        {
            return id;
        }
    }

    public class Component2
    {
        internal readonly string Name;
        internal readonly int Quantity;
        internal readonly ModelDoc2 Doc;

        internal Component2(string name, int quantity, ModelDoc2 doc)
        {
            Name = name;
            Quantity = quantity;
            Doc = doc;
        }

        public object GetModelDoc()
        {
            return Doc;
        }
    }

    public class BomFeature
    {
        private readonly BomTableAnnotation table;

        internal BomFeature(BomTableAnnotation table)
        {
            this.table = table;
        }

        public object GetTableAnnotations()
        {
            return new object[] { table };
        }
    }

    /// <summary>
    /// Row 0 is the header; columns are item number, part number (indented two spaces per level
    /// below the top), description and quantity, as the current culture shows them.
    /// </summary>
    public class TableAnnotation
    {
        protected readonly List<string[]> Rows = new List<string[]>();

        public int RowCount
        {
            get { return Rows.Count; }
        }

        public string get_DisplayedText(int Row, int Column)
        {
            return Rows[Row][Column];
        }
    }

    public class BomTableAnnotation : TableAnnotation
    {
        private readonly List<Component2> rowComponents = new List<Component2>();

        internal BomTableAnnotation(ModelDoc2 doc)
        {
            Rows.Add(new[] { "ÖĞE NO", "PARÇA NUMARASI", "AÇIKLAMA", "ADET" });
            rowComponents.Add(null);
            AddRows(doc, "", "");
            BomFeature = new BomFeature(this);
        }

        private void AddRows(ModelDoc2 doc, string itemPrefix, string indent)
        {
            for (int i = 0; i < doc.Components.Count; i++)
            {
                Component2 c = doc.Components[i];
                string item = itemPrefix + (i + 1);
                Rows.Add(new[] { item, indent + c.Name, c.Doc.GetTitle(), c.Quantity.ToString() });
                rowComponents.Add(c);
                AddRows(c.Doc, item + ".", indent + "  ");
            }
        }

        public BomFeature BomFeature { get; private set; }

        /// <summary>One entry for each instance the row counts.</summary>
        public object GetComponents2(int Row, string Configuration)
        {
            Component2 c = rowComponents[Row];
            return c == null ? null : Enumerable.Repeat<object>(c, c.Quantity).ToArray();
        }
    }
}
