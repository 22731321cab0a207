// Stand-in for DOTween: NewTire imports DG.Tweening and uses nothing from it; a namespace with no type is not seen from another assembly, so it holds one empty class.
namespace DG.Tweening
{
    public static class DOTween
    {
    }
}
