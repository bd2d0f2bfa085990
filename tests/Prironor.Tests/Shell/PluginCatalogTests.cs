using System;
using System.IO;
using System.Linq;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using Prironor.DataModel.Common;
using Prironor.Shell;
using Xunit;

namespace Prironor.Tests.Shell
{
    /// <summary>
    /// The shell's plugin list (Config/Plugins.xml, shipped with the shell): each id opens one screen,
    /// and each screen is built and names a real PluginBase (a tab), Window, or user control (shown in
    /// the shell's ControlPlugin tab). WPF types cannot be loaded here, so the types are checked in the
    /// assemblies' metadata.
    /// </summary>
    public class PluginCatalogTests
    {
        private static readonly string Dir = AppContext.BaseDirectory;

        private static PluginCatalog Shipped()
        {
            return new PluginCatalog(Path.Combine(Dir, "Config", "Plugins.xml"));
        }

        [Fact]
        public void Every_screen_of_the_list_is_built_and_is_a_PluginBase_a_Window_or_a_hosted_control()
        {
            var catalog = Shipped();
            Assert.Equal(catalog.Entries.Count, catalog.Entries.Select(e => e.Id).Distinct().Count());
            Assert.True(catalog.Entries.Count >= 68, "only " + catalog.Entries.Count + " screens listed");
            foreach (var entry in catalog.Entries)
            {
                Assert.True(File.Exists(Path.Combine(Dir, entry.AssemblyName + ".dll")), entry.Id + ": " + entry.AssemblyName + " is not built");
                string expected = entry.IsWindow ? "System.Windows.Window" : entry.IsControl ? "System.Windows.Controls.UserControl" : "HSUCF.WPF.Core.PluginBase";
                Assert.True(entry.Kind == "window" || entry.Kind == "plugin" || entry.Kind == "control", entry.Id + ": kind " + entry.Kind);
                Assert.True(Derives(entry.AssemblyName, entry.TypeName, expected), entry.Id + ": " + entry.TypeName + " is not a " + expected);
                // The shell creates the screen (or a control's tab creates it) without arguments.
                Assert.True(HasPublicParameterlessConstructor(entry.AssemblyName, entry.TypeName), entry.Id + ": " + entry.TypeName + " has no public parameterless constructor");
                // The main window's menu groups ids by ten-thousands, as ConstPluginID does.
                Assert.Contains(Enum.GetValues(typeof(ConstPluginID)).Cast<int>(), v => v == entry.Id / 10000 * 10000);
            }
            // A control is opened in the shell's tab for it.
            Assert.True(Derives("Prironor.Shell", "Prironor.Shell.ControlPlugin`1", "HSUCF.WPF.Core.PluginBase"));
        }

        [Fact]
        public void The_ids_the_parts_publish_open_a_screen()
        {
            var catalog = Shipped();
            // OpenPlugined: 20010 order entry (025 CustomCombQuoteView, 027 hold views, 056 QryCombCmdVM),
            // 30090 notices (018 LoginMgr), 40030 iceberg, 40040 batch, 40100 group order (056 QryCombCmdVM);
            // the shell's own: 20170 K lines, on a double-clicked quote (025 KLineHelper), which 052 takes.
            foreach (int id in new[] { 20010, 30090, 40030, 40040, 40100, 20170 })
            {
                PluginEntry entry = catalog.Find(id);
                Assert.True(entry != null, id + " is not in the list");
                Assert.True(Enum.IsDefined(typeof(ConstPluginID), id), id + " is not a ConstPluginID");
                Assert.True(File.Exists(Path.Combine(Dir, entry.AssemblyName + ".dll")), id + ": " + entry.AssemblyName + " is not built");
            }
            // 018 and 056 publish these only when PBoxContext has no window under the key they read, so the
            // shell keeps the window it opens there: WinClientNotice reads OptionTrade_Notise; OrderIceberg,
            // OrderBatch and GroupOrderWnd read the ids that open them.
            Assert.Equal("Prironor.Plugin.KLines.KLineFromIUV", catalog.Find((int)ConstPluginID.PLUGIN_TRADE_FILE_KLINE).TypeName);
            Assert.Equal(nameof(ConstPluginID.OptionTrade_Notise), catalog.Find(30090).Key);
            foreach (int id in new[] { 40030, 40040, 40100 })
                Assert.Equal(((ConstPluginID)id).ToString(), catalog.Find(id).Key);
            Assert.All(catalog.Entries.Where(e => e.Key != null), e => Assert.True(e.IsWindow && Enum.IsDefined(typeof(ConstPluginID), e.Key), e.Id + ": key " + e.Key));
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

        private static bool HasPublicParameterlessConstructor(string assembly, string typeName)
        {
            using (var pe = new PEReader(File.OpenRead(Path.Combine(Dir, assembly + ".dll"))))
            {
                MetadataReader md = pe.GetMetadataReader();
                TypeDefinition type = md.TypeDefinitions.Select(md.GetTypeDefinition).Single(t => FullName(md, t.Namespace, t.Name) == typeName);
                return type.GetMethods().Select(md.GetMethodDefinition).Any(m =>
                {
                    if (md.GetString(m.Name) != ".ctor" || (m.Attributes & System.Reflection.MethodAttributes.MemberAccessMask) != System.Reflection.MethodAttributes.Public)
                        return false;
                    BlobReader signature = md.GetBlobReader(m.Signature);
                    signature.ReadSignatureHeader();
                    return signature.ReadCompressedInteger() == 0;
                });
            }
        }

        private static string FullName(MetadataReader md, StringHandle ns, StringHandle name)
        {
            return md.GetString(ns) + "." + md.GetString(name);
        }
    }
}
