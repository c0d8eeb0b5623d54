using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// Title names the message boxes (Info.Title), product the settings folder.
[assembly: AssemblyTitle("NetFlow Realtime")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyProduct("NetFlow Realtime")]
[assembly: AssemblyCopyright("")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]

// The tests open the windows behind the licence check.
[assembly: InternalsVisibleTo("NetFlow.Tests")]
