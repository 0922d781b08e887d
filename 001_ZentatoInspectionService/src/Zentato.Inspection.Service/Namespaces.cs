// Namespaces that service files import and that hold nothing they use.
namespace Zentato.Inspection.Model.Enmus { }
namespace Zentato.Inspection.Common.Extentions { }
