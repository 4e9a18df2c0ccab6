// Stand-in for the Unity Editor's script compilation: before a menu runs, the Editor compiles the project's own
// scripts (Assets/**/*.cs, StreamingAssets and hidden folders aside) against the engine, the editor and the script
// assemblies it has, with UNITY_EDITOR defined, loads the result (Assembly-CSharp) and runs the [InitializeOnLoad]
// classes' static constructors. Here the Roslyn compiler (Microsoft.CodeAnalysis.CSharp) compiles them against the
// running program's assemblies (Program and the stand-ins); errors print as the Editor's console shows them.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Text;
using UnityEngine;

namespace UnityEditor
{
    public static class ScriptCompilation
    {
        /// <summary>
        /// Compiles the project's scripts and loads them; null when there are none, or when they have
        /// errors (each logged as "file(line): message").
        /// </summary>
        public static System.Reflection.Assembly CompileAssets()
        {
            if (!Directory.Exists("Assets"))
            {
                return null;
            }
            string[] files = Directory.GetFiles("Assets", "*.cs", SearchOption.AllDirectories)
                .Select(f => f.Replace('\\', '/'))
                .Where(f => !f.StartsWith("Assets/StreamingAssets/", StringComparison.OrdinalIgnoreCase)
                    && !f.Split('/').Any(part => part.StartsWith(".") || part.EndsWith("~")))
                .OrderBy(f => f, StringComparer.Ordinal)
                .ToArray();
            if (files.Length == 0)
            {
                return null;
            }
            var parse = new CSharpParseOptions(LanguageVersion.Latest, preprocessorSymbols: new[] { "UNITY_EDITOR" });
            var trees = files.Select(f => CSharpSyntaxTree.ParseText(SourceText.From(File.ReadAllText(f), Encoding.UTF8), parse, f));
            var references = ((string)AppContext.GetData("TRUSTED_PLATFORM_ASSEMBLIES")).Split(Path.PathSeparator)
                .Where(p => p.Length > 0)
                .Select(p => MetadataReference.CreateFromFile(p));
            var compilation = CSharpCompilation.Create("Assembly-CSharp", trees, references,
                new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary));
            using (var dll = new MemoryStream())
            {
                var result = compilation.Emit(dll);
                foreach (var d in result.Diagnostics.Where(d => d.Severity == DiagnosticSeverity.Error))
                {
                    var line = d.Location.GetLineSpan();
                    Debug.LogError(line.Path + "(" + (line.StartLinePosition.Line + 1) + "): error " + d.Id + ": " + d.GetMessage());
                }
                return result.Success ? System.Reflection.Assembly.Load(dll.ToArray()) : null;
            }
        }

        /// <summary>
        /// Runs the static constructors of the [InitializeOnLoad] classes of the script assemblies, in the
        /// order given (a missing assembly is skipped); an exception one throws is logged, as the Editor does.
        /// </summary>
        public static void InitializeOnLoad(params System.Reflection.Assembly[] scriptAssemblies)
        {
            foreach (var type in scriptAssemblies.Where(a => a != null).SelectMany(a => a.GetTypes())
                .Where(t => t.GetCustomAttribute<InitializeOnLoadAttribute>() != null))
            {
                try
                {
                    RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                }
                catch (TypeInitializationException e)
                {
                    Debug.LogException(e.InnerException);
                }
            }
        }
    }
}
