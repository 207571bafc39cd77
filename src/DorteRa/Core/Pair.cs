namespace DorteRa.Core
{
    /// <summary>
    /// 対
    /// </summary>
    /// <typeparam name="F">一つ目の型</typeparam>
    /// <typeparam name="S">二つ目の型</typeparam>
    public class Pair<F, S>
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Pair()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="first">一つ目</param>
        /// <param name="second">二つ目</param>
        public Pair(F first, S second)
        {
            // A plain mutable holder without an Equals override, so two pairs with equal values
            // are still different objects for comparison.
            this.First = first;
            this.Second = second;
        }

        /// <summary>
        /// 一つ目
        /// </summary>
        public F First { get; set; }

        /// <summary>
        /// 二つ目
        /// </summary>
        public S Second { get; set; }
    }
}
