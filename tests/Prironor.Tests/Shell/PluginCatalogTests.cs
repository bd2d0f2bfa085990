using System;
using System.IO;
using System.Linq;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using Prironor.Shell;
using Xunit;

namespace Prironor.Tests.Shell
{
    /// <summary>
    /// The shell's plugin list (Config/Plugins.xml, shipped with the shell): each id opens one screen,
    /// and each screen whose assembly is built names a real PluginBase (a tab) or Window type. WPF types
    /// cannot be loaded here, so the types are checked in the assemblies' metadata.
    /// </summary>
    public class PluginCatalogTests
    {
        private static readonly string Dir = AppContext.BaseDirectory;

        private static PluginCatalog Shipped()
        {
            return new PluginCatalog(Path.Combine(Dir, "Config", "Plugins.xml"));
        }

        [Fact]
        public void Every_built_screen_of_the_list_is_a_PluginBase_or_a_Window()
        {
            var catalog = Shipped();
            Assert.Equal(catalog.Entries.Count, catalog.Entries.Select(e => e.Id).Distinct().Count());

            var built = catalog.Entries.Where(e => File.Exists(Path.Combine(Dir, e.AssemblyName + ".dll"))).ToList();
            Assert.True(built.Count >= 25, "only " + built.Count + " screens built");
            foreach (var entry in built)
            {
                string expected = entry.IsWindow ? "System.Windows.Window" : "HSUCF.WPF.Core.PluginBase";
                Assert.True(entry.Kind == "window" || entry.Kind == "plugin", entry.Id + ": kind " + entry.Kind);
                Assert.True(Derives(entry.AssemblyName, entry.TypeName, expected), entry.Id + ": " + entry.TypeName + " is not a " + expected);
            }
            Assert.Same(built[0], catalog.Find(built[0].Id));
        }

        [Fact]
        public void A_screen_whose_assembly_is_not_built_resolves_to_nothing()
        {
            var catalog = Shipped();
            Assert.Null(catalog.Find(12345));
            Assert.Null(PluginCatalog.Resolve(new PluginEntry { Id = 1, Kind = "plugin", TypeName = "Prironor.Plugin.None.View", AssemblyName = "Prironor.Plugin.None" }));
        }

        /// <summary>Walks the base types through the assemblies' metadata until <paramref name="baseName"/>.</summary>
        private static bool Derives(string assembly, string typeName, string baseName)
        {
            while (File.Exists(Path.Combine(Dir, assembly + ".dll")))
            {
                using (var pe = new PEReader(File.OpenRead(Path.Combine(Dir, assembly + ".dll"))))
                {
                    MetadataReader md = pe.GetMetadataReader();
                    TypeDefinition? found = md.TypeDefinitions.Select(md.GetTypeDefinition)
                        .Where(t => FullName(md, t.Namespace, t.Name) == typeName).Cast<TypeDefinition?>().FirstOrDefault();
                    if (found == null)
                        return false;
                    EntityHandle baseHandle = found.Value.BaseType;
                    if (baseHandle.Kind == HandleKind.TypeDefinition)
                    {
                        var def = md.GetTypeDefinition((TypeDefinitionHandle)baseHandle);
                        typeName = FullName(md, def.Namespace, def.Name);
                    }
                    else if (baseHandle.Kind == HandleKind.TypeReference)
                    {
                        var reference = md.GetTypeReference((TypeReferenceHandle)baseHandle);
                        typeName = FullName(md, reference.Namespace, reference.Name);
                        if (reference.ResolutionScope.Kind == HandleKind.AssemblyReference)
                            assembly = md.GetString(md.GetAssemblyReference((AssemblyReferenceHandle)reference.ResolutionScope).Name);
                    }
                    else
                        return false;
                    if (typeName == baseName)
                        return true;
                }
            }
            return false;
        }

        private static string FullName(MetadataReader md, StringHandle ns, StringHandle name)
        {
            return md.GetString(ns) + "." + md.GetString(name);
        }
    }
}
