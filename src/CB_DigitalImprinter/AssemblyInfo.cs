using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle( "CB_DigitalImprinter" )]
[assembly: AssemblyVersion( "1.0.0.0" )]
// ExportConnector.Id reads this GUID.
[assembly: Guid( "3F2A9C41-7B6E-4D18-A05C-8E1B2D7F4C63" )]
