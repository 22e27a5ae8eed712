// Stand-in for the Vectrosity plug-in: gameplay.cs names its namespace and calls nothing of it.
namespace Vectrosity
{
}
