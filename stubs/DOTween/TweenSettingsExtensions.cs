// Part of a plain stand-in for DOTween (DG.Tweening): the settings a tween is given after it is made.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// Plays the tween the given number of times, each time from the start values; -1 loops
        /// forever, 0 counts as 1.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.easeType = ease;
            return t;
        }

        /// <summary>
        /// Puts the tween at the end of the sequence.
        /// </summary>
        public static Sequence Append(this Sequence s, Tween t)
        {
            s.InsertTween(t);
            return s;
        }

        /// <summary>
        /// Puts the callback at the end of the sequence.
        /// </summary>
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s.InsertCallback(callback);
            return s;
        }
    }
}
