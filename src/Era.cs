// GUIStateManager imports this namespace; the game keeps nothing in it.
namespace Era
{
}
