using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle( "CB_DigitalImprinter_3.3" )]
[assembly: AssemblyVersion( "1.0.0.0" )]
// ExportConnector.Id reads this GUID.
[assembly: Guid( "C6E04B7D-2A95-4F3E-B8D1-59A7E3C20F18" )]
[assembly: InternalsVisibleTo( "CB_DigitalImprinter.Tests" )]
