// Namespaces the program's files import that hold nothing they call. Each must exist for its
// using directive to compile.
namespace vsoftware { }
namespace vsoftware.native.api.win32 { }
namespace vSPLIndiaWrapper { }
namespace selrovan { }
namespace FinisarException { }
namespace SelroVan.Properties { }
namespace SelroVan.Attachment { }
namespace dramezo.Language { }
