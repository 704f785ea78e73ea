// Stand-ins for namespaces that the code only imports (using ...;) and uses nothing from:
// MapWinGeoProc, MapWinInterfaces, TableEditor and Krak. Each only has to exist.
namespace MapWinGeoProc { public class ImportedNamespaceAnchor { } }
namespace MapWinInterfaces { public class ImportedNamespaceAnchor { } }
namespace TableEditor { public class ImportedNamespaceAnchor { } }
namespace Krak { public class ImportedNamespaceAnchor { } }
