// The app's namespaces that first-commit files of 003 import with `using` but take no type from.
namespace AppScripts { }
