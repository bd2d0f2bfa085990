/*
 * Turns a user's spread formula over p1 to p12 into an IUserCombSpreadCalc instance. Compile first
 * screens the text token by token with IsSupportedExpression and ReadWord. Only then does it
 * compile the source from GetSpreadCalcSourceCode with Roslyn, load the emitted bytes as a new
 * assembly and create the generated class. Failures come back as a false result with a message in
 * buildError.
 */
using System;
using System.Reflection;
using System.Text;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;

namespace Prironor.DataModel.UserComb.Spread
{
    /// <summary>
    /// Turns a spread formula into an IUserCombSpreadCalc. It wraps the formula in a generated
    /// class and compiles that class in memory with Roslyn.
    /// </summary>
    public class SpreadCalcCompiler
    {
        /// <summary>
        /// Returns true with spreadCalc set, or false with buildError holding one of four reasons:
        /// the unsupported-formula text, the concatenated Roslyn diagnostics (errors only, warnings
        /// dropped), a missing-type message, or the inner exception's message from construction.
        /// </summary>
        public bool Compile(string expression, out IUserCombSpreadCalc spreadCalc, out string buildError)
        {
            string cSharpSourceCode = GetSpreadCalcSourceCode(expression);
            spreadCalc = null;
            buildError = null;

            if (!IsSupportedExpression(expression))
            {
                buildError = "Unsupported spread formula.";
                return false;
            }

            // CodeDom's C# compiler does not run on .NET; Roslyn compiles the same source in memory.
            string runtimeDir = System.IO.Path.GetDirectoryName(typeof(object).Assembly.Location);
            // Each call gets a fresh GUID-suffixed assembly name, so repeated compilations do not
            // collide. The references are the core library, System.Runtime from the same runtime
            // folder, and this assembly, which supplies IUserCombSpreadCalc.
            var compilation = CSharpCompilation.Create("UserSpreadCalc" + Guid.NewGuid().ToString("N"),
                new[] { CSharpSyntaxTree.ParseText(cSharpSourceCode) },
                new[] { MetadataReference.CreateFromFile(typeof(object).Assembly.Location),
                        MetadataReference.CreateFromFile(System.IO.Path.Combine(runtimeDir, "System.Runtime.dll")),
                        MetadataReference.CreateFromFile(this.GetType().Assembly.Location) },
                new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary));
            var image = new System.IO.MemoryStream();
            var cr = compilation.Emit(image);
            if (!cr.Success)
            {
                StringBuilder error = new StringBuilder();
                foreach (var item in cr.Diagnostics)
                {
                    if (item.Severity == DiagnosticSeverity.Error) error.Append(item);
                }
                buildError = error.ToString();
                return false;
            }
            // Each successful call loads a new assembly. The generated class sits in the global
            // namespace, which is why the bare type name is used to look it up.
            Assembly compiledAssembly = Assembly.Load(image.ToArray());
            Type dynamicType = compiledAssembly.GetType("UserSpreadCalculator");
            if (dynamicType == null)
            {
                buildError = "Get UserSpreadCalculator Failed.";
                return false;
            }
            try {
                spreadCalc = Activator.CreateInstance(dynamicType) as IUserCombSpreadCalc;
            } catch (Exception ex) {
                Console.WriteLine(ex);
                buildError = ex.InnerException.Message;
                return false;
            }
            return true;
        }

        private string GetSpreadCalcSourceCode(string expression)
        {
            // The formula is pasted verbatim into a return statement, and each parameter defaults
            // to 0. For example, "p1 - 2*p2" becomes return p1 - 2*p2;, which yields 40 for p1 =
            // 5000 and p2 = 2480.
            string cSharpSourceCode = "using System;  \r\n                using Prironor.DataModel.UserComb.Spread;  \r\n                public class UserSpreadCalculator : IUserCombSpreadCalc {  \r\n                    public double Calculate(double p1=0, double p2=0, double p3=0, double p4 = 0, double p5 = 0, double p6 = 0, double p7 = 0, double p8 = 0, double p9 = 0, double p10 = 0, double p11 = 0, double p12 = 0) {  \r\n                        return " + expression + ";  \r\n                    }  \r\n                }";
            return cSharpSourceCode;
        }

        /// <summary>
        /// Accepts only p1 to p12, public static Math members written as Math.Name (spaces allowed
        /// around the dot), numeric runs, whitespace and the listed symbol characters.
        /// "Math.Max(p1, p2) * 0.5" passes, while "p13", "x" or a blank string fails. Only tokens
        /// are checked, and the grammar is left to the compiler.
        /// </summary>
        private static bool IsSupportedExpression(string expression)
        {
            if (string.IsNullOrWhiteSpace(expression)) return false;
            int i = 0;
            while (i < expression.Length)
            {
                char c = expression[i];
                if (char.IsLetter(c) || c == '_')
                {
                    string name = ReadWord(expression, ref i);
                    if (name == "Math")
                    {
                        while (i < expression.Length && char.IsWhiteSpace(expression[i])) i++;
                        if (i >= expression.Length || expression[i] != '.') return false;
                        i++;
                        while (i < expression.Length && char.IsWhiteSpace(expression[i])) i++;
                        if (i >= expression.Length || !(char.IsLetter(expression[i]) || expression[i] == '_')) return false;
                        string member = ReadWord(expression, ref i);
                        if (typeof(Math).GetMember(member, BindingFlags.Public | BindingFlags.Static).Length == 0) return false;
                    }
                    else
                    {
                        bool isParameter = false;
                        for (int k = 1; k <= 12 && !isParameter; k++)
                        {
                            isParameter = name == "p" + k;
                        }
                        if (!isParameter) return false;
                    }
                }
                else if (char.IsDigit(c))
                {
                    // A digit starts a run of letters, digits and underscores that is skipped
                    // whole, so 1e5 counts as one token. In 0.5 the dot is taken as punctuation
                    // between two runs.
                    ReadWord(expression, ref i);
                }
                else if (char.IsWhiteSpace(c) || "+-*/%().,<>=!?:&|^~".IndexOf(c) >= 0)
                {
                    i++;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Advances index past letters, digits and underscores and returns that run. Callers only
        /// invoke it on such a character, so each call consumes at least one and the scanning loop
        /// always moves forward.
        /// </summary>
        private static string ReadWord(string text, ref int index)
        {
            int start = index;
            while (index < text.Length && (char.IsLetterOrDigit(text[index]) || text[index] == '_')) index++;
            return text.Substring(start, index - start);
        }


    }
}
