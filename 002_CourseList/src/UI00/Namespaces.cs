// UI00 namespaces that first-commit files import with `using` but take no type from.
namespace UI00.Logic { }
