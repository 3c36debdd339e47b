// Stand-in for the DOTween library (namespace DG.Tweening): the game names the namespace in a
// using directive but calls nothing from it, so the namespace is declared empty.
namespace DG.Tweening
{
}
