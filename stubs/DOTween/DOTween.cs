// Part of a plain stand-in for DOTween (DG.Tweening): the entry point that makes sequences.
namespace DG.Tweening
{
    public static class DOTween
    {
        /// <summary>
        /// A new, empty Sequence; it starts playing on the next frame.
        /// </summary>
        public static Sequence Sequence()
        {
            return new Sequence();
        }
    }
}
