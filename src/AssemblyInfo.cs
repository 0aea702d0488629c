using System.Reflection;

[assembly: AssemblyVersion(AssemblyVersion.kAssemblyVersion)]
[assembly: AssemblyFileVersion(AssemblyVersion.kFileVersion)]
[assembly: AssemblyInformationalVersion(AssemblyVersion.kProductVersion)]
[assembly: AssemblyProduct(AssemblyVersion.kProductName)]
[assembly: AssemblyCompany(AssemblyVersion.kCompanyName)]
[assembly: AssemblyCopyright(AssemblyVersion.kCopyright)]
[assembly: AssemblyDescription(AssemblyVersion.kDescription)]
