using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// Title names the message boxes; company and product name the settings folder
// (<local app data>\<company>\<product>\Settings.xml).
[assembly: AssemblyTitle("NetFlow Configurator")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyCompany("Contoso")]
[assembly: AssemblyProduct("NetFlow Configurator")]
[assembly: AssemblyCopyright("")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]

// The tests drive the wizard behind the licence check.
[assembly: InternalsVisibleTo("NetFlow.Tests")]
