// Namespaces that model and service files import and that hold nothing the code uses.
namespace Basic.Enums { }
