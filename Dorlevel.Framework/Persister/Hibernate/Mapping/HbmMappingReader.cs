using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Dorlevel.Framework.Persister.Hibernate.Mapping
{
    /// <summary>
    /// Lists the classes mapped by the *.hbm.xml files embedded in an assembly.
    /// </summary>
    public class HbmMappingReader
    {
        private static readonly XNamespace hbm = "urn:nhibernate-mapping-2.2";
        private readonly Assembly assembly;
        private readonly bool includeSubclasses;

        public HbmMappingReader(Assembly assembly, bool includeSubclasses)
        {
            this.assembly = assembly;
            this.includeSubclasses = includeSubclasses;
        }

        public EntityMapping[] GetAllMappings()
        {
            var mappings = new List<EntityMapping>();
            // Without includeSubclasses, only top-level class elements count. Subclass elements
            // give their own class names.
            var kinds = includeSubclasses ? new[] { "class", "subclass", "joined-subclass", "union-subclass" } : new[] { "class" };
            foreach (var name in assembly.GetManifestResourceNames().Where(n => n.EndsWith(".hbm.xml")))
            {
                XElement root;
                using (var stream = assembly.GetManifestResourceStream(name))
                    root = XDocument.Load(stream).Root;
                // The mapping's namespace and assembly attributes complete short names. With
                // namespace "Shop" and assembly "Shop.Data", "Order" becomes "Shop.Order,
                // Shop.Data".
                var ns = (string)root.Attribute("namespace");
                var asm = (string)root.Attribute("assembly");
                // Descendants finds subclasses nested inside class elements; only elements in the
                // 2.2 mapping namespace count.
                foreach (var element in root.Descendants().Where(e => e.Name.Namespace == hbm && kinds.Contains(e.Name.LocalName)))
                {
                    var className = (string)element.Attribute("name");
                    // A name that already holds a dot is taken as namespace-qualified. One with a
                    // comma is taken as assembly-qualified and left as it is.
                    if (ns != null && !className.Contains("."))
                        className = ns + "." + className;
                    if (asm != null && !className.Contains(","))
                        className = className + ", " + asm;
                    mappings.Add(new EntityMapping { FullName = className });
                }
            }
            return mappings.ToArray();
        }
    }

    public class EntityMapping
    {
        public string FullName { get; set; }
    }
}
