// Stand-in for the third-party Vexpot library: SubStoryMemoirsPopup uses its namespace alone, so
// the namespace is empty but for one internal type, without which it would not reach the scripts.
namespace Vexpot {
    internal static class VexpotNamespace {
    }
}
