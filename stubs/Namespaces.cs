// Stand-ins for the outside packages CYBEREL.Game and ZenvoVex, which files import but use
// nothing of.
namespace CYBEREL.Game
{
}

namespace ZenvoVex
{
}
