// Stands in for the host program: namespaces the module imports but calls nothing in.
namespace Utilities
{
    /// <summary>Holds the namespace only; the module calls nothing in it.</summary>
    public static class NamespaceHolder
    {
    }
}

namespace TriggerPointsEditor
{
    /// <summary>Holds the namespace only; the module calls nothing in it.</summary>
    public static class NamespaceHolder
    {
    }
}
