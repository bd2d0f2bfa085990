using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Prironor.Tests.SellafenScreens
{
    /// <summary>
    /// The theme dictionaries of the SELLAFEN analysis parts, read from the parts' files (WPF can't
    /// load them here): WPF finds a part's Themes/Generic.xaml only through ThemeInfo and that
    /// resource path; each plugin that points its default style key at itself needs a style with a
    /// template there, whose bindings to the plugin name the properties as registered; each key of
    /// the part's ThemeKeys (the keys the code opens its views and dialogs with) is defined there.
    /// </summary>
    public class ThemeTemplateTests
    {
        /// <summary>The source tree's root (the folder of Prironor.sln).</summary>
        internal static readonly string Root = FindRoot();

        private static string FindRoot()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Prironor.sln")))
            {
                dir = dir.Parent;
            }

            return dir?.FullName;
        }

        /// <summary>The part's compiled .cs files (those its project doesn't leave out).</summary>
        private static List<string> Sources(string part, string csproj)
        {
            var removed = Regex.Matches(csproj, @"<Compile Remove=""([^""]+)""").SelectMany(m => m.Groups[1].Value.Split(';'))
                .Select(f => Path.GetFullPath(Path.Combine(Root, part, f))).ToHashSet();
            return Directory.GetFiles(Path.Combine(Root, part, "src"), "*.cs", SearchOption.AllDirectories)
                .Where(f => !removed.Contains(Path.GetFullPath(f))).ToList();
        }

        [Theory]
        [InlineData("006_SELLAFENOptionVolatilityVertebra")]
        [InlineData("031_SELLAFENCommonThemes")]
        [InlineData("033_SELLAFENHistoryImpliedVolatility")]
        [InlineData("035_SELLAFENOptionAnalysisControl")]
        [InlineData("038_SELLAFENOptionCompositeBuildMoni")]
        [InlineData("040_SELLAFENOptionTOfferManger")]
        [InlineData("041_SELLAFENOptionUnderlyingVolatili")]
        [InlineData("042_SELLAFENOptionVolatilitySmile")]
        [InlineData("043_SELLAFEN")]
        public void PluginsHaveTemplatesAndThemeKeysAreDefinedWhereWpfLooks(string part)
        {
            Assert.NotNull(Root);
            string csproj = File.ReadAllText(Directory.GetFiles(Path.Combine(Root, part), "*.csproj").Single());
            var files = Sources(part, csproj);
            string code = string.Join("\n", files.Select(File.ReadAllText));
            string xaml = string.Join("\n", Directory.GetFiles(Path.Combine(Root, part, "src"), "*.xaml", SearchOption.AllDirectories).Select(File.ReadAllText));

            Assert.Contains("ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)", code);
            Assert.Matches(@"<Page Update=""[^""]+/Generic\.xaml"" Link=""Themes/Generic\.xaml"" />", csproj);
            foreach (Match source in Regex.Matches(xaml, @"Source=""/[\w.]+;component/([^""]+)"""))
            {
                Assert.Contains($@"Link=""{source.Groups[1].Value}""", csproj);
            }

            var registered = Regex.Matches(code, @"DependencyProperty\.Register\(\s*(?:""(\w+)""|nameof\((\w+)\))")
                .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToHashSet();
            foreach (Match plugin in Regex.Matches(code, @"DefaultStyleKeyProperty\.OverrideMetadata\(\s*typeof\((\w+)\)"))
            {
                Assert.Matches($@"<Style TargetType=""\{{x:Type local:{plugin.Groups[1].Value}\}}"">\s*<Setter Property=""Template"">\s*<Setter\.Value>\s*<ControlTemplate", xaml);
            }

            foreach (Match binding in Regex.Matches(xaml, @"\{Binding (\w+)[^{}]*RelativeSource=\{RelativeSource TemplatedParent\}"))
            {
                Assert.Contains(binding.Groups[1].Value, registered);
            }

            foreach (var keysFile in files.Where(f => f.EndsWith("ThemeKeys.cs")))
            {
                string text = File.ReadAllText(keysFile);
                string keysClass = Regex.Match(text, @"public class (\w+)").Groups[1].Value;
                // The keys the class makes (a settable key that holds whatever is assigned is not one).
                var keys = Regex.Split(text, @"public static ").Skip(1)
                    .Where(p => Regex.IsMatch(p, @"new (System\.Windows\.)?ComponentResourceKey\("))
                    .Select(p => Regex.Match(p, @"ComponentResourceKey (\w+)").Groups[1].Value).ToList();
                Assert.NotEmpty(keys);
                foreach (var key in keys)
                {
                    Assert.Contains($@"x:Key=""{{x:Static keys:{keysClass}.{key}}}""", xaml);
                }
            }
        }
    }
}
